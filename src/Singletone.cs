/*
 * Lazily resolves a single instance of T: it reuses one found in the scene, or creates it on a new
 * GameObject.
 */
using UnityEngine;

public abstract class Singletone<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                // Unity's null check also treats destroyed objects as null, so a destroyed
                // instance is looked up again.
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    // The new object is named after the type.
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }
            }

            return _instance;
        }
    }

    public static bool IsDestroyed
    {
        // Also true before the first access.
        get { return _instance == null; }
    }
}
