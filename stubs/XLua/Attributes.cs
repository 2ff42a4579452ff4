// Stand-in for xLua (Tencent; C# source plus a native Lua library, not on NuGet): the attributes
// that mark types and lists for xLua's code generator and hotfix injector. They only mark; no
// generator runs here.
using System;

namespace XLua
{
    /// <summary>Marks a type, or a static list of types, that Lua may call into.</summary>
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
            Flag = flag;
        }

        public GenFlag Flag { get; }
    }

    /// <summary>Marks a delegate or interface, or a static list of them, that a Lua function or
    /// table may be bound to.</summary>
    public class CSharpCallLuaAttribute : Attribute
    {
    }

    /// <summary>Marks a static list of members (type, member, parameter types) left out of the
    /// bindings.</summary>
    public class BlackListAttribute : Attribute
    {
    }

    public enum HotfixFlag
    {
        Stateless = 0,
    }

    /// <summary>Marks a type whose methods a Lua patch may replace.</summary>
    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless)
        {
            Flag = flag;
        }

        public HotfixFlag Flag { get; }
    }
}
