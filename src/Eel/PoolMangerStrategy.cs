/*
 * Obtains objects from an existing PoolManager pool chosen by poolName, spawning by the source
 * object's name and despawning them back under the pool's transform.
 */
using PathologicalGames;
using UnityEngine;

namespace Eel
{
public class PoolMangerStrategy : GameObjectStrategy
{
    public string poolName;
    public override GameObject Obtain(GameObject go)
    {
        string prefabName = go.name;
        return Obtain(prefabName);
    }
    public override GameObject Obtain(GameObject go, Transform parent)
    {
        string prefabName = go.name;
        return Obtain(prefabName,parent);
    }

    public GameObject Obtain(string name, Transform parent)
    {
        // The prefab must already be registered in the pool under this name; each spawned object
        // is renamed to it and forced active.
        GameObject _go = PoolManager.Pools[poolName].Spawn(name, parent).gameObject;
        _go.name = name;
        _go.gameObject.SetActive(true);
        return _go;
    }
    public GameObject Obtain(string name)
    {
        GameObject _go = PoolManager.Pools[poolName].Spawn(name).gameObject;
        _go.name = name;
        _go.gameObject.SetActive(true);
        return _go;
    }

    public override void Remove(GameObject go)
    {
        PoolManager.Pools[poolName].Despawn(go.transform,PoolManager.Pools[poolName].transform);
    }
}
}
