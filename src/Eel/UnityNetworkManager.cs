using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Posts JSON to a web server and hands the reply back on the main thread.
    /// </summary>
    public class UnityNetworkManager : SingletonSpawningMonoBehaviour<UnityNetworkManager>
    {
        /// <summary>
        /// cb gets whether the request failed, and the reply's text.
        /// </summary>
        public void PostJSON(string url, string json, Action<bool, string> cb)
        {
            StartCoroutine(Post(url, json, cb));
        }

        private IEnumerator Post(string url, string json, Action<bool, string> cb)
        {
            var headers = new Dictionary<string, string> { { "Content-Type", "application/json" } };
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(json), headers);
            yield return www;
            cb?.Invoke(www.error != null, www.text);
            www.Dispose();
        }
    }

    /// <summary>
    /// The course web server's addresses, from the Constant table.
    /// </summary>
    public static class ConstQB
    {
        /// <summary>
        /// Where the end of a game is reported: the pre-production server or the production one,
        /// as the Constant table's IsPreProduce says.
        /// </summary>
        public static string Get_GAMEEND_URL()
        {
            ConfigTable.ConstantRef constant = ConfigTable.ConstantRefMgr.Get();
            return constant.IsPreProduce ? constant.preProduceUrl : constant.produceUrl;
        }
    }
}
