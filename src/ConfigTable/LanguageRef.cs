//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One localisation row: key, remarks and one text column per language, all copied as plain
    /// strings in cell order.
    /// </summary>
    [Serializable]
    public class LanguageRef
    {
        public string key { get; private set; }
        public string remarks { get; private set; }
        public string simplifiedChinese { get; private set; }
        public string traditionalChinese { get; private set; }
        public string english { get; private set; }

        public LanguageRef(List<string> strs)
        {
            this.key = strs[0];
            this.remarks = strs[1];
            this.simplifiedChinese = strs[2];
            this.traditionalChinese = strs[3];
            this.english = strs[4];
        }

        public override string ToString()
        {
            return "key: " + key.ToString() + "\n" + "remarks: " + remarks.ToString() + "\n" + "simplifiedChinese: " + simplifiedChinese.ToString() + "\n" + "traditionalChinese: " + traditionalChinese.ToString() + "\n" + "english: " + english.ToString() + "\n";
        }

    }
    public class LanguageRefMgr
    {
        static Dictionary<string, LanguageRef> dict;

        /// <summary>
        /// Reads language from the "default" Constant row, finds the row for key, then uses
        /// reflection to read the LanguageRef property whose name equals that language. With
        /// language set to "english" it returns the english column. "English" finds no property
        /// because the lookup is case-sensitive, and it yields an empty string, as an unknown key
        /// does. It needs the Constant table to hold a "default" row.
        /// </summary>
        public static string GetLanguage(string key)
        {
            var language = ConfigTable.ConstantRefMgr.Get().language;
            var languageRef = LanguageRefMgr.Get(key);
            if (languageRef == null)
                return "";

            var type = typeof(LanguageRef);
            // Any public property name matches here, so a language value of key or remarks would
            // return those columns.
            var p = type.GetProperty(language);
            if (p == null)
                return "";

            return (string)p.GetValue(languageRef, null);
        }


        /// <summary>
        /// Each row is stored under its key, and a duplicate key keeps the last row.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<string, LanguageRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                LanguageRef cr = new LanguageRef(strss[i]);
                dict[cr.key] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<string, LanguageRef>;
        }
        /// <summary>
        /// Loads the table on first use and returns null for an unknown key.
        /// </summary>
        public static LanguageRef Get(string key)
        {
            CheckDict();
            if (!dict.ContainsKey(key))
            {
                return null;
            }
            return dict[key];
        }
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
        /// Loads the Language table asset from the CSV output folder when no dictionary is held
        /// yet.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "Language");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<string, LanguageRef>;
                }, "");
            }
        }
    }

}
