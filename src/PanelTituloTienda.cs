/*
 * Runs the shop's title bar. The home button loads the "menu" scene from rider selection, or
 * returns to rider selection from the video panel. The video button switches to the video panel
 * and hides both models. A plus icon is shown when a rewarded video is available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WelbeVo;

public class PanelTituloTienda : MonoBehaviour
{
public GameObject panelVerVideo; 
public GameObject panelSeleccionPiloto;
public GameObject imagePlus;
public GameObject moto;
public GameObject piloto;



void Start () 
{
	//Afecta en el botón video : plus
	if(PriledexUnit.Instance != null && PriledexUnit.Ads != null && PriledexUnit.Ads.IsRewardedVideoAvailable())
	{
		imagePlus.SetActive(true);
	}
	else
	{
		imagePlus.SetActive(false);
		StartCoroutine(CheckPlusIcon());
	}
}

//boton regresar a inicio
public void BotonInicio()
{
	if (panelSeleccionPiloto.activeInHierarchy)
	{SceneManager.LoadScene("menu");}
	else
	{
		panelVerVideo.SetActive(false);
		panelSeleccionPiloto.SetActive(true);
	}
}

public void CargarCorrutina()
{
	StartCoroutine(CheckPlusIcon());
}

//boton ver video
public void VerVideo()
{
	panelVerVideo.SetActive(true);
	panelSeleccionPiloto.SetActive(false);
	piloto.SetActive(false);
	moto.SetActive(false);
}

/// <summary>
/// Checks availability once, then waits four seconds and ends without checking again. An ad that
/// becomes available later only shows the icon if CargarCorrutina runs this again.
/// </summary>
IEnumerator CheckPlusIcon()
{
	if(PriledexUnit.Instance != null && PriledexUnit.Ads != null && PriledexUnit.Ads.IsRewardedVideoAvailable())
	{
		imagePlus.SetActive(true);
	}
	
	yield return new WaitForSeconds(4);
}
}
