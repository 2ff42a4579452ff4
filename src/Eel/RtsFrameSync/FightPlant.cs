/*
 * A plant fighter driven by a two-state machine. In the attack state it fires staggered
 * projectiles at the nearest enemy each timeInterval seconds. In the die state it hides, waits
 * timeReborn seconds, refills its health and returns to attack. An optional cover, chosen through
 * PenId, sits in a child slot and has its own health; while that health is above zero the Hp
 * property reads and writes the cover instead of the plant. Setting CorrectNum can trigger
 * Levelup, which swaps the model asynchronously and carries the cover across. InitProperty must
 * run before update, CreateProjectile or the Hp setter, since it binds the animation player, shoot
 * point and state machine they use.
 */
using UnityEngine;
using XLua;
using Eel.AssetBundles;

namespace Eel.RtsFrameSync
{
    [Hotfix(HotfixFlag.Stateless)]
    public class FightPlant : FightActor
    {
        /// <summary>
        /// Setting this, even to its current value, first destroys any cover already in the slot.
        /// For a positive id it then reads level row penId * 100 + 1, so id 3 reads row 301. Zero
        /// leaves the slot empty.
        /// </summary>
        public int PenId
        {
            get { return penId; }
            set
            {
                penId = value;
                if (transform.GetChild(0).GetChild(1).childCount > 0)
                {
                    Destroy(transform.GetChild(0).GetChild(1).GetChild(0).gameObject);
                }
                if (penId > 0)
                {
                    var penUnitLevelRef = ConfigTable.UnitLevelRefMgr.Get(penId * 100 + 1);
                    // The cover's model and penAnimationPlayer only arrive in this callback, so
                    // the damage animation is skipped until the load finishes.
                    AssetMgr.Instance.LoadOfGameObject(penUnitLevelRef.model, (path, go) =>
                    {
                        var newGo = UIUtils.Instantiate(go, transform.GetChild(0).GetChild(1), false);
                        newGo.transform.localPosition = Vector3.zero;
                        penAnimationPlayer = newGo.GetComponent<AnimationPlayer>();
                        fightHandler.SetGameObjectLayer(newGo, TeamA ? PVSZFightHandler.Layer.TEAM_A_ACTOR : PVSZFightHandler.Layer.TEAM_B_ACTOR);
                	});
                // Health comes from the row synchronously, so the cover absorbs damage before its
                // model has loaded.
                penHp = penMaxHp = penUnitLevelRef.hp;
                }
            }
        }

        private Fsm<FightPlant> State;
         AnimationPlayer animationPlayer;
       private AnimationPlayer penAnimationPlayer;
        private Transform shoot;

        private const int defaultPenId = 0;
        private int penId;

        /// <summary>
        /// Levelup sets the backing field straight to zero.
        /// </summary>
        public int KillNum
        {
            get { return killNum; }
            set
            {
                killNum = value;
            }
        }

        /// <summary>
        /// Each assignment compares the count with the current level's levelupNeed.CorrectNum.
        /// Levelup does not reset this count, so the next assignment is checked against the new
        /// level's threshold.
        /// </summary>
        public int CorrectNum
        {
            get
            {
                return correctNum;
            }

            set
            {
                correctNum = value;

                if (CanLevelup()
                    && CorrectNum >= UnitLevelRef.levelupNeed.CorrectNum)
                {
                    Levelup();
                }
            }
        }

        public int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        /// <summary>
        /// True while the table holds a row for UnitLevelId + 1, so the highest row present caps
        /// the level.
        /// </summary>
        public bool CanLevelup()
        {
            return ConfigTable.UnitLevelRefMgr.Get(UnitLevelId + 1) != null;
        }

        public void Levelup()
        {
            // While the previous level's model is still loading there is none to swap; the level-up
            // waits for the next count.
            if (CanLevelup() && model != null)
            {
                // Both the table row and the displayed level move up by one; killNum restarts but
                // correctNum does not.
                UnitLevelId++;
                Level++;
                killNum = 0;
               
                AudioManager.PlayAudio(101);
                // The cover is detached before the old model is despawned, so it survives and can
                // be put under the new model's second child in the callback.
                var penGo = model.GetChild(1).childCount > 0
                    ? model.GetChild(1).GetChild(0).gameObject
                    : null;
                if (penGo != null)
                {
                    penGo.transform.parent = null;
                }
                // TeamA is captured here and assigned again in the callback once the new model is
                // set.
                var tempTeamA = TeamA;
                fightHandler.DespawnTransform(model);
                // Clearing model makes any further Levelup call wait until the new model is in
                // place.
                model = null;
                AssetMgr.Instance.LoadOfGameObject(UnitLevelRef.model, (path, go) =>
                {
                    var newGo = fightHandler.SpawnTransform(go.transform, transform).gameObject;
                    newGo.transform.localPosition = Vector3.zero;
                    model = newGo.transform;
                    TeamA = tempTeamA;
                    fightHandler.SetGameObjectLayer(newGo, TeamA ? PVSZFightHandler.Layer.TEAM_A_ACTOR : PVSZFightHandler.Layer.TEAM_B_ACTOR);
                    shoot = model.Find("shoot");
                    if (penGo != null)
                    {
                        penGo.transform.parent = model.GetChild(1);
                    }
                    animationPlayer = model.GetChild(0).gameObject.GetComponent<AnimationPlayer>();
                    // The handler is bound again because the animation player now belongs to the
                    // new model.
                    animationPlayer.onPlayEnd = OnAnimationPlayerEnd;
                    // Leveling up restores the plant's own health to the new level's maximum; a
                    // cover keeps what it has left.
                    base.Hp = MaxHp = UnitLevelRef.hp;
                });

                // The effect is spawned under the actor at a fixed offset and despawned two
                // seconds later.
                AssetMgr.Instance.LoadOfGameObject("Prefab/eff/anim_eff/LevelUp_effect.prefab", (path, go) =>
                {
                    var eff = fightHandler.SpawnTransform(go.transform, transform).gameObject;
                    eff.transform.localPosition = new Vector3(-0.9f, 2.41f, 0f);
                    Schedule.Instance.Begin(objs =>
                    {
                        fightHandler.DespawnTransform(eff.transform);
                    }, null, 2);
                });
            }
        }

        /// <summary>
        /// Only an attack clip is followed by Idle; other clips end without a follow-up.
        /// </summary>
        private void OnAnimationPlayerEnd(EAnimType animType)
        {
            if (animType == EAnimType.Attack)
            {
                animationPlayer.Play(EAnimType.Idle, false);
            }
        }

        /// <summary>
        /// Returns false without scheduling any shot when no enemy exists; the attack clip still
        /// plays. The attack state relies on that result to retry on the next frame. common selects
        /// the throwObj settings, otherwise throwSpecialObj. unitLevelRef is the projectile's own
        /// row and supplies its model.
        /// </summary>
        public bool CreateProjectile(bool correct, bool common)
        {
            // A one-shot clip forgets its end handler once it has reported, so each shot sets it
            // again unless ReleaseAngry has just set its own.
            animationPlayer.onPlayEnd ??= OnAnimationPlayerEnd;
            animationPlayer.Play(EAnimType.Attack, false);
            var targetActor = FindNearestEnemy(float.MaxValue);
            if (targetActor == null)
            {
                return false;
            }
            ConfigTable.UnitLevelRef unitLevelRef = null;
            if (common)
            {
                unitLevelRef = ConfigTable.UnitLevelRefMgr.Get(UnitLevelRef.throwObj.throwObjectID);
                // Shots are staggered by timePeriod milliseconds each. For example, 3 shots with
                // timePeriod 200 fire at 0, 0.2 and 0.4 s.
                for (int i = 0; i < UnitLevelRef.throwObj.throwObjectNum; i++)
                {
                    Schedule.Instance.Begin(objs =>
                    {
                        // Each delayed shot checks again that the plant or its cover still has
                        // health and picks the nearest enemy at fire time. A shot is dropped if
                        // the plant is down or no enemy remains.
                        if (Hp > 0)
                        {
                            targetActor = FindNearestEnemy(float.MaxValue);
                            if (targetActor == null)
                            {
                                return;
                            }
                            fightHandler.SummonProjectileAtOnce<FightProjectileBase>(unitLevelRef.model,
                                ActorId, targetActor.ActorId, UnitLevelRef.throwObj.throwObjectID,
                                shoot.position,
                                projectile =>
                                {
                                    projectile.Correct = correct;
                                });
                        }
                    }, null, UnitLevelRef.throwObj.timePeriod * 0.001f * i);
                }
            }
            else
            {
                unitLevelRef = ConfigTable.UnitLevelRefMgr.Get(UnitLevelRef.throwSpecialObj.throwObjectID);
                for (int i = 0; i < UnitLevelRef.throwSpecialObj.throwObjectNum; i++)
                {
                    // Same staggering and checks as the common branch, but driven by
                    // throwSpecialObj.
                    Schedule.Instance.Begin(objs =>
                    {
                        if (Hp > 0)
                        {
                            targetActor = FindNearestEnemy(float.MaxValue);
                            if (targetActor == null)
                            {
                                return;
                            }
                            fightHandler.SummonProjectileAtOnce<FightProjectileBase>(unitLevelRef.model,
                                ActorId, targetActor.ActorId, UnitLevelRef.throwSpecialObj.throwObjectID,
                                shoot.position,
                                projectile =>
                                {
                                    projectile.Correct = correct;
                                });
                        }
                    }, null, UnitLevelRef.throwSpecialObj.timePeriod * 0.001f * i);
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the machine's current state name with the Attack key.
        /// </summary>
        public bool IsStateAttack()
        {
            return State.CurrentState.name.Equals(EState.Attack);
        }

        public void ChangeState(string state)
        {
            State.ChangeState(state);
        }

        /// <summary>
        /// State keys. They must match the name properties of State_Plant_Attack and
        /// State_Plant_Die, and they are what ChangeState and IsStateAttack take.
        /// </summary>
        public class EState
        {
            public const string Attack = "攻击";
            public const string Die = "死亡";
        }

        /// <summary>
        /// State stays null until InitProperty runs, so only the base update happens before that.
        /// </summary>
        public override void update(float time)
        {
            base.update(time);
            if (State != null)
            {
                State.Update(time);
            }
        }

        public override Vector3 Pos
        {
            set { transform.position = value; }
            get { return transform.position; }
        }

        protected override void InitProperty()
        {
            base.InitProperty();
            animationPlayer = model.GetChild(0).gameObject.GetComponent<AnimationPlayer>();
            animationPlayer.onPlayEnd = OnAnimationPlayerEnd;
            shoot = model.Find("shoot");
            // Reassigning PenId runs its setter, building the model and health for whatever cover
            // id was set before initialisation.
            PenId = PenId;                        
            FsmState<FightPlant>[] states =
            {
                new State_Plant_Attack(),
                new State_Plant_Die()
            };
            // The machine is named per actor, so each plant gets its own; Destroy releases it.
            State = FsmManager.Instance.CreateFsm("Plant" + ActorId, this, states);
            State.Start(EState.Attack);
            Level = 1;
        }

        /// <summary>
        /// While the cover has health, reads and writes go to it and the plant's own health stays
        /// untouched. HpChange runs only on the plant's own branch.
        /// </summary>
        public override int Hp
        {
            get
            {
                if (penHp > 0)
                {
                    return penHp;
                }
                return base.Hp;
            }
            set
            {
                if (penHp > 0)
                {
                    penHp = Mathf.Max(value, 0);
                    // The stage counts whole fifths of max health lost. For example, with penMaxHp
                    // 100 each fifth is 20: penHp 100 gives 4 - 5 = -1 (Idle), penHp 70 gives 4 -
                    // 3 = 1 (Idle2), and penHp 10 gives 4 - 0 = 4 (Idle5).
                    var n = 4 - penHp / (penMaxHp / 5);
                    EAnimType type = EAnimType.Idle;
                    if (n == 4)
                    {
                        type = EAnimType.Idle5;
                    }
                    else if (n == 3)
                    {
                        type = EAnimType.Idle4;
                    }
                    else if (n == 2)
                    {
                        type = EAnimType.Idle3;
                    }
                    else if (n == 1)
                    {
                        type = EAnimType.Idle2;
                    }
                    else
                    {
                        type = EAnimType.Idle;
                    }
                    if (penAnimationPlayer != null)
                    {
                        penAnimationPlayer.Play(type, false);
                    }
                    // A broken cover is cleared through PenId. Only the clamped value is stored,
                    // so damage beyond what the cover had left does not reach the plant.
                    if (penHp <= 0)
                    {
                        PenId = defaultPenId;
                    }
                }
                else
                {
                    base.Hp = value;
                    HpChange();
                }
            }
        }

        /// <summary>
        /// Called only from the plant's own branch of the Hp setter, where the cover's health is
        /// already zero, so Hp here reflects the plant itself.
        /// </summary>
        protected override void HpChange()
        {
            if (Hp <= 0)
            {
                State.ChangeState(EState.Die);
            }
        }

        /// <summary>
        /// When rage is full, the attack clip gets an end handler that returns to Idle. It is set
        /// before CreateProjectile, so the ??= there keeps it. base.ReleaseAngry runs in either
        /// case.
        /// </summary>
        public override void ReleaseAngry()
        {
            if (Angry >= MaxAngry)
            {
                animationPlayer.Play(EAnimType.Attack, false);
                animationPlayer.onPlayEnd = obj =>
                {
                    animationPlayer.Play(EAnimType.Idle, false);
                };
                CreateProjectile(true, true);
            }
            base.ReleaseAngry();
        }

        /// <summary>
        /// Clearing the end handler means a clip that ends later no longer calls back into this
        /// actor. The state machine created in InitProperty is released as well.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (animationPlayer != null)
            {
                animationPlayer.onPlayEnd = null;
            }
            if (State != null)
            {
                FsmManager.Instance.DestroyFsm(State);
            }
        }

        private int killNum;
        private int correctNum;
        private int level = 1;
        private int penHp;
        private int penMaxHp;

        /// <summary>
        /// Keeps the machine passed to OnInit in fsm; the other overrides only pass through to the
        /// base.
        /// </summary>
        public abstract class State_Plant_Base : FsmState<FightPlant>
        {
            protected IFsm<FightPlant> fsm;
            protected internal override void OnInit(IFsm<FightPlant> fsm)
            {
                base.OnInit(fsm);
                this.fsm = fsm;
            }

            protected internal override void OnEnter(IFsm<FightPlant> fsm)
            {
                base.OnEnter(fsm);
            }

            protected internal override void OnLeave(IFsm<FightPlant> fsm, bool isShutdown)
            {
                base.OnLeave(fsm, isShutdown);
            }

            protected internal override void OnUpdate(IFsm<FightPlant> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
            }
        }

        public class State_Plant_Attack : State_Plant_Base
        {
            public override string name
            {
                get
                {
                    return EState.Attack;
                }
            }

            private float waitTime;

            /// <summary>
            /// Turns the collider above the animation player back on and shows the visual, undoing
            /// the die state, then raises onActorIntoAttack.
            /// </summary>
            protected internal override void OnEnter(IFsm<FightPlant> fsm)
            {
                base.OnEnter(fsm);
                waitTime = 0;
                fsm.Owner.animationPlayer.GetComponentInParent<Collider2D>().enabled = true;
                fsm.Owner.animationPlayer.gameObject.SetActive(true);
                FightActor.onActorIntoAttack?.Invoke(fsm.Owner.ActorId);
            }

            /// <summary>
            /// waitTime keeps accruing while paused, so a shot fires on the first unpaused frame
            /// after the interval. A timeInterval of zero or less stops firing. The timer resets
            /// only when a target was found, so a failed attempt retries every frame.
            /// </summary>
            protected internal override void OnUpdate(IFsm<FightPlant> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                waitTime += elapseSeconds;
                if (!fsm.Owner.Pause
                    && fsm.Owner.UnitLevelRef.timeInterval > 0
                    && waitTime >= fsm.Owner.UnitLevelRef.timeInterval)
                {
                    if (fsm.Owner.CreateProjectile(true, true))
                    {
                        waitTime = 0;
                    }
                }
            }
        }

        public class State_Plant_Die : State_Plant_Base
        {
            public override string name
            {
                get
                {
                    return EState.Die;
                }
            }

            private float time;

            /// <summary>
            /// The collider is disabled and the visual hidden so the plant cannot be hit while
            /// down; the effect despawns after two seconds.
            /// </summary>
            protected internal override void OnEnter(IFsm<FightPlant> fsm)
            {
                base.OnEnter(fsm);
                time = 0;
                fsm.Owner.animationPlayer.GetComponentInParent<Collider2D>().enabled = false;
                fsm.Owner.animationPlayer.gameObject.SetActive(false);
                FightActor.onActorIntoDie?.Invoke(fsm.Owner.ActorId);
                AssetMgr.Instance.LoadOfGameObject("Prefab/eff/anim_eff/die_effect.prefab", (path, go) =>
                {
                    var eff = fsm.Owner.fightHandler.SpawnTransform(go.transform, fsm.Owner.transform).gameObject;
                    eff.transform.localPosition = new Vector3(-1, 1.59f, 0f);
                    Schedule.Instance.Begin(objs =>
                    {
                        fsm.Owner.fightHandler.DespawnTransform(eff.transform);
                    }, null, 2);
                });
            }

            /// <summary>
            /// After timeReborn seconds, writes hp directly rather than through the Hp property, so
            /// neither the cover branch nor HpChange runs. It then returns to Attack, whose OnEnter
            /// restores the collider and the visual.
            /// </summary>
            protected internal override void OnUpdate(IFsm<FightPlant> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                time += elapseSeconds;
                if (time >= fsm.Owner.UnitLevelRef.timeReborn)
                {
                    fsm.Owner.hp = fsm.Owner.MaxHp;
                    fsm.Owner.State.ChangeState(EState.Attack);
                }

            }
        }
    }
}
