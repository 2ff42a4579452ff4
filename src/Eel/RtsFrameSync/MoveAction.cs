/*
 * A network command that sets a FightUnit's move vector. The vector travels in pbFightCmd.data as
 * UTF-8 JSON of a MoveData, holding the three components as integers scaled by 10000.
 */
using System;
using System.Text;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class MoveAction : FightActorAction
    {
        private Vector3 move;
        public MoveAction() : base()
        { }

        public MoveAction(Vector3 move, int actorId) : base(actorId)
        {
            this.move = move;
        }

        public override NetActionType NetActionType => NetActionType.RTSFRAMESYNCFIGHT_MOVE;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            MoveData data = new MoveData();
            data.Load(cmd.data);

            // Decoding multiplies by 0.0001, so 12345 becomes 1.2345; fields absent from the JSON
            // stay 0, because FromJsonOverwrite only overwrites the fields present.
            move = new Vector3(data.x * 0.0001f, data.y * 0.0001f, data.z * 0.0001f);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction(actor);

            // Actors that are not a FightUnit ignore the command.
            FightUnit fightActor = actor as FightUnit;
            if (fightActor != null)
            {
                fightActor.move = move;
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);

            // The cast truncates toward zero, so only four decimals survive: 1.23456 is saved as
            // 12345 and -0.00009 as 0.
            MoveData data = new(
                 (int)(move.x * 10000f),
                 (int)(move.y * 10000f),
                 (int)(move.z * 10000f)
                 );
            
            cmd.data = data.Save();
        }


        /// <summary>
        /// Serialized as JSON such as {"x":12345,"y":0,"z":-5000}.
        /// </summary>
        [Serializable]
        class MoveData
        {
            public int x;
            public int y;
            public int z;

            public MoveData() {}
            public MoveData(int x, int y, int z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }

            public void Load(byte[] data)
            {
                JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), this);
            }

            public byte[] Save()
            {
                string jsonString = JsonUtility.ToJson(this);
                return Encoding.UTF8.GetBytes(jsonString);
            }
        }
    }
}
