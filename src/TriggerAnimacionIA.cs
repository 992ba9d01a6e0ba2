/*
 * Sets puedeAnimar false while a trigger touches an Obstacle- or Ground-tagged collider and true
 * after leaving one. The last instance to run Start becomes the static instance.
 */
using UnityEngine;

public class TriggerAnimacionIA : MonoBehaviour
{
    public static TriggerAnimacionIA instance;
    [HideInInspector] public bool puedeAnimar=false;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }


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
