/*
 * Keeps the inventory slots, the pockets and the selected slot index. Selecting or locking a slot
 * changes its state and hands the redraw to world.
 */
using UnityEngine;
using UnityEngine.UI;

public class inven_stats : MonoBehaviour
{
    public inven[] inven_arr;
    public pocket[] pocket_arr;
    /// <summary>
    /// Starts at 0, so the first click hides slot 0's marker.
    /// </summary>
    public int target_num_inven;

    public void click_target_inven(int a)
    {
        h.script._world.sound_play(2);
        // The old marker is hidden before the new one is shown, so clicking the same slot leaves
        // it shown.
        inven_arr[target_num_inven].selected.SetActive(false);
        inven_arr[a].selected.SetActive(true);
        target_num_inven = a;
    }

    /// <summary>
    /// A locked slot is kept when selling, trading or feeding machines.
    /// </summary>
    public void btn_lock_item()
    {
        if (inven_arr[target_num_inven].Lock_item.Equals(0))
        {
            inven_arr[target_num_inven].Lock_item = 1;
        }
        else
        {
            inven_arr[target_num_inven].Lock_item = 0;
        }
        // check_inven redraws the lock icon from Lock_item.
        h.script._world.check_inven();
    }

    [System.Serializable]
    public class inven
    {
        public int stats;//0 비어있음, 1 사용중
        public int item;//source_arr 번호
        public int item_num;
        public int Lock_item;//1 잠금
        public Image img_item;
        public Text text_item_num;
        public GameObject icon_lock;
        public GameObject selected;
    }

    [System.Serializable]
    public class pocket
    {
        public int stats;
        public int item;//item_arr 번호
        public Image img_item;
    }
}
