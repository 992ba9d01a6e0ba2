using UnityEngine;

/// <summary>
/// The player's airborne trigger, as TriggerAnimacionIA is the AI's. puedeAnimar becomes true on
/// leaving "Obstacle" or "Ground" and false while touching either.
/// </summary>
public class triggerAnimacion : MonoBehaviour
{
    [HideInInspector] public bool puedeAnimar=false;

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Obstacle" || other.transform.tag == "Ground")
        {
            puedeAnimar = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Obstacle" || other.transform.tag == "Ground")
        {
            puedeAnimar = true;
        }
    }
}
