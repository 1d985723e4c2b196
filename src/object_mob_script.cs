/*
 * Breakable field object with its own hit points, driven by 2D trigger hits from attack colliders.
 * The first attack loads max HP from the shared stats table and shows the HP frame. Each hit
 * subtracts a damage sum built from player skill, buffs, a unique item and equipment slot 0, with
 * a one-in-six critical. At zero HP it spawns a break effect and coins, disables itself, and
 * grants experience and fever. If carrying weight allows, it also fills up to drop_num result
 * slots through item_get, which places items in the inventory via item_get_inven. OnEnable clears
 * the hit state, so a re-enabled object starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class object_mob_script : MonoBehaviour
{
    public int object_num;
    public GameObject hp_bar;
    public GameObject hp_frame;
    public float hp;
    public SpriteRenderer hp_grade_frame;

    Animator object_anim;
    /// <summary>
    /// 0 until the first attack loads HP, then 1; while it is 1 the HP frame stays visible after
    /// the player leaves.
    /// </summary>
    int first_attack;

    void Start()
    {
        object_anim = gameObject.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        object_reset();
    }

    public void object_reset()
    {
        // hp itself is not reset here; it is reloaded from the table on the next first hit, while
        // the bar width goes back to 1 and its height is kept.
        first_attack = 0;
        hp_frame.SetActive(false);
        hp_bar.transform.localScale = new Vector2(1, hp_bar.transform.localScale.y);
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        //공격
        if (col.gameObject.CompareTag("attack_col"))
        {
            //초기 체력 세팅
            if (first_attack.Equals(0))
            {
                // Any value already in hp is overwritten, so max HP always comes from object_arr
                // at the first attack.
                hp = h.script._all_stats.object_arr[object_num].max_hp;
                hp_frame.SetActive(true);
                hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
                first_attack = 1;
            }

            //공격(체력차감)
            if (Random.Range(0,30) < 5)
            {
                // Range(0,30) yields 0 to 29, so values 0 to 4 make this a critical about one hit
                // in six; the equipment term is tripled and the optional bonus doubles, e.g.
                // player_level 10 gives 220 here against 110 on a normal hit.
                h.script._player_stats.effectsound_play(7);
                hp -= h.script._player_stats.player_arr[1].basic_effect + h.script._player_stats.buff_Fever_ATKPlus + h.script._player_stats.buff_ATKPlus + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.player_arr[1].level_per_effect + h.script._all_stats.unique_item_arr[3].now_effect + (h.script._player_stats.equip_arr[0].basic_per_grade[h.script._player_stats.equip_arr[0].grade] + h.script._player_stats.equip_arr[0].level * h.script._player_stats.equip_arr[0].effect_per_level) * 3;

                if (h.script._player_stats.atk_plus_onoff.Equals(1))
                {
                    hp -= 200 + h.script._player_stats.player_level * 2;
                }
            }
            else
            {
                // Normal hit: the same sum with the equipment term counted once, plus 100 +
                // player_level when atk_plus_onoff is 1.
                h.script._player_stats.effectsound_play(6);
                hp -= h.script._player_stats.player_arr[1].basic_effect + h.script._player_stats.buff_Fever_ATKPlus + h.script._player_stats.buff_ATKPlus + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.player_arr[1].level_per_effect + h.script._all_stats.unique_item_arr[3].now_effect + (h.script._player_stats.equip_arr[0].basic_per_grade[h.script._player_stats.equip_arr[0].grade] + h.script._player_stats.equip_arr[0].level * h.script._player_stats.equip_arr[0].effect_per_level);

                if (h.script._player_stats.atk_plus_onoff.Equals(1))
                {
                    hp -= 100 + h.script._player_stats.player_level;
                }
            }

            // Quest 0 counts every attack hit, including the one that breaks the object.
            h.script._quest.quest_plus(0, 1);

            //히트 애니메이션
            if (object_num.Equals(46) || object_num.Equals(45) || object_num.Equals(43))
            {
                // Range(0,10) gives 0 to 9, so 0 to 6 picks attack_col about 70% of the time and
                // attack_col1 the other 30%, but only for objects 43, 45 and 46.
                if (Random.Range(0, 10) <= 6)
                {
                    object_anim.SetTrigger("attack_col");
                }
                else
                {
                    object_anim.SetTrigger("attack_col1");
                }
            }
            else
            {
                object_anim.SetTrigger("attack_col");
            }

            //HP BAR size 변화
            hp_bar.transform.localScale = new Vector2(hp / h.script._all_stats.object_arr[object_num].max_hp, hp_bar.transform.localScale.y);

            //파괴 후 처리
            if (hp <= 0)
            {
                // Runs once hp is at or below zero; the bar above is scaled to hp / max_hp before
                // this check.
                h.script._player_stats.effectsound_play(8);

                h.script._objPool.Get("effect_broken");

                // The count is drawn once, so 8 to 15 coins spawn.
                int coin_num = Random.Range(8, 16);
                for (int i=0;i< coin_num; i++)
                {
                    h.script._objPool.Get("field_coin_00");//보상필드재화 0 
                }

                // Deactivating does not end this call, so the rewards below are still granted; the
                // next OnEnable resets the object for reuse.
                this.gameObject.SetActive(false);

                //1. 경험치획득
                h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp + h.script._all_stats.object_arr[object_num].exp * h.script._all_stats.unique_item_arr[0].now_effect;
                // The experience added above is exp × (1 + unique item 0 effect), e.g. exp 50 with
                // effect 1 gives 100; check_player_level then applies any level change.
                h.script._player_stats.check_player_level();

                //2. 피버지수획득
                h.script._world.plus_fever(h.script._all_stats.object_arr[object_num].fever_point);
                
                //3. 아이템획득
                if (h.script._world.player_weight < h.script._player_stats.equip_arr[2].basic_per_grade[h.script._player_stats.equip_arr[2].grade] + h.script._player_stats.equip_arr[2].level * h.script._player_stats.equip_arr[2].effect_per_level + h.script._all_stats.unique_item_arr[8].now_effect)
                {
                    // Items drop only while player_weight is below the capacity from equipment
                    // slot 2 (grade base plus level × per-level) plus unique item 8; otherwise
                    // system text 0 is shown.
                    h.script._world.effect(3);

                    // Every result slot and spanner icon is hidden first, so results from an
                    // earlier drop are not left showing.
                    for (int i = 0; i < h.script._world.itemget_object.Length; i++)
                    {
                        h.script._world.itemget_object[i].SetActive(false);
                        h.script._world.itemget_icon_spanner[i].SetActive(false);
                    }

                    // Slots are filled from index 0 up to drop_num; item_get only has cases 0 to
                    // 4.
                    for (int i = 0; i < h.script._all_stats.object_arr[object_num].drop_num; i++)
                    {
                        item_get(i);
                        h.script._world.itemget_object[i].SetActive(true);
                    }
                }
                else
                {
                    h.script._world.effect_systemtext(0);
                }

                // Inventory and weight are rechecked whether or not anything dropped.
                h.script._world.check_inven();
                h.script._world.check_weight();

                h.script._quest.quest_plus(28, 1);

                if (object_num.Equals(45))
                {
                    h.script._world.effect_refresh();

                    //히든플레이 시 엔딩입장 팝업 열기
                    h.script._world.POP_enter_one(20);
                    // The flag is saved as a string and Save is called at once, so it is kept
                    // between sessions.
                    singletone.Instance.ending_complete = 1;
                    SecurityPlayerPrefs.SetString("Ending_complete", singletone.Instance.ending_complete.ToString());
                    SecurityPlayerPrefs.Save();
                }
            }
        }

        //HP 보여지기
        if (col.gameObject.CompareTag("Player"))
        {
            // Any player contact shows the frame; before the first attack it is hidden again on
            // exit.
            hp_frame.SetActive(true);
            hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // After the first attack the frame stays up when the player leaves.
            if (first_attack.Equals(0))
            {
                hp_frame.SetActive(false);
            }
        }
    }

    //아이템 획득
    private void item_get(int a)
    {
        // drop_source is read in pairs: entry 2a is the item id and 2a+1 the upper bound for its
        // count. For example, slot 2 uses entries 4 and 5, shows the sprite for the id in entry 4,
        // then checks the spanner icon.
        switch (a)
        {
            case 0:
                item_get_inven(0, 1, 0);
                h.script._world.itemget_object[0].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[0]].sprite;
                item_get_sub(0, 0);
                break;
            case 1:
                item_get_inven(2, 3, 1);
                h.script._world.itemget_object[1].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[2]].sprite;
                item_get_sub(1, 2);
                break;
            case 2:
                item_get_inven(4, 5, 2);
                h.script._world.itemget_object[2].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[4]].sprite;
                item_get_sub(2, 4);
                break;
            case 3:
                item_get_inven(6, 7, 3);
                h.script._world.itemget_object[3].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[6]].sprite;
                item_get_sub(3, 6);
                break;
            case 4:
                item_get_inven(8, 9, 4);
                h.script._world.itemget_object[4].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[8]].sprite;
                item_get_sub(4, 8);
                break;
        }
    }

    private void item_get_sub(int a, int b)
    {
        // Slot a gets a spanner icon if the dropped id equals item0 or item1 of any machine. The
        // upgrade row is picked by that machine's level and the column by its index.
        for (int i = 0; i < h.script._world.machine_level.Length; i++)
        {
            if (h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item0[i])
                || h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item1[i]))
            {
                h.script._world.itemget_icon_spanner[a].SetActive(true);
            }
        }
    }

    private void item_get_inven(int a, int b, int c)
    {
        // Slots with stats 1 are occupied. The first occupied slot holding the same item gets a
        // random count added and the loop stops. Reaching the last index without a match starts a
        // second scan for the first slot with stats 0.
        for (int j = 0; j < h.script._inven_stats.inven_arr.Length; j++)
        {
            if (h.script._inven_stats.inven_arr[j].stats.Equals(1))
            {
                if (h.script._inven_stats.inven_arr[j].item.Equals(h.script._all_stats.object_arr[object_num].drop_source[a]))
                {//1-1 이미 가지고있는 아이템이면, 기존아이템 카운트 +1하기
                    // Integer Range excludes its maximum, so a bound of 5 adds 1 to 4.
                    int _num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);
                    h.script._inven_stats.inven_arr[j].item_num += _num;
                    h.script._world.itemget_text[c].text = _num.ToString();
                    break;

                }
                else //없는 아이템이면
                {
                    // A free slot is sought only after the last index is checked, so a match
                    // anywhere in the array wins over an earlier empty slot.
                    if (j.Equals(h.script._inven_stats.inven_arr.Length - 1))//마지막칸까지 조사했으면
                    {
                        for (int k = 0; k < h.script._inven_stats.inven_arr.Length; k++)
                        {
                            if (h.script._inven_stats.inven_arr[k].stats.Equals(0))
                            { //2-1 처음으로 비어있는 곳 찾기
                                int _num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);

                                // The slot is filled only for a positive count, but the scan stops
                                // at the first empty slot either way.
                                if(_num > 0)
                                {
                                    h.script._inven_stats.inven_arr[k].stats = 1;
                                    h.script._inven_stats.inven_arr[k].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                                    h.script._inven_stats.inven_arr[k].item_num = _num;
                                    h.script._world.itemget_text[c].text = _num.ToString();
                                }
                                break;
                            }
                            else
                            {
                                if (k.Equals(h.script._inven_stats.inven_arr.Length - 1))//마지막인데 비어있는곳 찾지못했으면
                                {
                                    // No empty slot was found, so system text 1 is shown and the
                                    // item is not stored.
                                    h.script._world.effect_systemtext(1);
                                }
                            }
                        }
                    }
                }
            }
            else //비어있으면
            {
                // An empty slot is not filled right away; the outer loop goes on in case a later
                // slot already holds this item.
                if (j.Equals(h.script._inven_stats.inven_arr.Length - 1))//마지막 비어있는곳일때까지왔는데 비어있는곳 찾지못했으면 
                {
                    for (int k = 0; k < h.script._inven_stats.inven_arr.Length; k++)
                    {
                        if (h.script._inven_stats.inven_arr[k].stats.Equals(0))//2-1 처음으로 비어있는 곳 찾기
                        {
                            int _num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);

                            if (_num > 0)
                            {
                                h.script._inven_stats.inven_arr[k].stats = 1;
                                h.script._inven_stats.inven_arr[k].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                                h.script._inven_stats.inven_arr[k].item_num = _num;
                                h.script._world.itemget_text[c].text = _num.ToString();
                            }
                            break;
                        }
                        else //전체탐색중인데 비어있는 곳 못찾았으면
                        {
                            if (k.Equals(h.script._inven_stats.inven_arr.Length - 1))
                            {
                                // No empty slot was found on the rescan, so system text 1 is shown
                                // and nothing is stored.
                                h.script._world.effect_systemtext(1);
                            }
                        }
                    }
                }
            }
        }
    }
}
