/*
 * Keeps the player's level, exp, skill points and equipment. It turns exp into levels, spends
 * skill points on skills, and saves equipment grade and level as comma lists that Load_EquipData
 * reads back through world.load_list.
 */
using UnityEngine;
using UnityEngine.UI;

public class player_stats : MonoBehaviour
{
    public player[] player_arr;//스킬 0 체력, 1 공격력
    public equip[] equip_arr;//0 무기, 2 카트
    public int buff_Fever_ATKPlus;
    public int buff_ATKPlus;
    public int atk_plus_onoff;
    public int player_level;
    public float player_exp;
    public int skill_point;
    public int[] level_exp;//레벨별 필요 경험치
    public Text text_level, text_exp, text_point;
    public AudioSource audio_effect;
    public AudioClip[] effectsound_arr;

    public int randomint(int a, int b)
    {
        // The int form of Random.Range excludes b, so randomint(0, 3) returns 0, 1 or 2.
        return Random.Range(a, b);
    }

    public void effectsound_play(int a)
    {
        audio_effect.PlayOneShot(effectsound_arr[a]);
    }

    /// <summary>
    /// Each level reached takes its exp off and gives 3 skill points.
    /// </summary>
    public void check_player_level()
    {
        // At level 1 with 250 exp: 100 is taken off and the level becomes 2; 150 is below 200, so
        // the loop stops and shows 150/200.
        while (player_exp >= level_exp[player_level])
        {
            player_exp -= level_exp[player_level];
            player_level++;
            skill_point += 3;
        }
        text_level.text = player_level.ToString();
        // The cast drops the fraction of player_exp for display only.
        text_exp.text = string.Format("{0}/{1}", Currency.currency((int)player_exp), Currency.currency(level_exp[player_level]));
        text_point.text = skill_point.ToString();
    }

    public void btn_stats_up(int a)
    {
        // The maximum is checked first, so a maxed skill shows message 7 even without points.
        if (player_arr[a].player_skilllevel < player_arr[a].max_skilllevel)
        {
            // One skill level costs 3 points, exactly what one player level grants.
            if (skill_point >= 3)
            {
                skill_point -= 3;
                player_arr[a].player_skilllevel++;
                h.script._world.effect_success();
                text_point.text = skill_point.ToString();
                // Skill 0 raises maximum HP, so the HP text is redrawn.
                h.script._world.check_PlayerhelthData();
            }
            else
            {
                h.script._world.effect_systemtext(11);
            }
        }
        else
        {
            h.script._world.effect_systemtext(7);
        }
    }

    public void Save_EquipData()
    {
        // Values are joined in equip_arr order, and Load_EquipData writes them back by the same
        // index.
        SecurityPlayerPrefs.SetString("Equip_grade", string.Join(",", System.Array.ConvertAll(equip_arr, x => x.grade)));
        SecurityPlayerPrefs.SetString("Equip_level", string.Join(",", System.Array.ConvertAll(equip_arr, x => x.level)));
        SecurityPlayerPrefs.Save();
    }

    public void Load_EquipData()
    {
        world.load_list("Equip_grade", (i, v) => equip_arr[i].grade = v);
        world.load_list("Equip_level", (i, v) => equip_arr[i].level = v);
    }

    [System.Serializable]
    public class player
    {
        public int basic_effect;
        public int player_skilllevel;
        public int level_per_effect;
        public int max_skilllevel;
    }

    [System.Serializable]
    public class equip
    {
        public int grade;//0..4
        public int level;//0..9
        public int effect_per_level;
        public int[] basic_per_grade;//등급별
        public int[] success_rate;
        public int[] success_rate_P;
        public int[] price;
    }
}
