//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One row per unit level, keyed by id. unit points to the unit the level belongs to, and the
    /// row carries stats, spawn settings and two nested objects.
    /// </summary>
    [Serializable]
    public class UnitLevelRef
    {
        public int id { get; private set; }
        public int unit { get; private set; }
        public LevelupCondition levelupNeed { get; private set; }
        public string model { get; private set; }
        public int hp { get; private set; }
        public int tongHp { get; private set; }
        public int defense { get; private set; }
        public int attack { get; private set; }
        public float speed { get; private set; }
        public float timeInterval { get; private set; }
        public float timeReborn { get; private set; }
        public int maxAngry { get; private set; }
        public int createZombieRights { get; private set; }
        public int createId { get; private set; }
        public float createSpecialChance { get; private set; }
        public int createSpecialId { get; private set; }
        public float hpMultiple { get; private set; }
        public ThrowObject throwObj { get; private set; }
        public ThrowObject throwSpecialObj { get; private set; }

        /// <summary>
        /// Requires 19 cells. Columns 2, 17 and 18 are JSON objects mapped onto LevelupCondition
        /// and ThrowObject by field name, model is plain text, and the rest are JSON numbers. For
        /// example, a cell {"CorrectNum":3} gives levelupNeed.CorrectNum of 3, and "1.5" in column
        /// 8 gives speed 1.5f.
        /// </summary>
        public UnitLevelRef(List<string> strs)
        {
            this.id = fastJSON.JSON.ToObject<int>(strs[0]);
            this.unit = fastJSON.JSON.ToObject<int>(strs[1]);
            this.levelupNeed = fastJSON.JSON.ToObject<LevelupCondition>(strs[2]);
            this.model = strs[3];
            this.hp = fastJSON.JSON.ToObject<int>(strs[4]);
            this.tongHp = fastJSON.JSON.ToObject<int>(strs[5]);
            this.defense = fastJSON.JSON.ToObject<int>(strs[6]);
            this.attack = fastJSON.JSON.ToObject<int>(strs[7]);
            this.speed = fastJSON.JSON.ToObject<float>(strs[8]);
            this.timeInterval = fastJSON.JSON.ToObject<float>(strs[9]);
            this.timeReborn = fastJSON.JSON.ToObject<float>(strs[10]);
            this.maxAngry = fastJSON.JSON.ToObject<int>(strs[11]);
            this.createZombieRights = fastJSON.JSON.ToObject<int>(strs[12]);
            this.createId = fastJSON.JSON.ToObject<int>(strs[13]);
            this.createSpecialChance = fastJSON.JSON.ToObject<float>(strs[14]);
            this.createSpecialId = fastJSON.JSON.ToObject<int>(strs[15]);
            this.hpMultiple = fastJSON.JSON.ToObject<float>(strs[16]);
            this.throwObj = fastJSON.JSON.ToObject<ThrowObject>(strs[17]);
            this.throwSpecialObj = fastJSON.JSON.ToObject<ThrowObject>(strs[18]);
        }

        /// <summary>
        /// Filled from the levelupNeed cell; its only field is CorrectNum.
        /// </summary>
        [Serializable]
        public class LevelupCondition
        {
            public int CorrectNum;
            public override string ToString()
            {
                return "CorrectNum: " + this.CorrectNum.ToString() + "\n";
            }
        }

        /// <summary>
        /// Shared by throwObj and throwSpecialObj, each parsed from its own JSON object cell with
        /// these four integer fields.
        /// </summary>
        [Serializable]
        public class ThrowObject
        {
            public int throwObjectNum;
            public int timePeriod;
            public int throwObjectID;
            public int angry;
            public override string ToString()
            {
                return "throwObjectNum: " + this.throwObjectNum.ToString() + "\n" + "timePeriod: " + this.timePeriod.ToString() + "\n" + "throwObjectID: " + this.throwObjectID.ToString() + "\n" + "angry: " + this.angry.ToString() + "\n";
            }
        }
        /// <summary>
        /// Nested objects print their own lines, each ending in a newline, so the output has one
        /// line per field, including the nested ones.
        /// </summary>
        public override string ToString()
        {
            return "id: " + this.id.ToString() + "\n" + "unit: " + this.unit.ToString() + "\n" + "levelupNeed: " + levelupNeed.ToString() + "\n" + "model: " + model.ToString() + "\n" + "hp: " + this.hp.ToString() + "\n" + "tongHp: " + this.tongHp.ToString() + "\n" + "defense: " + this.defense.ToString() + "\n" + "attack: " + this.attack.ToString() + "\n" + "speed: " + this.speed.ToString() + "\n" + "timeInterval: " + this.timeInterval.ToString() + "\n" + "timeReborn: " + this.timeReborn.ToString() + "\n" + "maxAngry: " + this.maxAngry.ToString() + "\n" + "createZombieRights: " + this.createZombieRights.ToString() + "\n" + "createId: " + this.createId.ToString() + "\n" + "createSpecialChance: " + this.createSpecialChance.ToString() + "\n" + "createSpecialId: " + this.createSpecialId.ToString() + "\n" + "hpMultiple: " + this.hpMultiple.ToString() + "\n" + "throwObj: " + throwObj.ToString() + "\n" + "throwSpecialObj: " + throwSpecialObj.ToString() + "\n";
        }

    }
    public class UnitLevelRefMgr
    {
        /// <summary>
        /// Keyed by the level row id rather than by unit, so several levels of one unit sit under
        /// different keys.
        /// </summary>
        static Dictionary<int, UnitLevelRef> dict;

        /// <summary>
        /// Replaces any earlier table, and rows sharing an id keep the last one.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<int, UnitLevelRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                UnitLevelRef cr = new UnitLevelRef(strss[i]);
                dict[cr.id] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<int, UnitLevelRef>;
        }
        /// <summary>
        /// Loads the table on first use and returns null when no row has this id.
        /// </summary>
        public static UnitLevelRef Get(int id)
        {
            CheckDict();
            if (!dict.ContainsKey(id))
            {
                return null;
            }
            return dict[id];
        }
        /// <summary>
        /// Returns the ids as a new list in the dictionary's enumeration order.
        /// </summary>
        public static List<int> GetAllKeys()
        {
            CheckDict();
            return new List<int>(dict.Keys);
        }
        /// <summary>
        /// Applies the predicate to that copied list; a null predicate makes FindAll throw.
        /// </summary>
        public static List<int> GetKeys(Predicate<int> whichCb)
        {
            return GetAllKeys().FindAll(whichCb);
        }
        /// <summary>
        /// Loads the UnitLevel asset when no table is held, setting the dictionary inside the
        /// callback.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "UnitLevel");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<int, UnitLevelRef>;
                }, "");
            }
        }
    }

}
