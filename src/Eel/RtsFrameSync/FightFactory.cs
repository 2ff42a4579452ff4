/*
 * Runs a spawning actor that turns its current level's configuration row into zombie spawns
 * through a two-state machine built in InitProperty: an attack state that calls CreateZombie every
 * timeInterval seconds and a die state that hides the actor and revives it after timeReborn.
 * CreateZombie picks a lane, reserving it for a short time in the shared per-team list on the
 * fight handler, and summons the zombie. Setting CorrectNum can trigger Levelup, which moves to
 * the next level row and swaps the model asynchronously. ZombieRight is a counter that wraps to
 * zero at its maximum and reports each change through a static callback.
 */
namespace Eel.RtsFrameSync
{
    using Eel.AssetBundles;
    using System;
    using UnityEngine;
    using XLua;

    [Hotfix(HotfixFlag.Stateless)]
    public class FightFactory : FightActor
    {
        private int level = 1;
        /// <summary>
        /// Arguments are the factory, the value before the set, the stored value after clamping and
        /// wrapping, the raw value that was assigned, and the maximum.
        /// </summary>
        public static Action<FightActor, int, int, int, int> onZombieRightChange;
        /// <summary>
        /// Selects the extra configuration row read in CreateZombie, at id TongId * 100 + 1; with
        /// the default 8000 that is row 800001.
        /// </summary>
        private int tongId = 8000;
        /// <summary>
        /// Null until InitProperty creates it, which is why Destroy and update test it first.
        /// </summary>
        private Fsm<FightFactory> State;

        public int Level
        {
            get => 
                this.level;
            set => 
                this.level = value;
        }

        public int TongId
        {
            get => 
                this.tongId;
            set => 
                this.tongId = value;
        }

        private int createNum { get; set; }

        private int correctNum { get; set; }

        public int CreateNum
        {
            get => 
                this.createNum;
            set => 
                this.createNum = value;
        }

        public int CorrectNum
        {
            get => 
                this.correctNum;
            set
            {
                this.correctNum = value;
                // Each assignment rechecks the threshold, so it levels up only while a next level
                // row exists and the assigned count reaches the current row's
                // levelupNeed.CorrectNum.
                if (this.CanLevelup() && (this.CorrectNum >= base.UnitLevelRef.levelupNeed.CorrectNum))
                {
                    this.Levelup();
                }
            }
        }

        private int zombieRight { get; set; }

        public int ZombieRight
        {
            get => 
                this.zombieRight;
            set
            {
                // Negative values clamp to 0, and reaching the maximum wraps to 0. For example,
                // with a maximum of 10 and a stored value of 8, assigning 11 stores 0 and the
                // callback gets (8, 0, 11, 10).
                int oldZombieRight = this.zombieRight;
                this.zombieRight = value;
                this.zombieRight = Mathf.Max(this.zombieRight, 0);
                if (this.zombieRight >= this.MaxZombieRight)
                {
                    this.zombieRight = 0;
                }
                onZombieRightChange?.Invoke(this, oldZombieRight, this.zombieRight, value, this.MaxZombieRight);
            }
        }

        private int maxZombieRight { get; set; }

        public int MaxZombieRight
        {
            get => 
                this.maxZombieRight;
            set => 
                this.maxZombieRight = value;
        }

        /// <summary>
        /// True when the configuration has a row at the next UnitLevelId, so the last configured
        /// level never advances.
        /// </summary>
        public bool CanLevelup()
        {
            return (ConfigTable.UnitLevelRefMgr.Get(base.UnitLevelId + 1) != null);
        }

        public void CreateZombie(bool correct, bool haveFlag = false)
        {
            int createId = base.UnitLevelRef.createId;
            ConfigTable.UnitLevelRef tongRef = ConfigTable.UnitLevelRefMgr.Get((this.TongId * 100) + 1);
            // The chance is the sum of both rows' createSpecialChance on a 0–100 scale. For
            // example, 10 plus 5 gives about a 15% chance of using createSpecialId.
            bool special = RandomManager.Range(0f, 100f) <= (base.UnitLevelRef.createSpecialChance + tongRef.createSpecialChance);
            if (special)
            {
                createId = base.UnitLevelRef.createSpecialId;
            }
            ConfigTable.UnitLevelRef createRef = ConfigTable.UnitLevelRefMgr.Get(createId);
            Vector2Int createPos = new Vector2Int();
            if (base.TeamA)
            {
                int index = 0;
                // With all five lanes reserved, any lane is picked and nothing is reserved.
                // Otherwise the loop retries until it finds a free lane, which always exists
                // because fewer than five are taken.
                if ((SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamACreateZombies.Count >= 5)
                {
                    index = RandomManager.Range(0, 5);
                }
                else
                {
                    do
                    {
                        index = RandomManager.Range(0, 5);
                    }
                    while ((SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamACreateZombies.Contains(index));
                    (SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamACreateZombies.Add(index);
                    // Releases the reserved lane after 0.5 seconds of lock-step time through the
                    // Schedule timer, which the fighting state ticks with each turn.
                    SingletonMonoBehaviour<Schedule>.Instance.Begin(delegate (object[] objs) {
                        int lane = (int) objs[0];
                        (SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamACreateZombies.Remove(lane);
                    }, new object[] { index }, 0.5f);
                }
                // Team A zombies start in column 1 of the chosen lane.
                createPos = new Vector2Int(1, index);
            }
            else
            {
                int index = 0;
                if ((SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamBCreateZombies.Count >= 5)
                {
                    index = RandomManager.Range(0, 5);
                }
                else
                {
                    do
                    {
                        index = RandomManager.Range(0, 5);
                    }
                    while ((SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamBCreateZombies.Contains(index));
                    (SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamBCreateZombies.Add(index);
                    SingletonMonoBehaviour<Schedule>.Instance.Begin(delegate (object[] objs) {
                        int lane = (int) objs[0];
                        (SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).TeamBCreateZombies.Remove(lane);
                    }, new object[] { index }, 0.5f);
                }
                // Team B zombies start in column 15, the opposite end from team A.
                createPos = new Vector2Int(15, index);
            }
            // The callback runs on the summoned zombie and copies the correct, special and flag
            // choices made above, with a special spawn getting a bucket.
            SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.SummonActorAtOnce<FightZombie>(createRef.model, base.UserId, new object[] { createId, createPos, base.TeamA }, delegate (FightZombie actor) {
                actor.Correct = correct;
                if (special)
                {
                    actor.HasBucket = true;
                }
                if (haveFlag)
                {
                    actor.Flag = true;
                }
            });
            // Counts spawns since the last level-up, where Levelup resets it to 0.
            this.CreateNum++;
        }

        protected override void HpChange()
        {
            base.HpChange();
            // Any drop to zero or below sends the machine to the die state, which hides the actor
            // until it revives.
            if (base.Hp <= 0)
            {
                this.State.ChangeState("死亡");
            }
        }

        public void Levelup()
        {
            // While the previous level's model is still loading there is none to swap; the level-up
            // waits for the next count.
            if (this.CanLevelup() && (base.model != null))
            {
                // UnitLevelId selects the new configuration row, so UnitLevelRef reads the next
                // level's values from here on.
                base.UnitLevelId++;
                this.Level++;
                this.createNum = 0;
                // The team is captured before the model is despawned and written back once the new
                // model loads.
                bool tempTeamA = this.TeamA;
                base.fightHandler.DespawnTransform(base.model.transform);
                base.model = null;
                SingletonSpawningMonoBehaviour<AssetBundles.AssetMgr>.Instance.LoadOfGameObject(base.UnitLevelRef.model, delegate (string path, GameObject go) {
                    GameObject newGo = base.fightHandler.SpawnTransform(go.transform, base.transform).gameObject;
                    newGo.transform.localPosition = Vector3.zero;
                    base.model = newGo.transform;
                    base.fightHandler.SetGameObjectLayer(newGo, this.TeamA ? PVSZFightHandler.Layer.TEAM_A_ACTOR : PVSZFightHandler.Layer.TEAM_B_ACTOR);
                    // Current and maximum HP both reset to the new level's full hp.
                    base.Hp = this.MaxHp = base.UnitLevelRef.hp;
                    this.TeamA = tempTeamA;
                }, "");
            }
        }

        protected override void InitProperty()
        {
            base.InitProperty();
            // The factory is never a target. It leaves only through its own HP reaching zero in
            // HpChange.
            base.CanBeAttacked = false;
            FsmState<FightFactory>[] states = new FsmState<FightFactory>[] { new State_Factory_Attack(), new State_Factory_Die() };
            // The ActorId in the name gives each factory its own state machine, which starts in
            // the attack state.
            this.State = FsmManager.Instance.CreateFsm<FightFactory>("Factory" + base.ActorId, this, states);
            this.State.Start("攻击");
            // This runs while MaxZombieRight still holds its earlier value, so the change callback
            // fires once during setup with that maximum.
            this.ZombieRight = 0;
            this.MaxZombieRight = base.UnitLevelRef.createZombieRights;
            if (base.TeamA)
            {
                // Shifts the actor 0.2 units along x, toward negative x for team A and positive x
                // for team B.
                this.Pos -= new Vector3(0.2f, 0f, 0f);
            }
            else
            {
                this.Pos += new Vector3(0.2f, 0f, 0f);
            }
            this.Level = 1;
        }

        public bool IsStateAttack()
        {
            // Compares the current state's name against the attack state's name, so it is false
            // while dead.
            return this.State.CurrentState.name.Equals("攻击");
        }

        public override void Destroy()
        {
            base.Destroy();
            if (this.State != null)
            {
                // Unregisters the machine from the manager so it is no longer kept after the actor
                // is gone.
                FsmManager.Instance.DestroyFsm<FightFactory>(this.State);
            }
        }

        public override void update(float time)
        {
            base.update(time);
            if (this.State != null)
            {
                // The factory's own update is the only thing that ticks its state machine, so
                // spawning and revival follow the actor's update calls.
                this.State.Update(time);
            }
        }

        public override Vector3 Pos
        {
            get => 
                base.transform.position;
            set => 
                base.transform.position = value;
        }

        /// <summary>
        /// Returns the current level row's hpMultiple.
        /// </summary>
        public float GetStrengthenBei() => 
            base.UnitLevelRef.hpMultiple;

        /// <summary>
        /// Names that match the state names passed to Start and ChangeState.
        /// </summary>
        public class EState
        {
            public const string Attack = "攻击";
            public const string Die = "死亡";
        }

        public class State_Factory_Attack : FightFactory.State_Factory_Base
        {
            private float waitTime;

            public override string name =>
                "攻击";

            protected internal override void OnEnter(IFsm<FightFactory> fsm)
            {
                base.OnEnter(fsm);
                // Each entry restarts the spawn timer, so after a revival the first zombie comes a
                // full interval later.
                this.waitTime = 0f;
                if (FightActor.onActorIntoAttack != null)
                {
                    FightActor.onActorIntoAttack(fsm.Owner.ActorId);
                }
                // Undoes the deactivation done by the die state.
                fsm.Owner.gameObject.SetActive(true);
            }

            protected internal override void OnUpdate(IFsm<FightFactory> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                this.waitTime += elapseSeconds;
                if (!fsm.Owner.Pause && (this.waitTime >= fsm.Owner.UnitLevelRef.timeInterval))
                {
                    // Keeping the remainder instead of zeroing it carries leftover time into the
                    // next cycle. For example, a 5-second interval reached at 5.3 seconds leaves
                    // 0.3 seconds counted toward the next spawn; after a pause of several
                    // intervals it still leaves less than one, so only one spawn fires.
                    this.waitTime %= fsm.Owner.UnitLevelRef.timeInterval;
                    // Timer spawns are always correct and never carry a flag.
                    fsm.Owner.CreateZombie(true, false);
                }
            }
        }

        public class State_Factory_Die : FightFactory.State_Factory_Base
        {
            private float time;

            public override string name =>
                "死亡";

            protected internal override void OnEnter(IFsm<FightFactory> fsm)
            {
                base.OnEnter(fsm);
                this.time = 0f;
                if (FightActor.onActorIntoDie != null)
                {
                    FightActor.onActorIntoDie(fsm.Owner.ActorId);
                }
                // Hiding the object keeps the factory invisible while its state machine keeps
                // counting toward revival.
                fsm.Owner.gameObject.SetActive(false);
            }

            protected internal override void OnUpdate(IFsm<FightFactory> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                this.time += elapseSeconds;
                // After timeReborn seconds of accumulated time, HP returns to full before the
                // switch back to attack.
                if (this.time >= fsm.Owner.UnitLevelRef.timeReborn)
                {
                    fsm.Owner.Hp = fsm.Owner.MaxHp;
                    fsm.Owner.State.ChangeState("攻击");
                }
            }
        }

        public abstract class State_Factory_Base : FsmState<FightFactory>
        {
            protected IFsm<FightFactory> fsm;

            protected State_Factory_Base()
            {
            }

            protected internal override void OnInit(IFsm<FightFactory> fsm)
            {
                base.OnInit(fsm);
                // Keeps the machine from OnInit so subclasses can reach it outside the callbacks
                // that receive it.
                this.fsm = fsm;
            }

            protected internal override void OnEnter(IFsm<FightFactory> fsm)
            {
                base.OnEnter(fsm);
            }

            protected internal override void OnLeave(IFsm<FightFactory> fsm, bool isShutdown)
            {
                base.OnLeave(fsm, isShutdown);
            }

            protected internal override void OnUpdate(IFsm<FightFactory> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
            }
        }
    }
}
