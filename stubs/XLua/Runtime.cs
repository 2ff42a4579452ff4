// Stand-in for the xLua runtime the generated wrappers (XLua/CSObjectWrap) call: the translator
// pool, the translator, Utils' registration helpers and the Lua C API of XLua.LuaDLL.Lua. With no
// native Lua, a state is a managed value stack per state pointer: wrappers read their arguments
// from it and push their results onto it, and registration fills LuaTables kept per type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
    }

    /// <summary>Marks a static method that native code calls back.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class ObjectTranslatorPool
    {
        private readonly Dictionary<IntPtr, ObjectTranslator> m_translators = new Dictionary<IntPtr, ObjectTranslator>();

        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (m_translators)
            {
                m_translators[L] = translator;
            }
        }

        /// <summary>The translator of the environment that owns state L, or null.</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            lock (m_translators)
            {
                return m_translators.TryGetValue(L, out ObjectTranslator t) ? t : null;
            }
        }
    }

    /// <summary>Moves C# objects on and off a state's stack, and keeps the registered member
    /// tables of each wrapped type.</summary>
    public class ObjectTranslator
    {
        internal readonly Dictionary<Type, LuaTable[]> objectTables = new Dictionary<Type, LuaTable[]>();
        internal readonly Dictionary<Type, LuaTable[]> classTables = new Dictionary<Type, LuaTable[]>();

        public void Push(IntPtr L, object o)
        {
            LuaDLL.Lua.Stack(L).Add(o);
        }

        public void PushAny(IntPtr L, object o)
        {
            LuaDLL.Lua.Stack(L).Add(o);
        }

        internal object FastGetCSObj(IntPtr L, int index)
        {
            return LuaDLL.Lua.At(L, index);
        }

        /// <summary>The value at index as type: nil gives null, numbers convert.</summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            object v = LuaDLL.Lua.At(L, index);
            if (v == null || type.IsInstanceOfType(v))
            {
                return v;
            }
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException(v.GetType() + " at " + index + " is not a " + type);
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)GetObject(L, index, typeof(T));
        }

        /// <summary>Whether the value at index can be passed as T (nil can, for reference types).</summary>
        public bool Assignable<T>(IntPtr L, int index)
        {
            object v = LuaDLL.Lua.At(L, index);
            return v == null ? !typeof(T).IsValueType : v is T;
        }
    }

    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;

        /// <summary>Pushes the metamethod, method, getter and setter tables of a type's objects.</summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            PushTables(L);
        }

        /// <summary>Pops the four object tables and keeps them for the type.</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer,
            LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            translator.objectTables[type] = PopTables(L);
        }

        /// <summary>Sets name to func in the table at idx (METHOD_IDX, CLS_IDX, ...).</summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            ((LuaTable)LuaDLL.Lua.At(L, idx)).Set(name, func);
        }

        /// <summary>Pushes the class, class metatable, static getter and static setter tables; the
        /// creator answers a call on the class.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            PushTables(L);
            if (creator != null)
            {
                ((LuaTable)LuaDLL.Lua.At(L, -3)).Set("__call", creator);
            }
        }

        /// <summary>Pops the class tables and keeps them for the type.</summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            LuaTable[] tables = PopTables(L);
            tables[0].SetMetaTable(tables[1]);
            translator.classTables[type] = tables;
        }

        private static void PushTables(IntPtr L)
        {
            for (int i = 0; i < 4; i++)
            {
                LuaDLL.Lua.Stack(L).Add(new LuaTable());
            }
        }

        private static LuaTable[] PopTables(IntPtr L)
        {
            List<object> stack = LuaDLL.Lua.Stack(L);
            var tables = new LuaTable[4];
            for (int i = 0; i < 4; i++)
            {
                tables[i] = (LuaTable)stack[stack.Count - 4 + i];
            }
            stack.RemoveRange(stack.Count - 4, 4);
            return tables;
        }
    }
}

namespace XLua.LuaDLL
{
    /// <summary>The Lua C API over a managed stack: index 1 is the bottom, -1 the top.</summary>
    public static class Lua
    {
        private static readonly Dictionary<IntPtr, List<object>> s_stacks = new Dictionary<IntPtr, List<object>>();

        internal static List<object> Stack(IntPtr L)
        {
            lock (s_stacks)
            {
                if (!s_stacks.TryGetValue(L, out List<object> s))
                {
                    s = new List<object>();
                    s_stacks[L] = s;
                }
                return s;
            }
        }

        /// <summary>The value at idx, or null past either end.</summary>
        internal static object At(IntPtr L, int idx)
        {
            List<object> s = Stack(L);
            int i = idx > 0 ? idx - 1 : s.Count + idx;
            return i >= 0 && i < s.Count ? s[i] : null;
        }

        public static int lua_gettop(IntPtr L)
        {
            return Stack(L).Count;
        }

        /// <summary>Raises a Lua error: it unwinds to the caller as a LuaException.</summary>
        public static int luaL_error(IntPtr L, string message)
        {
            throw new LuaException(message);
        }

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            int top = lua_gettop(L);
            if (idx == 0 || Math.Abs(idx) > top)
            {
                return LuaTypes.LUA_TNONE;
            }
            object v = At(L, idx);
            switch (v)
            {
                case null: return LuaTypes.LUA_TNIL;
                case bool _: return LuaTypes.LUA_TBOOLEAN;
                case string _:
                case byte[] _: return LuaTypes.LUA_TSTRING;
                case LuaTable _: return LuaTypes.LUA_TTABLE;
                case Delegate _: return LuaTypes.LUA_TFUNCTION;
                case IntPtr _: return LuaTypes.LUA_TLIGHTUSERDATA;
            }
            return v.GetType().IsPrimitive || v is decimal ? LuaTypes.LUA_TNUMBER : LuaTypes.LUA_TUSERDATA;
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TNIL;
        }

        /// <summary>A string or a number as text; null for anything else.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            object v = At(L, idx);
            if (v is byte[] bytes)
            {
                return Encoding.UTF8.GetString(bytes);
            }
            if (v is string s)
            {
                return s;
            }
            return lua_type(L, idx) == LuaTypes.LUA_TNUMBER ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            object v = At(L, idx);
            if (v is byte[] bytes)
            {
                return bytes;
            }
            string s = lua_tostring(L, idx);
            return s == null ? null : Encoding.UTF8.GetBytes(s);
        }

        /// <summary>Lua truth: only nil and false are false.</summary>
        public static bool lua_toboolean(IntPtr L, int idx)
        {
            object v = At(L, idx);
            return v != null && !(v is bool b && !b);
        }

        /// <summary>A number (or numeric string) as an integer, truncated; 0 for anything else.</summary>
        public static int xlua_tointeger(IntPtr L, int idx)
        {
            object v = At(L, idx);
            if (lua_type(L, idx) == LuaTypes.LUA_TNUMBER)
            {
                return (int)Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
            string s = lua_tostring(L, idx);
            return s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            Stack(L).Add(str);
        }

        public static void lua_pushstring(IntPtr L, byte[] str)
        {
            Stack(L).Add(str);
        }
    }
}
