/*
 * Builds readable signatures for the methods behind a delegate, such as "private static OnTick",
 * from the reflection flags on its Method. GetInvocationListToString runs GetTargetSignature over
 * every handler of a multicast delegate and joins the results in call order.
 */
using System;
using UnityEngine;

namespace Extensions.System
{
    public static class DelegateExtensions
    {
        public static string GetInvocationListToString(this Delegate d, string separator)
        {
            Delegate[] eventHandlers = d.GetInvocationList();
            string[] invocationOrder = Array.ConvertAll(eventHandlers, GetTargetSignature);
            return String.Join(separator, invocationOrder);
        }

        public static string GetTargetMethodSignature(this Delegate d)
        {
            string accessModifier = String.Empty;
            if (d.Method.IsPublic) accessModifier = "public";
            // The checks run in order, so the last matching flag sets the modifier; internal or
            // other access leaves it empty.
            if (d.Method.IsFamily) accessModifier = "protected";
            if (d.Method.IsPrivate) accessModifier = "private";

            string isStatic = String.Empty;
            if (d.Method.IsStatic) isStatic = " static";

            string isAbstract = String.Empty;
            if (d.Method.IsAbstract) isAbstract = " abstract";
            // Virtual is tested after abstract, so it wins when both flags are set.
            if (d.Method.IsVirtual) isAbstract = " virtual";

            return string.Format("{0}{1}{2} {3}", accessModifier, isStatic, isAbstract, d.Method.Name);
        }

        public static string GetTargetSignature(this Delegate d)
        {
            string accessModifier = String.Empty;
            if (d.Method.IsPublic) accessModifier = "public";
            if (d.Method.IsFamily) accessModifier = "protected";
            if (d.Method.IsPrivate) accessModifier = "private";

            string isStatic = String.Empty;
            if (d.Method.IsStatic) isStatic = " static";

            string isAbstract = String.Empty;
            if (d.Method.IsAbstract) isAbstract = " abstract";
            if (d.Method.IsVirtual) isAbstract = " virtual";

            // Static methods have no Target, so no class prefix is added; an instance handler on
            // Player gives, for example, "public Player.Jump".
            string targetClassName = (d.Target != null) ? d.Target.GetType().Name + "." : String.Empty;

            return string.Format("{0}{1}{2} {3}{4}", accessModifier, isStatic, isAbstract, targetClassName, d.Method.Name);
        }
    }
}
