/*
 * Checks that the pooling strategies hand out and take back game objects. The pool-backed strategy
 * and PoolManagerCtrl deactivate a removed instance, park it under the pool and hand the same one
 * back on the next request. The basic strategy copies the prefab on each request and destroys what
 * it is given back.
 */
using Eel;
using PathologicalGames;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 22: obtaining and removing objects through the pooling strategies.</summary>
    public class PoolingTests : SceneTest
    {
        [Fact]
        public void PoolMangerStrategyReusesARemovedObjectOnTheNextObtain()
        {
            var prefab = new GameObject("Pea");
            SpawnPool pool = PoolManager.Pools.Create("units");
            // With nothing preloaded, the first Obtain has to create the instance, so a later
            // match with it proves reuse rather than a preloaded copy.
            pool.CreatePrefabPool(new PrefabPool(prefab.transform) { preloadAmount = 0 });
            var strategy = new GameObject("strategy").AddComponent<PoolMangerStrategy>();
            strategy.poolName = "units";
            var board = new GameObject("board").transform;

            GameObject first = strategy.Obtain(prefab, board);
            Assert.Equal("Pea", first.name);
            Assert.Same(board, first.transform.parent);
            Assert.True(first.activeSelf);

            strategy.Remove(first);
            Assert.False(first.activeSelf);
            // Removal deactivates the object and moves it under the pool's own transform instead
            // of destroying it.
            Assert.Same(pool.transform, first.transform.parent);

            GameObject again = strategy.Obtain(prefab);
            Assert.Same(first, again);
            Assert.True(again.activeSelf);
            // The reused instance is still out, so the next Obtain has to make a second one.
            Assert.NotSame(again, strategy.Obtain(prefab));
        }

        [Fact]
        public void PoolManagerCtrlSpawnsUnderAParentAndReusesADespawnedInstance()
        {
            PlayerLoop.BuildScene(Host.BootScene.Build);
            var prefab = new GameObject("Zombie").transform;
            var parent = new GameObject("lane").transform;
            var pools = new PoolManagerCtrl();

            Transform first = pools.SpawnTransform(prefab, parent);
            Assert.Same(parent, first.parent);
            // PoolManagerCtrl keeps its objects in a pool named "pool", whose group hangs under
            // the GameMgr object that the booted scene made.
            Assert.Same(GameMgr.Instance.transform, PoolManager.Pools["pool"].group.parent);
            pools.DespawnTransform(first);
            Assert.False(first.gameObject.activeSelf);
            Assert.Same(first, pools.SpawnTransform(prefab, parent));
            Assert.NotSame(first, pools.SpawnTransform(prefab, parent));
        }

        [Fact]
        public void BasicUnityStrategyMakesFreshCopiesAndDestroysRemovedOnes()
        {
            var prefab = new GameObject("Nut");
            var strategy = new GameObject("strategy").AddComponent<BasicUnityStrategy>();
            var board = new GameObject("board").transform;

            GameObject a = strategy.Obtain(prefab, board);
            GameObject b = strategy.Obtain(prefab);
            Assert.Equal("Nut", a.name);
            Assert.Same(board, a.transform.parent);
            Assert.NotSame(a, b);

            strategy.Remove(a);
            // Unity destroys objects at the end of the frame, so a step has to pass before the
            // destroyed object compares equal to null.
            PlayerLoop.Step();
            Assert.True(a == null);
        }
    }
}
