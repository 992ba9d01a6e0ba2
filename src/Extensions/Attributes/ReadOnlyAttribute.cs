/*
 * Field attribute storing one flag, OnlyInPlayMode, which is false by default. The class only
 * holds the value for code that reads the attribute, and one instance is allowed per field.
 */
using System;
using UnityEngine;

namespace Extensions.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class ReadOnlyAttribute : PropertyAttribute
    {
        private readonly bool onlyInPlayMode;
        public ReadOnlyAttribute()
        {
            this.onlyInPlayMode = false;
        }
        public ReadOnlyAttribute(bool onlyInPlayMode)
        {
            this.onlyInPlayMode = onlyInPlayMode;
        }
        public bool OnlyInPlayMode
        {
            get { return onlyInPlayMode; }
        }
    }
}
