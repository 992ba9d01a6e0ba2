/*
 * Tracks trigger contact with Obstacle- or Ground-tagged colliders: false while touching, true
 * after exiting. InteligenciaArtificialNivel4 reads it through the static instance, which the last
 * started copy sets.
 */
using UnityEngine;

public class TriggerAnimacionIANivel4 : MonoBehaviour
{
    public static TriggerAnimacionIANivel4 instance;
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
