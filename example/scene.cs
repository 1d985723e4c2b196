/*
 * Builds every object and component in code, then fills their fields with the tables and UI links
 * the game scripts read. obj creates each GameObject, inactive unless asked, and records it in
 * objects under its name. add and field attach components on top of obj, and arr builds arrays by
 * index, so a slot such as inven_arr[3] gets objects named inven_arr_3_…. load assigns all of h's
 * part links first, then hands each part to its own load_ helper. Screen.loaded is set to true
 * only after the last pool is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene as the inspector would: each part on its own object, each UI object named after
/// the field that holds it (with the index after an array), and the tables' values.
/// </summary>
public static class scene
{
    /// <summary>
    /// Keyed by object name. obj overwrites an entry when a name repeats, so the later object wins.
    /// Program.send_all sends its messages to these values.
    /// </summary>
    public static Dictionary<string, GameObject> objects;

    public static void load()
    {
        // Stays false while load is building and becomes true only after the pools are added at
        // the end.
        UnityEngine.Screen.loaded = false;
        objects = new Dictionary<string, GameObject>();

        // h and world share this one object. Every other part gets an active object of its own
        // below.
        GameObject world_object = obj("world", true);
        h _h = world_object.AddComponent<h>();
        world _world = world_object.AddComponent<world>();
        // These links are what other scripts reach through h.script once h.Awake has run.
        _h._world = _world;
        _h._all_stats = obj("all_stats", true).AddComponent<all_stats>();
        _h._player_stats = obj("player_stats", true).AddComponent<player_stats>();
        _h._inven_stats = obj("inven", true).AddComponent<inven_stats>();
        _h._quest = obj("quest", true).AddComponent<quest_stats>();
        _h._store = obj("store", true).AddComponent<store_stats>();
        _h._tuto = obj("tuto", true).AddComponent<tuto_stats>();
        _h._map = obj("map", true).AddComponent<map_stats>();
        _h._player = obj("player", true).AddComponent<player_script>();
        _h._objPool = obj("pool", true).AddComponent<ObjectPoolManager>();
        _h._GPGS = obj("GPGS", true).AddComponent<GPGS>();

        // Each load_ helper writes only the part passed to it and creates its own named objects.
        load_world(_world);
        load_all_stats(_h._all_stats);
        load_player_stats(_h._player_stats);
        load_inven(_h._inven_stats);
        load_quest(_h._quest);
        load_store(_h._store);
        // Eight steps, each with an inactive guide. check_tutorial shows the guide of the current
        // step.
        _h._tuto.tutorial_arr = arr(8, i => new tuto_stats.tutorial { guide = obj("tutorial_arr_" + i + "_guide") });
        // Minimum player level per map: map 0 needs 0, map 1 needs 1, map 2 needs 3, map 3 needs
        // 5.
        _h._map.map_arr = arr(4, i => new map_stats.map { map_limit = new[] { 0, 1, 3, 5 }[i] });
        load_field(_h._player);
        // ObjectPoolManager.Get finds a pool by its source object's name, so these are the names
        // Get accepts. Sources stay inactive, while the folders that will hold the 16 copies each
        // are active.
        foreach (string pool_name in new[] { "gold_effect", "pill_effect", "ZHP_effect", "effect_broken", "field_coin_00" })
        {
            _h._objPool.pools.Add(new ObjectPool { source = obj(pool_name), maxAmount = 16, folder = obj(pool_name + "_folder", true) });
        }
        UnityEngine.Screen.loaded = true;
    }

    static void load_world(world w)
    {
        w.gold = 1000;
        w.dia = 30;
        w.drug = 100;
        w.player_HP = 80;
        // check_in_out treats any target but 0 as inside, so Start puts the player in the house,
        // matching the active house_object.
        w.house_in_out_target = 1;
        // One level per machine, both starting at 0. check_machine loops over this length and
        // indexes machine_arr with the same index. Load_machinedata overwrites the values by
        // position.
        w.machine_level = new int[2];
        w.zombie_stats = new int[4];
        w.object_hpbar_frame = arr(5, i => sprite("object_hpbar_frame_" + i));
        // The item-get popups start hidden because add is passed false.
        w.itemget_object = arr(5, i => add<Image>("itemget_object_" + i, false).gameObject);
        w.itemget_icon_spanner = arr(5, i => obj("itemget_icon_spanner_" + i));
        w.itemget_text = arr(5, i => add<Text>("itemget_text_" + i));
        w.anim_effect_04 = add<Animator>("anim_effect_04");
        w.cookieNupgrade_anim = add<Animator>("cookieNupgrade_anim");
        w.text_gold = add<Text>("text_gold");
        w.text_dia = add<Text>("text_dia");
        w.text_drug = add<Text>("text_drug");
        w.text_HP = add<Text>("text_HP");
        w.text_generator = add<Text>("text_generator");
        w.text_weight = add<Text>("text_weight");
        w.text_sellprice = add<Text>("text_sellprice");
        w.house_object = obj("house_object", true);
        w.outside_object = obj("outside_object");
        // With these values plus_fever fills the gauge in tenths, and the tenth point grants +50
        // attack through buff_Fever_ATKPlus.
        w.fever_max = 10;
        w.fever_ATKPlus = 50;
        w.fever_gage = add<Image>("fever_gage");
        w.fever_anim = add<Animator>("fever_anim");
        w.zombie_change_anim = arr(4, i => add<Animator>("zombie_change_anim_" + i));
        // One color per vaccine, in vaccine_arr order. vaccine_effect_color picks a color by
        // vaccine index.
        w.vaccine_color = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
        w.vaccine_effect = add<Image>("vaccine_effect");
        w.effect_arr = arr(9, i => add<Animator>("effect_arr_" + i));
        w.anim_effect = add<Animator>("anim_effect");
        // effect_systemtext picks a message by position; for example btn_stats_up shows 7 for "It
        // is at the maximum." and 11 for "Not enough skill points.". Inserting an entry would
        // shift every later index, "-" entries included.
        w.systemtext_arr = new[]
        {
            "The cart is full.", "The inventory is full.", "The pockets are full.", "You are already there.",
            "-", "-", "-", "It is at the maximum.", "The zombies cannot change now.", "Your level is too low.",
            "Not enough diamonds.", "Not enough skill points.", "You have no such item.", "Not enough gold.",
            "Not enough pills.", "-", "-", "You cannot teleport now.", "A vaccine is already working.", "-",
            "Not enough energy."
        };
        w.text_system = add<Text>("text_system");
        // effect_systemtext finds this Animator with GetComponent on text_system's object.
        w.text_system.gameObject.AddComponent<Animator>();
        w.audio_sound = w.gameObject.AddComponent<AudioSource>();
        // Clips are picked by index in sound_play; click_target_inven plays clip 2.
        w.sound_arr = arr(19, i => new AudioClip { name = "sound_arr_" + i });
        // All 21 popups start hidden. POP_enter_one, POP_exit_one and POP_clear toggle them by
        // index.
        w.popup_arr = arr(21, i => obj("popup_arr_" + i));
    }

    // Values made up by a loop where many rows are needed.
    static void load_all_stats(all_stats a)
    {
        // Mob i scales with its index. For mob 3: max_hp 90, grade 0, exp 50, fever_point 1,
        // drop_num 4. Even slots of drop_source hold (i + 5k) % 49, which stays inside
        // source_arr's 49 entries; odd slots hold 4.
        a.object_arr = arr(47, i => new all_stats.mob
        {
            max_hp = 30 + 20 * i,
            grade = i / 10,
            exp = 20 + 10 * i,
            fever_point = 1 + i % 3,
            drop_num = 1 + i % 5,
            drop_source = arr(10, k => k % 2 == 0 ? (i + k * 5) % 49 : 4)
        });
        // Mob 45 also drops items 47 and 48, which npc trades 4 and 5 take.
        a.object_arr[45].drop_num = 3;
        // Slots 2 and 4 are even slots, the ones holding item numbers.
        a.object_arr[45].drop_source[2] = 47;
        a.object_arr[45].drop_source[4] = 48;
        // Machine 0 gives (level+1)·100 and machine 1 gives (level+1)·10, so machine 0 at level 4
        // gives 500.
        a.machine_arr = arr(2, m => new all_stats.machine
        {
            num = arr(10, l => (l + 1) * (m == 0 ? 100 : 10)),
            text_level = add<Text>("machine_arr_" + m + "_text_level"),
            text_item0 = add<Text>("machine_arr_" + m + "_text_item0"),
            text_item1 = add<Text>("machine_arr_" + m + "_text_item1")
        });
        // Nine rows, for levels 0 to 8, each with one column per machine. At level 2, machine 1
        // needs item0 24 up to 20 and item1 25 up to 15.
        a.machine_upgrade_arr = arr(9, l => new all_stats.machine_upgrade
        {
            item0 = new[] { 2 * l, 2 * l + 20 },
            item1 = new[] { 2 * l + 1, 2 * l + 21 },
            item0_max = new[] { 10 + 5 * l, 10 + 5 * l },
            item1_max = new[] { 5 + 5 * l, 5 + 5 * l }
        });
        // Unique item 8's 20 is added to cart capacity in check_weight once the item is owned.
        float[] effects = { 0.5f, 1, 1, 10, 1, 1, 0.2f, 1, 20 };
        a.unique_item_arr = arr(9, i => new all_stats.unique_item { effect = effects[i], icon_get = obj("unique_item_arr_" + i + "_icon_get") });
        // Source 47 gets grade 5 and sells for 245. check_invenprice multiplies sell_price by the
        // slot count.
        a.source_arr = arr(49, i => new all_stats.source { sprite = sprite("source_" + i), grade = 1 + i / 10, sell_price = 10 + 5 * i });
        // Items 0–3 get type_effect 0 and the rest 1. Item 13, the dealer's fixed pocket item,
        // lists a buy_price of 700.
        a.item_arr = arr(14, i => new all_stats.item { buy_price = 50 * (i + 1), type_effect = i < 4 ? 0 : 1, effect = 10 * (i + 1), sprite = sprite("item_" + i) });
        a.vaccine_arr = arr(4, i => new all_stats.vaccine { gold = 1000 * (i + 1), drug = 100 * (i + 1) });
        a.cookie_price_arr = new[] { 100, 1000, 10000 };
    }

    static void load_player_stats(player_stats p)
    {
        // Skill 0 is health and skill 1 is attack. At health skill level 3, check_PlayerhelthData
        // shows a maximum of 100 + 3·20 = 160.
        p.player_arr = new[]
        {
            new player_stats.player { basic_effect = 100, level_per_effect = 20, max_skilllevel = 10 },
            new player_stats.player { basic_effect = 10, level_per_effect = 2, max_skilllevel = 10 }
        };
        // Equipment 2 is the cart, whose capacity comes from basic_per_grade. Every array has five
        // entries, one per grade 0..4. Cart grade 1 at level 3 holds 100 + 3·5 = 115.
        p.equip_arr = arr(3, e => new player_stats.equip
        {
            effect_per_level = e == 2 ? 5 : 2,
            basic_per_grade = e == 2 ? new[] { 50, 100, 150, 200, 250 } : new[] { 5, 25, 50, 100, 200 },
            success_rate = new[] { 90, 70, 50, 30, 10 },
            success_rate_P = new[] { 100, 90, 80, 60, 40 },
            price = e == 2 ? new[] { 5, 10, 20, 40, 80 } : new[] { 500, 2000, 8000, 30000, 100000 }
        });
        // level_exp[i] is 100·i, so level 1 needs 100 exp and level 2 needs 200.
        p.player_level = 1;
        p.level_exp = arr(100, i => 100 * i);
        p.text_level = add<Text>("text_level");
        p.text_exp = add<Text>("text_exp");
        p.text_point = add<Text>("text_point");
        p.audio_effect = p.gameObject.AddComponent<AudioSource>();
        p.effectsound_arr = arr(10, i => new AudioClip { name = "effectsound_arr_" + i });
    }

    static void load_inven(inven_stats v)
    {
        // Thirty slots whose item images start hidden. check_inven shows an image only for a used
        // slot.
        v.inven_arr = arr(30, i => new inven_stats.inven
        {
            img_item = add<Image>("inven_arr_" + i + "_img_item", false),
            text_item_num = add<Text>("inven_arr_" + i + "_text_item_num"),
            icon_lock = obj("inven_arr_" + i + "_icon_lock"),
            selected = obj("inven_arr_" + i + "_selected")
        });
        v.pocket_arr = arr(3, i => new inven_stats.pocket { img_item = add<Image>("pocket_arr_" + i + "_img_item", false) });
    }

    static void load_quest(quest_stats q)
    {
        // Quest i asks for unique item i and rewards unique item 0, 3 or 8. Item 8 is the one that
        // raises cart capacity.
        int[] unique_reward = { 0, 3, 8 };
        q.unique_quest_arr = arr(3, i => new quest_stats.unique_quest
        {
            max = 10,
            quest_item = i,
            reward_item = unique_reward[i],
            gage = add<Image>("unique_quest_arr_" + i + "_gage"),
            text_gage = add<Text>("unique_quest_arr_" + i + "_text_gage"),
            icon_completed = obj("unique_quest_arr_" + i + "_icon_completed")
        });
        q.button_arr = arr(2, i => sprite("button_arr_" + i));
        // Every third daily mission rewards a unique item, the others diamonds.
        q.quest_arr = arr(29, i => new quest_stats.quest
        {
            achievement = 10 * (1 + i % 5),
            reward_type = i % 3 == 2 ? 2 : 1,
            reward = i % 3 == 2 ? i % 9 : 5,
            gage = add<Image>("quest_arr_" + i + "_gage"),
            text_ing = add<Text>("quest_arr_" + i + "_text_ing"),
            button = add<Image>("quest_arr_" + i + "_button"),
            icon_reward = obj("quest_arr_" + i + "_icon_reward", true),
            icon_rewarded = obj("quest_arr_" + i + "_icon_rewarded"),
            text_quest = add<Text>("quest_arr_" + i + "_text_quest"),
            icon_alarm = obj("quest_arr_" + i + "_icon_alarm")
        });
        // Sub-quest i rewards type i, with base reward and per-level increase paired by index.
        int[] sub_reward = { 1000, 100, 5 }, sub_reward_per_level = { 500, 20, 0 };
        q.quest_sub_arr = arr(3, i => new quest_stats.quest_sub
        {
            max = 10,
            reward_type = i,
            reward = sub_reward[i],
            reward_per_level = sub_reward_per_level[i],
            gage = add<Image>("quest_sub_arr_" + i + "_gage"),
            text_gage = add<Text>("quest_sub_arr_" + i + "_text_gage"),
            text_level = add<Text>("quest_sub_arr_" + i + "_text_level"),
            icon_alarm = obj("quest_sub_arr_" + i + "_icon_alarm"),
            text_reward = add<Text>("quest_sub_arr_" + i + "_text_reward")
        });
        q.quest_alarm = obj("quest_alarm");
        q.color_arr = new[] { new Color(0, 1, 0), new Color(0.5f, 0.5f, 0.5f) };
        // Tabs 0 and 2 start active, 1 and 3 hidden.
        q.tab_arr = arr(4, i => obj("tab_arr_" + i, i % 2 == 0));
    }

    static void load_store(store_stats s)
    {
        s.icon_itemeffect_arr = arr(2, i => sprite("icon_itemeffect_arr_" + i));
        s.target_status = arr(2, i => obj("target_status_" + i));
        s.target_map = arr(4, i => obj("target_map_" + i));
        s.target_cookie = arr(3, i => obj("target_cookie_" + i));
        s.target_vaccine = arr(4, i => obj("target_vaccine_" + i));
        s.text_price_status = add<Text>("text_price_status");
        // List 0 offers items 9–12 and list 1 offers items 0–3, all indices into item_arr.
        int[][] goods = { new[] { 9, 10, 11, 12 }, new[] { 0, 1, 2, 3 } };
        s.list_store_arr = arr(2, l => new store_stats.list_store
        {
            item_num = goods[l],
            selected = arr(4, i => obj("list_store_arr_" + l + "_selected_" + i)),
            text_price = add<Text>("list_store_arr_" + l + "_text_price"),
            icon_caption = add<Image>("list_store_arr_" + l + "_icon_caption"),
            text_effect = add<Text>("list_store_arr_" + l + "_text_effect")
        });
        s.text_SuccessRate_edison = add<Text>("text_SuccessRate_edison");
        s.text_SuccessRate_edison_P = add<Text>("text_SuccessRate_edison_P");
        s.text_SuccessRate_cart_P = add<Text>("text_SuccessRate_cart_P");
        s.equip_upgrade_dia_price = add<Text>("equip_upgrade_dia_price");
        s.cart_upgrade_dia_price = add<Text>("cart_upgrade_dia_price");
        // Two rows, for equipment 0 and 1. check_equip loops over this length, so the cart
        // (equipment 2) is shown by check_cart instead.
        s.list_upgrade_equip_arr = arr(2, i => new store_stats.list_upgrade
        {
            item = add<Image>("list_upgrade_equip_arr_" + i + "_item"),
            icon_star = add<Image>("list_upgrade_equip_arr_" + i + "_icon_star"),
            selected = obj("list_upgrade_equip_arr_" + i + "_selected"),
            before_level = add<Text>("list_upgrade_equip_arr_" + i + "_before_level"),
            before_effect = add<Text>("list_upgrade_equip_arr_" + i + "_before_effect"),
            after_effect = add<Text>("list_upgrade_equip_arr_" + i + "_after_effect"),
            text_money = add<Text>("list_upgrade_equip_arr_" + i + "_text_money")
        });
        s.upgrade_ani_image = add<Image>("upgrade_ani_image");
        s.upgrade_ani_image_arr = arr(2, i => sprite("upgrade_ani_image_arr_" + i));
        // Slot 2 is the fixed pocket item 13 for 10 diamonds.
        s.dealer_arr = arr(3, i => new store_stats.dealer
        {
            item = i == 2 ? 13 : 0,
            price = i == 2 ? 10 : 3,
            selected = obj("dealer_arr_" + i + "_selected"),
            sold_out = obj("dealer_arr_" + i + "_sold_out"),
            img_item = add<Image>("dealer_arr_" + i + "_img_item"),
            icon_spanner = obj("dealer_arr_" + i + "_icon_spanner"),
            text_item_num = add<Text>("dealer_arr_" + i + "_text_item_num")
        });
    }

    // The player, its spots, the machines, the mobs and the attack collider.
    static void load_field(player_script p)
    {
        p.gameObject.tag = "Player";
        p.gameObject.AddComponent<Collider2D>();
        // move_spot moves this transform, the player object's own.
        p.player_object = p.transform;
        p.target_spot_object = arr(4, i => obj("target_spot_object_" + i, true));
        for (int i = 0; i < 4; i++)
        {
            // Spots sit at x = 0, 100, 200 and 300, so move_spot(1, 2) puts the player at (200, 0,
            // 0).
            p.target_spot_object[i].transform.position = new Vector3(100 * i, 0, 0);
        }
        for (int i = 0; i < 3; i++)
        {
            field<object_machine>("machine_" + i).machine_num = i;
        }
        // Mob 45 is the row whose drops were changed in load_all_stats.
        foreach (int num in new[] { 0, 45 })
        {
            object_mob_script mob = field<object_mob_script>("mob_" + num);
            mob.object_num = num;
            mob.hp_bar = obj("mob_" + num + "_hp_bar", true);
            mob.hp_frame = obj("mob_" + num + "_hp_frame");
            mob.hp_grade_frame = add<SpriteRenderer>("mob_" + num + "_hp_grade_frame");
        }
        spot_icon_script spot = field<spot_icon_script>("spot_1");
        // Spot icon 1 points at spot object 1 and at GPS target 1.
        spot.target_spot_object = p.target_spot_object[1];
        spot.GPS_target = 1;
        field<Collider2D>("attack").gameObject.tag = "attack_col";
    }

    /// <summary>
    /// Each field object is active and gets an Animator and exactly one Collider2D. When T is
    /// Collider2D, the extra collider is skipped so the returned component is the only one.
    /// </summary>
    static T field<T>(string name) where T : Component, new()
    {
        GameObject o = obj(name, true);
        o.AddComponent<Animator>();
        if (typeof(T) != typeof(Collider2D))
        {
            o.AddComponent<Collider2D>();
        }
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Inactive by default, while add defaults to active. Reusing a name replaces the earlier entry
    /// in objects.
    /// </summary>
    public static GameObject obj(string name, bool active = false)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        objects[name] = o;
        return o;
    }

    static T add<T>(string name, bool active = true) where T : Component, new()
    {
        return obj(name, active).AddComponent<T>();
    }

    static Sprite sprite(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// make is called for 0..n-1 in order, so objects are created in index order. n = 0 gives an
    /// empty array.
    /// </summary>
    static T[] arr<T>(int n, Func<int, T> make)
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = make(i);
        }
        return a;
    }
}
