/*
 * Spawns and despawns transforms through one PoolManager pool named "pool", creating the pool and
 * a per-prefab pool lazily on first use. Prefabs are keyed by transform name, so two prefabs with
 * the same name share one prefab pool.
 */
using UnityEngine;
using PathologicalGames;
namespace Eel
{
    public class PoolManagerCtrl
    {
        public Transform SpawnTransform(Transform tra, Transform parent)
        {
            if(!PoolManager.Pools.ContainsKey("pool"))
            {
                var _pool = PoolManager.Pools.Create("pool");
                // The pool group sits under the game manager at zero offset, and despawned objects
                // are kept beneath it.
                _pool.group.parent = Eel.GameMgr.Instance.transform;
                _pool.group.localPosition = new Vector3(0,0,0);
                _pool.group.localRotation = Quaternion.identity;

            }
            if(!PoolManager.Pools["pool"].prefabPools.ContainsKey(tra.name))
            {
                PrefabPool _prefab = new PrefabPool(tra);
                // Nothing is preloaded and despawned copies are not culled. Because limitInstances
                // is false, the limit amount and FIFO settings are not applied.
                _prefab.preloadAmount = 0;
                _prefab.cullDespawned = false;
                _prefab.cullAbove = 10;
                _prefab.cullDelay = 1;
                _prefab.limitInstances = false;
                _prefab.limitAmount = 5;
                _prefab.limitFIFO = true;
                PoolManager.Pools["pool"]._perPrefabPoolOptions.Add(_prefab);
                PoolManager.Pools["pool"].CreatePrefabPool(_prefab);
            
            }
            return PoolManager.Pools["pool"].Spawn(tra.name, parent);
        }

        public void DespawnTransform(Transform tra)
        {
            // Relies on SpawnTransform having already created the pool.
            PoolManager.Pools["pool"].Despawn(tra, PoolManager.Pools["pool"].transform);
        }
    }
}
