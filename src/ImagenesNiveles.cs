/*
 * Sets this image to a colour or a black-and-white level picture each time the object is enabled.
 * It builds a level name from the saved world plus indice, finds that name's position in
 * ControlNiveles.listaNiveles, and compares it with CurrentChampionshipLevel. A position at or
 * below that level counts as reached and gets the normal sprite. Each world reads its own slot in
 * both lists: Forest 0, Puerto 1, Desert 2, Nieve 3. Any other world leaves the sprite unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ImagenesNiveles : MonoBehaviour
{
public List<Sprite> listaFotosNormales;
public List<Sprite> listaFotosBN;
public int indice; // 0|1|2|3 de las listas
private string nombreNivel;

void OnEnable()
{
//si worldstatus está en FOREST
if (MainMenuManager.WorldStatus=="Forest")
{
nombreNivel="Forest"+indice.ToString();

// For example, indice 2 in Forest gives "Forest2". If that name sits at position 1 and
// CurrentChampionshipLevel is 1, the normal sprite is used. IndexOf returns -1 for a name missing
// from the list, and -1 passes against any level of zero or more.
if (ControlNiveles.listaNiveles.IndexOf(nombreNivel) <= ControlNiveles.CurrentChampionshipLevel) 
	{ 
		gameObject.GetComponent<Image>().sprite= listaFotosNormales[0];
	} 
	else 
	{
		gameObject.GetComponent<Image>().sprite= listaFotosBN[0];

	}
 
}

//si worldstatus está en PUERTO
if (MainMenuManager.WorldStatus=="Puerto")
{
nombreNivel="Puerto"+indice.ToString();

if (ControlNiveles.listaNiveles.IndexOf(nombreNivel) <= ControlNiveles.CurrentChampionshipLevel) 
	{ 
		gameObject.GetComponent<Image>().sprite= listaFotosNormales[1];
	} 
	else 
	{
		gameObject.GetComponent<Image>().sprite= listaFotosBN[1];

	}
 
}

//si worldstatus está en DESERT
if (MainMenuManager.WorldStatus=="Desert")
{
nombreNivel="Desert"+indice.ToString();

if (ControlNiveles.listaNiveles.IndexOf(nombreNivel) <= ControlNiveles.CurrentChampionshipLevel) 
	{ 
		gameObject.GetComponent<Image>().sprite= listaFotosNormales[2];
	} 
	else 
	{
		gameObject.GetComponent<Image>().sprite= listaFotosBN[2];

	}
 
}

//si worldstatus está en NIEVE
if (MainMenuManager.WorldStatus=="Nieve")
{
nombreNivel="Nieve"+indice.ToString();

if (ControlNiveles.listaNiveles.IndexOf(nombreNivel) <= ControlNiveles.CurrentChampionshipLevel) 
	{ 
		gameObject.GetComponent<Image>().sprite= listaFotosNormales[3];
	} 
	else 
	{
		gameObject.GetComponent<Image>().sprite= listaFotosBN[3];

	}
 
}


}

}
