/*
 * Runs a zombie actor with a three-state FSM (Move, Attack, Die), which InitProperty creates and
 * update ticks. In Move it walks along x toward the other side, switches to Attack when an enemy
 * is within 1.2, and ends the fight when it passes |x| > 7. An optional bucket works as a separate
 * hp pool that Hurt drains before the base hp, reduced by bucketDef; its remaining percentage
 * picks which bucket clips play. Correct and Flag change only visuals, tinting the sprite or
 * showing a flag coloured by team.
 */
using System;
using XLua;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;

namespace Eel.RtsFrameSync
{
    [Hotfix( XLua.HotfixFlag.Stateless)]
    public class FightZombie : FightActor
    {
        /// <summary>
        /// Null until InitProperty runs, which is why update and Destroy check it.
        /// </summary>
        private Fsm<FightZombie> State;
        public AnimationPlayer animationPlayer;
        public AnimationPlayer animationBucket;
        private FightActor enemy;
        private Collider2D collider2D;
        /// <summary>
        /// Multiplies walking speed in the Move state: 1 is full speed and 0.5 is half speed.
        /// </summary>
        private float reductionRatio = 1f;

        public float ReductionRatio
        {
            get { return reductionRatio; }
            set { reductionRatio = value; }
        }

        private bool hasBucket;
        private float bucketHp;
        private float bucketMaxHp;
        private int bucketDef;
        /// <summary>
        /// Bucket clips chosen in Hurt from the remaining bucket percentage and played by the Move
        /// and Attack states when entered.
        /// </summary>
        private EAnimType atkbAnim = EAnimType.AtkB1;
        private EAnimType wbAnim = EAnimType.WB1;

        /// <summary>
        /// Every set reloads bucket hp and defense from UnitLevelRef, so setting it again refills
        /// the bucket; setting it to false leaves no bucket hp.
        /// </summary>
        public bool HasBucket
        {
            get { return hasBucket; }
            set
            {
                hasBucket = value;
                bucketHp = hasBucket ? UnitLevelRef.tongHp : 0;
                bucketMaxHp = bucketHp;
                bucketDef = UnitLevelRef.defense;

                if (hasBucket)
                {
                    animationBucket = transform.GetChild(0).GetChild(1).gameObject.GetComponent<AnimationPlayer>();
                    if (animationBucket != null)
                    {
                        animationBucket.Play(EAnimType.WB1, true);
                        animationBucket.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// These strings are the FSM state keys; each state class returns one as its name, so
        /// ChangeState with a constant selects that state.
        /// </summary>
        public class EState
        {
            public const string Move = "移动";
            public const string Attack = "攻击";
            public const string Die = "死亡";
        }

        /// <summary>
        /// Forwards frame time to the FSM; before InitProperty nothing happens beyond the base
        /// update.
        /// </summary>
        public override void update(float time)
        {
            base.update(time);
            if (State != null)
            {
                State.Update(time);
            }
        }

        protected override void InitProperty()
        {
            base.InitProperty();
            pause = false;
            animationPlayer = transform.GetChild(0).GetChild(0).gameObject.GetComponent<AnimationPlayer>();
            animationPlayer.Play(EAnimType.Walk, true);
            collider2D = transform.GetChild(0).GetComponent<Collider2D>();
            // The FSM name includes ActorId so that each zombie gets its own machine, and every
            // zombie begins in Move.
            var states = new FsmState<FightZombie>[] {new State_Zombie_Move(), new State_Zombie_Attack(), new State_Zombie_Die()};
            State = FsmManager.Instance.CreateFsm<FightZombie>("Zombie" + ActorId, this, states);
            State.Start(EState.Move);
        }

        /// <summary>
        /// Buffs are ended and cleared before the base teardown, and the FSM is destroyed last.
        /// </summary>
        public override void Destroy()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                buffs[i].EndBuff();
            }

            buffs.Clear();

            base.Destroy();

            if (State != null)
            {
                FsmManager.Instance.DestroyFsm(State);
            }
        }

        /// <summary>
        /// Any hp update that leaves Hp at or below 0 switches to Die.
        /// </summary>
        protected override void HpChange()
        {
            if (Hp <= 0)
            {
                State.ChangeState(EState.Die);
            }
        }

        public void AnimeSpeedChange(int animeSpeed)
        {
            animationPlayer.anim_speed = animeSpeed;
            if (animationBucket != null)
            {
                animationBucket.anim_speed = animeSpeed;
            }
        }

        /// <summary>
        /// Damage to the bucket is ceil(attack * 100 / (100 + bucketDef)). For example, attack 30
        /// and def 50 remove 20. Bands: above 75% is B1, above 50% is B2, above 25% is B3, and 25%
        /// or less keeps the last band. The hit that empties the bucket does not reach Hp; later
        /// hits go to base.Hurt.
        /// </summary>
        public override void Hurt(int attack)
        {
            if (bucketHp > 0)
            {
                bucketHp -= Mathf.CeilToInt((attack * 100f) / (100 + bucketDef));

                // Example: bucketHp 120 of 200 gives 60, which selects the B2 clips.
                int bucketPrecent = Mathf.CeilToInt((bucketHp / bucketMaxHp) * 100);
                if (bucketPrecent > 75)
                {
                    // These clips are played when Move or Attack is entered, so a new band shows
                    // only on the next state entry.
                    atkbAnim = EAnimType.AtkB1;
                    wbAnim = EAnimType.WB1;
                }
                else if (bucketPrecent > 50)
                {
                    atkbAnim = EAnimType.AtkB2;
                    wbAnim = EAnimType.WB2;
                }
                else if (bucketPrecent > 25)
                {
                    atkbAnim = EAnimType.AtkB3;
                    wbAnim = EAnimType.WB3;
                }
            }
            else
            {
                // hasBucket stays true after the bucket is gone, so the bucket object is hidden
                // again on every later hit.
                if (hasBucket)
                {
                    transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }

                base.Hurt(attack);
            }
        }

        public override Vector3 Pos
        {
            set { transform.position = value; }
            get { return transform.position; }
        }

        private bool correct = true;

        public bool Correct
        {
            get { return correct; }
            set
            {
                correct = value;
                // Uses the first SpriteRenderer under model: red when not correct, white
                // otherwise.
                model.GetComponentInChildren<SpriteRenderer>().color = correct ? Color.white : Color.red;
            }
        }
        
        private bool flag;

        public bool Flag
        {
            get { return flag; }
            set
            {
                flag = value;
                // Expects a child named "flag" with "blue" and "yellow" children; TeamA shows
                // blue, and the other team shows yellow.
                var f = model.Find("flag").gameObject;
                f.SetActive(value);
                if (TeamA)
                {
                    f.transform.Find("blue").gameObject.SetActive(true);
                    f.transform.Find("yellow").gameObject.SetActive(false);
                }
                else
                {
                    f.transform.Find("blue").gameObject.SetActive(false);
                    f.transform.Find("yellow").gameObject.SetActive(true);
                }

            }
        }

        /// <summary>
        /// Values are truncated to int: MaxHp 100, Hp 45 and bei 1.5 give 150 and 67. The scale is
        /// reset to 1 first, so the tween always grows from 1 to 1.5 over 0.5 seconds.
        /// </summary>
        internal void Strengthen(float bei)
        {
            //变身
            MaxHp = (int) (MaxHp * bei);
            Hp = (int) (Hp * bei);
            transform.GetChild(0).localScale = Vector3.one;
            transform.GetChild(0).DOScale(1.5f, 0.5f);
        }

        //僵尸移动状态
        public class State_Zombie_Move : State_Zombie_Base
        {
            public override string name => EState.Move;

            protected internal override void OnEnter(IFsm<FightZombie> fsm)
            {
                base.OnEnter(fsm);
                fsm.Owner.animationPlayer.Play(EAnimType.Walk, false);

                if (fsm.Owner.bucketHp > 0)
                {
                    fsm.Owner.animationBucket.Play(fsm.Owner.wbAnim, false);
                }

                // The collider stays enabled while the zombie is alive; only Die turns it off.
                fsm.Owner.collider2D.enabled = true;
            }

            protected internal override void OnUpdate(IFsm<FightZombie> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                // The step is ratio * dt * speed, positive for TeamA and negative otherwise.
                // Example: ratio 1, dt 0.1 and speed 2 move it 0.2.
                fsm.Owner.Pos += new Vector3(fsm.Owner.ReductionRatio * elapseSeconds * fsm.Owner.UnitLevelRef.speed * (fsm.Owner.TeamA? 1: -1),
                    0, 0);

                // The search runs every tick; after a switch to Attack the edge check below still
                // runs in the same tick.
                fsm.Owner.enemy = fsm.Owner.FindNearestEnemy(1.2f);
                if (fsm.Owner.enemy != null)
                {
                    fsm.Owner.State.ChangeState(EState.Attack);
                }

                // Leaving the lane removes the zombie, adds to its team's zombie count, marks the
                // fight ended and asks the handler to check for game over.
                if (Mathf.Abs(fsm.Owner.Pos.x) > 7)
                {
                    fsm.Owner.fightHandler.RemoveActor(fsm.Owner);
                    if (fsm.Owner.TeamA)
                    {
                        ((PVSZFightHandler)fsm.Owner.fightHandler).TeamAZombie++;
                    }
                    else
                    {
                        ((PVSZFightHandler)fsm.Owner.fightHandler).TeamBZombie++;
                    }

                    ((PVSZFightHandler)fsm.Owner.fightHandler).IsEnd=true;
                    ((PVSZFightHandler)FightMgr.Instance.RtsFrameSyncFightHandler).CheckIfIntoGameOver();
                }
            }
        }

        //僵尸攻击状态
        public class State_Zombie_Attack : State_Zombie_Base
        {
            public override string name => EState.Attack;

            /// <summary>
            /// Seconds since entering Attack; a hit lands each time it reaches 1.
            /// </summary>
            private float time;
            protected internal override void OnEnter(IFsm<FightZombie> fsm)
            {
                base.OnEnter(fsm);
                time = 0;
                fsm.Owner.animationPlayer.Play(EAnimType.Attack, false);

                if (fsm.Owner.bucketHp > 0)
                {
                    fsm.Owner.animationBucket.Play(fsm.Owner.atkbAnim, false);
                }

                fsm.Owner.collider2D.enabled = true;
                AudioManager.PlayAudio(103);
            }

            protected internal override void OnUpdate(IFsm<FightZombie> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                time += elapseSeconds;

                // A dead target is replaced by the nearest enemy within 1.2; with none left the
                // zombie walks again.
                if (fsm.Owner.enemy.Hp <= 0)
                {
                    fsm.Owner.enemy = fsm.Owner.FindNearestEnemy(1.2f);
                }
                if (fsm.Owner.enemy == null)
                {
                    fsm.Owner.State.ChangeState(EState.Move);
                    return;
                }

                if (time >= 1)
                {
                    // Subtracting 1 keeps the remainder: 1.3 accumulated leaves 0.3 toward the
                    // next hit.
                    time -= 1;
                    if (fsm.Owner == null)
                    {
                        return;
                    }

                    if (fsm.Owner.enemy.Hp <= 0)
                    {
                        fsm.Owner.enemy = fsm.Owner.FindNearestEnemy(1.2f);
                    }
                    if (fsm.Owner.enemy == null)
                    {
                        fsm.Owner.State.ChangeState(EState.Move);
                        return;
                    }
                    else
                    {
                        // Each hit passes the zombie's configured attack to the target's Hurt,
                        // which applies that target's own reduction.
                        fsm.Owner.enemy.Hurt(fsm.Owner.UnitLevelRef.attack);
                    }
                }
            }
        }

        //僵尸死亡状态
        public class State_Zombie_Die : State_Zombie_Base
        {
            public override string name => EState.Die;

            /// <summary>
            /// Not reset in OnEnter; it counts toward the 1.6-second removal delay.
            /// </summary>
            private float time;
            protected internal override void OnEnter(IFsm<FightZombie> fsm)
            {
                base.OnEnter(fsm);
                fsm.Owner.animationPlayer.Play(EAnimType.Dead, false);
                // Hides the flag so a dying zombie no longer shows its team marker.
                fsm.Owner.Flag = false;
                fsm.Owner.collider2D.enabled = false;
            }

            protected internal override void OnUpdate(IFsm<FightZombie> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
                time += elapseSeconds;
                if (time >= 1.6f)
                {
                    // After 1.6 seconds of the death clip, the zombie is removed from the handler.
                    fsm.Owner.fightHandler.RemoveActor(fsm.Owner);
                }
            }
        }

        /// <summary>
        /// Stores the FSM in OnInit so subclasses can reach it outside the callbacks that receive
        /// it.
        /// </summary>
        public abstract class State_Zombie_Base : FsmState<FightZombie>
        {
            protected IFsm<FightZombie> fsm;

            protected internal override void OnInit(IFsm<FightZombie> fsm)
            {
                base.OnInit(fsm);
                this.fsm = fsm;
            }

            protected internal override void OnEnter(IFsm<FightZombie> fsm)
            {
                base.OnEnter(fsm);
            }

            protected internal override void OnLeave(IFsm<FightZombie> fsm, bool isShutdown)
            {
                base.OnLeave(fsm, isShutdown);
            }

            protected internal override void OnUpdate(IFsm<FightZombie> fsm, float elapseSeconds)
            {
                base.OnUpdate(fsm, elapseSeconds);
            }
        }
    }
}
