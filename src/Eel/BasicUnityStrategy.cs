/*
 * Supplies objects by plain Unity instantiation and removes them by destroying them, with no
 * pooling; each copy takes its source's name, so Unity's "(Clone)" suffix is dropped.
 */
using PathologicalGames;
using UnityEngine;

namespace Eel
{
public class BasicUnityStrategy : GameObjectStrategy
{
    public override GameObject Obtain(GameObject go)
    {
        GameObject _go = Instantiate(go);
        _go.name = go.name;
        return _go;
    }

    public override GameObject Obtain(GameObject go, Transform parent)
    {
        GameObject _go = Instantiate(go, parent);
        _go.name = go.name;
        return _go;
    }

    public override void Remove(GameObject go)
    {
        GameObject.Destroy(go);
    }
}
}
