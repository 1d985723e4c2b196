using UnityEngine;

/// <summary>
/// Four maps in the scene, matching the four target spots.
/// </summary>
public class map_stats : MonoBehaviour
{
    public map[] map_arr;

    [System.Serializable]
    public class map
    {
        public int map_limit;//텔레포트에 필요한 플레이어 레벨
    }
}
