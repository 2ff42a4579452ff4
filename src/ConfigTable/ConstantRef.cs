//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One row of the Constant table, built from its cells in column order. The manager below keys
    /// rows by which, and the parameterless Get reads the row whose which is "default".
    /// </summary>
    [Serializable]
    public class ConstantRef
    {
        public string which { get; private set; }
        public string language { get; private set; }
        public int roomCountdown { get; private set; }
        public int prepareTime { get; private set; }
        public int questionTime { get; private set; }
        public List<RewardItem> defaultItems { get; private set; }
        public TimeInMonth signRefleshTime { get; private set; }
        public int chatEmotionCount { get; private set; }
        public List<int> selectPlant { get; private set; }
        public List<int> selectPen { get; private set; }
        public List<int> selectEquip { get; private set; }
        public string preProduceUrl { get; private set; }
        public string produceUrl { get; private set; }
        public string testUrl { get; private set; }
        public bool IsPreProduce { get; private set; }

        /// <summary>
        /// Needs at least 15 cells in this fixed order, and a shorter row throws from the list
        /// indexer. Text columns 0, 1 and 11 to 13 are copied as they are. Every other cell is
        /// parsed as JSON, so a cell "30" becomes the int 30 and the IsPreProduce cell must read
        /// true or false.
        /// </summary>
        public ConstantRef(List<string> strs)
        {
            this.which = strs[0];
            this.language = strs[1];
            this.roomCountdown = fastJSON.JSON.ToObject<int>(strs[2]);
            this.prepareTime = fastJSON.JSON.ToObject<int>(strs[3]);
            this.questionTime = fastJSON.JSON.ToObject<int>(strs[4]);
            // The cell holds a JSON array of objects, and fastJSON fills each RewardItem's itemId
            // and num fields by name, for example [{"itemId":1,"num":5}] gives one item.
            this.defaultItems = fastJSON.JSON.ToObject<List<RewardItem>>(strs[5]);
            // A JSON object in the cell supplies the second, minute, day and hour fields of
            // TimeInMonth by name.
            this.signRefleshTime = fastJSON.JSON.ToObject<TimeInMonth>(strs[6]);
            this.chatEmotionCount = fastJSON.JSON.ToObject<int>(strs[7]);
            this.selectPlant = fastJSON.JSON.ToObject<List<int>>(strs[8]);
            this.selectPen = fastJSON.JSON.ToObject<List<int>>(strs[9]);
            this.selectEquip = fastJSON.JSON.ToObject<List<int>>(strs[10]);
            this.preProduceUrl = strs[11];
            this.produceUrl = strs[12];
            this.testUrl = strs[13];
            this.IsPreProduce = fastJSON.JSON.ToObject<bool>(strs[14]);
        }

        [Serializable]
        public class RewardItem
        {
            public int itemId;
            public int num;
            public override string ToString()
            {
                return "itemId: " + this.itemId.ToString() + "\n" + "num: " + this.num.ToString() + "\n";
            }
        }

        [Serializable]
        public class TimeInMonth
        {
            public short second;
            public short minute;
            public short day;
            public short hour;
            public override string ToString()
            {
                return "second: " + this.second.ToString() + "\n" + "minute: " + this.minute.ToString() + "\n" + "day: " + this.day.ToString() + "\n" + "hour: " + this.hour.ToString() + "\n";
            }
        }

        [Serializable]
        public class DateTime
        {
            public short hour;
            public short month;
            public short second;
            public short year;
            public short day;
            public short minute;
            public override string ToString()
            {
                return "hour: " + this.hour.ToString() + "\n" + "month: " + this.month.ToString() + "\n" + "second: " + this.second.ToString() + "\n" + "year: " + this.year.ToString() + "\n" + "day: " + this.day.ToString() + "\n" + "minute: " + this.minute.ToString() + "\n";
            }
        }
        /// <summary>
        /// List members go through List.ToString, so they print the list's type name rather than
        /// its elements. Nested objects add their own multi-line text.
        /// </summary>
        public override string ToString()
        {
            return "which: " + which.ToString() + "\n" + "language: " + language.ToString() + "\n" + "roomCountdown: " + this.roomCountdown.ToString() + "\n" + "prepareTime: " + this.prepareTime.ToString() + "\n" + "questionTime: " + this.questionTime.ToString() + "\n" + "defaultItems: " + defaultItems.ToString() + "\n" + "signRefleshTime: " + this.signRefleshTime.ToString() + "\n" + "chatEmotionCount: " + this.chatEmotionCount.ToString() + "\n" + "selectPlant: " + selectPlant.ToString() + "\n" + "selectPen: " + selectPen.ToString() + "\n" + "selectEquip: " + selectEquip.ToString() + "\n" + "preProduceUrl: " + preProduceUrl.ToString() + "\n" + "produceUrl: " + produceUrl.ToString() + "\n" + "testUrl: " + testUrl.ToString() + "\n" + "IsPreProduce: " + this.IsPreProduce.ToString() + "\n";
        }

    }
    public class ConstantRefMgr
    {
        /// <summary>
        /// The key the parameterless Get looks up.
        /// </summary>
        static string constant = "default";
        /// <summary>
        /// Stays null until Init, Deserialize or the load callback in CheckDict assigns it. Every
        /// lookup calls CheckDict before reading it.
        /// </summary>
        static Dictionary<string, ConstantRef> dict = null;
        public static ConstantRef Get()
        {
            return Get(constant);
        }
        /// <summary>
        /// Builds a fresh dictionary from the parsed rows and replaces any earlier one. A repeated
        /// which overwrites the earlier row, so the last row with that key wins.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<string, ConstantRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                ConstantRef cr = new ConstantRef(strss[i]);
                dict[cr.which] = cr;
            }
        }
        /// <summary>
        /// Hands the current dictionary to the asset. After Init this stores the parsed rows so
        /// Deserialize can read them back later.
        /// </summary>
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        /// <summary>
        /// The as cast yields null when the stored object is not this dictionary type, and that
        /// leaves the next lookup to go through the load in CheckDict.
        /// </summary>
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<string, ConstantRef>;
        }
        /// <summary>
        /// A key that is not in the table returns null rather than throwing.
        /// </summary>
        public static ConstantRef Get(string which)
        {
            CheckDict();
            if (!dict.ContainsKey(which))
            {
                return null;
            }
            return dict[which];
        }
        /// <summary>
        /// Copies the keys into a new list, so a caller can change the result without touching the
        /// table.
        /// </summary>
        public static List<string> GetAllKeys()
        {
            CheckDict();
            return new List<string>(dict.Keys);
        }
        /// <summary>
        /// Filters that copy with the predicate; FindAll throws on a null predicate.
        /// </summary>
        public static List<string> GetKeys(Predicate<string> whichCb)
        {
            return GetAllKeys().FindAll(whichCb);
        }
        /// <summary>
        /// Acts only while no table is held. It builds the path from the configured CSV output
        /// folder and the table name Constant, asks AssetMgr to load a TableAsset, and assigns the
        /// deserialized dictionary inside the callback.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "Constant");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<string, ConstantRef>;
                }, "");
            }
        }
    }

}
