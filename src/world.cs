/*
 * Keeps the player's currencies, place and machine state, redraws the scene's texts and icons from
 * the parts behind h.script, and plays the triggers, sounds and popups other scripts call for.
 * Start first loads saved machines, equipment, quests and tutorial progress, then runs the check_
 * methods so the screen matches the loaded values. Machine levels and counts are saved as comma
 * lists and read back with load_list. Some checks also update state, such as check_inven emptying
 * slots whose count is zero and check_weight setting player_weight.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the player's money and place, shows them, and plays the scene's effects, sounds and
/// popups.
/// </summary>
public class world : MonoBehaviour
{
    public int gold, dia, drug, generator, player_HP, player_weight;
    public int playerGPS, playerGPS_target, house_in_out_target, time_stats;
    public int tmp_all_sellprice, zombie_change_ing, zombie_change_group;
    public long Interval;//지난 시간(초)
    public int[] machine_level, zombie_stats;
    public bool house_in_out;//true 밖, false 집안
    public Sprite[] object_hpbar_frame;
    public GameObject[] itemget_object, itemget_icon_spanner;
    public Text[] itemget_text;
    public Animator anim_effect_04, cookieNupgrade_anim;

    public Text text_gold, text_dia, text_drug, text_HP, text_generator, text_weight, text_sellprice;
    public GameObject house_object, outside_object;
    public int fever_now, fever_max, fever_ATKPlus;
    public Image fever_gage;
    public Animator fever_anim;
    public Animator[] zombie_change_anim;
    public Color[] vaccine_color;
    public Image vaccine_effect;
    public Animator[] effect_arr;
    public Animator anim_effect;
    public string[] systemtext_arr;
    public Text text_system;
    public AudioSource audio_sound;
    public AudioClip[] sound_arr;
    public GameObject[] popup_arr;

    /// <summary>
    /// Reads h.script, so it needs h.Awake to have run first.
    /// </summary>
    void Start()
    {
        Load_machinedata();
        h.script._player_stats.Load_EquipData();
        h.script._quest.Load_questdata();
        h.script._quest.Load_questdata_sub();
        h.script._quest.Load_unique_quest();
        h.script._tuto.Load_tutorial();
        // The current value is passed as the default.
        singletone.Instance.ending_complete = int.Parse(SecurityPlayerPrefs.GetString("Ending_complete", singletone.Instance.ending_complete.ToString()));
        singletone.Instance.Check_time_GM();
        h.script._store.refresh_dealer();

        // These redraws come after every load so the UI shows the saved values.
        h.script._quest.check_all_quest();
        h.script._quest.check_unique_quest();
        h.script._tuto.check_tutorial();
        h.script._player_stats.check_player_level();
        check_moneyData();
        check_PlayerhelthData();
        check_inven();
        check_pocket();
        check_invenprice();
        check_equip();
        check_cart();
        check_machine();
        check_in_out();
    }

    void OnApplicationQuit()
    {
        singletone.Instance.Check_lasttime_GM();
    }

    /// <summary>
    /// Reads a comma list saved under key and hands each value with its index to set. A missing
    /// key keeps the scene's values.
    /// </summary>
    public static void load_list(string key, System.Action<int, int> set)
    {
        // With an empty default the loop is skipped; otherwise values are handed over by position.
        string _saved = SecurityPlayerPrefs.GetString(key, "");
        if (_saved.Length > 0)
        {
            string[] _arr = _saved.Split(',');
            for (int i = 0; i < _arr.Length; i++)
            {
                set(i, int.Parse(_arr[i]));
            }
        }
    }

    public void check_moneyData()
    {
        text_gold.text = Currency.currency(gold);
        text_dia.text = Currency.currency(dia);
        text_drug.text = Currency.currency(drug);
    }

    public void check_PlayerhelthData()
    {
        player_stats.player _health = h.script._player_stats.player_arr[0];
        // With the scene's values the maximum is 100 + 20 per skill level, so skill level 2 shows
        // 140.
        text_HP.text = string.Format("{0}/{1}", Currency.currency(player_HP), Currency.currency(_health.basic_effect + _health.player_skilllevel * _health.level_per_effect));
        text_generator.text = Currency.currency(generator);
    }

    public void check_inven()
    {
        foreach (inven_stats.inven _slot in h.script._inven_stats.inven_arr)
        {
            // A count of zero or less empties the slot here, so callers only need to lower
            // item_num.
            if (_slot.item_num <= 0)
            {
                _slot.stats = 0;
            }
            _slot.img_item.gameObject.SetActive(_slot.stats.Equals(1));
            // The lock icon shows only on a used, locked slot.
            _slot.icon_lock.SetActive(_slot.stats.Equals(1) && _slot.Lock_item.Equals(1));
            if (_slot.stats.Equals(1))
            {
                _slot.img_item.sprite = h.script._all_stats.source_arr[_slot.item].sprite;
                _slot.text_item_num.text = _slot.item_num.ToString();
            }
            else
            {
                _slot.text_item_num.text = "";
            }
        }
    }

    public void check_pocket()
    {
        foreach (inven_stats.pocket _pocket in h.script._inven_stats.pocket_arr)
        {
            _pocket.img_item.gameObject.SetActive(_pocket.stats.Equals(1));
            if (_pocket.stats.Equals(1))
            {
                _pocket.img_item.sprite = h.script._all_stats.item_arr[_pocket.item].sprite;
            }
        }
    }

    /// <summary>
    /// The capacity is the one object_mob_script checks before loot drops.
    /// </summary>
    public void check_weight()
    {
        // Weight counts item units, not slots: slots holding 5 and 7 weigh 12.
        player_weight = 0;
        foreach (inven_stats.inven _slot in h.script._inven_stats.inven_arr)
        {
            if (_slot.stats.Equals(1))
            {
                player_weight += _slot.item_num;
            }
        }
        player_stats.equip _cart = h.script._player_stats.equip_arr[2];
        // Capacity uses now_effect, which check_unique_item sets. A grade 0, level 0 cart holds
        // 50, or 70 with unique item 8 owned.
        text_weight.text = string.Format("{0}/{1}", player_weight, (int)(_cart.basic_per_grade[_cart.grade] + _cart.level * _cart.effect_per_level + h.script._all_stats.unique_item_arr[8].now_effect));
    }

    public void check_invenprice()
    {
        tmp_all_sellprice = 0;
        foreach (inven_stats.inven _slot in h.script._inven_stats.inven_arr)
        {
            // Locked slots are left out: 3 of source 2, which sells for 20, add 60.
            if (_slot.stats.Equals(1) && _slot.Lock_item.Equals(0))
            {
                tmp_all_sellprice += h.script._all_stats.source_arr[_slot.item].sell_price * _slot.item_num;
            }
        }
        text_sellprice.text = Currency.currency(tmp_all_sellprice);
    }

    public void clear_inven()
    {
        foreach (inven_stats.inven _slot in h.script._inven_stats.inven_arr)
        {
            // Only unlocked used slots are emptied; locked ones keep their items.
            if (_slot.stats.Equals(1) && _slot.Lock_item.Equals(0))
            {
                _slot.stats = 0;
                _slot.item_num = 0;
            }
        }
        check_inven();
        // Weight is recomputed because items were removed.
        check_weight();
    }

    /// <summary>
    /// after_effect is the effect after one more success, with the same roll-over as
    /// equip_upgrade_success.
    /// </summary>
    public void check_equip()
    {
        for (int i = 0; i < h.script._store.list_upgrade_equip_arr.Length; i++)
        {
            player_stats.equip _equip = h.script._player_stats.equip_arr[i];
            store_stats.list_upgrade _list = h.script._store.list_upgrade_equip_arr[i];
            _list.before_level.text = _equip.level.ToString();
            // Equipment 0 at grade 1, level 9 shows 25 + 9·2 = 43.
            _list.before_effect.text = (_equip.basic_per_grade[_equip.grade] + _equip.level * _equip.effect_per_level).ToString();
            // At level 9 below grade 4, the next value is the next grade's base: 50 for the
            // example above. Grade 4 at level 9 shows 200 + 10·2 = 220.
            if (_equip.level.Equals(9) && _equip.grade < 4)
            {
                _list.after_effect.text = _equip.basic_per_grade[_equip.grade + 1].ToString();
            }
            else
            {
                _list.after_effect.text = (_equip.basic_per_grade[_equip.grade] + (_equip.level + 1) * _equip.effect_per_level).ToString();
            }
            // The price depends only on the current grade.
            _list.text_money.text = Currency.currency(_equip.price[_equip.grade]);
        }
    }

    public void check_cart()
    {
        player_stats.equip _cart = h.script._player_stats.equip_arr[2];
        h.script._store.cart_upgrade_dia_price.text = Currency.currency(_cart.price[_cart.grade]);
        h.script._store.text_SuccessRate_cart_P.text = string.Format("{0}%", _cart.success_rate[_cart.grade]);
        check_weight();
    }

    public void check_machine()
    {
        // Loops over machine_level, which has two entries in the scene.
        for (int i = 0; i < machine_level.Length; i++)
        {
            all_stats.machine _machine = h.script._all_stats.machine_arr[i];
            _machine.text_level.text = machine_level[i].ToString();
            // Levels 0–8 index the nine upgrade rows; level 9 shows "max" instead.
            if (machine_level[i] < 9)
            {
                // Machine 0 at level 2 holding 7 shows "7/20".
                _machine.text_item0.text = string.Format("{0}/{1}", _machine.item0_now, h.script._all_stats.machine_upgrade_arr[machine_level[i]].item0_max[i]);
                _machine.text_item1.text = string.Format("{0}/{1}", _machine.item1_now, h.script._all_stats.machine_upgrade_arr[machine_level[i]].item1_max[i]);
            }
            else
            {
                _machine.text_item0.text = "max";
                _machine.text_item1.text = "max";
            }
        }
    }

    public void Save_machinedata()
    {
        // Same order as the Load_machinedata index writes.
        SecurityPlayerPrefs.SetString("Machine_level", string.Join(",", machine_level));
        SecurityPlayerPrefs.SetString("Machine_item0_now", string.Join(",", System.Array.ConvertAll(h.script._all_stats.machine_arr, x => x.item0_now)));
        SecurityPlayerPrefs.SetString("Machine_item1_now", string.Join(",", System.Array.ConvertAll(h.script._all_stats.machine_arr, x => x.item1_now)));
        SecurityPlayerPrefs.Save();
    }

    public void Load_machinedata()
    {
        load_list("Machine_level", (i, v) => machine_level[i] = v);
        load_list("Machine_item0_now", (i, v) => h.script._all_stats.machine_arr[i].item0_now = v);
        load_list("Machine_item1_now", (i, v) => h.script._all_stats.machine_arr[i].item1_now = v);
    }

    public void check_unique_item()
    {
        foreach (all_stats.unique_item _item in h.script._all_stats.unique_item_arr)
        {
            _item.now_effect = _item.get.Equals(1) ? _item.effect : 0;
            _item.icon_get.SetActive(_item.get.Equals(1));
        }
    }

    /// <summary>
    /// Target 0 is outside, any other is the house.
    /// </summary>
    public void check_in_out()
    {
        house_in_out = house_in_out_target.Equals(0);
        // The house is shown while inside and the outside while out.
        house_object.SetActive(!house_in_out);
        outside_object.SetActive(house_in_out);
    }

    //피버
    public void plus_fever(int a)
    {
        fever_now += a;
        // With fever_max 10, fever_now 8 plus 3 reaches 11, resets to 0 and grants the buff;
        // points past the maximum are dropped.
        if (fever_now >= fever_max)
        {
            fever_now = 0;
            h.script._player_stats.buff_Fever_ATKPlus = fever_ATKPlus;
            fever_anim.SetTrigger("fever");
        }
        // The float cast keeps 5/10 from becoming 0.
        fever_gage.fillAmount = (float)fever_now / fever_max;
    }

    //피버 애니메이션 끝
    void fever_end()
    {
        // Clears the buff that plus_fever granted.
        h.script._player_stats.buff_Fever_ATKPlus = 0;
    }

    public void start_zombie_change(int a)
    {
        // Stays 1 until zombie_change_end sets it back to 0.
        zombie_change_ing = 1;
        zombie_change_anim[a].SetTrigger("change");
    }

    //좀비 변화 애니메이션 끝
    void zombie_change_end()
    {
        zombie_change_ing = 0;
    }

    public void vaccine_effect_color(int a)
    {
        vaccine_effect.color = vaccine_color[a];
    }

    public void effect(int a)
    {
        effect_arr[a].SetTrigger("effect");
    }

    public void effect_success()
    {
        anim_effect.SetTrigger("effect_success");
    }

    public void effect_complete()
    {
        anim_effect.SetTrigger("effect_complete");
    }

    public void effect_yum()
    {
        anim_effect.SetTrigger("effect_yum");
    }

    public void effect_refresh()
    {
        anim_effect.SetTrigger("effect_refresh");
    }

    public void effect_systemtext(int a)
    {
        text_system.text = systemtext_arr[a];
        // The scene adds this Animator to text_system's object.
        text_system.GetComponent<Animator>().SetTrigger("systemtext");
    }

    public void sound_play(int a)
    {
        audio_sound.PlayOneShot(sound_arr[a]);
    }

    public void POP_enter_one(int a)
    {
        popup_arr[a].SetActive(true);
    }

    public void POP_exit_one(int a)
    {
        popup_arr[a].SetActive(false);
    }

    public void POP_clear(int a)
    {
        // POP_clear(0) hides all popups; POP_clear(5) leaves 0–4 as they are.
        for (int i = a; i < popup_arr.Length; i++)
        {
            popup_arr[i].SetActive(false);
        }
    }
}
