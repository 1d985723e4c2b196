/*
 * Tables that other scripts index by number: mobs, machines and their upgrade costs, unique items,
 * sources, items, vaccines and cookie prices. A few running values also live here: each machine's
 * item0_now and item1_now, and each unique item's get and now_effect, which world updates and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's tables, filled in the scene.
/// </summary>
public class all_stats : MonoBehaviour
{
    public mob[] object_arr;//몹
    /// <summary>
    /// Indexed like world.machine_level.
    /// </summary>
    public machine[] machine_arr;//0 골드, 1 약
    public machine_upgrade[] machine_upgrade_arr;//레벨 0..8
    public unique_item[] unique_item_arr;
    public source[] source_arr;//재료
    public item[] item_arr;//음식, 상점 물건
    public vaccine[] vaccine_arr;
    public int[] cookie_price_arr;

    [System.Serializable]
    public class mob
    {
        public int max_hp;
        public int grade;
        public int exp;
        public int fever_point;
        public int drop_num;
        /// <summary>
        /// In the scene, even slots hold source numbers and odd slots hold 4.
        /// </summary>
        public int[] drop_source;//아이템 번호, 갯수 범위 순서
    }

    [System.Serializable]
    public class machine
    {
        /// <summary>
        /// Indexed by machine level.
        /// </summary>
        public int[] num;//레벨 0..9의 지급량
        public int item0_now;
        public int item1_now;
        public Text text_level;
        public Text text_item0;
        public Text text_item1;
    }

    [System.Serializable]
    public class machine_upgrade
    {
        /// <summary>
        /// Indexed by machine number, so one row serves both machines at that level.
        /// </summary>
        public int[] item0;//머신 번호별
        public int[] item1;
        public int[] item0_max;
        public int[] item1_max;
    }

    [System.Serializable]
    public class unique_item
    {
        /// <summary>
        /// 1 when owned. check_unique_item then sets now_effect to effect, and otherwise to 0.
        /// </summary>
        public int get;
        public float effect;//가지고 있을 때의 효과
        public float now_effect;
        public GameObject icon_get;
    }

    [System.Serializable]
    public class source
    {
        public Sprite sprite;
        public int grade;
        public int sell_price;
    }

    [System.Serializable]
    public class item
    {
        public int buy_price;
        public int type_effect;
        public int effect;
        public Sprite sprite;
    }

    [System.Serializable]
    public class vaccine
    {
        public int gold;
        public int drug;
    }
}
