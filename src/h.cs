/*
 * Gives every script one static entry point, set in Awake, through which it reaches each part of
 * the scene.
 */
using UnityEngine;

// 다른 스크립트들이 h.script._x 로 각 파트를 찾는다
public class h : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs, so readers must run after it, as world.Start does.
    /// </summary>
    public static h script;

    public world _world;
    public all_stats _all_stats;
    public player_stats _player_stats;
    public inven_stats _inven_stats;
    public quest_stats _quest;
    public store_stats _store;
    public tuto_stats _tuto;
    public map_stats _map;
    public player_script _player;
    public ObjectPoolManager _objPool;
    public GPGS _GPGS;

    void Awake()
    {
        script = this;
    }
}
