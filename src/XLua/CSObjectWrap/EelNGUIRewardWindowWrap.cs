/*
 * Exposes RewardWindow to Lua through xLua: __Register builds the object tables for three methods,
 * three getters and three setters, and adds a constructor. Each callback finds the translator for
 * the Lua state, reads the window from stack slot 1 and its arguments from slot 2 onward, and
 * returns how many values it pushed. A C# exception becomes a Lua error carrying the exception
 * text, and argument shapes that match no overload also raise a Lua error.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using PbRewardList = System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRewardItem>;
using CfgRewardList = System.Collections.Generic.List<ConfigTable.ConstantRef.RewardItem>;

namespace XLua.CSObjectWrap
{
    public class EelNGUIRewardWindowWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(Eel.NGUI.RewardWindow);
            // The counts 0, 3, 3, 3 size the meta, method, getter and setter tables, and must
            // match the registrations below.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 3, 3, -1);

            // After BeginObjectRegister the method, getter and setter tables sit at -3, -2 and -1
            // on the stack, so the index picks the table each function joins.
            Utils.RegisterFunc(L, -3, "AddCloseHandle", new XLua.LuaDLL.lua_CSFunction(_m_AddCloseHandle));
            Utils.RegisterFunc(L, -3, "Close", new XLua.LuaDLL.lua_CSFunction(_m_Close));
            Utils.RegisterFunc(L, -3, "Open", new XLua.LuaDLL.lua_CSFunction(_m_Open));

            Utils.RegisterFunc(L, -2, "pbRewardList", new XLua.LuaDLL.lua_CSFunction(_g_get_pbRewardList));
            Utils.RegisterFunc(L, -2, "rewardList", new XLua.LuaDLL.lua_CSFunction(_g_get_rewardList));
            Utils.RegisterFunc(L, -2, "tip", new XLua.LuaDLL.lua_CSFunction(_g_get_tip));

            Utils.RegisterFunc(L, -1, "pbRewardList", new XLua.LuaDLL.lua_CSFunction(_s_set_pbRewardList));
            Utils.RegisterFunc(L, -1, "rewardList", new XLua.LuaDLL.lua_CSFunction(_s_set_rewardList));
            Utils.RegisterFunc(L, -1, "tip", new XLua.LuaDLL.lua_CSFunction(_s_set_tip));

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the constructor run when Lua calls the class table.
            Utils.BeginClassRegister(type, L, new XLua.LuaDLL.lua_CSFunction(__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        private static int ReportException(IntPtr L, Exception e)
        {
            // luaL_error raises the Lua error itself, and the int return only fits the callback
            // signature. The message holds the full exception text, stack trace included.
            return LuaAPI.luaL_error(L, "c# exception:" + e);
        }

        private static Eel.NGUI.RewardWindow GetSelf(ObjectTranslator translator, IntPtr L)
        {
            // Slot 1 holds the object that a Lua colon call passes as self.
            return (Eel.NGUI.RewardWindow)translator.FastGetCSObj(L, 1);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the class table, so a top of 1 means no constructor arguments, and any
                // argument falls through to the error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    translator.Push(L, new Eel.NGUI.RewardWindow());
                    return 1;
                }
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.NGUI.RewardWindow constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddCloseHandle(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.NGUI.RewardWindow self = GetSelf(translator, L);
                // Converts the Lua function at slot 2 into a VoidHandle; if this yields null,
                // AddCloseHandle ignores it.
                Eel.UIUtils.VoidHandle handle = translator.GetDelegate<Eel.UIUtils.VoidHandle>(L, 2);
                self.AddCloseHandle(handle);
                return 0;
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Close(IntPtr L)
        {
            try
            {
                GetSelf(ObjectTranslatorPool.Instance.Find(L), L).Close();
                return 0;
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Open(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.NGUI.RewardWindow self = GetSelf(translator, L);
                int argCount = LuaAPI.lua_gettop(L);
                // A tip counts only when exactly three values are on the stack and the third is
                // nil or a string. For window:Open(list, 5) the third value is a number, so hasTip
                // is false and argCount is 3, not 2; no branch matches and the call ends in the
                // error at the bottom.
                bool hasTip = argCount == 3
                    && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING);

                // The protobuf list type is tried first. The config list type is tried only if
                // slot 2 is not assignable to it, or if the argument count fits neither branch.
                if (translator.Assignable<PbRewardList>(L, 2))
                {
                    if (hasTip)
                    {
                        PbRewardList list = (PbRewardList)translator.GetObject(L, 2, typeof(PbRewardList));
                        // With a nil third argument, the tip passed on is what lua_tostring
                        // returns for nil, not the empty default.
                        self.Open(list, LuaAPI.lua_tostring(L, 3));
                        return 0;
                    }
                    if (argCount == 2)
                    {
                        PbRewardList list = (PbRewardList)translator.GetObject(L, 2, typeof(PbRewardList));
                        // Two values means no tip was given, so the empty string default is passed
                        // explicitly.
                        self.Open(list, "");
                        return 0;
                    }
                }

                if (translator.Assignable<CfgRewardList>(L, 2))
                {
                    if (hasTip)
                    {
                        CfgRewardList list = (CfgRewardList)translator.GetObject(L, 2, typeof(CfgRewardList));
                        self.Open(list, LuaAPI.lua_tostring(L, 3));
                        return 0;
                    }
                    if (argCount == 2)
                    {
                        CfgRewardList list = (CfgRewardList)translator.GetObject(L, 2, typeof(CfgRewardList));
                        self.Open(list, "");
                        return 0;
                    }
                }
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            // Reached when no branch returned, for example with too many arguments or with a slot
            // 2 value that neither list type accepts.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.NGUI.RewardWindow.Open!");
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_pbRewardList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Pushes the list object itself, which is null after an Open with config items.
                translator.Push(L, GetSelf(translator, L).pbRewardList);
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_rewardList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).rewardList);
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _g_get_tip(IntPtr L)
        {
            try
            {
                Eel.NGUI.RewardWindow self = GetSelf(ObjectTranslatorPool.Instance.Find(L), L);
                // Pushed as a Lua string; returning 1 tells Lua that one value is on the stack.
                LuaAPI.lua_pushstring(L, self.tip);
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_pbRewardList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Setting a list here does not clear the other list or reopen the window; only
                // Open does that.
                GetSelf(translator, L).pbRewardList = (PbRewardList)translator.GetObject(L, 2, typeof(PbRewardList));
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_rewardList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).rewardList = (CfgRewardList)translator.GetObject(L, 2, typeof(CfgRewardList));
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _s_set_tip(IntPtr L)
        {
            try
            {
                // The new tip is read from slot 2 as a string.
                GetSelf(ObjectTranslatorPool.Instance.Find(L), L).tip = LuaAPI.lua_tostring(L, 2);
            }
            catch (Exception e)
            {
                return ReportException(L, e);
            }
            return 0;
        }
    }
}
