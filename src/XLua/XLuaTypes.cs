/*
 * Shared xLua types. GenFlag and OptimizeFlag tune generated code, and LazyMemberTypes names
 * member kinds. ObjectCast and ObjectCheck convert and test the Lua stack slot idx of state L.
 * RawObject exposes a Target object.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        [Obsolete("use GCOptimizeAttribute instead")]
        GCOptimize = 1,
    }

    public enum LazyMemberTypes
    {
        Method,
        FieldGet,
        FieldSet,
        PropertyGet,
        PropertySet,
        Event,
    }

    public delegate object ObjectCast(IntPtr L, int idx, object target);
    public delegate bool ObjectCheck(IntPtr L, int idx);

    /// <summary>
    /// Bit flags: Default is no bits set, and PackAsTable (1) is tested as a bit.
    /// </summary>
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1,
    }

    public interface RawObject
    {
        object Target { get; }
    }
}

namespace XLua.LuaDLL
{
    /// <summary>
    /// Shape of a Lua C API function: it receives the lua_State pointer and returns how many result
    /// values it pushed.
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);
}

namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code,
        Eval,
        Text,
    }
}
