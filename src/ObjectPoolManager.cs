using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolManager : MonoBehaviour
{
    public List<ObjectPool> pools = new List<ObjectPool>();

    void Start()
    {
        foreach (ObjectPool _pool in pools)
        {
            for (int i = 0; i < _pool.maxAmount; i++)
            {
                GameObject _obj = Instantiate(_pool.source, _pool.folder.transform);
                _obj.SetActive(false);
                _pool.unusedList.Add(_obj);
            }
        }
    }

    /// <summary>
    /// Shows the first instance and moves it to the end, so a pool cycles through its instances.
    /// Showing it again restarts it.
    /// </summary>
    public GameObject Get(string pool_name)
    {
        ObjectPool _pool = pools.Find(x => x.source.name.Equals(pool_name));
        GameObject _obj = _pool.unusedList[0];
        _pool.unusedList.RemoveAt(0);
        _pool.unusedList.Add(_obj);
        _obj.SetActive(false);
        _obj.SetActive(true);
        return _obj;
    }
}
