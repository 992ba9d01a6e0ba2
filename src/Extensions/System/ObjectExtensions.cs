/*
 * Builds a text listing of an object's fields by reflection, one line per field, in a form like
 * "private static int count = 3". The public Dump starts at recursion level 0, and the private
 * overload collects every public and non-public, instance and static field of the runtime type.
 * Each field goes to DumpField, which reads its value and picks a format from the value's type. A
 * field it cannot format, or whose read throws, gives an empty string.
 */
using System;
using System.Reflection;
using System.Text;

namespace Extensions.System
{
    public static class ObjectExtensions
    {
        private const string spaces = "|   ";
        private const string trail = "|...";

        public static string Dump(this object obj)
        {
            return Dump(obj, 0);
        }

        private static string Dump(object obj, int recursionLevel)
        {
            if (recursionLevel >= 5)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            
            // Calling Dump on a null reference throws NullReferenceException here, because the
            // runtime type is read first.
            Type objectType = obj.GetType();
            FieldInfo[] fields = objectType.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            foreach (FieldInfo fieldInfo in fields)
            {
                // AppendLine runs even for an empty string, so a field DumpField skips still
                // leaves a blank line.
                result.AppendLine(DumpField(obj, fieldInfo));
            }

            return result.ToString();
        }

        private static string DumpField(object obj, FieldInfo fieldInfo)
        {
            try
            {
                // Any field that is not public, including protected or internal ones, is reported
                // as private.
                string protection = (fieldInfo.IsPublic) ? "public" : "private";
                string static_str = (fieldInfo.IsStatic) ? " static" : string.Empty;
                string type = fieldInfo.FieldType.ToString();
                string name = fieldInfo.Name;
                object value = fieldInfo.GetValue(obj);

                if (value != null)
                {
                    string valueStr = value.ToString();

                    if (value is byte)
                    {
                        return string.Format("{0}{1} {2} {3} = {4}", protection, static_str, "byte", name, valueStr);
                    }
                    if (value is int)
                    {
                        return string.Format("{0}{1} {2} {3} = {4}", protection, static_str, "int", name, valueStr);
                    }
                    if (value is long)
                    {
                        // Long values get an L suffix, so 5 prints as "5L". Floats print three
                        // decimals and an f suffix, so 1.5f prints as "1.500f" in the current
                        // culture.
                        return string.Format("{0}{1} {2} {3} = {4}L", protection, static_str, "long", name, valueStr);
                    }
                    if (value is float)
                    {
                        return string.Format("{0}{1} {2} {3} = {4:0.000}f", protection, static_str, "float", name, value);
                    }
                    if (value is double)
                    {
                        return string.Format("{0}{1} {2} {3} = {4:0.000}", protection, static_str, "double", name, value);
                    }
                    if (value is string)
                    {
                        return string.Format("{0}{1} {2} {3} = \"{4}\"", protection, static_str, "string", name, valueStr);
                    }
                    // A collection prints only its full type name and "[]", not its elements. A
                    // value of any other non-null type, such as bool or char, falls through to the
                    // empty string at the end.
                    if (value is global::System.Collections.ICollection)
                    {
                        return string.Format("{0}{1} {2} {3} = {4}", protection, static_str, type, name, "[]");
                    }
                } 
                else
                {
                    return string.Format("{0}{1} {2} {3} = {4}", protection, static_str, type, name, "null");
                }
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
