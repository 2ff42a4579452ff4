//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One sound row. The id and every numeric or bool cell are parsed as JSON, while name and desc
    /// are copied as text.
    /// </summary>
    [Serializable]
    public class SoundRef
    {
        public int id { get; private set; }
        public string name { get; private set; }
        public string desc { get; private set; }
        public float volume { get; private set; }
        public float delay { get; private set; }
        public float fade_in { get; private set; }
        public float fade_out { get; private set; }
        public bool loop { get; private set; }
        public int num_max_plays { get; private set; }
        public float spatialBlend { get; private set; }

        /// <summary>
        /// Expects ten cells in this order. A cell "0.5" parses to 0.5f for volume, and the loop
        /// cell must hold JSON true or false.
        /// </summary>
        public SoundRef(List<string> strs)
        {
            this.id = fastJSON.JSON.ToObject<int>(strs[0]);
            this.name = strs[1];
            this.desc = strs[2];
            this.volume = fastJSON.JSON.ToObject<float>(strs[3]);
            this.delay = fastJSON.JSON.ToObject<float>(strs[4]);
            this.fade_in = fastJSON.JSON.ToObject<float>(strs[5]);
            this.fade_out = fastJSON.JSON.ToObject<float>(strs[6]);
            this.loop = fastJSON.JSON.ToObject<bool>(strs[7]);
            this.num_max_plays = fastJSON.JSON.ToObject<int>(strs[8]);
            this.spatialBlend = fastJSON.JSON.ToObject<float>(strs[9]);
        }

        public override string ToString()
        {
            return "id: " + this.id.ToString() + "\n" + "name: " + name.ToString() + "\n" + "desc: " + desc.ToString() + "\n" + "volume: " + this.volume.ToString() + "\n" + "delay: " + this.delay.ToString() + "\n" + "fade_in: " + this.fade_in.ToString() + "\n" + "fade_out: " + this.fade_out.ToString() + "\n" + "loop: " + this.loop.ToString() + "\n" + "num_max_plays: " + this.num_max_plays.ToString() + "\n" + "spatialBlend: " + this.spatialBlend.ToString() + "\n";
        }

    }
    public class SoundRefMgr
    {
        /// <summary>
        /// Keyed by the integer id, and null until Init, Deserialize or CheckDict's callback fills
        /// it.
        /// </summary>
        static Dictionary<int, SoundRef> dict;

        /// <summary>
        /// Parses each row and stores it under its id, replacing any earlier row with the same id.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<int, SoundRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                SoundRef cr = new SoundRef(strss[i]);
                dict[cr.id] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<int, SoundRef>;
        }
        /// <summary>
        /// Runs the lazy load, then returns the row for id or null when the id is absent.
        /// </summary>
        public static SoundRef Get(int id)
        {
            CheckDict();
            if (!dict.ContainsKey(id))
            {
                return null;
            }
            return dict[id];
        }
        /// <summary>
        /// Returns a new list of the int ids, so changing it leaves the table alone.
        /// </summary>
        public static List<int> GetAllKeys()
        {
            CheckDict();
            return new List<int>(dict.Keys);
        }
        /// <summary>
        /// For example, GetKeys(k =&gt; k &gt; 100) returns only the ids above 100.
        /// </summary>
        public static List<int> GetKeys(Predicate<int> whichCb)
        {
            return GetAllKeys().FindAll(whichCb);
        }
        /// <summary>
        /// Builds the Sound asset path and assigns the deserialized table when the loader calls
        /// back.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "Sound");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<int, SoundRef>;
                }, "");
            }
        }
    }

}
