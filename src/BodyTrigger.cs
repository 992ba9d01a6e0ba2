/*
 * Handles trigger contacts of the rider's body during a race: helmets are counted and hidden,
 * checkpoints play a pickup sound, the finish line ends the race, and any other trigger marks a
 * crash. At the finish it hands the race time to the finish screens, stops bike control, unlocks
 * achievements, reports the score and opens the finish menu. Motorcycle_Controller.crash is shared
 * with the bike and blocks every branch while true. nextLevel is set at the finish and decides
 * what NextLevel loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections.Generic;

public class BodyTrigger : MonoBehaviour {

    const string LEADERBOARD_FOREST_R1 = "YOUR_LEADERBOARD_ID_FOREST_R1";
    const string LEADERBOARD_FOREST_R2 = "YOUR_LEADERBOARD_ID_FOREST_R2";
    const string LEADERBOARD_FOREST_R3 = "YOUR_LEADERBOARD_ID_FOREST_R3";
    const string LEADERBOARD_FOREST_R4 = "YOUR_LEADERBOARD_ID_FOREST_R4";
    const string LEADERBOARD_PORT_R1 = "YOUR_LEADERBOARD_ID_PORT_R1";
    const string LEADERBOARD_PORT_R2 = "YOUR_LEADERBOARD_ID_PORT_R2";
    const string LEADERBOARD_PORT_R3 = "YOUR_LEADERBOARD_ID_PORT_R3";
    const string LEADERBOARD_PORT_R4 = "YOUR_LEADERBOARD_ID_PORT_R4";
    const string LEADERBOARD_DESERT_R1 = "YOUR_LEADERBOARD_ID_DESERT_R1";
    const string LEADERBOARD_DESERT_R2 = "YOUR_LEADERBOARD_ID_DESERT_R2";
    const string LEADERBOARD_DESERT_R3 = "YOUR_LEADERBOARD_ID_DESERT_R3";
    const string LEADERBOARD_DESERT_R4 = "YOUR_LEADERBOARD_ID_DESERT_R4";
    const string LEADERBOARD_SNOW_R1 = "YOUR_LEADERBOARD_ID_SNOW_R1";
    const string LEADERBOARD_SNOW_R2 = "YOUR_LEADERBOARD_ID_SNOW_R2";
    const string LEADERBOARD_SNOW_R3 = "YOUR_LEADERBOARD_ID_SNOW_R3";
    const string LEADERBOARD_SNOW_R4 = "YOUR_LEADERBOARD_ID_SNOW_R4";

    /// <summary>
    /// Start resets it to false, and only the Finish branch sets it to true.
    /// </summary>
    public static bool finish;

    public AudioClip bonesCrackSound, hitSound,oohCrowdSound, takeHelmet;
    AudioSource bonesCrackSC, hitSC, oohCrowdSC, takeHelmetSC;
    public GameObject menuFinish, botonNext, hud;
    /// <summary>
    /// True after finishing any scene but the last entry of ControlNiveles.listaNiveles. It stays
    /// false before a finish and after the last level.
    /// </summary>
    bool nextLevel;
    public GameObject pilotoAnimado, particulasDeLuz;


    GameObject casco;

    /// <summary>
    /// Helmets picked up in this run, counted from zero in Start.
    /// </summary>
    int maxCascos;

    /// <summary>
    /// ControlNiveles.CurrentChampionshipLevel indexes this list, so the entry order maps index 0
    /// to forest R1 and index 15 to snow R4. An index outside 0 to 15 makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private readonly List<string> listaMarcadores = new List<string>()
    {
        LEADERBOARD_FOREST_R1,
        LEADERBOARD_FOREST_R2,
        LEADERBOARD_FOREST_R3,
        LEADERBOARD_FOREST_R4,
        LEADERBOARD_PORT_R1,
        LEADERBOARD_PORT_R2,
        LEADERBOARD_PORT_R3,
        LEADERBOARD_PORT_R4,
        LEADERBOARD_DESERT_R1,
        LEADERBOARD_DESERT_R2,
        LEADERBOARD_DESERT_R3,
        LEADERBOARD_DESERT_R4,
        LEADERBOARD_SNOW_R1,
        LEADERBOARD_SNOW_R2,
        LEADERBOARD_SNOW_R3,
        LEADERBOARD_SNOW_R4,
    };

    /// <summary>
    /// Holds the best helmet count per scene, under the scene name plus "cascos", for example
    /// Forest4cascos. It reads 0 when nothing is stored.
    /// </summary>
    public int CascosRecogidos
    {
        get { return PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "cascos", 0); }

        set { PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "cascos", value); }
    }
    // Use this for initialization
    void Start () {
        finish = false;
        menuFinish.SetActive (false);
		hud.SetActive(true);
		maxCascos = 0;
		casco = GameObject.Find("casco");
		// Keeps this trigger from reporting the parent's own collider, which would otherwise fall
		// into the crash branch. This needs a parent that has a Collider.
		Physics.IgnoreCollision(GetComponent<Collider>(), transform.parent.GetComponent<Collider>());
		// There are four separate sources, so the three crash sounds can play at once. All of them
		// fade linearly with distance.
		bonesCrackSC = gameObject.AddComponent<AudioSource>();
		hitSC = gameObject.AddComponent<AudioSource>();
		oohCrowdSC = gameObject.AddComponent<AudioSource>();
		takeHelmetSC = gameObject.AddComponent<AudioSource>();
		bonesCrackSC.playOnAwake = false;
		hitSC.playOnAwake = false;
		oohCrowdSC.playOnAwake = false;
		takeHelmetSC.playOnAwake = false;
		bonesCrackSC.rolloffMode = AudioRolloffMode.Linear;
		hitSC.rolloffMode = AudioRolloffMode.Linear;
		oohCrowdSC.rolloffMode = AudioRolloffMode.Linear;
		takeHelmetSC.rolloffMode = AudioRolloffMode.Linear;
		bonesCrackSC.clip = bonesCrackSound;
		hitSC.clip = hitSound;
        oohCrowdSC.clip = oohCrowdSound;
		takeHelmetSC.clip = takeHelmet;
	}

	void OnTriggerEnter(Collider obj)
	{
        // A checkpoint only plays the pickup sound. It is also excluded from the crash test below.
        if (obj.gameObject.tag == "Checkpoint" && !Motorcycle_Controller.crash)
        {
            takeHelmetSC.Play();
        }

        // The helmet's SphereCollider is disabled so it counts once, and it needs a Renderer to
        // hide. The stored best only rises: with 3 stored, collecting this run's second helmet
        // leaves 3, and the fourth raises it to 4.
        if (obj.GetComponent<Collider>().tag == "casco" && !Motorcycle_Controller.crash) {
            maxCascos++;
            obj.gameObject.GetComponent<SphereCollider>().enabled = false;
            obj.gameObject.GetComponent<Renderer>().enabled = false;
            Instantiate(particulasDeLuz, obj.transform.position, obj.transform.rotation);

            takeHelmetSC.Play();
			if (CascosRecogidos < maxCascos)
			{
				CascosRecogidos = maxCascos;
			}
            Debug.Log("casco: " + CascosRecogidos);
		}

        if (obj.gameObject.tag == "Finish" && !Motorcycle_Controller.crash)
        {
			finish = true;
            TiempoScript.finishPlayer = true;
            // The same race time goes to both finish popups and to the level-4 finish menu.
            FinishPopup.playerRaceTime = TiempoScript.instance.tiempoCarrera;
            FinishPopupLevel4.playerRaceTime = TiempoScript.instance.tiempoCarrera;
            MenuFinishScriptNivel4.tiempoJugador = TiempoScript.instance.tiempoCarrera;

            //controla para que la moto se detenga al tocar la meta
            Motorcycle_Controller.isControllable = false;

            //anula la meta para que el jugador se quede sin moto
            gameObject.GetComponent<BoxCollider>().enabled = false;


            
            // Each unlock also needs the active scene to equal the current championship entry of
            // listaNiveles, and then a specific scene name. Nieve4 unlocks two achievements.
            if (WelbeVo.PriledexUnit.Instance != null && WelbeVo.PriledexUnit.Achievements != null)
            {
                // Achievements
                if(SceneManager.GetActiveScene().name == ControlNiveles.listaNiveles[ControlNiveles.CurrentChampionshipLevel])
                {
                    if (SceneManager.GetActiveScene().name == "Forest4")
                    {
                        WelbeVo.PriledexUnit.Achievements.Current.UnlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_RACE_WIN");
                    }
                
                }
                if(SceneManager.GetActiveScene().name == ControlNiveles.listaNiveles[ControlNiveles.CurrentChampionshipLevel])
                {
                    if(SceneManager.GetActiveScene().name == "Puerto4")
                    {
                        WelbeVo.PriledexUnit.Achievements.Current.UnlockAchievement("YOUR_ACHIEVEMENT_ID_RACE_WIN_TWO");
                    }
                
                }
                if(SceneManager.GetActiveScene().name == ControlNiveles.listaNiveles[ControlNiveles.CurrentChampionshipLevel])
                {
                    if(SceneManager.GetActiveScene().name == "Desert4")
                    {
                        WelbeVo.PriledexUnit.Achievements.Current.UnlockAchievement("YOUR_ACHIEVEMENT_ID_RACE_WIN_THREE");
                    }
                }
                if(SceneManager.GetActiveScene().name == ControlNiveles.listaNiveles[ControlNiveles.CurrentChampionshipLevel])
                {
                    if(SceneManager.GetActiveScene().name == "Nieve4")
                    {
                        WelbeVo.PriledexUnit.Achievements.Current.UnlockAchievement("YOUR_ACHIEVEMENT_ID_RACE_WIN_FOUR");
                        WelbeVo.PriledexUnit.Achievements.Current.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_WINS");
                    }
                }
            }
            else
            {
                Debug.LogWarning("ALTIVAUNIT is not initialized!!!");
            }

            // The score is reported whether or not PriledexUnit is initialized, and the result
            // callback is empty.
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Motorcycle_Controller.score, listaMarcadores[ControlNiveles.CurrentChampionshipLevel], result =>
            {
                
            });

            if (WelbeVo.PriledexUnit.Instance != null && WelbeVo.PriledexUnit.Ads != null)
            {
                WelbeVo.PriledexUnit.Ads.ShowInterstitial();
            }
            else
            {
                Debug.LogWarning("ALTIVAUNIT is not initialized!!!");
            }

            // Any scene but the final entry grants 330 through Money.CurrentValue, which stores
            // the sum and raises OnMoneyChange. Championship shows the next button, and Quick
            // shows the menu without it. Any other RaceStatus leaves the menu hidden but still
            // sets nextLevel.
            if (SceneManager.GetActiveScene().name != ControlNiveles.listaNiveles[ControlNiveles.listaNiveles.Count - 1])
            {
                nextLevel = true;
                Money.CurrentValue += 330;

                if (MainMenuManager.RaceStatus == "Championship")
                {
                    botonNext.SetActive(true);
                    menuFinish.SetActive(true);
                    hud.SetActive(false);
                }
                else if (MainMenuManager.RaceStatus == "Quick")
                {
                    botonNext.SetActive(false);
                    menuFinish.SetActive(true);
                    hud.SetActive(false);
                }
            }
            else
            {   // ultimo nivel
                // The final level never offers a next button, so NextLevel returns to MainMenu.
                botonNext.SetActive(false);
                menuFinish.SetActive(true);
                hud.SetActive(false);
                nextLevel = false;
            }


        }

        else if (obj.transform.tag != "casco" && obj.transform.tag != "Finish" && !Motorcycle_Controller.crash &&
			obj.transform.tag != "velocimetro" && obj.transform.tag != "Checkpoint")       //si no es el Trigger del casco
		{
			// This branch catches any trigger not tagged casco, Finish, velocimetro or Checkpoint.
			// The else attaches only to the Finish test, so a helmet goes through its own branch
			// and is then excluded here by its tag.
			Debug.Log("obj+ " + obj.transform.tag + "name: " + obj.transform.name);
            if (!Motorcycle_Controller.crash)
            {
                Motorcycle_Controller.crash = true;
                bonesCrackSC.Play();
                hitSC.Play(); 
                oohCrowdSC.Play(); 
            }
        }

	}
    /// <summary>
    /// Loads MainMenu unless a finish set nextLevel, in which case it hands over to
    /// ControlNiveles.NivelesChampionship.
    /// </summary>
    public void NextLevel()
    {
        if (nextLevel)
        {
            ControlNiveles.NivelesChampionship();
        }
        else
        {
            SceneManager.LoadScene ("MainMenu");
        }
    }
}
