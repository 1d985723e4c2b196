using UnityEngine;

// spot object에 넣어서 해당 스팟 좌표를 플레이어 목표로 적용한다
public class spot_icon_script : MonoBehaviour {
    public GameObject target_spot_object;//자기자신. 타겟의 스팟을 저장한다.

    public int GPS_target;//world의 GPS_target을 세팅해준다.

    public int house_inout;//집에 들어가는 SPOT인지 집에서 나오는 Spot인지 확인해준다. 월드의 house_in_out_targte이 세팅된다.

    /// <summary>
    /// When the Player enters, this spot's position, GPS target and house flag replace the previous
    /// ones, so the last spot entered wins.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)//범위안에 들었나 확인.
    {
        if (col.gameObject.CompareTag("Player"))
        {
            h.script._player.target_spot_vector = target_spot_object.transform.position;
            h.script._world.playerGPS_target = GPS_target;
            h.script._world.house_in_out_target = house_inout;
        }
    }
}
