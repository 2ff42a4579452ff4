/*
 * Swaps two plants that are both in attack state, moving each to the other's grid cell and world
 * position, then puts both into the "死亡" state. The target's actor id travels as UTF-8 JSON
 * through the nested ChangePosData; SaveTo writes it and GetFrom reads it back.
 */
using System.Text;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class ChangePosAction : FightActorAction
    {
        /// <summary>
        /// Actor id of the plant to swap with, looked up through the fight handler when the action
        /// executes.
        /// </summary>
        int targetActorId;

        public ChangePosAction()
        {
        }

        public ChangePosAction(int actorId, int targetActorId) : base(actorId)
        {
            this.targetActorId = targetActorId;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_CHANGEPOS;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);

            var data = new ChangePosData();
            data.Load(cmd.data);
            this.targetActorId = data.targetActorId;
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction();
            // Nothing happens unless both sender and target are FightPlant and both report
            // IsStateAttack. A factory sender, an id that finds no actor, or a plant in another
            // state makes the whole action a no-op.
            if (actor is FightPlant)
            {
                var sender = actor as FightPlant;
                if (sender.IsStateAttack())
                {
                    var target = FightMgr.Instance.RtsFrameSyncFightHandler.GetActor(targetActorId);
                    if (target is FightPlant)
                    {
                        var other = target as FightPlant;
                        if (other.IsStateAttack())
                        {
                            // PosInt and Pos are swapped separately, each through a temporary
                            // copy, so the grid coordinates and the world positions both end up
                            // exchanged.
                            var backup=other.PosInt;
                            other.PosInt = sender.PosInt;
                            sender.PosInt = backup;
                            var backup2 = other.Pos;
                            other.Pos = sender.Pos;
                            sender.Pos = backup2;
                            // Both state changes come only after both positions have been swapped.
                            other.ChangeState("死亡");
                            sender.ChangeState("死亡");
                        }
                    }
                }
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            var data = new ChangePosData(targetActorId);
            cmd.data = data.Save();
        }

        /// <summary>
        /// Uses the same JSON scheme as the other action payloads; the public field name
        /// targetActorId is the key that sender and receiver must agree on.
        /// </summary>
        [System.Serializable]
        class ChangePosData
        {
            public int targetActorId;

            public ChangePosData()
            {
            }

            public ChangePosData(int targetActorId)
            {
                this.targetActorId = targetActorId;
            }

            public void Load(byte[] data)
            {
                JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), this);
            }

            public byte[] Save()
            {
                var data = JsonUtility.ToJson(this);
                return Encoding.UTF8.GetBytes(data);
            }
        }
    }
}
