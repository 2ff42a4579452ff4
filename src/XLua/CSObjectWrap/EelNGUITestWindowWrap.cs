/*
 * Registers TestWindow with xLua as a type with no exposed members, only a constructor that Lua
 * calls with no arguments.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class EelNGUITestWindowWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(Eel.NGUI.TestWindow);
            // All counts are zero because no methods, getters or setters are registered between
            // begin and end.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, new XLua.LuaDLL.lua_CSFunction(__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only the class table is on the stack, so any constructor argument leads to the
                // error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    translator.Push(L, new Eel.NGUI.TestWindow());
                    return 1;
                }
            }
            catch (Exception e)
            {
                // The exception is reported inline, with its full text, as a Lua error.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.NGUI.TestWindow constructor!");
        }
    }
}
