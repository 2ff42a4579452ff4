/*
 * Sample types for xLua tutorials; ICalc and TestEnum are marked LuaCallCSharp so Lua can use
 * them.
 */
using XLua;

namespace Tutorial
{
    [LuaCallCSharp(GenFlag.No)]
    public interface ICalc
    {
        int add(int a, int b);
    }

    public struct Param1
    {
        public int x;
        public string y;
    }

    [LuaCallCSharp(GenFlag.No)]
    public enum TestEnum
    {
        E1,
        E2,
    }
}
