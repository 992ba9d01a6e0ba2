/*
 * Spins its object around the z axis every frame.
 */
using UnityEngine;

public class RotateLoading : MonoBehaviour
{
    [Range(-1.0f, 1.0f)] public float speed;

	void Start ()
    {
    }
	
	void Update ()
    {
        // Up to 500 degrees per second; the sign of speed sets the direction.
        transform.Rotate(0, 0, 500 * speed * Time.deltaTime);
    }
}
