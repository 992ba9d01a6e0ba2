/*
 * Shows how many helmets, from 0 to 3, a level has earned by reading a count saved in PlayerPrefs
 * and painting three Image slots red or grey. OnEnable runs every time the object is enabled, so
 * the icons follow the current MainMenuManager.WorldStatus and nivel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContadorCascosMenu : MonoBehaviour {
    /// <summary>
    /// nivel chooses which of the four levels of the current world is read; a value outside 1 to 4
    /// leaves contador unchanged.
    /// </summary>
    public int nivel;
    public int contador;
    public Image casco1, casco2, casco3;
    public Sprite cascoGris, cascoRojo;
	// Use this for initialization
	public void OnEnable () {

        // The key is the world name, then the level number, then "cascos", so "Puerto" with nivel
        // 2 reads "Puerto2cascos". A missing key yields 0, and an unknown world reads nothing.
        if (MainMenuManager.WorldStatus == "Forest")
        {
            if (nivel == 1) { contador = PlayerPrefs.GetInt("Forest1cascos", 0); }
            else if (nivel == 2) { contador = PlayerPrefs.GetInt("Forest2cascos", 0); }
            else if (nivel == 3) { contador = PlayerPrefs.GetInt("Forest3cascos", 0); }
            else if (nivel == 4) { contador = PlayerPrefs.GetInt("Forest4cascos", 0); }

        }
        else if (MainMenuManager.WorldStatus == "Puerto")
        {
            if (nivel == 1) { contador = PlayerPrefs.GetInt("Puerto1cascos", 0); }
            else if (nivel == 2) { contador = PlayerPrefs.GetInt("Puerto2cascos", 0); }
            else if (nivel == 3) { contador = PlayerPrefs.GetInt("Puerto3cascos", 0); }
            else if (nivel == 4) { contador = PlayerPrefs.GetInt("Puerto4cascos", 0); }
        }
        else if (MainMenuManager.WorldStatus == "Nieve")
        {
            if (nivel == 1) { contador = PlayerPrefs.GetInt("Nieve1cascos", 0); }
            else if (nivel == 2) { contador = PlayerPrefs.GetInt("Nieve2cascos", 0); }
            else if (nivel == 3) { contador = PlayerPrefs.GetInt("Nieve3cascos", 0); }
            else if (nivel == 4) { contador = PlayerPrefs.GetInt("Nieve4cascos", 0); }
        }
        else if (MainMenuManager.WorldStatus == "Desert")
        {
            if (nivel == 1) { contador = PlayerPrefs.GetInt("Desert1cascos", 0); }
            else if (nivel == 2) { contador = PlayerPrefs.GetInt("Desert2cascos", 0); }
            else if (nivel == 3) { contador = PlayerPrefs.GetInt("Desert3cascos", 0); }
            else if (nivel == 4) { contador = PlayerPrefs.GetInt("Desert4cascos", 0); }
        }

        // Slots fill from left to right, so a count of 2 gives red, red, grey. A count above 3 or
        // below 0 matches no branch, and the sprites keep what they last showed.
        if (contador == 0)
        {
            casco1.sprite = cascoGris;
            casco2.sprite = cascoGris;
            casco3.sprite = cascoGris;
        }
        else if (contador == 1)
        {
            casco1.sprite = cascoRojo;
            casco2.sprite = cascoGris;
            casco3.sprite = cascoGris;
        }
        else if (contador == 2)
        {
            casco1.sprite = cascoRojo;
            casco2.sprite = cascoRojo;
            casco3.sprite = cascoGris;
        }
        else if (contador == 3)
        {
            casco1.sprite = cascoRojo;
            casco2.sprite = cascoRojo;
            casco3.sprite = cascoRojo;
        }
	}
	
}
