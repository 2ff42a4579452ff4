// Stand-in for Path-o-logical Games' PoolManager: PoolManager.Pools holds the spawn pools by
// name; a SpawnPool keeps a PrefabPool per prefab name; Spawn hands out a despawned instance of
// the prefab (or a new copy) under the given parent and active, Despawn deactivates an instance
// and parks it for the next Spawn. The PrefabPool options preload, limit and cull as named.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        /// <summary>The pool named poolName; KeyNotFoundException when there is none.</summary>
        public SpawnPool this[string poolName] => m_pools[poolName];

        public bool ContainsKey(string poolName) => m_pools.ContainsKey(poolName);

        /// <summary>Makes a pool on a new "&lt;poolName&gt;Pool" object.</summary>
        public SpawnPool Create(string poolName)
        {
            var pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
            pool.poolName = poolName;
            m_pools[poolName] = pool;
            return pool;
        }

        /// <summary>Destroys every pool with the instances under it.</summary>
        public void DestroyAll()
        {
            foreach (SpawnPool pool in new List<SpawnPool>(m_pools.Values))
            {
                Object.Destroy(pool.gameObject);
            }
            m_pools.Clear();
        }

        internal void Remove(SpawnPool pool)
        {
            if (m_pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool))
            {
                m_pools.Remove(pool.poolName);
            }
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        /// <summary>How many instances are made, despawned, as the pool is created.</summary>
        public int preloadAmount = 1;
        /// <summary>Whether despawned instances above cullAbove are destroyed after cullDelay seconds.</summary>
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        /// <summary>Whether at most limitAmount instances exist; past it Spawn reuses the oldest
        /// spawned one (limitFIFO) or gives null.</summary>
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal float overSince = -1f;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>Prefab pools set up beforehand; each becomes a prefab pool on Awake.</summary>
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        /// <summary>The pooled prefabs by name.</summary>
        public readonly Dictionary<string, Transform> prefabPools = new Dictionary<string, Transform>();

        private readonly Dictionary<string, PrefabPool> m_pools = new Dictionary<string, PrefabPool>();

        /// <summary>The transform spawned instances go under by default.</summary>
        public Transform group => transform;

        private void Awake()
        {
            foreach (PrefabPool p in _perPrefabPoolOptions)
            {
                CreatePrefabPool(p);
            }
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            if (m_pools.ContainsKey(name))
            {
                return;
            }
            m_pools[name] = prefabPool;
            prefabPools[name] = prefabPool.prefab;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform inst = Make(prefabPool, group);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, group);
        }

        /// <summary>An active instance of the named prefab under parent, reused when one is despawned.</summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            PrefabPool p = m_pools[prefabName];
            p.despawned.RemoveAll(t => t == null);
            p.spawned.RemoveAll(t => t == null);
            Transform inst;
            if (p.despawned.Count > 0)
            {
                inst = p.despawned[0];
                p.despawned.RemoveAt(0);
            }
            else if (p.limitInstances && p.spawned.Count >= p.limitAmount)
            {
                if (!p.limitFIFO || p.spawned.Count == 0)
                {
                    return null;
                }
                inst = p.spawned[0];
                p.spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
            }
            else
            {
                inst = Make(p, parent);
            }
            inst.SetParent(parent, false);
            inst.localPosition = p.prefab.localPosition;
            inst.localRotation = p.prefab.localRotation;
            inst.localScale = p.prefab.localScale;
            p.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, group);
        }

        /// <summary>Deactivates a spawned instance and parks it under parent for reuse.</summary>
        public void Despawn(Transform instance, Transform parent)
        {
            foreach (PrefabPool p in m_pools.Values)
            {
                if (!p.spawned.Remove(instance))
                {
                    continue;
                }
                instance.gameObject.SetActive(false);
                instance.SetParent(parent, false);
                p.despawned.Add(instance);
                return;
            }
            Debug.LogWarning(poolName + " pool: " + instance.name + " is not a spawned instance of this pool");
        }

        private void Update()
        {
            foreach (PrefabPool p in m_pools.Values)
            {
                if (!p.cullDespawned || p.despawned.Count <= p.cullAbove)
                {
                    p.overSince = -1f;
                    continue;
                }
                if (p.overSince < 0f)
                {
                    p.overSince = Time.time;
                }
                if (Time.time - p.overSince < p.cullDelay)
                {
                    continue;
                }
                while (p.despawned.Count > p.cullAbove)
                {
                    Destroy(p.despawned[0].gameObject);
                    p.despawned.RemoveAt(0);
                }
                p.overSince = -1f;
            }
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        private Transform Make(PrefabPool p, Transform parent)
        {
            Transform inst = Instantiate(p.prefab, parent);
            inst.name = p.prefab.name + (p.spawned.Count + p.despawned.Count + 1).ToString("000");
            return inst;
        }
    }
}
