/*
 * Tracks three kinds of quests (daily missions in quest_arr, repeatable levelled quests in
 * quest_sub_arr and item-delivery quests in unique_quest_arr), updating their gauges, texts and
 * icons and paying rewards through h.script._world. Progress enters through quest_plus,
 * quest_sub_plus and btn_unique_quest. Each calls its check method to redraw and then its save
 * method. check_quest_alarm scans both the daily and sub arrays, so it runs after any change that
 * could make a reward claimable. The load methods only fill array fields, and the UI shows loaded
 * state once check_all_quest or check_unique_quest runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class quest_stats : MonoBehaviour
{
    [SerializeField]
    public unique_quest[] unique_quest_arr;//유니크 퀘스트 저장용

    /// <summary>
    /// Only index 1 is used here, as the reward-button sprite of a claimed daily quest.
    /// </summary>
    public Sprite[] button_arr;

    public quest[] quest_arr;//일일미션 퀘스트 저장용

    public quest_sub[] quest_sub_arr;//서브 퀘스트 저장용

    public GameObject quest_alarm;//알림 설정

    public Text[] text_setup;//옵션 텍스트

    /// <summary>
    /// Index 0 colors the gauge of an unclaimed daily quest, index 1 that of a claimed one.
    /// </summary>
    public Color[] color_arr;//색갈

    /// <summary>
    /// tab_quest shows either entries 0 and 2 or entries 1 and 3, never a mix.
    /// </summary>
    public GameObject[] tab_arr;//탭버튼

    /// <summary>
    /// Only a == 0 selects the first pair; any other value selects the second, and the click sound
    /// plays either way.
    /// </summary>
    public void tab_quest(int a)
    {
        h.script._world.sound_play(2);
        if (a.Equals(0))
        {
            tab_arr[0].SetActive(true);
            tab_arr[1].SetActive(false);
            tab_arr[2].SetActive(true);
            tab_arr[3].SetActive(false);
        }
        else
        {
            tab_arr[0].SetActive(false);
            tab_arr[1].SetActive(true);
            tab_arr[2].SetActive(false);
            tab_arr[3].SetActive(true);
        }
    }

    public void check_all_quest()//씬 처음에 전부 체크하여 에러를 방지하자.
    {
        //일일퀘스트
        for (int i = 0; i < quest_arr.Length; i++)
        {
            check_quest(i);
        }
        //행동퀘스트
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            check_quest_sub(i);
        }
        // The per-quest checks call the alarm scan only when a quest is full, so without this call
        // the bell would keep its previous state when nothing is claimable.
        check_quest_alarm();
        // Runs last because check_quest can mark unique items as got for claimed item-reward
        // quests.
        h.script._world.check_unique_item();
    }

    /// <summary>
    /// The bell is cleared first, then shown if any daily quest is at stats 1 or any sub quest has
    /// now &gt;= max; claimed daily quests (stats 2) do not count.
    /// </summary>
    private void check_quest_alarm()//퀘스트를 보상을 받을 준비나 완료가 되었을 시.
    {
        quest_alarm.SetActive(false);
        for (int i = 0; i < quest_arr.Length; i++)
        {
            if (quest_arr[i].stats.Equals(1))
            {
                quest_alarm.SetActive(true);
                break;
            }
        }
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            if (quest_sub_arr[i].now >= quest_sub_arr[i].max)
            {
                quest_alarm.SetActive(true);
                break;
            }
        }
    }

    //일일미션
    public void quest_plus(int a, int b)//퀘스트조건이 달성되면 실행된다.
    {
        // Progress is only added while stats is 0, but the data is saved either way; e.g.
        // achievement 10, achievement_ing 8, b 5 gives 13, which check_quest clamps to 10 and
        // marks claimable.
        if (quest_arr[a].stats.Equals(0))
        {
            quest_arr[a].achievement_ing += b;

            check_quest(a);
        }

        Save_questdata();
    }
    private void check_quest(int a)//퀘스트가 완료됬는지 체크. 숫자가 넘어서지는 않는지 체크.
    {
        //해당 퀘스트가 게이지가 다 안찾을 시 계속 실행. 그밖에는 알람같은게 실행.
        if (quest_arr[a].stats <= 1)
        {
            //숫자가 초과되지 않는지 체크. achivievement_ing 넘어서면 바꾸어 주고 달성률표시 102%->100%로 바꾸어주기. 퀘스트완료
            if (quest_arr[a].achievement_ing < quest_arr[a].achievement)
            {
                // Below target the text reads progress/target, e.g. 3/10 with a fill of 0.3.
                quest_arr[a].text_ing.text = string.Format("{0}/{1}", Currency.currency(quest_arr[a].achievement_ing), Currency.currency(quest_arr[a].achievement));
            }
            else
            {
                // Reaching or passing the target clamps progress to it, so the display never
                // exceeds 100%, and marks the quest claimable.
                quest_arr[a].achievement_ing = quest_arr[a].achievement;
                quest_arr[a].stats = 1;
                quest_arr[a].text_ing.text = string.Format("{0}/{0}", Currency.currency(quest_arr[a].achievement));
                quest_arr[a].icon_alarm.SetActive(true);

                // A quest may have just become claimable, so the bell is recomputed.
                check_quest_alarm();
            }
            quest_arr[a].gage.color = color_arr[0];
            // The float cast keeps the ratio from being truncated by integer division.
            quest_arr[a].gage.fillAmount = (float)quest_arr[a].achievement_ing / quest_arr[a].achievement;
        }
        else if (quest_arr[a].stats.Equals(2))//퀘스트가 다 완료되었으니 보상받을 준비. 혹 퀘스트 완료되었으나 앱을 종료해서 데이터에서 체크.
        {
            // Stats 2 is the claimed state, so the card switches to the claimed sprite and color
            // and the reward icons swap.
            quest_arr[a].button.sprite = button_arr[1];
            quest_arr[a].gage.color = color_arr[1];
            quest_arr[a].text_ing.text = string.Format("{0}/{0}", Currency.currency(quest_arr[a].achievement));
            quest_arr[a].icon_reward.SetActive(false);
            quest_arr[a].icon_rewarded.SetActive(true);
            quest_arr[a].icon_alarm.SetActive(false);

            //유니크 아이템 얻기 완료
            if (quest_arr[a].reward_type.Equals(2))
            {
                // Only stats and progress are saved, so setting the item again on each check lets
                // a claimed item reward be restored from the saved stats.
                h.script._all_stats.unique_item_arr[quest_arr[a].reward].get = 1;
            }
        }
    }
    public void btn_quest_reward(int a)
    {
        // Only claimable quests pay; reward_type 1 pays diamonds and every other type grants the
        // unique item at index reward.
        if (quest_arr[a].stats.Equals(1))
        {
            if (quest_arr[a].reward_type.Equals(1))
            {
                quest_dia_reward(a, quest_arr[a].reward);
            }
            else
            {
                quest_item_reward(a, quest_arr[a].reward);
            }
            // Claiming quests 9, 10, 16, 23, 26, 27 or 28 also reports an achievement through
            // _GPGS.
            switch (a)
            {
                case 9:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_1");
                    break;
                case 10:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_2");
                    break;
                case 16:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_3");
                    break;
                case 23:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_4");
                    break;
                case 26:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_5");
                    break;
                case 27:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_6");
                    break;
                case 28:
                    h.script._GPGS.Achievement("ACHIEVEMENT_ID_7");
                    break;
            }
            Save_questdata();
        }
    }
    /// <summary>
    /// b is added to dia and stats is set to 2 before check_quest, so the card redraws as claimed
    /// and the alarm scan no longer counts it.
    /// </summary>
    private void quest_dia_reward(int a, int b)
    {
        h.script._world.dia += b;
        h.script._world.check_moneyData();
        quest_arr[a].stats = 2;
        h.script._world.effect(6);
        h.script._world.effect_complete();

        check_quest(a);

        check_quest_alarm();
    }
    /// <summary>
    /// Same order as quest_dia_reward, but grants unique item b and then refreshes the unique item
    /// display.
    /// </summary>
    private void quest_item_reward(int a, int b)
    {
        h.script._all_stats.unique_item_arr[b].get = 1;
        quest_arr[a].stats = 2;
        h.script._world.effect(6);
        h.script._world.effect_complete();

        check_quest(a);

        check_quest_alarm();
        h.script._world.check_unique_item();
    }

    public void Save_questdata()
    {
        // Stats and progress are written as two comma-separated lists in array order with no
        // trailing comma, e.g. "0,1,2" and "5,10,10"; loading assigns by the same index, so the
        // array order must match the stored lists.
        StringBuilder _sb = new StringBuilder();
        for (int i = 0; i < quest_arr.Length; i++)
        {
            if (i < quest_arr.Length - 1)
            {
                _sb.AppendFormat("{0},", quest_arr[i].stats.ToString());
            }
            else
            {
                _sb.Append(quest_arr[i].stats.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_stats", _sb.ToString());

        StringBuilder _sb1 = new StringBuilder();
        for (int i = 0; i < quest_arr.Length; i++)
        {
            if (i < quest_arr.Length - 1)
            {
                _sb1.AppendFormat("{0},", quest_arr[i].achievement_ing.ToString());
            }
            else
            {
                _sb1.Append(quest_arr[i].achievement_ing.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_achievement_ing", _sb1.ToString());
        SecurityPlayerPrefs.Save();
    }
    public void Load_questdata()
    {
        // Each callback writes value v into entry i; achievement, reward and the UI references are
        // not stored here.
        world.load_list("Quest_stats", (i, v) => quest_arr[i].stats = v);
        world.load_list("Quest_achievement_ing", (i, v) => quest_arr[i].achievement_ing = v);
    }
    //행동 미션 sub_quest
    public void quest_sub_plus(int a)//퀘스트가 조건달성이 되면 실행된다.
    {
        // Adds exactly one per call; check_quest_sub clamps now to max.
        quest_sub_arr[a].now += 1;

        check_quest_sub(a);
        Save_questdata_sub();
    }
    private void check_quest_sub(int a)//게이지가 다차지 않았으면 전진, 차면 레벨업하고 리셋
    {
        if (quest_sub_arr[a].now < quest_sub_arr[a].max)
        {
            quest_sub_arr[a].text_gage.text = string.Format("{0}/{1}", Currency.currency(quest_sub_arr[a].now), Currency.currency(quest_sub_arr[a].max));
            quest_sub_arr[a].gage.fillAmount = (float)quest_sub_arr[a].now / quest_sub_arr[a].max;
            quest_sub_arr[a].icon_alarm.SetActive(false);
        }
        else
        {
            // Overshoot is clamped, e.g. 12 of 10 shows 10/10 with a full gauge, and the bell is
            // recomputed.
            quest_sub_arr[a].now = quest_sub_arr[a].max;
            quest_sub_arr[a].text_gage.text = string.Format("{0}/{0}", Currency.currency(quest_sub_arr[a].max));
            quest_sub_arr[a].gage.fillAmount = 1;
            quest_sub_arr[a].icon_alarm.SetActive(true);
            check_quest_alarm();
        }
        // Level and reward text refresh in both branches, so they show the reward for the current
        // level.
        quest_sub_arr[a].text_level.text = quest_sub_arr[a].level.ToString();
        //보상레벨 지수부분
        if (quest_sub_arr[a].reward_type <= 1)
        {
            // Gold and drug, as btn_quest_sub_reward pays them. For example, reward 100, level 3
            // and reward_per_level 20 shows 160.
            quest_sub_arr[a].text_reward.text = Currency.currency(quest_sub_arr[a].reward + quest_sub_arr[a].level * quest_sub_arr[a].reward_per_level);
        }
        else
        {
            // Other reward types pay diamonds, where each level adds a truncated tenth: reward 5
            // at level 25 shows 5 + (int)2.5 = 7.
            quest_sub_arr[a].text_reward.text = Currency.currency(quest_sub_arr[a].reward + (int)(quest_sub_arr[a].level * 0.1f));
        }
    }
    public void btn_quest_sub_reward(int a)
    {
        // Only a full quest pays, using the pre-increment level and the formula check_quest_sub
        // displays.
        if (quest_sub_arr[a].now >= quest_sub_arr[a].max)
        {
            if (quest_sub_arr[a].reward_type.Equals(0))
            {
                h.script._world.gold += quest_sub_arr[a].reward + quest_sub_arr[a].level * quest_sub_arr[a].reward_per_level;
                h.script._world.effect(5);
            }
            else if (quest_sub_arr[a].reward_type.Equals(1))
            {
                h.script._world.drug += quest_sub_arr[a].reward + quest_sub_arr[a].level * quest_sub_arr[a].reward_per_level;
                h.script._world.effect(7);
            }
            else
            {
                h.script._world.dia += quest_sub_arr[a].reward + (int)(quest_sub_arr[a].level * 0.1f);
                h.script._world.effect(6);
            }
            h.script._world.check_moneyData();
            h.script._world.effect_complete();

            // Progress resets and level rises by one up to 50, so rewards stop growing at level
            // 50; check_quest_sub then shows the next level's reward.
            quest_sub_arr[a].now = 0;
            if (quest_sub_arr[a].level < 50)
            {
                quest_sub_arr[a].level += 1;
            }
            check_quest_sub(a);
            check_quest_alarm();
            Save_questdata_sub();
        }
    }
    public void Save_questdata_sub()
    {
        // Same comma-separated format as Save_questdata, storing now and level per sub quest in
        // array order.
        StringBuilder _sb = new StringBuilder();
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            if (i < quest_sub_arr.Length - 1)
            {
                _sb.AppendFormat("{0},", quest_sub_arr[i].now.ToString());
            }
            else
            {
                _sb.Append(quest_sub_arr[i].now.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_sub_now", _sb.ToString());

        StringBuilder _sb1 = new StringBuilder();
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            if (i < quest_sub_arr.Length - 1)
            {
                _sb1.AppendFormat("{0},", quest_sub_arr[i].level.ToString());
            }
            else
            {
                _sb1.Append(quest_sub_arr[i].level.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_sub_level", _sb1.ToString());
        SecurityPlayerPrefs.Save();
    }
    public void Load_questdata_sub()
    {
        // Fills now and level by index; check_quest_sub must run before the UI reflects them.
        world.load_list("Quest_sub_now", (i, v) => quest_sub_arr[i].now = v);
        world.load_list("Quest_sub_level", (i, v) => quest_sub_arr[i].level = v);
    }

    //유니크 퀘스트
    public void check_unique_quest()//전부 체크
    {
        // Incomplete quests get their progress drawn and are completed once now >= max, playing
        // the effects only then; completed quests are drawn full and grant their item again on
        // every call, so the saved completed flags alone restore the items.
        for (int i = 0; i < unique_quest_arr.Length; i++)
        {
            //퀘스트 체크
            if (unique_quest_arr[i].completed.Equals(0))
            {
                unique_quest_arr[i].icon_completed.SetActive(false);
                unique_quest_arr[i].gage.fillAmount = (float)unique_quest_arr[i].now / unique_quest_arr[i].max;
                // The text uses raw numbers, unlike the Currency formatting of the other quest
                // kinds.
                unique_quest_arr[i].text_gage.text = string.Format("{0}/{1}", unique_quest_arr[i].now, unique_quest_arr[i].max);
                //100%면 완료
                if (unique_quest_arr[i].now >= unique_quest_arr[i].max)
                {
                    h.script._world.effect_complete();
                    h.script._player_stats.effectsound_play(4);
                    unique_quest_arr[i].completed = 1;
                    unique_quest_arr[i].icon_completed.SetActive(true);

                    //퀘스트 완료 보상주기.
                    h.script._all_stats.unique_item_arr[unique_quest_arr[i].reward_item].get = 1;
                }
            }
            else
            {
                unique_quest_arr[i].icon_completed.SetActive(true);
                unique_quest_arr[i].gage.fillAmount = 1;
                unique_quest_arr[i].text_gage.text = string.Format("{0}/{0}", unique_quest_arr[i].max);

                h.script._all_stats.unique_item_arr[unique_quest_arr[i].reward_item].get = 1;
            }
        }
        h.script._world.check_unique_item();
    }
    public void btn_unique_quest(int a)//퀘스트에 적당한 아이템을 집어넣기.
    {
        //인벤에 퀘스트에 필요한 아이템이 있는경우 넣기
        for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
        {
            // Every occupied slot (stats 1) holding the required item is drained in turn until the
            // quest is full.
            if (h.script._inven_stats.inven_arr[i].stats.Equals(1) && h.script._inven_stats.inven_arr[i].item.Equals(unique_quest_arr[a].quest_item) && unique_quest_arr[a].now < unique_quest_arr[a].max)
            {
                //아이템을 집어넣음. 아이템을 한개에서 많이 넣는거 보다 다 집어넣는다..
                if (h.script._inven_stats.inven_arr[i].item_num <= (unique_quest_arr[a].max - unique_quest_arr[a].now))
                {
                    unique_quest_arr[a].now += h.script._inven_stats.inven_arr[i].item_num;
                    h.script._inven_stats.inven_arr[i].stats = 0;
                    h.script._inven_stats.inven_arr[i].item_num = 0;
                }
                else
                {
                    h.script._inven_stats.inven_arr[i].item_num -= unique_quest_arr[a].max - unique_quest_arr[a].now;
                    unique_quest_arr[a].now = unique_quest_arr[a].max;
                }
                h.script._world.effect_success();
                h.script._world.sound_play(14);
                // Runs after each deposit, so the quest can complete inside this loop; later slots
                // then fail the now < max test.
                check_unique_quest();
                h.script._world.check_inven();
                h.script._world.check_weight();
                Save_unique_quest();
            }
        }
    }

    public void Save_unique_quest()
    {
        // Stores the completed flags and deposit counts as two comma-separated lists in array
        // order.
        StringBuilder _sb = new StringBuilder();
        for (int i = 0; i < unique_quest_arr.Length; i++)
        {
            if (i < unique_quest_arr.Length - 1)
            {
                _sb.AppendFormat("{0},", unique_quest_arr[i].completed.ToString());
            }
            else
            {
                _sb.Append(unique_quest_arr[i].completed.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_unique_quest_stats", _sb.ToString());

        //얼마만큼 찾았는지 게이지
        StringBuilder _sb1 = new StringBuilder();
        for (int i = 0; i < unique_quest_arr.Length; i++)
        {
            if (i < unique_quest_arr.Length - 1)
            {
                _sb1.AppendFormat("{0},", unique_quest_arr[i].now.ToString());
            }
            else
            {
                _sb1.Append(unique_quest_arr[i].now.ToString());
            }
        }
        SecurityPlayerPrefs.SetString("Quest_unique_quest_now", _sb1.ToString());
        SecurityPlayerPrefs.Save();
    }
    public void Load_unique_quest()
    {
        // Fills completed and now by index; check_unique_quest redraws and regrants from them.
        world.load_list("Quest_unique_quest_stats", (i, v) => unique_quest_arr[i].completed = v);
        world.load_list("Quest_unique_quest_now", (i, v) => unique_quest_arr[i].now = v);
    }

    //퀘스트 클래스. 일일미션
    [System.Serializable]
    public class quest
    {
        /// <summary>
        /// Save_questdata stores this value, and check_quest decides the display from it.
        /// </summary>
        public int stats;//0 퀘스트를 진행중이다. 1 퀘스트가 완료되어 보상을 받을 준비가 되있다. 2 보상을 받았으며 퀘스트가 끝났다.
        /// <summary>
        /// Clamped to achievement by check_quest.
        /// </summary>
        public int achievement_ing;//달성치
        /// <summary>
        /// Used as the divisor of the gauge fill.
        /// </summary>
        public int achievement;//요구사항
        /// <summary>
        /// 1 pays diamonds; check_quest treats 2 as a unique item reward, and btn_quest_reward
        /// sends every type but 1 to the item path.
        /// </summary>
        public int reward_type;//보상타입
        /// <summary>
        /// Diamond amount or unique item index, depending on reward_type.
        /// </summary>
        public int reward;//보상갯수
        public Image gage;//얼마나 달성했는지
        public Text text_ing;//x/y 형태로 표가가 되어진다
        public Image button;//보상버튼의 이미지 초록 빨간 회색 오렌지.
        public GameObject icon_reward;//보상을 받아야하는데 안받았을 때
        public GameObject icon_rewarded;//보상을 받아 퀘스트가 완료되었을 때
        public Text text_quest;//퀘스트 내용 보여주기용 색갈이 넘어옴.
        public GameObject icon_alarm;//종 모양. 퀘스트가 있을 때
    }

    //서브 퀘스트. 행동 마일리지 퀘스트
    [System.Serializable]
    [SerializeField]
    public class quest_sub
    {
        /// <summary>
        /// Capped at 50 by btn_quest_sub_reward.
        /// </summary>
        public int level;
        public int now;//몇 달성했는지
        public int max;//최대치
        /// <summary>
        /// 0 pays gold, 1 pays drug, any other value pays diamonds.
        /// </summary>
        public int reward_type;//보상타입
        public int reward;//보상갯수
        /// <summary>
        /// Added once per level, for gold and drug rewards only.
        /// </summary>
        public int reward_per_level;//레벨당 보상늘어나는 정도
        public Image gage;//퀘스트 진긍률
        public Text text_gage;
        public Text text_level;
        public GameObject icon_alarm;//종 모양. 퀘스트가 있을 때
        public Text text_reward;
    }

    //unique quest 유니크한 퀘스트 완료, 유일함
    [System.Serializable]
    [SerializeField]
    public class unique_quest
    {
        /// <summary>
        /// 0 means in progress; check_unique_quest treats any other value as completed.
        /// </summary>
        public int completed;//퀘스트 완료했는지
        public int now;//몇 개 달성했는지
        public int max;//최대치
        /// <summary>
        /// Compared with the item field of inventory slots.
        /// </summary>
        public int quest_item;//퀘스트가 요구하는 아이템
        public Image gage;//완료율 이미지
        public Text text_gage;//달성율 1/10 이런식으로 표가
        /// <summary>
        /// Index into unique_item_arr.
        /// </summary>
        public int reward_item;//보상
        public GameObject icon_completed;//완료했다고 표시해주는 아이콘
    }
}
