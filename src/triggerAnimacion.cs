using UnityEngine;

public class triggerAnimacion : MonoBehaviour
{
    public bool puedeAnimar;
}
