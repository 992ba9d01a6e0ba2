// Stand-in for UnityEngine.JsonUtility: writes and reads the fields Unity's serializer keeps (public or
// [SerializeField], not static, readonly or [NonSerialized], of a serializable type), as Unity's JsonUtility does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return string.Empty;
            var sb = new StringBuilder();
            WriteObject(sb, obj);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            int i = 0;
            var fields = new Parser(json).ParseValue(ref i) as Dictionary<string, object>;
            if (fields == null) throw new ArgumentException("JSON parse error: the top level is not an object.");
            // A type derived from MonoBehaviour or ScriptableObject is still built here through
            // New and then filled by Populate, unlike Unity's FromJson, which throws an
            // ArgumentException because it cannot create new instances of such types.
            return Populate(New(type), fields);
        }

        /// <summary>As Unity's serializer does, a class with no parameterless constructor is made without running one.</summary>
        private static object New(Type type)
            => type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return !(t == typeof(IntPtr) || t == typeof(UIntPtr));
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            bool system = (t.Namespace ?? string.Empty).StartsWith("System");
            return !system && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsElementType(Type t)
            => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(IsSerialized);
        }

        #region Writing
        private static void WriteObject(StringBuilder sb, object obj)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType);
            }
            sb.Append('}');
        }

        private static void WriteValue(StringBuilder sb, object value, Type type)
        {
            if (type == typeof(string)) WriteString(sb, (string)value ?? string.Empty);
            else if (type == typeof(bool)) sb.Append((bool)value ? "true" : "false");
            else if (type == typeof(float)) sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            else if (type == typeof(double)) sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            else if (type == typeof(char)) sb.Append((int)(char)value);
            else if (type.IsEnum) sb.Append(Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
            else if (type.IsPrimitive) sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(type))
                sb.Append("{\"instanceID\":").Append(value is Object o && o != null ? o.GetInstanceID() : 0).Append('}');
            else if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value ?? new object[0])
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteValue(sb, item, element);
                }
                sb.Append(']');
            }
            else WriteObject(sb, value ?? Activator.CreateInstance(type, true));
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
        #endregion

        #region Reading
        private static object Populate(object target, Dictionary<string, object> fields)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object node;
                if (fields.TryGetValue(f.Name, out node)) f.SetValue(target, ConvertNode(node, f.FieldType, f.GetValue(target)));
            }
            return target;
        }

        private static object ConvertNode(object node, Type type, object existing)
        {
            if (type == typeof(string)) return node as string ?? (node == null ? null : System.Convert.ToString(node, CultureInfo.InvariantCulture));
            if (type == typeof(bool)) return node is bool b ? b : existing;
            if (type.IsEnum) return node is string raw ? Enum.ToObject(type, long.Parse(raw, CultureInfo.InvariantCulture)) : existing;
            if (type == typeof(char)) return node is string c ? (char)int.Parse(c, CultureInfo.InvariantCulture) : existing;
            if (type.IsPrimitive)
                return node is string number ? System.Convert.ChangeType(double.Parse(number, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture) : existing;
            if (typeof(Object).IsAssignableFrom(type)) return existing;
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = (node as List<object> ?? new List<object>()).Select(n => ConvertNode(n, element, element.IsValueType ? Activator.CreateInstance(element) : null)).ToList();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            var fields = node as Dictionary<string, object>;
            if (fields == null) return existing;
            return Populate(existing ?? New(type), fields);
        }

        /// <summary>Numbers are kept as their text, objects as dictionaries, arrays as lists.</summary>
        private sealed class Parser
        {
            private readonly string s;

            public Parser(string s) { this.s = s; }

            public object ParseValue(ref int i)
            {
                SkipSpace(ref i);
                if (i >= s.Length) throw new ArgumentException("JSON parse error: unexpected end.");
                char c = s[i];
                if (c == '{')
                {
                    var result = new Dictionary<string, object>();
                    i++;
                    SkipSpace(ref i);
                    if (s[i] == '}') { i++; return result; }
                    while (true)
                    {
                        SkipSpace(ref i);
                        string key = ParseString(ref i);
                        SkipSpace(ref i);
                        Expect(ref i, ':');
                        result[key] = ParseValue(ref i);
                        SkipSpace(ref i);
                        if (s[i] == ',') { i++; continue; }
                        Expect(ref i, '}');
                        return result;
                    }
                }
                if (c == '[')
                {
                    var result = new List<object>();
                    i++;
                    SkipSpace(ref i);
                    if (s[i] == ']') { i++; return result; }
                    while (true)
                    {
                        result.Add(ParseValue(ref i));
                        SkipSpace(ref i);
                        if (s[i] == ',') { i++; continue; }
                        Expect(ref i, ']');
                        return result;
                    }
                }
                if (c == '"') return ParseString(ref i);
                if (s.Substring(i).StartsWith("true")) { i += 4; return true; }
                if (s.Substring(i).StartsWith("false")) { i += 5; return false; }
                if (s.Substring(i).StartsWith("null")) { i += 4; return null; }
                int start = i;
                while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
                if (start == i) throw new ArgumentException("JSON parse error: invalid value at " + i + ".");
                return s.Substring(start, i - start);
            }

            private string ParseString(ref int i)
            {
                Expect(ref i, '"');
                var sb = new StringBuilder();
                while (s[i] != '"')
                {
                    char c = s[i++];
                    if (c != '\\') { sb.Append(c); continue; }
                    char e = s[i++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
                        default: sb.Append(e); break;
                    }
                }
                i++;
                return sb.ToString();
            }

            private void SkipSpace(ref int i)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
            }

            private void Expect(ref int i, char c)
            {
                if (i >= s.Length || s[i] != c) throw new ArgumentException("JSON parse error: expected '" + c + "' at " + i + ".");
                i++;
            }
        }
        #endregion
    }
}
