/*
 * Runs a countdown from the accumulated tiempo: three until 2 s, two until 3 s, one until 4 s,
 * then the go image for one second while the acrobatics counters are cleared. After 5 s the object
 * deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuentaAtras : MonoBehaviour
{
    /// <summary>
    /// Public, so a value below zero set in the inspector delays the first sprite. Because tiempo
    /// is never reset, re-enabling the object after 5 s deactivates it again on the next Update.
    /// </summary>
    public float tiempo;
    public Sprite tres;
    public Sprite dos;
    public Sprite uno;
    public Sprite go;
    public Image reloj;
    public Image goImage;

    private void Start()
    {
        reloj.gameObject.SetActive(true);
        goImage.gameObject.SetActive(false);
    }

    void Update()
    {
        tiempo += Time.deltaTime;
        if (tiempo >= 0 && tiempo < 2.0f)
        {
            reloj.sprite = tres;
        }
        if (tiempo >= 2.0f && tiempo < 3.0f)
        {
            reloj.sprite = dos;
        }
        if (tiempo >= 3.0f && tiempo < 4f)
        {
            reloj.sprite = uno;
        }
        if (tiempo >= 4f && tiempo < 5f)
        {
            // This block runs on every frame within 4 to 5s; OnGameStarts is raised only on the
            // first, while the clock is still shown.
            FinishPopup.cpuRaceAcrobaticsCount = 0;
            FinishPopup.playerRaceAcrobaticsCount = 0;

            MenuFinishScriptNivel4.acrobaciasCPU = 0;
            MenuFinishScriptNivel4.acrobaciasCPU2 = 0;
            MenuFinishScriptNivel4.acrobaciasJugador = 0;

            if (reloj.gameObject.activeSelf)
            {
                EventManager.CastOnGameStarts();
            }
            reloj.gameObject.SetActive(false);
            goImage.gameObject.SetActive(true);
        }
        if (tiempo > 5f)
        {
            gameObject.SetActive(false);
        }
    }
}
