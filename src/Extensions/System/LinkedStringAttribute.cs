/*
 * Two attributes that attach a fixed value, a string or an int, to any code element and return it
 * through Value. Each may be used once per element and is not inherited, so derived members do not
 * pick it up.
 */
using System;
using System.Runtime.CompilerServices;

namespace Extensions.System
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    public sealed class LinkedStringAttribute : Attribute
    {
        private readonly string value;
        public LinkedStringAttribute(string value)
        {
            this.value = value;
        }
        public string Value
        {
            get { return value; }
        }
    }
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    public sealed class LinkedIntegerAttribute : Attribute
    {
        private readonly int value;
        public LinkedIntegerAttribute(int value)
        {
            this.value = value;
        }
        public int Value
        {
            get { return value; }
        }
    }
}
