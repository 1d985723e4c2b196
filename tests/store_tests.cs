/*
 * Checks each store action through text commands: a click_target command picks an entry, a buy,
 * sell or upgrade command spends gold, diamonds, drug, skill points or items, and a refusal is
 * checked as the system message said(n). The traced numbers start from a fresh game's 1000 gold,
 * 30 diamonds and 100 drug, as the first purchases in these tests show. Some random rolls are made
 * certain by setting success rates to 100 or 0, while the cookie gamble is checked over many
 * rounds. Saved results are checked with restart().
 */
using Xunit;
using static game;

public class store_tests
{
    [Fact]
    public void a_skill_costs_3_points_up_to_its_maximum()
    {
        fresh();
        // A fresh game has too few points for the 3-point skill, so the first upgrade gives
        // said(11); with 4 points it costs 3 and leaves 1.
        send("store click_target_status 0");
        Assert.Equal("3 point", st.text_price_status.text);
        send("store upgrade_status");
        Assert.Equal(said(11), message());
        ps.skill_point = 4;
        send("store upgrade_status");
        Assert.Equal(1, ps.player_arr[0].player_skilllevel);
        Assert.Equal(1, ps.skill_point);
        // Skill 0 at level 1 is expected to change the HP text to "80/120".
        Assert.Equal("80/120", w.text_HP.text);

        // At level 10 the price reads max, and an upgrade gives said(7) without taking the 3
        // points.
        ps.player_arr[0].player_skilllevel = 10;
        ps.skill_point = 3;
        send("store click_target_status 0");
        Assert.Equal("max", st.text_price_status.text);
        send("store upgrade_status");
        Assert.Equal(said(7), message());
        Assert.Equal(3, ps.skill_point);
    }

    [Fact]
    public void pub_food_heals_only_below_the_maximum()
    {
        fresh();
        // Food 1 costs 100 and heals to the maximum of 100; a second buy at full HP charges
        // nothing.
        send("store click_target_pub 1");
        Assert.Equal("100", st.list_store_arr[1].text_price.text);
        send("store buy_pub_item");
        Assert.Equal(100, w.player_HP);
        Assert.Equal(900, w.gold);
        send("store buy_pub_item");
        Assert.Equal(900, w.gold);
        // With 99 gold, one short of the price, the buy is refused with said(13) and HP stays 0.
        w.player_HP = 0;
        w.gold = 99;
        send("store buy_pub_item");
        Assert.Equal(said(13), message());
        Assert.Equal(0, w.player_HP);
    }

    [Fact]
    public void store_goods_go_into_the_first_empty_pocket()
    {
        fresh();
        w.gold = 100000;
        // Pocket 0 marked used sends the first purchase, item 11 from entry 2, into pocket 1 for
        // 600 gold.
        inv.pocket_arr[0].stats = 1;
        send("store click_target_store 2");
        send("store buy_store_item");
        Assert.Equal(11, inv.pocket_arr[1].item);
        Assert.True(inv.pocket_arr[1].img_item.gameObject.activeSelf);
        Assert.Equal(100000 - 600, w.gold);
        // Of the next two buys only one is charged, filling pocket 2; the other finds no free
        // pocket and gives said(2), so 1200 is spent in all.
        send("store buy_store_item");
        send("store buy_store_item");
        Assert.Equal(said(2), message());
        Assert.Equal(100000 - 1200, w.gold);
    }

    [Fact]
    public void the_cookie_gamble_takes_the_price_and_a_win_pays_2_or_3_times()
    {
        fresh();
        // 50 gold is below the 100 price, which gives said(13) and leaves the popup closed.
        w.gold = 50;
        send("store buy_cookie");
        Assert.Equal(said(13), message());
        Assert.False(w.popup_arr[0].activeSelf);
        w.gold = 1000000;
        foreach (int choice in new[] { 0, 1 })
        {
            // Forty rounds per choice: the choice takes 100 at once, and the result either keeps
            // that loss or ends 100 × (choice + 1) above the gold before, that is 200 back for
            // choice 0 and 300 for choice 1.
            int wins = 0, losses = 0;
            for (int i = 0; i < 40; i++)
            {
                send("store buy_cookie");
                Assert.True(w.popup_arr[0].activeSelf);
                int gold = w.gold;
                send("store btn_cookie_choice " + choice);
                Assert.Equal(gold - 100, w.gold);
                send("store cookie_result_event");
                if (w.gold == gold - 100) { losses++; }
                else { Assert.Equal(gold + 100 * (choice + 1), w.gold); wins++; }
            }
            // Both outcomes must turn up in the 40 random rounds of each choice.
            Assert.True(wins > 0 && losses > 0);
        }
        // After the 80 rounds, quest 25 is done.
        Assert.Equal(1, q.quest_arr[25].stats);
    }

    [Fact]
    public void equipment_upgrades_with_gold_or_diamonds_roll_over_and_are_saved()
    {
        fresh();
        ps.equip_arr[1].grade = 2;
        // Equipment 1 at grade 2 shows a diamond price of 13, and equipment 0 a price of 9 with a
        // 90% success rate.
        send("store click_target_edison 1");
        Assert.Equal("13", st.equip_upgrade_dia_price.text);
        send("store click_target_edison 0");
        Assert.Equal("9", st.equip_upgrade_dia_price.text);
        Assert.Equal("90%", st.text_SuccessRate_edison.text);

        // Rates of 100 for gold and 0 for diamonds make the next two upgrades certain: the gold
        // one costs 500 and raises the level to 1, the diamond one costs 9 (30 to 21) and leaves
        // the level at 1.
        ps.equip_arr[0].success_rate[0] = 100;
        ps.equip_arr[0].success_rate_P[0] = 0;
        send("store upgrade_edison_item");
        Assert.Equal(500, w.gold);
        send("store result_edison");
        Assert.Equal(1, ps.equip_arr[0].level);
        Assert.Equal("9", st.list_upgrade_equip_arr[0].after_effect.text);

        send("store upgrade_edison_item_P");
        Assert.Equal(21, w.dia);
        send("store result_edison");
        Assert.Equal(1, ps.equip_arr[0].level);

        // From level 9 a success rolls over to level 0 of the next grade, 1.
        ps.equip_arr[0].level = 9;
        send("store upgrade_edison_item");
        send("store result_edison");
        Assert.Equal(0, ps.equip_arr[0].level);
        Assert.Equal(1, ps.equip_arr[0].grade);

        // Level 9 of grade 4 is refused with said(7) for both gold and diamonds, and nothing is
        // charged even with a million of each.
        ps.equip_arr[0].level = 9;
        ps.equip_arr[0].grade = 4;
        w.gold = w.dia = 1000000;
        send("store upgrade_edison_item");
        Assert.Equal(said(7), message());
        send("store upgrade_edison_item_P");
        Assert.Equal(said(7), message());
        Assert.Equal(1000000, w.gold);
        Assert.Equal(1000000, w.dia);

        // The restart brings back grade 1 and level 0 from the last upgrade result, not the grade
        // 4 and level 9 written straight into the fields.
        restart();
        Assert.Equal(1, ps.equip_arr[0].grade);
        Assert.Equal(0, ps.equip_arr[0].level);
    }

    [Fact]
    public void a_cart_upgrade_costs_diamonds_and_raises_the_capacity()
    {
        fresh();
        // A certain cart upgrade costs 5 diamonds and raises the capacity shown in "0/55"; with 4
        // diamonds it gives said(10).
        ps.equip_arr[2].success_rate[0] = 100;
        send("store upgrade_cart");
        Assert.Equal(25, w.dia);
        send("store result_upgrade_cart");
        Assert.Equal(1, ps.equip_arr[2].level);
        Assert.Equal("0/55", w.text_weight.text);
        w.dia = 4;
        send("store upgrade_cart");
        Assert.Equal(said(10), message());
        restart();
        Assert.Equal(1, ps.equip_arr[2].level);
    }

    [Fact]
    public void the_dealer_refreshes_for_5_diamonds_and_sells_a_stack_once()
    {
        fresh();
        // A refresh costs 5 diamonds, and entry 2 is expected to hold item 13 afterwards.
        send("store btn_refresh_dealer");
        Assert.Equal(25, w.dia);
        store_stats.dealer d = st.dealer_arr[1];
        Assert.Equal(d.item_num.ToString(), d.text_item_num.text);
        Assert.Equal(13, st.dealer_arr[2].item);
        // Slot 0 already holds 2 of entry 1's item, so the purchase stacks onto it; it costs 3
        // diamonds and marks the entry sold out, and a second buy charges nothing.
        slot(0, d.item, 2);
        send("store click_target_dealer 1");
        send("store buy_dealer_item");
        Assert.Equal(2 + d.item_num, inv.inven_arr[0].item_num);
        Assert.Equal(22, w.dia);
        Assert.True(d.sold_out.activeSelf);
        send("store buy_dealer_item");
        Assert.Equal(22, w.dia);

        // Entry 2's item 13 goes to pocket 0 rather than the inventory, for 10 diamonds (22 to
        // 12).
        send("store click_target_dealer 2");
        send("store buy_dealer_item");
        Assert.Equal(13, inv.pocket_arr[0].item);
        Assert.Equal(12, w.dia);
        w.dia = 4;
        // With 4 diamonds the refresh gives said(10).
        send("store btn_refresh_dealer");
        Assert.Equal(said(10), message());
    }

    [Fact]
    public void the_junk_shop_sells_unlocked_slots_by_the_level_multiplier()
    {
        fresh();
        ps.player_level = 5;
        slot(0, 9, 4);
        slot(1, 20, 2);
        // Slot 1 is selected and locked before selling, so only slot 0 is free to sell.
        send("inven click_target_inven 1");
        send("inven btn_lock_item");
        Assert.True(inv.inven_arr[1].icon_lock.activeSelf);
        send("store sellall_junkshop");
        // Item 9 sells for 55, times 4, times level 5 halved.
        Assert.Equal(1000 + 55 * 4 * 2, w.gold);
        // Level 5 halved gives 2 in whole numbers, so 55 × 4 × 2 = 440 and gold goes from 1000 to
        // 1440; the locked slot keeps its 2, and quest 11 counts the 4 sold.
        Assert.Equal(0, inv.inven_arr[0].stats);
        Assert.Equal(2, inv.inven_arr[1].item_num);
        Assert.Equal(4, q.quest_arr[11].achievement_ing);
        // Selling the selected slot while it is locked does nothing.
        send("store sell_junkshop");
        Assert.Equal(2, inv.inven_arr[1].item_num);

        // The lock button pressed again unlocks slot 1; at level 1 item 20 sells for 110 each with
        // a factor of 1, so 1440 + 220 = 1660, and the sell price text goes back to 0.
        send("inven btn_lock_item");
        ps.player_level = 1;
        send("store sell_junkshop");
        Assert.Equal(1440 + 110 * 2, w.gold);
        Assert.Equal(0, inv.inven_arr[1].stats);
        Assert.Equal("0", w.text_sellprice.text);
    }

    [Fact]
    public void teleports_go_home_or_to_a_map_within_the_rules()
    {
        fresh();
        // At home, playerGPS 0, a home teleport gives said(3).
        send("store home_teleport");
        Assert.Equal(said(3), message());
        send("store click_target_map 3");
        // Map 3 at level 1 gives said(9); at level 5 with time_stats 3 it gives said(17), and with
        // time_stats 0 it goes through.
        send("store buy_map_teleport");
        Assert.Equal(said(9), message());
        ps.player_level = 5;
        w.time_stats = 3;
        send("store buy_map_teleport");
        Assert.Equal(said(17), message());
        w.time_stats = 0;
        send("store buy_map_teleport");
        // The teleport moves the player to map 3 at x 300, puts the player outside, takes 1
        // diamond (30 to 29) and counts quest 10; teleporting again to the same map gives said(3).
        Assert.Equal(3, w.playerGPS);
        Assert.Equal(300, h.script._player.player_object.position.x);
        Assert.True(w.house_in_out);
        Assert.True(w.outside_object.activeSelf);
        Assert.Equal(29, w.dia);
        Assert.Equal(1, q.quest_arr[10].achievement_ing);
        send("store buy_map_teleport");
        Assert.Equal(said(3), message());

        send("store home_teleport");
        // Going home sets playerGPS and x back to 0, brings the player inside and shows the house.
        Assert.Equal(0, w.playerGPS);
        Assert.Equal(0, h.script._player.player_object.position.x);
        Assert.False(w.house_in_out);
        Assert.True(w.house_object.activeSelf);
    }

    [Fact]
    public void a_teleport_without_diamonds_says_so()
    {
        fresh();
        w.dia = 0;
        send("store click_target_map 1");
        send("store buy_map_teleport");
        // With no diamonds even map 1 gives said(10), and playerGPS stays 0.
        Assert.Equal(said(10), message());
        Assert.Equal(0, w.playerGPS);
    }

    [Fact]
    public void a_vaccine_costs_its_discounted_price_and_refuses_in_order()
    {
        fresh();
        // Unique item 6 is set and checked first, which the discounted charge below is expected to
        // come from.
        all.unique_item_arr[6].get = 1;
        w.check_unique_item();
        send("store click_target_vaccine 1");
        w.gold = 1999;
        // Refusals come in the order gold, drug, generator: 1999 gold gives said(13) although the
        // charge below is 1600, and 199 drug gives said(14) although 160 is taken, so both checks
        // are expected against the full 2000 and 200.
        send("store make_vaccine");
        Assert.Equal(said(13), message());
        w.gold = 5000;
        w.drug = 199;
        send("store make_vaccine");
        Assert.Equal(said(14), message());
        w.drug = 500;
        send("store make_vaccine");
        Assert.Equal(said(20), message());
        w.generator = 800;
        send("store make_vaccine");
        // 2000 gold and 200 drug less 20%.
        Assert.Equal(3400, w.gold);
        Assert.Equal(340, w.drug);
        // The generator's 400 is not discounted: 800 leaves 400.
        Assert.Equal(400, w.generator);
        // The vaccine starts a zombie change for group 1 and unlocks an achievement; a second
        // vaccine while the change is on gives said(18).
        Assert.Equal(1, w.zombie_change_ing);
        Assert.Equal(1, w.zombie_change_group);
        Assert.Contains("achievement ACHIEVEMENT_ID_VACCINE_1", screen.ToString());
        send("store make_vaccine");
        Assert.Equal(said(18), message());
        send("world zombie_change_end");
        Assert.Equal(0, w.zombie_change_ing);
        // After zombie_change_end, zombie_stats[0] set to 7 gives said(8).
        w.zombie_stats[0] = 7;
        send("store make_vaccine");
        Assert.Equal(said(8), message());
    }

    [Fact]
    public void a_machine_takes_materials_up_to_its_maximum_levels_up_and_is_saved()
    {
        fresh();
        slot(0, 0, 12);
        slot(1, 1, 3);
        // Slot 2's 9 of item 1 is locked and must stay; only slots 0 and 1 can be used.
        slot(2, 1, 9, 1);
        send("store btn_machine_upgrade 0");
        // Machine 0 takes 10 of the 12 item 0 and all 3 unlocked item 1, short of the 5 needed, so
        // "3/5" shows.
        Assert.Equal(2, inv.inven_arr[0].item_num);
        Assert.Equal(0, inv.inven_arr[1].stats);
        Assert.Equal(9, inv.inven_arr[2].item_num);
        Assert.Equal("3/5", all.machine_arr[0].text_item1.text);
        // Two more item 1 complete the level: level 1, the first counter reset with its next
        // target 15, and an achievement line.
        slot(1, 1, 2);
        send("store btn_machine_upgrade 0");
        Assert.Equal(1, w.machine_level[0]);
        Assert.Equal(0, all.machine_arr[0].item0_now);
        Assert.Equal("0/15", all.machine_arr[0].text_item0.text);
        Assert.Contains("achievement ACHIEVEMENT_ID_MACHINE_0", screen.ToString());
        // At level 1 the first counter takes the 4 of item 2, and restart shows that both the
        // level and this partial count were saved.
        slot(1, 2, 4);
        send("store btn_machine_upgrade 0");
        restart();
        Assert.Equal(1, w.machine_level[0]);
        Assert.Equal(4, all.machine_arr[0].item0_now);
    }

    [Fact]
    public void npc_trades_and_the_exchange_swap_at_their_rates()
    {
        fresh();
        // With the starting 1000 gold trade 0 is refused; with 500000 it takes all of it for 1000
        // drug.
        send("store btn_npc_trade0");
        Assert.Equal(said(13), message());
        w.gold = 500000;
        send("store btn_npc_trade0");
        Assert.Equal(0, w.gold);
        Assert.Equal(1100, w.drug);
        // Trade 1 gives 50000 gold for 1 diamond, trade 2 gives 250000 gold for 500 drug, and
        // exchange 1 gives 1000 drug for 5 diamonds.
        send("store btn_npc_trade1");
        Assert.Equal(50000, w.gold);
        Assert.Equal(29, w.dia);
        send("store btn_npc_trade2");
        Assert.Equal(300000, w.gold);
        Assert.Equal(600, w.drug);
        send("store btn_npc_exchange_1");
        Assert.Equal(1600, w.drug);
        Assert.Equal(24, w.dia);

        // Trade 3 needs item 9 in a pocket: without it said(12); with it in pocket 2 the pocket is
        // emptied and the fever gauge gains 1.
        send("store btn_npc_trade3");
        Assert.Equal(said(12), message());
        inv.pocket_arr[2].stats = 1;
        inv.pocket_arr[2].item = 9;
        send("store btn_npc_trade3");
        Assert.Equal(0, inv.pocket_arr[2].stats);
        Assert.Equal(1, w.fever_now);

        // Mob 45 drops items 45, 47 and 48 into slots 0, 1 and 2; a locked stack is kept.
        ps.buff_ATKPlus = 10000;
        send("mob_45 OnTriggerEnter2D attack");
        // Trade 4 takes item 47, so with slot 1 locked it pays nothing; an unlocked single 47 pays
        // 3 diamonds and empties the slot.
        inv.inven_arr[1].Lock_item = 1;
        send("store btn_npc_trade4");
        Assert.Equal(24, w.dia);
        slot(1, 47, 1);
        send("store btn_npc_trade4");
        Assert.Equal(27, w.dia);
        Assert.Equal(0, inv.inven_arr[1].stats);
        // Trade 5 likewise skips locked slot 2; unlocked, it takes one item 48 for 2000 drug.
        inv.inven_arr[2].Lock_item = 1;
        send("store btn_npc_trade5");
        Assert.Equal(1600, w.drug);
        inv.inven_arr[2].Lock_item = 0;
        int left = inv.inven_arr[2].item_num - 1;
        send("store btn_npc_trade5");
        Assert.Equal(3600, w.drug);
        Assert.Equal(left, inv.inven_arr[2].item_num);
        // Quest 17 stands at 7, the number of trades that went through: trades 0 to 5 and the
        // exchange, none of the refused attempts.
        Assert.Equal(7, q.quest_arr[17].achievement_ing);
    }
}
