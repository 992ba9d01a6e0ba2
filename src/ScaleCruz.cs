/*
 * Pulses a UI element's scale with LeanTween. One ping-pong loop scales it by escala over tiempo
 * after delay. On completion, a half-second pause starts the next pulse while the object is active
 * in the hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleCruz : MonoBehaviour
{

  public float escala;
  public float tiempo;
  public float delay;

  private int id;

  void OnEnable()
  {
      // A tween still running from before the object was hidden goes on with its loop.
      if (!LeanTween.isTweening(id))
      {
          IniciarLeanTween();
      }
  }

  void IniciarLeanTween()
  {
      id = LeanTween.scale(this.gameObject.GetComponent<RectTransform>(), this.gameObject.GetComponent<RectTransform>().localScale * escala, tiempo).setDelay(delay).setLoopPingPong(1).setEase(LeanTweenType.easeInElastic).setOnComplete(TweenFinalizado).id;
  }


    void TweenFinalizado()
    {
        // If the object is inactive when a pulse ends, the chain stops. OnEnable restarts it
        // because the finished tween's id no longer reports as tweening.
        if(this.gameObject.activeInHierarchy == true)
        {
            StartCoroutine(PauseAndResume());
        }
    }

    IEnumerator PauseAndResume()
    {
        yield return new WaitForSeconds(0.5f);
        IniciarLeanTween();
    }
}
