/*
 * Looks up components on a GameObject by interface type, or checks for a component by its
 * component type. The interface lookups log an error and return null or an empty array when T is
 * not an interface.
 */
using System;
using UnityEngine;

namespace Extensions.UnityEngine
{
    public static class GameObjectExtensions
    {
        public static T GetComponentOfInterface<T>(this GameObject g) where T : class
        {
            if (!typeof(T).IsInterface)
            {
                Debug.LogError($"{typeof(T)} is not an actual interface.");
                return null;
            }

            return g.GetComponent(typeof(T)) as T;
        }

        public static T[] GetComponentsOfInterface<T>(this GameObject g) where T : class
        {
            if (!typeof(T).IsInterface)
            {
                Debug.LogError($"{typeof(T)} is not an actual interface.");
                return new T[0];
            }

            // Each found component is cast with as, which gives null for any that isn't a T.
            return Array.ConvertAll(g.GetComponents(typeof(T)), component => component as T);
        }

        public static bool HasComponent<T>(this GameObject g) where T : Component
        {
            return g.GetComponent<T>() != null;
        }
    }
}
