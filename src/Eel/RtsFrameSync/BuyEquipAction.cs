/*
 * Buys an equipment item for a plant or factory as a frame-sync command, carrying the item id as
 * UTF-8 JSON in the command's data bytes. SaveTo packs equipId through the nested payload class,
 * and GetFrom unpacks it on the receiving side. ExecAction then charges the player the item's
 * needScore from UnitRefMgr and stores the id on the actor.
 */
using System;
using System.Text;
using ConfigTable;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Eel.RtsFrameSync
{
    public class BuyEquipAction : FightActorAction
    {
        /// <summary>
        /// JsonUtility serializes this payload's public field by name, so "equipId" is the key
        /// written into pbFightCmd.data.
        /// </summary>
        [Serializable]
        private class BuyEquipData
        {
            public int equipId;

            //需要默认无参构造函数
            public BuyEquipData()
            {
                
            }
            
            public BuyEquipData(int equipId)
            {
                this.equipId = equipId;
            }
            /// <summary>
            /// FromJsonOverwrite fills fields in place, so a key absent from the JSON keeps its
            /// current value; on a parameterless instance equipId stays 0.
            /// </summary>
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
        

        /// <summary>
        /// Config id used both as the UnitRefMgr key for the price and as the value given to the
        /// actor; set by the constructor when sending or by GetFrom when receiving.
        /// </summary>
        private int equipId;

        public BuyEquipAction()
        {
            
        }
        public BuyEquipAction(int actorId,int equipId):base(actorId)
        {
            this.equipId = equipId;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_BUYEQUIP;
        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            
            var data = new BuyEquipData();
            data.Load(cmd.data);
            equipId = data.equipId;
        }

        /// <summary>
        /// The purchase happens only when Gold is at least needScore; otherwise nothing changes.
        /// Actors other than FightPlant and FightFactory are ignored. Example: Gold 150, needScore
        /// 100 sets PenId to equipId and leaves Gold at 50.
        /// </summary>
        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction();
            if (actor is FightPlant)
            {
                var plant = actor as FightPlant;

                var pvszPlayer = FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId) as PVSZFightPlayer;

                if (pvszPlayer.Gold >= ConfigTable.UnitRefMgr.Get(equipId).needScore)
                {
                    plant.PenId = equipId;
                    pvszPlayer.Gold -= ConfigTable.UnitRefMgr.Get(equipId).needScore;
                }
            }
            else if (actor is FightFactory)
            {
                var factory = actor as FightFactory;
                var pvszPlayer = FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId) as PVSZFightPlayer;

                if (pvszPlayer.Gold >= ConfigTable.UnitRefMgr.Get(equipId).needScore)
                {
                    factory.TongId = equipId;
                    pvszPlayer.Gold -= ConfigTable.UnitRefMgr.Get(equipId).needScore;
                }
            }
        }

        /// <summary>
        /// The base class writes its fields first, and then data is replaced with the JSON bytes of
        /// equipId.
        /// </summary>
        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            var data = new BuyEquipData(equipId);
            cmd.data = data.Save();
        }
    }
}
