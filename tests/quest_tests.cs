/*
 * Checks the quest screen through the game helpers: tab switching, daily missions counted with
 * quest_plus and paid by btn_quest_reward, activity missions counted with quest_sub_plus and paid
 * by btn_quest_sub_reward, and unique quests that consume inventory items. Each test starts fresh,
 * and most end with restart() to show that counts, reward states and won unique items come back
 * from the saved prefs. As the asserts trace, a mission's stats is 1 once its target is reached
 * and 2 once it has been paid.
 */
using Xunit;
using static game;

public class quest_tests
{
    [Fact]
    public void tabs_0_and_2_or_1_and_3_show()
    {
        fresh();
        send("quest tab_quest 1");
        // Tab 1 shows tabs 1 and 3, and tab 0 shows tabs 0 and 2.
        Assert.Equal(new[] { false, true, false, true }, System.Array.ConvertAll(q.tab_arr, t => t.activeSelf));
        send("quest tab_quest 0");
        Assert.Equal(new[] { true, false, true, false }, System.Array.ConvertAll(q.tab_arr, t => t.activeSelf));
    }

    [Fact]
    public void a_daily_mission_counts_clamps_pays_once_and_comes_back_at_the_next_start()
    {
        fresh();
        // Mission 9 targets 50: 5 shows "5/50" with the alarm still off, and 60 more is held at
        // 50, marks the mission done and turns the alarm on.
        q.quest_plus(9, 5);
        Assert.Equal("5/50", q.quest_arr[9].text_ing.text);
        Assert.False(q.quest_alarm.activeSelf);
        q.quest_plus(9, 60);
        Assert.Equal(50, q.quest_arr[9].achievement_ing);
        Assert.Equal(1, q.quest_arr[9].stats);
        Assert.True(q.quest_alarm.activeSelf);

        // Two presses pay only once: diamonds go from the starting 30 to 35, and the second press
        // leaves 35 with stats at 2.
        send("quest btn_quest_reward 9");
        send("quest btn_quest_reward 9");
        Assert.Equal(35, w.dia);
        Assert.Equal(2, q.quest_arr[9].stats);
        Assert.True(q.quest_arr[9].icon_rewarded.activeSelf);
        // The GPGS stub prints each achievement id it is given, so this line shows the unlock call
        // was made.
        Assert.Contains("achievement ACHIEVEMENT_ID_1", screen.ToString());

        // Mission 2 rewards unique item 2.
        q.quest_plus(2, 30);
        send("quest btn_quest_reward 2");
        Assert.Equal(1, all.unique_item_arr[2].get);
        Assert.True(all.unique_item_arr[2].icon_get.activeSelf);

        // After restart, stats 2 and the full "50/50" are read back, and one more quest_plus still
        // stays at 50.
        restart();
        Assert.Equal(2, q.quest_arr[9].stats);
        Assert.Equal("50/50", q.quest_arr[9].text_ing.text);
        Assert.Equal(1, all.unique_item_arr[2].get);
        q.quest_plus(9, 1);
        Assert.Equal(50, q.quest_arr[9].achievement_ing);
    }

    [Fact]
    public void activity_missions_pay_by_type_level_up_to_50_and_come_back()
    {
        fresh();
        // Ten counts fill activity mission 0, which turns the alarm on.
        for (int i = 0; i < 10; i++)
        {
            q.quest_sub_plus(0);
        }
        Assert.True(q.quest_alarm.activeSelf);
        // The reward adds 1000 to the starting 1000 gold, resets now to 0, raises the level to 1
        // and shows the next reward of 1,500; pressing again with now at 0 pays nothing.
        send("quest btn_quest_sub_reward 0");
        Assert.Equal(2000, w.gold);
        Assert.Equal(0, q.quest_sub_arr[0].now);
        Assert.Equal(1, q.quest_sub_arr[0].level);
        Assert.Equal("1,500", q.quest_sub_arr[0].text_reward.text);
        Assert.False(q.quest_sub_arr[0].icon_alarm.activeSelf);
        send("quest btn_quest_sub_reward 0");
        Assert.Equal(2000, w.gold);

        // At level 50 a full mission still pays, 10 diamonds over the starting 30, but the level
        // stays 50.
        q.quest_sub_arr[2].level = 50;
        q.quest_sub_arr[2].now = 10;
        send("quest btn_quest_sub_reward 2");
        Assert.Equal(30 + 5 + 5, w.dia);
        Assert.Equal(50, q.quest_sub_arr[2].level);

        // One count on mission 1 before the restart shows that partial progress is saved as well
        // as levels.
        q.quest_sub_plus(1);
        restart();
        Assert.Equal(1, q.quest_sub_arr[0].level);
        Assert.Equal(1, q.quest_sub_arr[1].now);
        Assert.Equal(50, q.quest_sub_arr[2].level);
    }

    [Fact]
    public void a_drug_mission_shows_the_reward_it_pays()
    {
        fresh();
        q.quest_sub_arr[1].level = 3;
        // At level 3 the drug mission shows 160, and paying it adds exactly that to the starting
        // 100.
        q.quest_sub_plus(1);
        Assert.Equal("160", q.quest_sub_arr[1].text_reward.text);
        q.quest_sub_arr[1].now = 10;
        send("quest btn_quest_sub_reward 1");
        Assert.Equal(100 + 160, w.drug);
    }

    [Fact]
    public void a_unique_quest_takes_items_up_to_its_maximum_and_gives_its_item()
    {
        fresh();
        // Slots hold 4 and 8 of item 0 with item 5 between; quest 0 takes all 4 from slot 0,
        // emptying it, and 6 from slot 2, stopping at its maximum of 10 and leaving 2, while item
        // 5 is untouched.
        slot(0, 0, 4);
        slot(1, 5, 3);
        slot(2, 0, 8);
        send("quest btn_unique_quest 0");
        Assert.Equal(10, q.unique_quest_arr[0].now);
        Assert.Equal(0, inv.inven_arr[0].stats);
        Assert.Equal(3, inv.inven_arr[1].item_num);
        Assert.Equal(2, inv.inven_arr[2].item_num);
        // Completing quest 0 gives unique item 0, with an effect of 0.5.
        Assert.Equal(1, q.unique_quest_arr[0].completed);
        Assert.Equal(0.5f, all.unique_item_arr[0].now_effect);

        // Quest 1 takes the 4 of item 1 and stays incomplete at "4/10"; restart brings back that
        // count as well as quest 0's completed state and its item.
        slot(3, 1, 4);
        send("quest btn_unique_quest 1");
        Assert.Equal("4/10", q.unique_quest_arr[1].text_gage.text);
        restart();
        Assert.Equal(1, all.unique_item_arr[0].get);
        Assert.True(q.unique_quest_arr[0].icon_completed.activeSelf);
        Assert.Equal(4, q.unique_quest_arr[1].now);
    }
}
