/*
 * Keeps a two-row standings panel for the player and one CPU rider up to date. A coroutine started
 * in Start checks every 0.3 seconds which rider is closer to the finish. It then fills the rows
 * with name, icon and score through PlayerPrimero or PlayerSegundo. When a score changes, that
 * score text pulses with LeanTween, and PararPulso cancels running pulses before a new one starts
 * or when the rows swap.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreScript : MonoBehaviour {

    private enum EstadoCarrera
    {
        playerPrimero,playerSegundo
    }

    public Transform metaCarrera;
    public Transform player1;
    public Transform cpuPlayer;
    private float distanciaPlayerAMeta;
    private float distanciaCpuAMeta;

    public Text textoPrimero;
    public Text textoSegundo;

	public Image imagenPrimero;
	public Image imagenSegundo;
	public Sprite spriteJugador;
	public Sprite spriteCPU;

    public Text textScorePrimero;
    public Text textScoreSegundo;

    /// <summary>
    /// These hold the last score shown for each rider, and a pulse starts only when the live score
    /// differs. Both start at 0, so the first nonzero score pulses.
    /// </summary>
    float scoreJugadorViejo;
    float scoreCPUViejo;

    private string nombreJugador;

    /// <summary>
    /// estCarAntes is the standing from the previous tick. Both values start as playerPrimero, so
    /// the first tick sees no swap.
    /// </summary>
    private EstadoCarrera estCar, estCarAntes;

	void Start () {
        estCar = EstadoCarrera.playerPrimero;
        nombreJugador = NameScript.namePlayer;
        StartCoroutine(ScoreCorrutina());
	}

    IEnumerator ScoreCorrutina()
    {
        while(true)
        {
            // Only x positions are compared. With the finish at x 100, the player at 40 and the
            // CPU at 55, the distances are 60 and 45, so the player is shown second. Equal
            // distances leave the previous rows as they are.
            distanciaPlayerAMeta = metaCarrera.position.x - player1.position.x;
            distanciaCpuAMeta = metaCarrera.position.x - cpuPlayer.position.x;

            //Detectar cambio de estado
            if (estCar != estCarAntes)
            {
                // The score texts swap places, so their pulses stop and both go back to full size.
                PararPulso(textScorePrimero);
                PararPulso(textScoreSegundo);
                // estCar is written after this check, so a swap is caught on the following tick,
                // 0.3 seconds later.
                estCarAntes = estCar;
            }
            if (distanciaPlayerAMeta > distanciaCpuAMeta)
            {
                PlayerSegundo();
                estCar = EstadoCarrera.playerSegundo;
            }else if(distanciaPlayerAMeta < distanciaCpuAMeta)
            {
                PlayerPrimero();
                estCar = EstadoCarrera.playerPrimero;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Stops the text's pulse and puts it back to this panel's scale, which each pulse shrinks from
    /// and returns to; so a new pulse never starts from a partly shrunk scale.
    /// </summary>
    void PararPulso(Text texto)
    {
        LeanTween.cancel(texto.gameObject);
        texto.GetComponent<RectTransform>().localScale = gameObject.GetComponent<RectTransform>().localScale;
    }

    void PlayerPrimero()
    {
        textoPrimero.text = nombreJugador;
        textoSegundo.text = "CPU";
        // Only the row holding the player's name uses best fit, capped at size 25.
        textoPrimero.resizeTextForBestFit = true;
        textoPrimero.resizeTextMaxSize = 25;
        textoSegundo.resizeTextForBestFit = false;

        imagenPrimero.sprite = spriteJugador;
        imagenSegundo.sprite = spriteCPU;

        textScorePrimero.text = Motorcycle_Controller.score.ToString();
        textScoreSegundo.text = InteligenciaArtificial.scoreIA.ToString();

        if (scoreJugadorViejo != Motorcycle_Controller.score)
        {
            scoreJugadorViejo = Motorcycle_Controller.score;
            PararPulso(textScorePrimero);
            // Scales the text to 0.7 of this panel's scale over 1 second, then back once.
            LeanTween.scale(textScorePrimero.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
        if(scoreCPUViejo != InteligenciaArtificial.scoreIA)
        {
            scoreCPUViejo = InteligenciaArtificial.scoreIA;
            PararPulso(textScoreSegundo);
            LeanTween.scale(textScoreSegundo.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
    }
    void PlayerSegundo()
    {
        textoPrimero.text = "CPU";
        textoSegundo.text = nombreJugador;
        textoSegundo.resizeTextForBestFit = true;
        textoSegundo.resizeTextMaxSize = 25;
        textoPrimero.resizeTextForBestFit = false;

        imagenPrimero.sprite = spriteCPU;
        imagenSegundo.sprite = spriteJugador;

        textScorePrimero.text = InteligenciaArtificial.scoreIA.ToString();
        textScoreSegundo.text = Motorcycle_Controller.score.ToString();

        // Mirrors PlayerPrimero with the rows swapped, so the CPU score pulses in the first row
        // and the player's score in the second.
        if (scoreCPUViejo != InteligenciaArtificial.scoreIA)
        {
            scoreCPUViejo = InteligenciaArtificial.scoreIA;
            PararPulso(textScorePrimero);
            LeanTween.scale(textScorePrimero.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
        if (scoreJugadorViejo != Motorcycle_Controller.score)
        {
            scoreJugadorViejo = Motorcycle_Controller.score;
            PararPulso(textScoreSegundo);
            LeanTween.scale(textScoreSegundo.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic);
        }
    }
}
