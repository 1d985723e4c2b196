using UnityEngine;

public class player_script : MonoBehaviour
{
    public Transform player_object;
    public GameObject[] target_spot_object;//맵별 도착 스팟. 0은 집
    public Vector3 target_spot_vector;

    /// <summary>
    /// a = 1 puts the player on map b's spot at once; otherwise the spot only becomes the target.
    /// </summary>
    public void move_spot(int a, int b)
    {
        target_spot_vector = target_spot_object[b].transform.position;
        if (a.Equals(1))
        {
            player_object.position = target_spot_vector;
        }
    }
}
