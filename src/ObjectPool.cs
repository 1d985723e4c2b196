using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one pool's prefab, limit, parent and idle instances; it has no logic.
/// </summary>
public class ObjectPool
{
    public GameObject source;
    public int maxAmount;
    public GameObject folder;
    public List<GameObject> unusedList = new List<GameObject>();
}
