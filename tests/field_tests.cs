/*
 * Drives field behaviour through the game helpers: each test starts from fresh() with the prefs
 * file deleted, sends text commands of the form "object method word", and asserts on state read
 * through w, ps, inv and q and on the captured console output. Collisions are imitated by sending
 * OnTriggerEnter2D or OnTriggerExit2D to a named object with a third word, attack or player.
 * Random outcomes such as critical hits and loot counts are checked by repeating the hit and
 * collecting or bounding the results. Some tests end with restart() to show that a value comes
 * back from PlayerPrefs.txt.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static game;

public class field_tests
{
    [Fact]
    public void machine_hits_pay_gold_pills_and_energy()
    {
        fresh();
        w.machine_level[0] = 2;
        // Machine 0 at level 2 is expected to pay 300 on top of the 1000 gold a fresh game starts
        // with (the pub test ends at 900 after a 100 purchase), and the gold text groups thousands
        // with a comma.
        send("machine_0 OnTriggerEnter2D attack");
        Assert.Equal(1300, w.gold);
        Assert.Equal("1,300", w.text_gold.text);
        send("machine_1 OnTriggerEnter2D attack");
        Assert.Equal(110, w.drug);
        // The generator is checked only after both machine_2 sends, one with attack and one with
        // player, so the 30 is their combined result.
        send("machine_2 OnTriggerEnter2D attack");
        send("machine_2 OnTriggerEnter2D player");
        Assert.Equal(30, w.generator);
        Assert.Equal("30", w.text_generator.text);
        // The stub's Instantiate appends "(Clone)" and its SetActive prints "shown" only on a
        // change after loading, so this line shows that a copied effect was turned on.
        Assert.Contains("gold_effect(Clone) shown", screen.ToString());
    }

    [Fact]
    public void a_hit_loads_health_takes_normal_or_critical_damage_and_counts_quest_0()
    {
        fresh();
        // Mob 45 is taken to start at 930 health; at most 30 × 25 = 750 damage lands in the loop,
        // so it stays alive and each difference is exactly one hit.
        object_mob_script m = mob(45);
        HashSet<float> taken = new HashSet<float>();
        float before = 930;
        for (int i = 0; i < 30; i++)
        {
            send("mob_45 OnTriggerEnter2D attack");
            taken.Add(before - m.hp);
            before = m.hp;
        }
        // 10 attack + 5 weapon, the weapon tripled on a critical hit.
        Assert.Equal(new HashSet<float> { 15, 25 }, taken);
        // The bar's x scale is the fraction of health left, for example 480 left gives 480 / 930.
        Assert.Equal(m.hp / 930, m.hp_bar.transform.localScale.x);
        Assert.Same(w.object_hpbar_frame[4], m.hp_grade_frame.sprite);
        // Thirty hits leave quest 0 at 10 with stats 1, which matches the clamping that
        // quest_tests shows for quest_plus.
        Assert.Equal(10, q.quest_arr[0].achievement_ing);
        Assert.Equal(1, q.quest_arr[0].stats);
    }

    [Fact]
    public void the_attack_bonus_is_doubled_on_a_critical_hit()
    {
        fresh();
        ps.atk_plus_onoff = 1;
        HashSet<float> taken = new HashSet<float>();
        for (int i = 0; i < 30; i++)
        {
            // Hiding and showing mob 45 sends OnEnable through the stub's SetActive, which the
            // test relies on to bring health back to 930, so every entry in the set is one hit
            // from full health.
            mob(45).gameObject.SetActive(false);
            mob(45).gameObject.SetActive(true);
            send("mob_45 OnTriggerEnter2D attack");
            taken.Add(930 - mob(45).hp);
        }
        // With atk_plus_onoff on, 15 becomes 116 and 25 becomes 227: the same 101 is added once on
        // a normal hit and twice on a critical one.
        Assert.Equal(new HashSet<float> { 15 + 101, 25 + 202 }, taken);
    }

    [Fact]
    public void a_destroyed_mob_gives_exp_level_fever_loot_and_counts_quest_28()
    {
        fresh();
        all.unique_item_arr[0].get = 1;
        // check_unique_item runs after the get flag is set and before the kill, the same order the
        // vaccine test uses for unique item 6.
        w.check_unique_item();
        ps.player_exp = 80;
        // A bonus of 1000 makes one hit enough to destroy mob 0, whose full health the health-bar
        // test puts at 30.
        ps.buff_ATKPlus = 1000;
        send("mob_0 OnTriggerEnter2D attack");
        Assert.False(mob(0).gameObject.activeSelf);
        // 20 exp × 1.5 = 30, and 110 of 100 is level 2 with 10 left.
        Assert.Equal(2, ps.player_level);
        Assert.Equal(10, ps.player_exp);
        Assert.Equal(3, ps.skill_point);
        // The exp text shows the leftover 10 against the 200 needed for the next level.
        Assert.Equal("10/200", ps.text_exp.text);
        Assert.Equal(1, w.fever_now);
        Assert.Equal(1, inv.inven_arr[0].stats);
        Assert.Equal(0, inv.inven_arr[0].item);
        // The drop count is random, so only the range 1 to 3 is fixed.
        Assert.InRange(inv.inven_arr[0].item_num, 1, 3);
        Assert.True(w.itemget_icon_spanner[0].activeSelf);
        Assert.Equal(1, q.quest_arr[28].achievement_ing);

        // The next drop stacks on the same item.
        int first = inv.inven_arr[0].item_num;
        // Reactivating the destroyed mob sends it OnEnable, which lets the same mob be killed
        // again.
        mob(0).gameObject.SetActive(true);
        send("mob_0 OnTriggerEnter2D attack");
        // The second drop is added to slot 0 instead of opening slot 1, and player_weight equals
        // that total, one per item, since slot 0 holds everything carried.
        Assert.InRange(inv.inven_arr[0].item_num, first + 1, first + 3);
        Assert.Equal(0, inv.inven_arr[1].stats);
        Assert.Equal(inv.inven_arr[0].item_num, w.player_weight);
    }

    [Fact]
    public void loot_goes_to_the_first_empty_slot_and_not_past_a_full_cart_or_inventory()
    {
        fresh();
        ps.buff_ATKPlus = 1000;
        // Slot 0 holds item 5, so mob 0's item 0 cannot stack there and goes to slot 1.
        slot(0, 5, 1);
        send("mob_0 OnTriggerEnter2D attack");
        Assert.Equal(0, inv.inven_arr[1].item);
        Assert.Equal(1, inv.inven_arr[1].stats);

        // Slots 0 to 29 filled with item 5 leave no place for the next drop, and the message
        // expected is said(1).
        for (int i = 0; i < 30; i++)
        {
            slot(i, 5, 1);
        }
        mob(0).gameObject.SetActive(true);
        send("mob_0 OnTriggerEnter2D attack");
        Assert.Equal(said(1), message());

        // Weight 50 is expected to count as a full cart; with the slots still full, the message
        // expected is said(0).
        w.player_weight = 50;
        mob(0).gameObject.SetActive(true);
        send("mob_0 OnTriggerEnter2D attack");
        Assert.Equal(said(0), message());
    }

    [Fact]
    public void the_final_mob_opens_the_ending_and_saves_it()
    {
        fresh();
        ps.buff_ATKPlus = 10000;
        // A bonus of 10000 kills mob 45 in one hit, which is expected to open popup 20 and set
        // ending_complete.
        send("mob_45 OnTriggerEnter2D attack");
        Assert.True(w.popup_arr[20].activeSelf);
        Assert.Equal(1, singletone.Instance.ending_complete);
        // restart clears the singleton's instance through reflection, so the 1 read afterwards
        // comes from the saved prefs and not from the old object.
        restart();
        Assert.Equal(1, singletone.Instance.ending_complete);
    }

    [Fact]
    public void the_health_bar_shows_near_the_player_and_resets_when_the_mob_shows_again()
    {
        fresh();
        object_mob_script m = mob(0);
        // The frame follows the player entering and leaving range, but after a hit, leaving no
        // longer hides it.
        send("mob_0 OnTriggerEnter2D player");
        Assert.True(m.hp_frame.activeSelf);
        send("mob_0 OnTriggerExit2D player");
        Assert.False(m.hp_frame.activeSelf);
        send("mob_0 OnTriggerEnter2D attack");
        send("mob_0 OnTriggerExit2D player");
        Assert.True(m.hp_frame.activeSelf);

        // Hiding and showing again resets the frame to hidden and the bar to full scale 1.
        m.gameObject.SetActive(false);
        m.gameObject.SetActive(true);
        Assert.False(m.hp_frame.activeSelf);
        Assert.Equal(1, m.hp_bar.transform.localScale.x);
        // From full health, 15 or 25 damage leaves 15 or 5, so mob 0 starts at 30 health.
        send("mob_0 OnTriggerEnter2D attack");
        Assert.True(m.hp == 15 || m.hp == 5);
    }

    [Fact]
    public void a_spot_entered_by_the_player_sets_the_target()
    {
        fresh();
        // An attack entering spot 1 sets house_in_out_target to 1; a player entering then sets the
        // target vector and GPS target and puts house_in_out_target back to 0.
        send("spot_1 OnTriggerEnter2D attack");
        Assert.Equal(1, w.house_in_out_target);
        send("spot_1 OnTriggerEnter2D player");
        Assert.Equal(100, h.script._player.target_spot_vector.x);
        Assert.Equal(1, w.playerGPS_target);
        Assert.Equal(0, w.house_in_out_target);
    }

    [Fact]
    public void the_time_away_is_saved_at_quit_and_clamped_at_the_next_start()
    {
        fresh();
        // With the prefs file deleted, Interval starts at 0.
        Assert.Equal(0, w.Interval);
        // quit() saves the time, and the restart straight after is expected to give an Interval
        // between 0 and 5 seconds.
        Program.quit();
        restart();
        Assert.InRange(w.Interval, 0, 5);

        // now is whole seconds since a fixed local-time epoch, the scale the test expects
        // Last_playtime_GM to be stored in.
        long now = (long)(DateTime.Now - new DateTime(2017, 1, 1)).TotalSeconds;
        // Save must follow SetString, because restart drops the in-memory prefs and the next run
        // reads only PlayerPrefs.txt.
        SecurityPlayerPrefs.SetString("Last_playtime_GM", (now - 200000).ToString());
        SecurityPlayerPrefs.Save();
        restart();
        // 200000 seconds away is expected to be clamped to 100000.
        Assert.Equal(100000, w.Interval);

        SecurityPlayerPrefs.SetString("Last_playtime_GM", (now + 1000).ToString());
        SecurityPlayerPrefs.Save();
        restart();
        // A saved time 1000 seconds in the future gives 0, not a negative Interval.
        Assert.Equal(0, w.Interval);
    }

    [Fact]
    public void a_full_fever_gauge_gives_the_bonus_until_fever_end()
    {
        fresh();
        // The gauge fills at 10: after 9 there is no bonus, and the tenth point gives 50 and
        // empties the gauge.
        w.plus_fever(9);
        Assert.Equal(0, ps.buff_Fever_ATKPlus);
        w.plus_fever(1);
        Assert.Equal(50, ps.buff_Fever_ATKPlus);
        Assert.Equal(0, w.fever_now);
        // The Animator stub prints "object > trigger", so this line shows that the fever trigger
        // was set.
        Assert.Contains("fever_anim > fever", screen.ToString());
        send("mob_45 OnTriggerEnter2D attack");
        // Fever adds a flat 50, giving 15 + 50 = 65 or 25 + 50 = 75, not doubled on a critical hit
        // as the atk_plus bonus is.
        Assert.True(mob(45).hp == 930 - 65 || mob(45).hp == 930 - 75);
        send("world fever_end");
        Assert.Equal(0, ps.buff_Fever_ATKPlus);
    }

    [Fact]
    public void tutorial_guides_show_from_the_start_and_steps_6_and_7_move_on()
    {
        fresh();
        Assert.True(h.script._tuto.tutorial_arr[0].guide.activeSelf);
        // Setting step 6 directly and selling everything at the junk shop moves the tutorial to 7;
        // the restart shows that step 7 was saved and its guide is up.
        singletone.Instance.On_tutorial = 6;
        st.sellall_junkshop();
        Assert.Equal(7, singletone.Instance.On_tutorial);
        restart();
        Assert.True(h.script._tuto.tutorial_arr[7].guide.activeSelf);
        // playerGPS 1 puts the player away from home, since home_teleport from the start only
        // gives said(3) in store_tests.
        w.playerGPS = 1;
        st.home_teleport();
        Assert.Equal(8, singletone.Instance.On_tutorial);
        Assert.False(h.script._tuto.tutorial_arr[7].guide.activeSelf);
        restart();
        Assert.Equal(8, singletone.Instance.On_tutorial);
    }
}
