/*
 * Field attribute holding one flag, AllowZero, which is true when the parameterless constructor is
 * used. It only stores the flag, and whatever reads the attribute decides what to do with it.
 */
using System;
using UnityEngine;

namespace Extensions.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class PositiveAttribute : PropertyAttribute
    {
        private readonly bool allowZero;
        public PositiveAttribute()
        {
            this.allowZero = true;
        }
        public PositiveAttribute(bool allowZero)
        {
            this.allowZero = allowZero;
        }
        public bool AllowZero
        {
            get { return allowZero; }
        }
    }
}
