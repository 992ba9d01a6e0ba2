/*
 * Field attribute that carries a warning message given at construction and returns it unchanged
 * through WarningMessage. There is no parameterless constructor, so a message must always be
 * supplied.
 */
using System;
using UnityEngine;

namespace Extensions.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class WarningIfNullAttribute : PropertyAttribute
    {
        private readonly string warningMessage;
        public WarningIfNullAttribute(string warningMessage)
        {
            this.warningMessage = warningMessage;
        }
        public string WarningMessage
        {
            get { return warningMessage; }
        }
    }
}
