/*
 * Runs a shop screen where the rider switches between a short-sleeve model and a long-sleeve
 * model, and helmets, suits and bikes are bought by index for 200 times that index. Start resets
 * every material to its first texture, hides locks and prices, and loads the saved unlock arrays.
 * BotonPiloto then toggles the rider and shows the lock and price of the currently indexed helmet
 * and suit. The buy buttons check MainMenuManager.RiderStatus, the matching unlock array and
 * Money, then save the unlock and hide the lock. The index fields are public and are not changed
 * by these methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class shopScript : MonoBehaviour {
    public GameObject panelMenuSeleccion;
    public GameObject moto;
    public GameObject piloto, pilotoMangaLarga, pilotoMangaCorta;
    public GameObject candadoHead,candadoBody,candadoMoto;
    public List<Texture> texturasMoto;
    public List<Texture> texturasCascoMC;
    public List<Texture> texturasTrajePilotoMC;
    public List<Texture> texturasTrajePilotoML;
    public List<Texture> texturasCascoML;
    public Material materialMoto;
    public Material materialCascoPilotoMC;
    public Material materialTrajePilotoMC;
    public Material materialTrajePilotoML;
    public Material materialCascoPilotoML;
    public int indiceMoto;
    public int indiceTrajeMC;
    public int indiceTrajeML;
    public int indiceCascoMC;
    public int indiceCascoML;
    public GameObject precioCasco, precioBody,precioMoto;
    public string estadoTienda;

	/// <summary>
	/// Every texture list must have at least one entry. Unlockables.Load runs after the textures
	/// and locks are reset, so nothing earlier in Start uses saved state.
	/// </summary>
	void Start () {
        MainMenuManager.RiderStatus = "pilotoMC";//inicializa el jugador en pilotoMC
        materialMoto.mainTexture = texturasMoto[0];
        materialTrajePilotoMC.mainTexture = texturasTrajePilotoMC[0];
        materialCascoPilotoMC.mainTexture = texturasCascoMC[0];
        materialTrajePilotoML.mainTexture = texturasTrajePilotoML[0];
        materialCascoPilotoML.mainTexture = texturasCascoML[0];
        pilotoMangaCorta.SetActive(true);//se pone manga corta por defector
        pilotoMangaLarga.SetActive(false);
        candadoBody.SetActive(false);//se quitan los candados al inicio
        candadoHead.SetActive(false);
        candadoMoto.SetActive(false);
        Unlockables.Load();//para cargar los trajes que tenemos desbloqueados
        precioBody.SetActive(false);//se quitan los precios al inicio
        precioCasco.SetActive(false);
        precioMoto.SetActive(false);
        estadoTienda = "helmet";

	}
	
	
	
	public void BotonAtras(){
		SceneManager.LoadScene("MainMenu");
	}
	public void BotonPiloto(){
		
		// The short-sleeve rider uses the summer helmet array and the winter clothes array; the
		// long-sleeve rider uses winter helmets and summer clothes.
		if (pilotoMangaCorta.activeSelf==false){//Si no esta activado manga corta, se pasa a manga corta
			MainMenuManager.RiderStatus="pilotoMC";
			pilotoMangaCorta.SetActive(true);
			pilotoMangaLarga.SetActive(false);
			// An entry of 0 shows the lock and a price of 200 times the index (index 2 shows 400).
			// An entry of 1 hides both, and any other value leaves them unchanged.
			if(Unlockables.unlockedSummerHelmets[indiceCascoMC]==0){//si el casco no esta desbloqueado
				precioCasco.SetActive(true);
				precioCasco.GetComponent<Text>().text=(200*indiceCascoMC).ToString();//precio del casco
				candadoHead.SetActive(true);
			}else{
				if(Unlockables.unlockedSummerHelmets[indiceCascoMC]==1){//si lo estan se le quitan los candados y los precios
					precioCasco.SetActive(false);
					candadoHead.SetActive(false);
				}
			}
			//lo mismo para el body
			if(Unlockables.unlockedWinterClothes[indiceTrajeMC]==0){
				precioBody.SetActive(true);
				precioBody.GetComponent<Text>().text=(200*indiceTrajeMC).ToString();
			
				candadoBody.SetActive(true);
			}else{
				if(Unlockables.unlockedWinterClothes[indiceTrajeMC]==1){
					precioBody.SetActive(false);
					candadoBody.SetActive(false);
				}
			}

		}else{//Si esta activado manga corta, se pasa a manga larga
			MainMenuManager.RiderStatus="pilotoML";
			pilotoMangaCorta.SetActive(false);
			pilotoMangaLarga.SetActive(true);
			if(Unlockables.unlockedWinterHelmets[indiceCascoML]==0){
				precioCasco.SetActive(true);
				precioCasco.GetComponent<Text>().text=(200*indiceCascoML).ToString();
			
				candadoHead.SetActive(true);
			}else{
				if(Unlockables.unlockedWinterHelmets[indiceCascoML]==1){
					precioCasco.SetActive(false);
					candadoHead.SetActive(false);
				}
			}
			if(Unlockables.unlockedSummerClothes[indiceTrajeML]==0){
				precioBody.SetActive(true);
				precioBody.GetComponent<Text>().text=(200*indiceTrajeML).ToString();
			
				candadoBody.SetActive(true);
			}else{
				if(Unlockables.unlockedSummerClothes[indiceTrajeML]==1){
					precioBody.SetActive(false);
					candadoBody.SetActive(false);
				}
			}
		}
	}
	
	public void BotonBuyMotos(){//añadimos la nueva moto a las desbloqueables
		// Index 0 costs nothing. Money is reduced before the unlock is recorded and saved.
		if(Unlockables.unlockedMotorbikes[indiceMoto]==0 && Money.CurrentValue>=(200*indiceMoto)){
			Money.CurrentValue-=(200*indiceMoto);
			
			Unlockables.unlockedMotorbikes[indiceMoto]=1;
			Unlockables.Save();
			precioMoto.SetActive(false);
			candadoMoto.SetActive(false);
			Debug.Log("BotonBuy");

		}	
	}
	public void BotonBuyTrajes(){
		// The two tests compare RiderStatus with different strings, so at most one purchase
		// happens per press.
		if(MainMenuManager.RiderStatus=="pilotoML" && Unlockables.unlockedSummerClothes[indiceTrajeML]==0 && Money.CurrentValue>=(200*indiceTrajeML)){
			Money.CurrentValue-=(200*indiceTrajeML);
			Unlockables.unlockedSummerClothes[indiceTrajeML]=1;
			Unlockables.Save();
			Debug.Log("BotonBuy");
			candadoBody.SetActive(false);
			precioBody.SetActive(false);
		}
		
		if(MainMenuManager.RiderStatus=="pilotoMC" && Unlockables.unlockedWinterClothes[indiceTrajeMC]==0 && Money.CurrentValue>=(200*indiceTrajeMC)){
			Money.CurrentValue-=(200*indiceTrajeMC);
			Unlockables.unlockedWinterClothes[indiceTrajeMC]=1;
			Unlockables.Save();
			Debug.Log("BotonBuy");
			candadoBody.SetActive(false);
			precioBody.SetActive(false);

		}
	}
	
	public void BotonBuyCascos(){
		// Follows the same pattern with helmet arrays: the long-sleeve rider buys winter helmets
		// and the short-sleeve rider buys summer helmets.
		if(MainMenuManager.RiderStatus=="pilotoML" && Unlockables.unlockedWinterHelmets[indiceCascoML]==0 && Money.CurrentValue>=(200*indiceCascoML)){
			Money.CurrentValue-=(200*indiceCascoML);
			Unlockables.unlockedWinterHelmets[indiceCascoML]=1;
			Unlockables.Save();
			Debug.Log("BotonBuy");
			candadoHead.SetActive(false);
			precioCasco.SetActive(false);

		}
		
		if(MainMenuManager.RiderStatus=="pilotoMC" && Unlockables.unlockedSummerHelmets[indiceCascoMC]==0 && Money.CurrentValue>=(200*indiceCascoMC)){
			Money.CurrentValue-=(200*indiceCascoMC);
			Unlockables.unlockedSummerHelmets[indiceCascoMC]=1;
			Unlockables.Save();
			Debug.Log("BotonBuy");
			candadoHead.SetActive(false);
			precioCasco.SetActive(false);

		}
	}
	
	//donde das al boton ver mas de la tienda
	public void BotonHelmet(){
		// estadoTienda records which section was chosen; Start sets it to "helmet".
		estadoTienda="helmet";
	}
	public void BotonSuit(){
		estadoTienda="suit";
	}
	public void BotonMotorbike(){
		estadoTienda="motorbike";
	}
}
