/*
 * Abstract MonoBehaviour contract for obtaining game objects, optionally under a parent, and for
 * removing them.
 */
using UnityEngine;

namespace Eel
{
    public abstract class GameObjectStrategy: MonoBehaviour
    {
        public abstract GameObject Obtain(GameObject go);
        public abstract GameObject Obtain(GameObject go,Transform parent);
        public abstract void Remove(GameObject go);
    }
}
