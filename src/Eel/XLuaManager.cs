using Eel.AssetBundles;
using UnityEngine;
using XLua;

namespace Eel
{
    /// <summary>
    /// The one Lua environment, and the Lua chunks of windows and states by path.
    /// </summary>
    public class XLuaManager : SingletonSpawningMonoBehaviour<XLuaManager>
    {
        public LuaEnv luaEnv = new LuaEnv();

        public byte[] GetLua(string path)
        {
            return AssetMgr.Instance.LoadXLua(path);
        }
    }

    /// <summary>
    /// A MonoBehaviour whose behaviour a Lua script gives; listed for the Lua binding.
    /// </summary>
    public class XLuaBehaviour : MonoBehaviour
    {
    }
}
