/*
 * Reacts when an attack collider enters this machine's trigger: it plays the hit animation, then
 * adds a resource chosen by machine_num, plays one of two hit sounds and spawns a pooled effect.
 * Machines 0 and 1 add gold or drug by looking up their table row at that machine's current level,
 * and any other number adds a fixed 30 generator and rechecks player health data. Money data is
 * rechecked after every trigger entry, attack or not.
 */
using UnityEngine;


public class object_machine : MonoBehaviour
{
    public int machine_num;
    private Animator object_anim;
    public GameObject attack_effect;

    void Start()
    {
        object_anim = gameObject.GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("attack_col"))
        {
            object_anim.SetTrigger("attack_col");

            if (machine_num.Equals(0))
            {
                // machine_level[0] indexes the num array, so it must stay within its bounds.
                h.script._world.gold += h.script._all_stats.machine_arr[0].num[h.script._world.machine_level[0]];
                random_soundeffect();
                h.script._objPool.Get("gold_effect");
            }
            else if (machine_num.Equals(1))
            {
                h.script._world.drug += h.script._all_stats.machine_arr[1].num[h.script._world.machine_level[1]];
                random_soundeffect();
                h.script._objPool.Get("pill_effect");
            }
            else
            {
                // Any machine_num other than 0 or 1 ends up here, with a fixed amount instead of a
                // level lookup.
                h.script._world.generator += 30;
                random_soundeffect();
                h.script._objPool.Get("ZHP_effect");
                h.script._world.check_PlayerhelthData();
            }
        }
        h.script._world.check_moneyData();      
    }

    private void random_soundeffect()
    {
        // Range(0,3) returns 0, 1 or 2, so sound 7 plays about one hit in three and sound 6
        // otherwise.
        if (Random.Range(0, 3).Equals(0))
        {
            h.script._player_stats.effectsound_play(7);
        }
        else
        {
            h.script._player_stats.effectsound_play(6);
        }
    }

}
