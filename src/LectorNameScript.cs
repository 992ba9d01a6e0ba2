/*
 * Syncs the player name between this object's InputField and NameScript.namePlayer. Start loads
 * the name into the field, and CambiarName writes edits back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LectorNameScript : MonoBehaviour {

    public string nombre;
	// Use this for initialization
	void Start () {

        gameObject.GetComponent<InputField>().text = NameScript.namePlayer;
	}

    public void CambiarName()
    {
       nombre = gameObject.GetComponent<InputField>().text;
       NameScript.namePlayer = nombre;
    }
}
