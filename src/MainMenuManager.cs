/*
 * Drives the main menu by switching panels and the 3D rider and motorbike models from UI button
 * callbacks. Race type, rider season and world are kept in PlayerPrefs through three static
 * properties. Textures are applied to the player and foe material sets of
 * GameManager.Instance.MaterialManager. A quick race runs through rider selection, then worlds,
 * then levels, while a championship hands off to ControlNiveles.NivelesChampionship after rider
 * selection. Level buttons and lock icons both compare a level's position in
 * ControlNiveles.listaNiveles with CurrentChampionshipLevel.
 */
using WelbeVo;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
#region Classic serialized fields
[Header("Models")]
[SerializeField] private GameObject rider_Main;
[SerializeField] private GameObject rider_RiderSelection;
/// <summary>
/// OnSeasonButtonPressed reads the summer model's activeSelf to decide which season to switch to,
/// so these two models carry the visible season state.
/// </summary>
[SerializeField] private GameObject rider_RiderSelection_Summer;
[SerializeField] private GameObject rider_RiderSelection_Winter;
[SerializeField] private GameObject motorbike_Main;
[SerializeField] private GameObject motorBike_RiderSelection;

[Header("Panels")]
[SerializeField] private GameObject mainPanel;
/// <summary>
/// Awake subscribes to this panel's OnCategoryChange and OnItemSelect without a null check, so the
/// field must be assigned.
/// </summary>
[SerializeField] private RiderSelectionPanel riderSelectionPanel;
[SerializeField] private GameObject worldsPanel;
[SerializeField] private GameObject levelsPanel;
[SerializeField] private GameObject videoWatchPanel;
[SerializeField] private GameObject rateMePanel;

[Header("Settings")]
[SerializeField] private Image soundButtonImage;
[SerializeField] private Sprite soundEnabledSprite;
[SerializeField] private Sprite soundDisabledSprite;

/// <summary>
/// locks holds the lock icons for level slots 1 to 4; SetWorld indexes 0 to 3, so it needs at least
/// four entries.
/// </summary>
[Header("Misc")]
[SerializeField] private GameObject[] locks;
#endregion

#region Static variables
//Almacén de estado, común a todo el juego
public static string RiderStatus
{
	get
	{
		// The value is read from and written to PlayerPrefs on each access, so every scene sees
		// the same value. A key that was never set reads as "pilotoMC".
		return PlayerPrefs.GetString("estadopiloto", "pilotoMC");
	}

	set
	{
		PlayerPrefs.SetString("estadopiloto", value);
	}
}

public static string RaceStatus 
{ 
	get
	{
		// Defaults to "Quick". The back buttons set an empty string, which matches neither branch
		// in OnContinueButtonPressed_FromRiderSelection until a race button sets it again.
		return PlayerPrefs.GetString("estadoCarrera", "Quick");
	}

	set
	{
		PlayerPrefs.SetString("estadoCarrera", value);
	}
}

public static string WorldStatus
{
	get
	{
		// ImagenesNiveles, the level buttons and SetWorld build level names by appending a digit
		// to this value, e.g. "Desert" + "3" gives "Desert3".
		return PlayerPrefs.GetString("estadoMundos", "Forest");
	}

	set
	{
		PlayerPrefs.SetString("estadoMundos", value);
	}
}
#endregion

#region Monobehaviour Messages
void Awake()
{
	// The banner is requested only when both the PriledexUnit instance and its Ads member exist.
	// Otherwise a warning is logged and the menu carries on without ads.
	if(PriledexUnit.Instance != null && PriledexUnit.Ads != null) PriledexUnit.Ads.ShowBanner();
	else Debug.LogWarning("ALTIVAUNIT not initialized!!!");

	// These handlers are removed in OnDestroy. The null check there skips the removal when the
	// panel is already gone.
	riderSelectionPanel.OnCategoryChange += OnRiderSelectionPanelUpdated;
	riderSelectionPanel.OnItemSelect += OnRiderSelectionItemSelected;
}

void OnDestroy()
{
	if(riderSelectionPanel != null)
	{
		riderSelectionPanel.OnCategoryChange -= OnRiderSelectionPanelUpdated;
		riderSelectionPanel.OnItemSelect -= OnRiderSelectionItemSelected;
	}
}

void Start ()
{
	// Every menu load resets the rider to summer and sets each player texture to entry 0. This
	// matches the selection indices, which start at 0, so each texture array needs at least one
	// entry.
	RiderStatus = "pilotoMC";
	
	MaterialManager materialManager = GameManager.Instance.MaterialManager;
	materialManager.PlayerMaterials.SetMotorbikeTexture(materialManager.motorbikeTextures[0]);
	materialManager.PlayerMaterials.SetSummerClothes(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetSummerHelmet(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterClothes(materialManager.winterRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterHelmet(materialManager.winterRiderTextures[0]);

	//Activamos para aquella habilidad que su estado actual es true
	rider_RiderSelection_Summer.SetActive(true);
	rider_RiderSelection_Winter.SetActive(false);
	
	// Loaded in Start, which runs before any button press, so
	// OnContinueButtonPressed_FromRiderSelection can read the unlocked arrays.
	Unlockables.Load();

	//Activamos/Desactivamos las piezas
	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(false);

	rider_Main.SetActive(true);
	motorbike_Main.SetActive(true);

	// TryShowRateMe may hide the main panel and the models that were just switched on.
	// SetSoundEnabled(true) then restores full volume on every menu load, even if sound was muted
	// before.
	TryShowRateMe();

	SetSoundEnabled(true);
}
#endregion

#region UI Signals
public void OnBackButtonPressed_FromLevels()
{
	WorldStatus = null; //Se borra la información del mundo 
		
	worldsPanel.SetActive(true);
	levelsPanel.SetActive(false);

	TryShowInterstitial();
}

public void OnBackButtonPressed_FromRiderSelection()
{
	// Clearing RaceStatus means Continue does nothing until a race button sets the status again.
	RaceStatus = string.Empty;

	mainPanel.SetActive(true);
	riderSelectionPanel.gameObject.SetActive(false);

	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(false);

	worldsPanel.SetActive(false);
	levelsPanel.SetActive(false);
	videoWatchPanel.SetActive(false);

	rider_Main.SetActive(true);
	motorbike_Main.SetActive(true);

	CambioTitulo.CastCambiarTitulo();
	
	TryShowInterstitial();
}

/// <summary>
/// Performs the same reset as the rider-selection back button, but also hides the rate-me panel and
/// requests no interstitial.
/// </summary>
public void OnBackButtonPressed_FromStars()
{
	RaceStatus = string.Empty;

	mainPanel.SetActive(true);
	
	riderSelectionPanel.gameObject.SetActive(false);
	worldsPanel.SetActive(false);
	levelsPanel.SetActive(false);
	videoWatchPanel.SetActive(false);
	rateMePanel.SetActive(false);

	rider_Main.SetActive(true);
	rider_RiderSelection.SetActive(false);
	motorbike_Main.SetActive(true);
	motorBike_RiderSelection.SetActive(false);

	CambioTitulo.CastCambiarTitulo();
}

/// <summary>
/// RaceStatus is kept, so Continue from rider selection takes the same branch as before.
/// </summary>
public void OnBackButtonPressed_FromWorlds()
{
	worldsPanel.SetActive(false);
	mainPanel.SetActive(false);
	riderSelectionPanel.gameObject.SetActive(true);

	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(true);

	TryShowInterstitial();
}

public void OnChampionshipButtonPressed()
{
	// Player materials go back to texture 0, so the preview starts from the default skin the zero
	// indices point at.
	RaceStatus = "Championship";

	MaterialManager materialManager = GameManager.Instance.MaterialManager;
	materialManager.PlayerMaterials.SetMotorbikeTexture(materialManager.motorbikeTextures[0]);
	materialManager.PlayerMaterials.SetSummerClothes(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetSummerHelmet(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterClothes(materialManager.winterRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterHelmet(materialManager.winterRiderTextures[0]);

	mainPanel.SetActive(false);
	riderSelectionPanel.gameObject.SetActive(true);

	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(true);

	rider_Main.SetActive(false);
	motorbike_Main.SetActive(false);

	CambioTitulo.CastCambiarTitulo();

	TryShowInterstitial();
}

/// <summary>
/// The interstitial is requested first, whether or not the checks below pass. The flow advances
/// only when the motorbike, helmet and clothes at the stored indices are all marked 1 in
/// Unlockables. Quick then shows the worlds panel, Championship calls
/// ControlNiveles.NivelesChampionship, and any other status does nothing.
/// </summary>
public void OnContinueButtonPressed_FromRiderSelection()
{
	TryShowInterstitial();

	//Si el estado del Rider es moto con casco verano
	if(RiderStatus == "pilotoMC")
	{
		// The summer rider checks a summer helmet and summer clothes; the indices are never
		// changed except to 0 in OnSeasonButtonPressed, so each array must hold at least one
		// entry.
		if (Unlockables.unlockedMotorbikes[indiceMoto] == 1 && Unlockables.unlockedSummerHelmets[indiceCascoMC] == 1 && Unlockables.unlockedSummerClothes[indiceTrajeMC] == 1)
		{
		   if (RaceStatus=="Quick")
			{
			worldsPanel.SetActive(true);
			mainPanel.SetActive(false);
			riderSelectionPanel.gameObject.SetActive(false);
			motorBike_RiderSelection.SetActive(false);
			rider_RiderSelection.SetActive(false);
			}
			if (RaceStatus=="Championship")
			{
			ControlNiveles.NivelesChampionship();
			}
		}
	}

	//Si el estado del Rider es moto con casco invierno
	else if(RiderStatus == "pilotoML")
	{
		// Mirrors the summer check, reading the winter helmet and clothes arrays at indiceCascoML
		// and indiceTrajeML.
		if (Unlockables.unlockedMotorbikes[indiceMoto] == 1 && Unlockables.unlockedWinterHelmets[indiceCascoML] == 1 && Unlockables.unlockedWinterClothes[indiceTrajeML] == 1)
		{
			if (RaceStatus=="Quick")
			{worldsPanel.SetActive(true);
			mainPanel.SetActive(false);
			riderSelectionPanel.gameObject.SetActive(false);
			motorBike_RiderSelection.SetActive(false);
			rider_RiderSelection.SetActive(false);}
			if (RaceStatus=="Championship")
			{
			ControlNiveles.NivelesChampionship();
			}
		}
	}

	// Runs whatever the RiderStatus or unlock result, so foe skins are drawn again on each press.
	ConfigureFoeSkins();
}

public void OnLevel1ButtonPressed()
{
	// The scene name is the world plus the button's digit, e.g. "Forest1". It loads only when that
	// name's position in listaNiveles is at or below CurrentChampionshipLevel. A name missing from
	// the list gives -1 and passes against any level of zero or more.
	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "1") <= ControlNiveles.CurrentChampionshipLevel)
	{
		SceneManager.LoadScene(WorldStatus + "1");
	}

	// The interstitial is requested whether or not the level loaded.
	TryShowInterstitial();
}

public void OnLevel2ButtonPressed()
{
	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "2") <= ControlNiveles.CurrentChampionshipLevel)
	{
		SceneManager.LoadScene(WorldStatus + "2");
	}

	TryShowInterstitial();
}

public void OnLevel3ButtonPressed()
{
	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "3") <= ControlNiveles.CurrentChampionshipLevel)
	{
		SceneManager.LoadScene(WorldStatus + "3");
	}

	TryShowInterstitial();
}

public void OnLevel4ButtonPressed()
{
	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "4") <= ControlNiveles.CurrentChampionshipLevel)
	{
		SceneManager.LoadScene(WorldStatus + "4");
	}

	TryShowInterstitial();
}

public void OnQuickRaceButtonPressed()
{
	// Apart from the RaceStatus value, this matches the championship button's setup.
	RaceStatus = "Quick";
	MaterialManager materialManager = GameManager.Instance.MaterialManager;
	materialManager.PlayerMaterials.SetMotorbikeTexture(materialManager.motorbikeTextures[0]);
	materialManager.PlayerMaterials.SetSummerClothes(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetSummerHelmet(materialManager.summerRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterClothes(materialManager.winterRiderTextures[0]);
	materialManager.PlayerMaterials.SetWinterHelmet(materialManager.winterRiderTextures[0]);

	mainPanel.SetActive(false);
	riderSelectionPanel.gameObject.SetActive(true);

	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(true);

	rider_Main.SetActive(false);
	motorbike_Main.SetActive(false);

	CambioTitulo.CastCambiarTitulo();

	TryShowInterstitial();
}

public void OnSeasonButtonPressed()
{
	// The season flips according to which model is visible, not according to RiderStatus: a hidden
	// summer model means switch to summer. The new season's selection indices go back to 0, and
	// RiderStatus follows, which decides which unlock arrays Continue checks.
	MaterialManager materialManager = GameManager.Instance.MaterialManager;
	//Se activa la opción de traje con casco de verano
	if (rider_RiderSelection_Summer.activeSelf==false)
	{
		//Indíces de ropa seleccionados en verano
		indiceCascoMC = 0;
		indiceTrajeMC = 0;

		//Render de material
		materialManager.PlayerMaterials.SetSummerClothes(materialManager.summerRiderTextures[indiceTrajeMC]);
		materialManager.PlayerMaterials.SetSummerHelmet(materialManager.summerRiderTextures[indiceCascoMC]);

		//Estado y render
		RiderStatus = "pilotoMC";
		rider_RiderSelection_Summer.SetActive(true);
		rider_RiderSelection_Winter.SetActive(false);
	}

	//Se activa la opción de traje con casco de invierno
	else if(rider_RiderSelection_Summer.activeSelf==true)
	{
		//Indíces de ropa seleccionados en invierno
		indiceCascoML = 0;
		indiceTrajeML = 0;

		//Render de material
		materialManager.PlayerMaterials.SetWinterClothes(materialManager.winterRiderTextures[indiceTrajeML]);
		materialManager.PlayerMaterials.SetWinterHelmet(materialManager.winterRiderTextures[indiceCascoML]);

		//Estado y render
		RiderStatus = "pilotoML";
		rider_RiderSelection_Summer.SetActive(false);
		rider_RiderSelection_Winter.SetActive(true);
	}
}

public void OnShopButtonPressed()
{
	SceneManager.LoadScene("Shop");
}

/// <summary>
/// Toggles by comparing the button's sprite with soundEnabledSprite. Any other sprite counts as
/// muted, so a press turns sound on.
/// </summary>
public void OnSoundButtonPressed()
{
	//Mute
	if(soundButtonImage.sprite == soundEnabledSprite)
	{
	    SetSoundEnabled(false);
	}
    //Sound
    else
    {
		SetSoundEnabled(true);
    }
}

/// <summary>
/// Hides every menu panel except the rate-me panel, plus all four models, leaving the video panel.
/// </summary>
public void OnWatchVideoButtonPressed()
{
	//Desactivamos paneles no necesarios
	riderSelectionPanel.gameObject.SetActive(false);
	mainPanel.SetActive(false);
	worldsPanel.SetActive(false);
	levelsPanel.SetActive(false);
	videoWatchPanel.SetActive(true);

	motorBike_RiderSelection.SetActive(false);
	rider_RiderSelection.SetActive(false);

	rider_Main.SetActive(false);
	motorbike_Main.SetActive(false);
}

public void OnWorldButtonPressed_Forest()
{
	SetWorld("Forest");
	TryShowInterstitial();
}

public void OnWorldButtonPressed_Desert()
{
	SetWorld("Desert");
	TryShowInterstitial();
}

public void OnWorldButtonPressed_Snow()
{
	// SetWorld's identifier becomes the prefix of every level name looked up, so "Nieve" and
	// "Puerto" must match the names in ControlNiveles.listaNiveles exactly.
	SetWorld("Nieve");
	TryShowInterstitial();
}

public void OnWorldButtonPressed_Port()
{
	SetWorld("Puerto");
	TryShowInterstitial();
}

public void ShowLeaderboards()
{
	PlayGamesPlatform.Instance.ShowLeaderboardUI();
}

public void ShowAchievements()
{
	PriledexUnit.Achievements.Current.ShowOwnGUI();
}
#endregion

#region Backend
/// <summary>
/// Draws two random skin sets, one for FoeMaterials and one for LevelFourFoeMaterials. Each piece
/// avoids the player's index for that slot. Indices run from 0 to 8, so the motorbike, summer and
/// winter texture arrays each need at least nine entries. Helmet and clothes of one season are
/// drawn separately from the same array.
/// </summary>
private void ConfigureFoeSkins()
{
	//Habilidad aleatoria
	int indexMoto = GenerateRandomIndex(indiceMoto);
	int indexCascoMC = GenerateRandomIndex(indiceCascoMC);
	int indexTrajeMC = GenerateRandomIndex(indiceTrajeMC);
	int indexCascoML = GenerateRandomIndex(indiceCascoML);
	int indexTrajeML = GenerateRandomIndex(indiceTrajeML);

	Texture2D foeMotorbikeTexture = GameManager.Instance.MaterialManager.motorbikeTextures[indexMoto];
	Texture2D foeSummerHelmetTexture = GameManager.Instance.MaterialManager.summerRiderTextures[indexCascoMC];
	Texture2D foeSummerClothesTexture = GameManager.Instance.MaterialManager.summerRiderTextures[indexTrajeMC];
	Texture2D foeWinterHelmetTexture = GameManager.Instance.MaterialManager.winterRiderTextures[indexCascoML];
	Texture2D foeWinterClothesTexture = GameManager.Instance.MaterialManager.winterRiderTextures[indexTrajeML];

	GameManager.Instance.MaterialManager.FoeMaterials.SetMotorbikeTexture(foeMotorbikeTexture);
	GameManager.Instance.MaterialManager.FoeMaterials.SetSummerClothes(foeSummerClothesTexture);
	GameManager.Instance.MaterialManager.FoeMaterials.SetSummerHelmet(foeSummerHelmetTexture);
	GameManager.Instance.MaterialManager.FoeMaterials.SetWinterClothes(foeWinterClothesTexture);
	GameManager.Instance.MaterialManager.FoeMaterials.SetWinterHelmet(foeWinterHelmetTexture);

	//Habilidad aleatoria
	indexMoto = GenerateRandomIndex(indiceMoto);
	indexCascoMC = GenerateRandomIndex(indiceCascoMC);
	indexTrajeMC = GenerateRandomIndex(indiceTrajeMC);
	indexCascoML = GenerateRandomIndex(indiceCascoML);
	indexTrajeML = GenerateRandomIndex(indiceTrajeML);

	foeMotorbikeTexture = GameManager.Instance.MaterialManager.motorbikeTextures[indexMoto];
	foeSummerHelmetTexture = GameManager.Instance.MaterialManager.summerRiderTextures[indexCascoMC];
	foeSummerClothesTexture = GameManager.Instance.MaterialManager.summerRiderTextures[indexTrajeMC];
	foeWinterHelmetTexture = GameManager.Instance.MaterialManager.winterRiderTextures[indexCascoML];
	foeWinterClothesTexture = GameManager.Instance.MaterialManager.winterRiderTextures[indexTrajeML];

	GameManager.Instance.MaterialManager.LevelFourFoeMaterials.SetMotorbikeTexture(foeMotorbikeTexture);
	GameManager.Instance.MaterialManager.LevelFourFoeMaterials.SetSummerClothes(foeSummerClothesTexture);
	GameManager.Instance.MaterialManager.LevelFourFoeMaterials.SetSummerHelmet(foeSummerHelmetTexture);
	GameManager.Instance.MaterialManager.LevelFourFoeMaterials.SetWinterClothes(foeWinterClothesTexture);
	GameManager.Instance.MaterialManager.LevelFourFoeMaterials.SetWinterHelmet(foeWinterHelmetTexture);
}

/// <summary>
/// Random.Range with int arguments excludes the upper bound, giving 0 to 8. The loop draws again
/// while the result equals except, so except 0 yields 1 to 8. An except outside 0 to 8 never causes
/// a redraw.
/// </summary>
private int GenerateRandomIndex(int except)
{
	int random = UnityEngine.Random.Range(0, 9);
	while(random == except)
	{
		random = UnityEngine.Random.Range(0, 9);
	}
	return random;
}

/// <summary>
/// Applies the tapped cell's Index to the player's material set. The panel's current category and
/// season choose the target, and helmet and clothes of one season share the same texture array.
/// </summary>
private void OnRiderSelectionItemSelected(RiderSelectionCell selectedCell)
{
	MaterialSet materialSet = GameManager.Instance.MaterialManager.PlayerMaterials;

	switch(riderSelectionPanel.CurrentCustomizableCategory)
	{
		case CustomizableCategory.Helmet:
			if(riderSelectionPanel.CurrentSeason == Season.Summer)
			{
				materialSet.SetSummerHelmet(GameManager.Instance.MaterialManager.summerRiderTextures[selectedCell.Index]);
			}
			else
			{
				materialSet.SetWinterHelmet(GameManager.Instance.MaterialManager.winterRiderTextures[selectedCell.Index]);
			}
			break;

		case CustomizableCategory.Clothes:
			if(riderSelectionPanel.CurrentSeason == Season.Summer)
			{
				materialSet.SetSummerClothes(GameManager.Instance.MaterialManager.summerRiderTextures[selectedCell.Index]);
			}
			else
			{
				materialSet.SetWinterClothes(GameManager.Instance.MaterialManager.winterRiderTextures[selectedCell.Index]);
			}
			break;

		case CustomizableCategory.Motorbike:
			materialSet.SetMotorbikeTexture(GameManager.Instance.MaterialManager.motorbikeTextures[selectedCell.Index]);
			break;
	}
}

/// <summary>
/// Helmet and clothes show the rider model of the given season, and the motorbike category shows
/// only the bike. RiderStatus is left unchanged; in this class only Start and OnSeasonButtonPressed
/// set it.
/// </summary>
private void OnRiderSelectionPanelUpdated(CustomizableCategory category, Season season)
{
	switch(category)
	{
		case CustomizableCategory.Helmet:
		case CustomizableCategory.Clothes:
			rider_RiderSelection_Summer.SetActive(season == Season.Summer);
			rider_RiderSelection_Winter.SetActive(season == Season.Winter);
			motorBike_RiderSelection.SetActive(false);
			break;

		case CustomizableCategory.Motorbike:
			rider_RiderSelection_Summer.SetActive(false);
			rider_RiderSelection_Winter.SetActive(false);
			motorBike_RiderSelection.SetActive(true);
			break;
	}
}

/// <summary>
/// AudioListener.volume is global, so muting here silences all audio until it is set back. Start
/// turns sound on again each time the menu loads.
/// </summary>
private void SetSoundEnabled(bool isEnabled)
{
	soundButtonImage.sprite = isEnabled ? soundEnabledSprite : soundDisabledSprite;
    //Llamar método de clase audio
    AudioListener.volume = isEnabled ? 1 : 0;
}

/// <summary>
/// Opens the levels panel for the chosen world. Each of the four lock icons is hidden when its
/// level, named world plus 1 to 4, sits at or below CurrentChampionshipLevel in listaNiveles, and
/// shown otherwise. For example, if Forest levels held positions 0 to 3 and the level were 1,
/// Forest1 and Forest2 would be open and locks 2 and 3 would show.
/// </summary>
private void SetWorld(string worldIdentifier)
{
	WorldStatus = worldIdentifier;
	worldsPanel.SetActive(false);
	levelsPanel.SetActive(true);
	
	//Candados
	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "1") <= ControlNiveles.CurrentChampionshipLevel)
	{
		locks[0].SetActive(false);
	}
	else
	{
		if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "1") > ControlNiveles.CurrentChampionshipLevel)
		{
			locks[0].SetActive(true);
		}
	}

	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "2") <= ControlNiveles.CurrentChampionshipLevel)
	{
		locks[1].SetActive(false);
	}
	else
	{
		if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "2") > ControlNiveles.CurrentChampionshipLevel)
		{
			locks[1].SetActive(true);
		}
	}

	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "3") <= ControlNiveles.CurrentChampionshipLevel)
	{
		locks[2].SetActive(false);
	}
	else
	{
		if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "3") > ControlNiveles.CurrentChampionshipLevel)
		{
			locks[2].SetActive(true);
		}
	}

	if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "4") <= ControlNiveles.CurrentChampionshipLevel)
	{
		locks[3].SetActive(false);
	}
	else
	{
		if(ControlNiveles.listaNiveles.IndexOf(WorldStatus + "4") > ControlNiveles.CurrentChampionshipLevel)
		{
			locks[3].SetActive(true);
		}
	}
}

private void TryShowInterstitial()
{
	// Uses the same guard as Awake: without a PriledexUnit instance and Ads member, only a warning
	// is logged.
	if(PriledexUnit.Instance != null && PriledexUnit.Ads != null)
	{
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
	}
	else
	{
		Debug.LogWarning("ALTIVAUNIT not initialized!!!");
	}
}

private void TryShowRateMe()
{
	// The prompt shows only after more than 90 seconds of real time since the app started, and
	// only while GAMEWASRATED is 0 or absent. Start calls this method, so a menu reloaded after
	// that point shows the prompt and hides the main panel and all models.
	bool showRate = Time.realtimeSinceStartup > 90;
	bool gameWasRated = PlayerPrefs.GetInt("GAMEWASRATED", 0) > 0;

	if(showRate && gameWasRated == false)
	{
		mainPanel.SetActive(false);
		rateMePanel.SetActive(true);
		motorBike_RiderSelection.SetActive(false);
		rider_RiderSelection.SetActive(false);
		rider_Main.SetActive(false);
		motorbike_Main.SetActive(false);
	}
}
#endregion

#region Auxiliary fields
/// <summary>
/// Indices of the player's chosen skin pieces. They start at 0 and, in this class, are only ever
/// set back to 0, in OnSeasonButtonPressed. Continue checks unlocks at these indices, and
/// ConfigureFoeSkins keeps foes off them.
/// </summary>
private int indiceMoto;
private int indiceTrajeMC;
private int indiceTrajeML;
private int indiceCascoMC;
private int indiceCascoML;
#endregion
}
