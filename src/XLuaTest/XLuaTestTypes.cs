/*
 * xLua test types. Delegates and the IExchanger interface are marked CSharpCallLua so C# can call
 * Lua through them, covering array, struct, decimal, enum and int parameters. MyEnum is marked
 * LuaCallCSharp so Lua can use it.
 */
using System;
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate void ArrayAccess(Array arr);

    [CSharpCallLua]
    public delegate MyStruct CustomValueTypeParam(MyStruct p);

    [CSharpCallLua]
    public delegate decimal DecimalParam(decimal p);

    [CSharpCallLua]
    public delegate MyEnum EnumParam(MyEnum p);

    [CSharpCallLua]
    public interface IExchanger
    {
        void exchange(Array arr);
    }

    [CSharpCallLua]
    public delegate int IntParam(int p);

    [LuaCallCSharp(GenFlag.No)]
    public enum MyEnum
    {
        E1,
        E2,
    }
}
