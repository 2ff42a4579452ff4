//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// A row with an integer id, caption and content text, and a list of button strings.
    /// </summary>
    [Serializable]
    public class TipsRef
    {
        public int id { get; private set; }
        public string caption { get; private set; }
        public string content { get; private set; }
        public List<string> button { get; private set; }

        public TipsRef(List<string> strs)
        {
            this.id = fastJSON.JSON.ToObject<int>(strs[0]);
            this.caption = strs[1];
            this.content = strs[2];
            // The fourth cell must be a JSON array of strings; ["OK","Cancel"] yields two entries.
            this.button = fastJSON.JSON.ToObject<List<string>>(strs[3]);
        }

        public override string ToString()
        {
            return "id: " + this.id.ToString() + "\n" + "caption: " + caption.ToString() + "\n" + "content: " + content.ToString() + "\n" + "button: " + button.ToString() + "\n";
        }

    }
    public class TipsRefMgr
    {
        /// <summary>
        /// Keyed by id, and null until one of the fill paths assigns it.
        /// </summary>
        static Dictionary<int, TipsRef> dict;

        /// <summary>
        /// Replaces the whole table, and duplicate ids keep the last row parsed.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<int, TipsRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                TipsRef cr = new TipsRef(strss[i]);
                dict[cr.id] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<int, TipsRef>;
        }
        /// <summary>
        /// Loads on first use, then returns the row or null for an unknown id.
        /// </summary>
        public static TipsRef Get(int id)
        {
            CheckDict();
            if (!dict.ContainsKey(id))
            {
                return null;
            }
            return dict[id];
        }
        public static List<int> GetAllKeys()
        {
            CheckDict();
            return new List<int>(dict.Keys);
        }
        /// <summary>
        /// Filters a fresh copy of the ids with the predicate.
        /// </summary>
        public static List<int> GetKeys(Predicate<int> whichCb)
        {
            return GetAllKeys().FindAll(whichCb);
        }
        /// <summary>
        /// Loads the Tips asset from the configured CSV output folder when nothing is loaded.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "Tips");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<int, TipsRef>;
                }, "");
            }
        }
    }

}
