using UnityEngine;

/// <summary>
/// Race clock on the finish line. tiempoCarrera counts game time from the first
/// EventManager.OnGameStarts on, and an AI bike that reaches the line is marked as finished.
/// </summary>
public class TiempoScript : Singletone<TiempoScript>
{
    public static bool finishPlayer;
    public static bool finishCPU;
    public static bool finishCPU2;

    public float tiempoCarrera;
    bool contando;

    void OnEnable()
    {
        EventManager.OnGameStarts += EmpezarCarrera;
    }
    void OnDisable()
    {
        EventManager.OnGameStarts -= EmpezarCarrera;
    }

    void Start()
    {
        finishPlayer = false;
        finishCPU = false;
        finishCPU2 = false;
        tiempoCarrera = 0;
    }

    void EmpezarCarrera()
    {
        contando = true;
    }

    void Update()
    {
        if (contando)
        {
            tiempoCarrera += Time.deltaTime;
        }
    }

    // An AI bike's time is kept as the player's finish keeps the player's, since the results open
    // only with the player's finish and follow the live clock only while the AI still drives.
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<InteligenciaArtificial>() != null && InteligenciaArtificial.isControllableIA)
        {
            finishCPU = true;
            InteligenciaArtificial.isControllableIA = false;
            FinishPopup.cpuRaceTime = tiempoCarrera;
            FinishPopupLevel4.cpu1RaceTime = tiempoCarrera;
            MenuFinishScriptNivel4.tiempoCPU = tiempoCarrera;
        }
        else if (other.GetComponentInParent<InteligenciaArtificialNivel4>() != null && InteligenciaArtificialNivel4.isControllableIANivel4)
        {
            finishCPU2 = true;
            InteligenciaArtificialNivel4.isControllableIANivel4 = false;
            FinishPopupLevel4.cpu2RaceTime = tiempoCarrera;
            MenuFinishScriptNivel4.tiempoCPU2 = tiempoCarrera;
        }
    }
}
