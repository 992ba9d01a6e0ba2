/*
 * Keeps its GameObject alive across scene loads once Start runs.
 */
using UnityEngine;

public class dontdestroy : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {

    }
}
