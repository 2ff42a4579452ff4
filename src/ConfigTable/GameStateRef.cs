//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One row pairing a game state name with a list of UI names, taken from two cells in order.
    /// </summary>
    [Serializable]
    public class GameStateRef
    {
        public string gameState { get; private set; }
        //打开界面列表
        public List<string> uis { get; private set; }

        public GameStateRef(List<string> strs)
        {
            this.gameState = strs[0];
            // The second cell must be a JSON array of strings, so ["A","B"] gives a two-item list.
            this.uis = fastJSON.JSON.ToObject<List<string>>(strs[1]);
        }

        public override string ToString()
        {
            return "gameState: " + gameState.ToString() + "\n" + "uis: " + uis.ToString() + "\n";
        }

    }
    public class GameStateRefMgr
    {
        /// <summary>
        /// Null until Init, Deserialize or the load callback in CheckDict fills it.
        /// </summary>
        static Dictionary<string, GameStateRef> dict = null;

        /// <summary>
        /// Rows are keyed by gameState, and a later row with the same state replaces the earlier
        /// one.
        /// </summary>
        public static void Init(List<List<string>> strss)
        {
            dict = new Dictionary<string, GameStateRef>();
            for (int i = 0; i < strss.Count; i++)
            {
                GameStateRef cr = new GameStateRef(strss[i]);
                dict[cr.gameState] = cr;
            }
        }
        public static void Serialize(TableAsset tableAsset)
        {
            tableAsset.Serialize(dict);
        }
        public static void Deserialize(TableAsset tableAsset)
        {
            dict = tableAsset.Deserialize() as Dictionary<string, GameStateRef>;
        }
        /// <summary>
        /// Triggers the first-use load, then returns null for a state that is not in the table.
        /// </summary>
        public static GameStateRef Get(string gameState)
        {
            CheckDict();
            if (!dict.ContainsKey(gameState))
            {
                return null;
            }
            return dict[gameState];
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
        /// The path uses the table name GameState under the configured CSV output folder. The
        /// dictionary is set only when the loader runs the callback.
        /// </summary>
        static void CheckDict()
        {
            if (dict == null)
            {
                string path = string.Format("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "GameState");
                SingletonSpawningMonoBehaviour<Eel.AssetBundles.AssetMgr>.Instance.Load<TableAsset>(path, (p, ta) =>
                {
                    dict = ta.Deserialize() as Dictionary<string, GameStateRef>;
                }, "");
            }
        }
    }

}
