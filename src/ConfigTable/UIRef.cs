//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One row per UI name, holding layerType and nGuiAnchorType as text and two flags parsed from
    /// JSON booleans.
    /// </summary>
    [Serializable]
    public class UIRef
    {
        public string ui { get; private set; }
        public string layerType { get; private set; }
        public bool async { get; private set; }
        public bool xlua { get; private set; }
        public string nGuiAnchorType { get; private set; }

        public UIRef(List<string> strs)
        {
            this.ui = strs[0];
            this.layerType = strs[1];
            // The async and xlua cells must read true or false for fastJSON to turn them into
            // bool.
            this.async = fastJSON.JSON.ToObject<bool>(strs[2]);
            this.xlua = fastJSON.JSON.ToObject<bool>(strs[3]);
            this.nGuiAnchorType = strs[4];
        }

        public override string ToString()
        {
            return "ui: " + ui.ToString() + "\n" + "layerType: " + layerType.ToString() + "\n" + "async: " + this.async.ToString() + "\n" + "xlua: " + this.xlua.ToString() + "\n" + "nGuiAnchorType: " + nGuiAnchorType.ToString() + "\n";
        }

    }
    public class UIRefMgr
    {
        /// <summary>
        /// Keyed by the ui name, and null until filled.
        /// </summary>
        static Dictionary<string, UIRef> dict;

        /// <summary>
        /// Rebuilds the table, and a repeated ui name keeps its last row.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<string, UIRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                UIRef cr = new UIRef(strss[i]);
                dict[cr.ui] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<string, UIRef>;
        }
        /// <summary>
        /// Triggers the lazy load and gives null for a name not in the table.
        /// </summary>
        public static UIRef Get(string ui)
        {
            CheckDict();
            if (!dict.ContainsKey(ui))
            {
                return null;
            }
            return dict[ui];
        }
        /// <summary>
        /// Copies the names into a new list, so callers may sort or edit it.
        /// </summary>
        public static List<string> GetAllKeys()
        {
            CheckDict();
            return new List<string>(dict.Keys);
        }
        public static List<string> GetKeys(Predicate<string> whichCb)
        {
            return GetAllKeys().FindAll(whichCb);
        }
        /// <summary>
        /// Loads the UI table asset and assigns the dictionary in the loader's callback.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "UI");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<string, UIRef>;
                }, "");
            }
        }
    }

}
