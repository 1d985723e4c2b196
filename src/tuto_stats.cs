using UnityEngine;

public class tuto_stats : MonoBehaviour
{
    public tutorial[] tutorial_arr;

    /// <summary>
    /// When the current step is completed, its guide hides and the step moves on. The current
    /// step's guide shows while a step remains, so the start shows it too.
    /// </summary>
    public void check_tutorial()
    {
        int _now = singletone.Instance.On_tutorial;
        if (_now < tutorial_arr.Length && tutorial_arr[_now].tuto_completed.Equals(1))
        {
            tutorial_arr[_now].guide.SetActive(false);
            singletone.Instance.On_tutorial = _now + 1;
            SecurityPlayerPrefs.SetString("On_tutorial", singletone.Instance.On_tutorial.ToString());
            SecurityPlayerPrefs.Save();
        }
        if (singletone.Instance.On_tutorial < tutorial_arr.Length)
        {
            tutorial_arr[singletone.Instance.On_tutorial].guide.SetActive(true);
        }
    }

    public void Load_tutorial()
    {
        singletone.Instance.On_tutorial = int.Parse(SecurityPlayerPrefs.GetString("On_tutorial", singletone.Instance.On_tutorial.ToString()));
    }

    [System.Serializable]
    public class tutorial
    {
        public int tuto_completed;
        public GameObject guide;//튜토리얼 안내
    }
}
