/*
 * Fills a three-row finish table for a race between the player and two AI riders, then pulses one
 * time label after applying a trick bonus to the player's time. Times and trick counts are public
 * static fields, so they are shared with any other code and keep their values between scene loads.
 * Start finds the column header labels by object name and launches the SumaPuntuaciones coroutine.
 * After that, every LateUpdate copies the running race clock into the time of either AI while its
 * controllable flag is set, and rewrites all row labels in finishing order. The coroutine compares
 * at the end of the first frame and subtracts five seconds per trick at the end of the second, so
 * from then on the ranking uses the adjusted time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuFinishScriptNivel4 : MonoBehaviour
{
    /// <summary>
    /// Reads "you win" only when the player's time is the lowest of the three, ties included;
    /// otherwise it reads "you lose".
    /// </summary>
    public Text textoWinOrLose;
    //ARRIBA
    public Text nameArriba;
    /// <summary>
    /// The Arriba labels form the first-place row, the Abajo labels the second row and the
    /// AbajoDelTodo labels the third row; LateUpdate chooses which rider's name, time, score and
    /// trick count go into each row.
    /// </summary>
    public Text tiempoArriba;
    public Text puntuacionArriba;
    public Text numeroAcriobaciasArriba;
    //ABAJO
    public Text nameAbajo;
    public Text tiempoAbajo;
    public Text puntuacionAbajo;
    public Text numeroAcrobaciasAbajo;

    //ULTIMO
    public Text nameAbajoDelTodo;
    public Text tiempoAbajoDelTodo;
    public Text puntuacionAbajoDelTodo;
    public Text numeroAcrobaciasAbajoDelTodo;

    /// <summary>
    /// Found by name in Start and hidden in LateUpdate once all three finish flags are true.
    /// GameObject.Find returns only active objects, so PanelScore must be active when Start runs.
    /// </summary>
    private GameObject panelScore;

    /// <summary>
    /// Race times in seconds, where lower ranks higher. tiempoCPU and tiempoCPU2 are overwritten
    /// every frame while their AI is controllable, and tiempoJugador is reduced once by
    /// SumaPuntuaciones.
    /// </summary>
    public static float tiempoJugador, tiempoCPU, tiempoCPU2;
    /// <summary>
    /// Trick counts, shown as "+n"; each of the player's tricks takes five seconds off
    /// tiempoJugador in SumaPuntuaciones.
    /// </summary>
    public static int acrobaciasJugador, acrobaciasCPU, acrobaciasCPU2;
    //score
    private Text acrobacias;
    /// <summary>
    /// Column header labels, found by name and retitled in Start.
    /// </summary>
    private Text puntos;
    private Text tiempo;
    private Text textAviso;

    /// <summary>
    /// Each name passed to GameObject.Find must match an active scene object, or the chained
    /// GetComponent call throws. The coroutine is started only after the headers are set.
    /// </summary>
    void Start()
    {
        panelScore = GameObject.Find("PanelScore");
        textAviso = GameObject.Find("TextAviso").GetComponent<Text>();
        acrobacias = GameObject.Find("Acrobacias").GetComponent<Text>();
        puntos = GameObject.Find("Puntos").GetComponent<Text>();
        tiempo = GameObject.Find("Tiempo").GetComponent<Text>();
        // Best fit lets the English titles shrink to fit their boxes.
        acrobacias.text = "tricks";
        acrobacias.resizeTextForBestFit = true;
        puntos.text = "score";
        puntos.resizeTextForBestFit = true;
        tiempo.text = "time";
        tiempo.resizeTextForBestFit = true;

        StartCoroutine(SumaPuntuaciones());

    }
    void LateUpdate()
    {
        // The panel is hidden again on every frame that all three flags hold; nothing in this
        // class shows it again.
        if (TiempoScript.finishCPU == true && TiempoScript.finishPlayer == true && TiempoScript.finishCPU2 == true)
        {
            panelScore.SetActive(false);
        }
        if (InteligenciaArtificial.isControllableIA == true)//para pillar el tiempo de la ia que hayan terminado
        {
            // While the flag stays set, tiempoCPU follows the running clock, so it keeps the value
            // read on the last frame the flag was set.
            tiempoCPU = TiempoScript.instance.tiempoCarrera;

        }
        if (InteligenciaArtificialNivel4.isControllableIANivel4 == true)//lo que falta
        {
            // The second AI is tracked the same way, from the same TiempoScript instance clock.
            tiempoCPU2 = TiempoScript.instance.tiempoCarrera;

        }

        //3 corredores, basta con las 6 combinaciones posibles por orden de llegada
        if (tiempoJugador <= tiempoCPU && tiempoJugador <= tiempoCPU2 && tiempoCPU <= tiempoCPU2)
        {
            textoWinOrLose.text = "you win";

            //arriba
            nameArriba.text = NameScript.namePlayer;
            nameAbajo.text = "cpu";
            nameAbajoDelTodo.text = "cpu2";

            // Only the label that holds the player's name gets best fit, capped at size 14, so a
            // long entered name shrinks to fit.
            nameArriba.resizeTextForBestFit = true;
            nameArriba.resizeTextMaxSize = 14;
            // Seconds are split into minutes, whole seconds and hundredths by truncation. Example:
            // 75.437 s gives 75.437 / 60 = 1.26, which becomes 1; 75.437 % 60 = 15.437, which
            // becomes 15; and 7543.7 % 100 = 43.7, which becomes 43. The result prints as
            // "01:15:43". The same block is repeated in every branch.
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            // The {0:00} pattern pads each part to at least two digits, so minutes above 99 print
            // with three digits.
            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo1;
            tiempoAbajo.text = progressTiempo2;
            tiempoAbajoDelTodo.text = progressTiempo3;
            // Each score comes from a static field on the controller or AI class and goes in the
            // same row as its rider's name and time.
            puntuacionArriba.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajo.text = InteligenciaArtificial.scoreIA.ToString();
            puntuacionAbajoDelTodo.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasCPU.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasCPU2.ToString();
        }
        // The player is first and cpu2 second, so cpu2's values fill the Abajo row and cpu's
        // values fill AbajoDelTodo.
        if (tiempoJugador <= tiempoCPU && tiempoJugador <= tiempoCPU2 && tiempoCPU > tiempoCPU2)
        {
            textoWinOrLose.text = "you win";

            nameArriba.text = NameScript.namePlayer;
            nameAbajo.text = "cpu2";
            nameAbajoDelTodo.text = "cpu";

            nameArriba.resizeTextForBestFit = true;
            nameArriba.resizeTextMaxSize = 14;
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo1;
            tiempoAbajo.text = progressTiempo3;
            tiempoAbajoDelTodo.text = progressTiempo2;
            puntuacionArriba.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajoDelTodo.text = InteligenciaArtificial.scoreIA.ToString();
            puntuacionAbajo.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasCPU2.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasCPU.ToString();
        }
        // The player is second, behind cpu2, so best fit goes to the Abajo name label instead.
        if (tiempoJugador <= tiempoCPU && tiempoJugador > tiempoCPU2 && tiempoCPU > tiempoCPU2)
        {
            textoWinOrLose.text = "you lose";
            nameAbajo.text = NameScript.namePlayer;
            nameAbajoDelTodo.text = "cpu";
            nameArriba.text = "cpu2";

            nameAbajo.resizeTextForBestFit = true;
            nameAbajo.resizeTextMaxSize = 14;
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo3;
            tiempoAbajo.text = progressTiempo1;
            tiempoAbajoDelTodo.text = progressTiempo2;
            puntuacionAbajo.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajoDelTodo.text = InteligenciaArtificial.scoreIA.ToString();
            puntuacionArriba.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasCPU2.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasCPU.ToString();
        }
        // The order is cpu first, the player second, cpu2 third.
        if (tiempoJugador > tiempoCPU && tiempoJugador <= tiempoCPU2 && tiempoCPU <= tiempoCPU2)
        {
            textoWinOrLose.text = "you lose";
            nameAbajo.text = NameScript.namePlayer;
            nameAbajoDelTodo.text = "cpu2";
            nameArriba.text = "cpu";

            nameAbajo.resizeTextForBestFit = true;
            nameAbajo.resizeTextMaxSize = 14;
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo2;
            tiempoAbajo.text = progressTiempo1;
            tiempoAbajoDelTodo.text = progressTiempo3;
            puntuacionAbajo.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajoDelTodo.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            puntuacionArriba.text = InteligenciaArtificial.scoreIA.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasCPU.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasCPU2.ToString();
        }
        // The player is last, with cpu ahead of cpu2 or tied with it.
        if (tiempoJugador > tiempoCPU && tiempoJugador > tiempoCPU2 && tiempoCPU <= tiempoCPU2)
        {
            textoWinOrLose.text = "you lose";
            nameAbajoDelTodo.text = NameScript.namePlayer;
            nameAbajo.text = "cpu2";
            nameArriba.text = "cpu";

            nameAbajoDelTodo.resizeTextForBestFit = true;
            nameAbajoDelTodo.resizeTextMaxSize = 14;
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo2;
            tiempoAbajo.text = progressTiempo3;
            tiempoAbajoDelTodo.text = progressTiempo1;
            puntuacionAbajoDelTodo.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajo.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            puntuacionArriba.text = InteligenciaArtificial.scoreIA.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasCPU.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasCPU2.ToString();
        }
        // The player is last, with cpu2 strictly ahead of cpu.
        if (tiempoJugador > tiempoCPU && tiempoJugador > tiempoCPU2 && tiempoCPU > tiempoCPU2)
        {
            textoWinOrLose.text = "you lose";
            nameAbajoDelTodo.text = NameScript.namePlayer;
            nameAbajo.text = "cpu";
            nameArriba.text = "cpu2";

            nameAbajoDelTodo.resizeTextForBestFit = true;
            nameAbajoDelTodo.resizeTextMaxSize = 14;
            int minutos1 = (int)((tiempoJugador) / 60.0f);
            int minutos2 = (int)((tiempoCPU) / 60.0f);
            int minutos3 = (int)((tiempoCPU2) / 60.0f);
            int segundos1 = (int)((tiempoJugador) % 60.0f);
            int segundos2 = (int)((tiempoCPU) % 60.0f);
            int segundos3 = (int)((tiempoCPU2) % 60.0f);
            int centesimas1 = (int)((tiempoJugador * 100) % 100);
            int centesimas2 = (int)((tiempoCPU * 100) % 100);
            int centesimas3 = (int)((tiempoCPU2 * 100) % 100);

            string progressTiempo1 = string.Format("{0:00}:{1:00}:{2:00}", minutos1, segundos1, centesimas1);
            string progressTiempo2 = string.Format("{0:00}:{1:00}:{2:00}", minutos2, segundos2, centesimas2);
            string progressTiempo3 = string.Format("{0:00}:{1:00}:{2:00}", minutos3, segundos3, centesimas3);
            tiempoArriba.text = progressTiempo3;
            tiempoAbajo.text = progressTiempo2;
            tiempoAbajoDelTodo.text = progressTiempo1;
            puntuacionAbajoDelTodo.text = Motorcycle_Controller.score.ToString();
            puntuacionAbajo.text = InteligenciaArtificial.scoreIA.ToString();
            puntuacionArriba.text = InteligenciaArtificialNivel4.scoreIA2.ToString();
            numeroAcriobaciasArriba.text = "+" + acrobaciasCPU2.ToString();
            numeroAcrobaciasAbajoDelTodo.text = "+" + acrobaciasJugador.ToString();
            numeroAcrobaciasAbajo.text = "+" + acrobaciasCPU.ToString();
        }
    }
    /// <summary>
    /// Runs once per Start, across three frames. The adjusted time is tiempoJugador minus five
    /// seconds per trick; for example, 80 s with 3 tricks becomes 65 s. Each matching branch pulses
    /// one fixed time slot: it scales the slot's RectTransform toward 0.7 times this object's scale
    /// over one second and back once. This object therefore needs a RectTransform. The slot pulsed
    /// does not depend on where LateUpdate put each rider.
    /// </summary>
    private IEnumerator SumaPuntuaciones()
    {
        // Waits for this frame's LateUpdate, which takes the times of the AI still racing.
        yield return new WaitForEndOfFrame();
        // The adjusted time is slower than cpu and no slower than cpu2 (second place), so the
        // middle row's time pulses.
        if ((tiempoJugador - 5 * acrobaciasJugador) > tiempoCPU && (tiempoJugador - 5 * acrobaciasJugador) <= tiempoCPU2)
        {
            LeanTween.scale(tiempoAbajo.GetComponent<RectTransform>(), this.gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1f).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
        // The adjusted time is faster than cpu and no slower than cpu2, so the top time pulses and
        // ControlNiveles.AumentarNiveles is called once for this run. Example: 65 against cpu 70
        // and cpu2 90 takes this branch. An adjusted time equal to tiempoCPU and at most
        // tiempoCPU2 matches none of the four tests.
        if ((tiempoJugador - 5 * acrobaciasJugador) < tiempoCPU && (tiempoJugador - 5 * acrobaciasJugador) <= tiempoCPU2)
        {
            LeanTween.scale(tiempoArriba.GetComponent<RectTransform>(), this.gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1f).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
            ControlNiveles.AumentarNiveles();

        }
        // The adjusted time is slower than both AI riders, so the bottom time pulses.
        if ((tiempoJugador - 5 * acrobaciasJugador) > tiempoCPU && (tiempoJugador - 5 * acrobaciasJugador) > tiempoCPU2)
        {
            LeanTween.scale(tiempoAbajoDelTodo.GetComponent<RectTransform>(), this.gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1f).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
        // The adjusted time is no slower than cpu but slower than cpu2, which is second place
        // again, so the middle time pulses.
        if ((tiempoJugador - 5 * acrobaciasJugador) <= tiempoCPU && (tiempoJugador - 5 * acrobaciasJugador) > tiempoCPU2)
        {
            LeanTween.scale(tiempoAbajo.GetComponent<RectTransform>(), this.gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1f).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }

        // The time is adjusted only after another frame passes, so the first two LateUpdates rank
        // the raw time and later frames rank the adjusted one.
        yield return new WaitForEndOfFrame();
        // The subtraction is written back into the shared static, so the time shown from the next
        // frame on is the adjusted value rather than the raw race time.
        tiempoJugador = tiempoJugador - 5 * acrobaciasJugador;
        yield return new WaitForEndOfFrame();
    }
}
