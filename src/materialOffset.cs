using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class materialOffset : MonoBehaviour {

	public Material agua;
	public float scrollSpeed=0.01f; // velocidad a la que se desplaza el material
	public IEnumerator MoveWater()
	{
		while (true) {
			float offset = Time.time * scrollSpeed;
			// Only the x offset moves, so the water scrolls sideways. With scrollSpeed 0.01, at 50
			// seconds the offset is 0.5.
			agua.mainTextureOffset = new Vector2(offset, 0);// solo utilizamos el eje x para el offset del material
			// The offset comes from Time.time, not from a count of steps, so the wait length only
			// sets how often it updates, not the speed.
			yield return new WaitForSeconds (10e-3f);
		}
	}
	void Start()
	{
		StartCoroutine (MoveWater());
	}
}
