// Stand-in for CodeTitans.JSon: a read-only JSON tree (IJSonObject) over System.Text.Json, the
// reader that builds it, mapping onto objects by [JSonMember] fields (or all fields when
// [JSonSerializable(AllowAllFields = true)]), and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace CodeTitans.JSon
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class JSonSerializableAttribute : Attribute
    {
        public bool AllowAllFields { get; set; }
        public bool IgnoreStatic { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JSonMemberAttribute : Attribute
    {
        public JSonMemberAttribute() { }
        public JSonMemberAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    public interface IJSonObject
    {
        IJSonObject this[string name] { get; }
        IJSonObject this[int index] { get; }
        int Count { get; }
        int Int32Value { get; }
        long Int64Value { get; }
        double DoubleValue { get; }
        bool BooleanValue { get; }
        string StringValue { get; }
        bool IsNull { get; }
        bool Contains(string name);
        T ToObjectValue<T>();
    }

    public sealed class JSonReader
    {
        public IJSonObject ReadAsJSonObject(string input)
        {
            try
            {
                using (var doc = JsonDocument.Parse(input))
                {
                    return new JSonObject(doc.RootElement.Clone());
                }
            }
            catch (JsonException e)
            {
                throw new JSonReaderException(e.Message, e);
            }
        }
    }

    public sealed class JSonReaderException : Exception
    {
        public JSonReaderException(string message, Exception inner) : base(message, inner) { }
    }

    internal sealed class JSonObject : IJSonObject
    {
        private readonly JsonElement m_e;

        public JSonObject(JsonElement e) { m_e = e; }

        public IJSonObject this[string name]
        {
            get
            {
                if (m_e.ValueKind == JsonValueKind.Object && m_e.TryGetProperty(name, out var v)) return new JSonObject(v);
                throw new KeyNotFoundException("No JSON member '" + name + "'.");
            }
        }

        public IJSonObject this[int index] => new JSonObject(m_e[index]);

        public int Count => m_e.ValueKind == JsonValueKind.Array ? m_e.GetArrayLength()
            : m_e.ValueKind == JsonValueKind.Object ? CountMembers() : 0;

        private int CountMembers()
        {
            int n = 0;
            foreach (var _ in m_e.EnumerateObject()) n++;
            return n;
        }

        public int Int32Value => (int)Number();
        public long Int64Value => (long)Number();
        public double DoubleValue => Number();
        public bool BooleanValue => m_e.ValueKind == JsonValueKind.True || (m_e.ValueKind == JsonValueKind.String && bool.Parse(m_e.GetString()));
        public string StringValue => m_e.ValueKind == JsonValueKind.String ? m_e.GetString() : m_e.GetRawText();
        public bool IsNull => m_e.ValueKind == JsonValueKind.Null;
        public bool Contains(string name) => m_e.ValueKind == JsonValueKind.Object && m_e.TryGetProperty(name, out _);

        private double Number()
        {
            if (m_e.ValueKind == JsonValueKind.Number) return m_e.GetDouble();
            if (m_e.ValueKind == JsonValueKind.String) return double.Parse(m_e.GetString(), CultureInfo.InvariantCulture);
            throw new FormatException("JSON value is not a number: " + m_e.GetRawText());
        }

        public T ToObjectValue<T>() => (T)ToValue(m_e, typeof(T));

        private static object ToValue(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type.IsPrimitive || type == typeof(decimal) || type.IsEnum)
            {
                return JsonSerializer.Deserialize(e.GetRawText(), type, new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString });
            }
            if (type.IsArray)
            {
                var arr = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
                int i = 0;
                foreach (var item in e.EnumerateArray()) arr.SetValue(ToValue(item, type.GetElementType()), i++);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var item in e.EnumerateArray()) list.Add(ToValue(item, type.GetGenericArguments()[0]));
                return list;
            }
            object obj = Activator.CreateInstance(type, true);
            var ser = type.GetCustomAttribute<JSonSerializableAttribute>();
            bool all = ser == null || ser.AllowAllFields;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var member = f.GetCustomAttribute<JSonMemberAttribute>();
                    if (member == null && (!all || !f.IsPublic)) continue;
                    string name = member?.Name ?? f.Name;
                    if (e.TryGetProperty(name, out var v)) f.SetValue(obj, ToValue(v, f.FieldType));
                }
            }
            return obj;
        }
    }
}
