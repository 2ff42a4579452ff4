// Stand-in for xLua's LuaEnv and LuaTable. There is no Lua interpreter: a table holds values by
// key and falls back to its metatable's __index table for missing keys, an environment has its
// global table and its own state for the generated wrappers, and running a chunk fails with a
// LuaException.
using System;
using System.Collections.Generic;
using System.Threading;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaTable : IDisposable
    {
        private readonly Dictionary<object, object> m_values = new Dictionary<object, object>();
        private LuaTable m_meta;

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            if (key == null)
            {
                throw new LuaException("table index is nil");
            }
            if (value == null)
            {
                m_values.Remove(key);
            }
            else
            {
                m_values[key] = value;
            }
        }

        public TValue Get<TValue>(string key)
        {
            TValue value;
            Get(key, out value);
            return value;
        }

        /// <summary>Reads key, through the metatable's __index table when it is not here; a
        /// missing key gives default, a value of another type throws InvalidCastException.</summary>
        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            object raw = Lookup(key);
            value = raw == null ? default(TValue) : (TValue)raw;
        }

        private object Lookup(object key)
        {
            for (LuaTable t = this; t != null; t = t.m_meta?.Index)
            {
                if (t.m_values.TryGetValue(key, out object v))
                {
                    return v;
                }
            }
            return null;
        }

        private LuaTable Index => m_values.TryGetValue("__index", out object v) ? v as LuaTable : null;

        public void SetMetaTable(LuaTable metaTable)
        {
            m_meta = metaTable;
        }

        /// <summary>Releases the C# handle; the table stays usable by whoever still holds it.</summary>
        public void Dispose()
        {
        }
    }

    public class LuaEnv
    {
        private static long s_nextState;

        /// <summary>This environment's state, for the wrappers.</summary>
        internal readonly IntPtr L;

        public LuaEnv()
        {
            L = new IntPtr(Interlocked.Increment(ref s_nextState));
            ObjectTranslatorPool.Instance.Add(L, new ObjectTranslator());
        }

        public LuaTable Global { get; } = new LuaTable();

        public LuaTable NewTable()
        {
            return new LuaTable();
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            throw new LuaException(chunkName + ": no Lua interpreter in this build, the chunk was not run");
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            throw new LuaException(chunkName + ": no Lua interpreter in this build, the chunk was not run");
        }
    }
}
