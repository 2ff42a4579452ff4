/*
 * Places a new plant on a grid cell as a frame-sync command. The type id and cell travel as UTF-8
 * JSON in the command's data through CreateData, written by SaveTo and read back by GetFrom.
 * ExecAction claims the cell in MapConfigInfo, summons the FightPlant for the sending user, and
 * raises CreatePlantDone once the summon callback runs.
 */
using System;
using System.Text;
using ConfigTable;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Eel.RtsFrameSync
{
    public class CreateAction : FightActorAction
    {
        public override NetActionType NetActionType => NetActionType.PVSZ_CREATE;

        /// <summary>
        /// Static, so every CreateAction invokes the same subscribers; it receives the userId of
        /// the action that created the plant.
        /// </summary>
        public static Action<int> CreatePlantDone;

        public CreateAction()
        {
        }

        /// <summary>
        /// No actor id is passed to the base, because this action makes a new actor rather than
        /// acting on an existing one.
        /// </summary>
        public CreateAction(int whichId, int posX, int posY)
        {
            this.whichId = whichId;
            this.posX = posX;
            this.posY = posY;
        }

        private int whichId;
        private int posX;
        private int posY;

        /// <summary>
        /// Field names are the JSON keys, so renaming a field changes the wire format that GetFrom
        /// reads.
        /// </summary>
        [Serializable]
        private class CreateData
        {
            public int whichId;
            public int posX;
            public int posY;

            //需要默认无参构造函数
            public CreateData()
            {
            }

            public CreateData(int whichId, int posX, int posY)
            {
                this.whichId = whichId;
                this.posX = posX;
                this.posY = posY;
            }

            public void Load(byte[] data)
            {
                var bytesString = System.Text.Encoding.UTF8.GetString(data);
                JsonUtility.FromJsonOverwrite(bytesString, this);
            }

            public byte[] Save()
            {
                string cntStr = JsonUtility.ToJson(this);
                return System.Text.Encoding.UTF8.GetBytes(cntStr);
            }
        }

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            
            CreateData createData = new CreateData();
            createData.Load(cmd.data);
            
            whichId = createData.whichId;
            posX = createData.posX;
            posY = createData.posY;
        }

        /// <summary>
        /// An occupied cell means no plant, no callback and no sound. The cell is added to
        /// notEmptyPoss before summoning, so a second create for the same cell is rejected. The
        /// config id is whichId * 100 + 1: for example, whichId 1001 gives 100101.
        /// </summary>
        public override void ExecAction()
        {
            base.ExecAction();
            if (MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(posX, posY)))
            {
                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(posX, posY));
                var plantType = whichId * 100 + 1;
                var level = UnitLevelRefMgr.Get(plantType);

                var pvszPlayer =
                    FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId) as PVSZFightPlayer;

                // The third constructor argument is true when the owner is camp A.
                FightMgr.Instance.RtsFrameSyncFightHandler.SummonActorAtOnce<FightPlant>(level.model,
                    userId, new object[] {plantType, new Vector2Int(posX, posY),
                    pvszPlayer.camp == PVSZFightPlayer.Camp.A},
                    (FightPlant actor) =>
                    {
                        actor.CreatePlayerInfo();
                        // When the plant belongs to the local player, its id is stored on the
                        // handler as MyActorId.
                        if (actor.UserId == Framework.Instance.GetService().playerId)
                        {
                            ((PVSZFightHandler)
                                FightMgr.Instance.RtsFrameSyncFightHandler).MyActorId = actor.ActorId;
                        }
                        // This runs inside the summon callback, so subscribers are notified only
                        // after the plant exists and has its player info.
                        CreatePlantDone?.Invoke(userId);
                    });
                AudioManager.PlayAudio(108);
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            CreateData createData = new CreateData(whichId, posX, posY);
            cmd.data = createData.Save();
        }
    }
}
