using System;
using System.Collections;
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;
using Eel.AssetBundles;
using Eel.RtsFrameSync;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Whether a fight is played live or replayed from recorded rounds.
    /// </summary>
    public enum RunMode
    {
        Play,
        Playback
    }

    /// <summary>
    /// One fight: its state machine (Loading, Fight, GameOver), players, actors and projectiles.
    /// Actors and projectiles get their ids in creation order, so every client that runs the same
    /// rounds gives the same ids. Their models come from the shared pool.
    /// </summary>
    public abstract class FightHandlerBase
    {
        public enum PLAYBACKFLAG
        {
            PLAY,
            PAUSE
        }

        public enum PLAYBACKSPEED
        {
            HALF,
            ONE,
            TWO,
            FOUR
        }

        public RunMode mode = RunMode.Play;
        public RtsFrameSyncFightModule fightModule;
        /// <summary>
        /// The game state the fight runs in.
        /// </summary>
        public string fightState;
        public Fsm<FightHandlerBase> state;

        public Dictionary<int, FightPlayerBase> players = new Dictionary<int, FightPlayerBase>();
        public Dictionary<int, FightActorBase> actors = new Dictionary<int, FightActorBase>();
        public Dictionary<int, FightProjectileBase> projectiles = new Dictionary<int, FightProjectileBase>();

        private readonly PoolManagerCtrl m_pool = new PoolManagerCtrl();
        private Transform m_root;
        private int m_actorId;
        private int m_projectileId;

        protected abstract FsmState<FightHandlerBase>[] states { get; }

        /// <summary>
        /// Starts a fight: the shared random sequence is seeded from the fight's players, so every
        /// client draws the same numbers, then the state machine enters Loading.
        /// </summary>
        public virtual void Begin()
        {
            // A fight left without Clear, as a lost connection leaves one, goes first.
            if (state != null)
            {
                Clear();
            }
            m_actorId = 0;
            m_projectileId = 0;
            long seed = 17;
            if (fightModule != null && fightModule.fightInfo != null)
            {
                foreach (pbRoomInfo player in fightModule.fightInfo.players)
                {
                    seed = (seed * 31 + player.player_id) % 2147483647;
                }
            }
            RandomManager.Seed(seed > 0 ? seed : seed + 2147483646);
            state = FsmManager.Instance.CreateFsm("FightHandler", this, states);
            state.Start(StateBase.Name.Loading);
        }

        /// <summary>
        /// Ends the fight: actors, projectiles and players go, the state machine is destroyed and
        /// the board's cells are free again.
        /// </summary>
        public virtual void Clear()
        {
            foreach (FightProjectileBase projectile in new List<FightProjectileBase>(projectiles.Values))
            {
                RemoveProjectile(projectile);
            }
            foreach (FightActorBase actor in new List<FightActorBase>(actors.Values))
            {
                RemoveActor(actor);
            }
            players.Clear();
            if (state != null)
            {
                FsmManager.Instance.DestroyFsm(state);
                state = null;
            }
            if (MapConfigInfo.Instance != null)
            {
                MapConfigInfo.Instance.notEmptyPoss.Clear();
            }
        }

        /// <summary>
        /// One lock-step turn.
        /// </summary>
        public void Update(float elapseSeconds)
        {
            if (state != null)
            {
                state.Update(elapseSeconds);
            }
        }

        public virtual IEnumerator Load(Action doneCb)
        {
            yield return LoadAllRes();
            yield return LoadUI();
            yield return OnLoadDone();
            doneCb?.Invoke();
        }

        protected virtual IEnumerator LoadAllRes()
        {
            yield return LoadMap(fightModule.fightInfo);
            foreach (FightInfoBase info in fightModule.fightInfoBaseList)
            {
                yield return LoadPlayer(info);
            }
        }

        protected virtual IEnumerator LoadUI()
        {
            yield break;
        }

        protected virtual IEnumerator OnLoadDone()
        {
            yield break;
        }

        protected virtual IEnumerator LoadMap(pbFightInfo info)
        {
            yield break;
        }

        protected virtual IEnumerator LoadPlayer(FightInfoBase info)
        {
            yield break;
        }

        protected IEnumerator LoadScene(string scene)
        {
            bool done = false;
            AssetMgr.Instance.LoadLevelAsync(scene, false, () => done = true);
            yield return new WaitUntil(() => done);
        }

        public virtual void GameEndSend()
        {
        }

        /// <summary>
        /// Runs once the fight's result has been sent.
        /// </summary>
        protected virtual void OnSendGameOver()
        {
        }

        public virtual bool IsGameOver()
        {
            return false;
        }

        /// <summary>
        /// Enters GameOver once the fight is over, unless it is there already.
        /// </summary>
        public void CheckIfIntoGameOver()
        {
            if (state != null && IsGameOver() && state.CurrentState.name != StateBase.Name.GameOver)
            {
                state.ChangeState(StateBase.Name.GameOver);
            }
        }

        protected virtual void OnReceiveGameResult(pbFightOverAck pbData)
        {
        }

        public void AddPlayer(int userId, FightPlayerBase player)
        {
            players[userId] = player;
            player.Init(this, userId);
        }

        public FightPlayerBase GetPlayer(int userId)
        {
            FightPlayerBase player;
            return players.TryGetValue(userId, out player) ? player : null;
        }

        public List<FightPlayerBase> GetAllPlayers()
        {
            return new List<FightPlayerBase>(players.Values);
        }

        public FightActorBase GetActor(int actorId)
        {
            FightActorBase actor;
            return actors.TryGetValue(actorId, out actor) ? actor : null;
        }

        /// <summary>
        /// The first actor standing on the grid cell, or null.
        /// </summary>
        public FightActorBase GetActor(Vector2Int posInt)
        {
            foreach (FightActorBase actor in actors.Values)
            {
                if (actor.PosInt == posInt)
                {
                    return actor;
                }
            }
            return null;
        }

        private Transform Root
        {
            get
            {
                if (m_root == null)
                {
                    m_root = new GameObject("Fight").transform;
                }
                return m_root;
            }
        }

        /// <summary>
        /// Makes an actor of type T owned by userId, with the model at the given asset path as its
        /// first child, and calls cb with it before returning.
        /// </summary>
        public void SummonActorAtOnce<T>(string model, int userId, object[] userData, Action<T> cb) where T : FightActorBase
        {
            AssetMgr.Instance.Load<GameObject>(model, (path, prefab) =>
            {
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(Root, false);
                SpawnTransform(prefab.transform, go.transform).localPosition = Vector3.zero;
                T actor = go.AddComponent<T>();
                actor.fightHandler = this;
                actor.ActorId = ++m_actorId;
                actor.UserId = userId;
                actor.userData = userData;
                actors[actor.ActorId] = actor;
                actor.Init();
                cb?.Invoke(actor);
            }, "");
        }

        public void RemoveActor(FightActorBase actor)
        {
            if (!actors.Remove(actor.ActorId))
            {
                return;
            }
            actor.Destroy();
            if (actor.transform.childCount > 0)
            {
                DespawnTransform(actor.transform.GetChild(0));
            }
        }

        /// <summary>
        /// Fires a projectile of the prefab at the given asset path from actorId at targetId, and
        /// calls cb with it before returning.
        /// </summary>
        public void SummonProjectileAtOnce<T>(string model, int actorId, int targetId, int throwObjectId, Vector3 pos, Action<T> cb) where T : FightProjectileBase
        {
            AssetMgr.Instance.Load<GameObject>(model, (path, prefab) =>
            {
                cb?.Invoke(SummonProjectileSub<T>(prefab, actorId, targetId, throwObjectId, pos));
            }, "");
        }

        public T SummonProjectileSub<T>(GameObject prefab, int actorId, int targetId, int throwObjectId, Vector3 pos) where T : FightProjectileBase
        {
            T projectile = SpawnTransform(prefab.transform, Root).GetComponent<T>();
            projectile.ProjectileId = ++m_projectileId;
            projectiles[projectile.ProjectileId] = projectile;
            projectile.Init(actorId, targetId, throwObjectId, pos, this);
            return projectile;
        }

        public void RemoveProjectile(FightProjectileBase projectile)
        {
            if (projectiles.Remove(projectile.ProjectileId))
            {
                DespawnTransform(projectile.transform);
            }
        }

        public Transform SpawnTransform(Transform prefab, Transform parent)
        {
            return m_pool.SpawnTransform(prefab, parent);
        }

        public void DespawnTransform(Transform instance)
        {
            m_pool.DespawnTransform(instance);
        }

        /// <summary>
        /// Puts go and everything under it on the layer.
        /// </summary>
        public void SetGameObjectLayer(GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                SetGameObjectLayer(child.gameObject, layer);
            }
        }
    }
}
