/*
 * Drives a trick animation on the rider. While caida is false and the trigger object's puedeAnimar
 * allows it, pressing E hides the static rider mesh, shows the animated one and sets a random
 * Animator trick, and releasing E clears the trick. Once caida is true, every frame shows the
 * crash text, stops the Animator and writes the static crash flags on Motorcycle_Controller.
 * AcabaAnimacion awards trick points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorScript : MonoBehaviour {
    Animator piruetas;
    GameObject pilotoAnimado, piloto, triggerAnimate;
    public int aleatorio;
    public bool caida;
    public List<Rigidbody> rigidAnimate = new List<Rigidbody>();
	
    SkinnedMeshRenderer pilotoRender, pilotoAnimadoRender;
	TriggerAnimacionIA triggerAnimacionScript;
	GUIText crashText;
	
	public GUIText scoreText;

    public ParticleSystem piruetaParticle;

	public GameObject motorcicle;

    // Use this for initialization
    void Start()
    {
		crashText = GameObject.Find("crashText").GetComponent<GUIText>();
        triggerAnimate = GameObject.Find("triggerAnimacion");
        piloto = GameObject.Find("piloto");
        pilotoAnimado = GameObject.Find("pilotoAnimado");
        piruetas = GetComponent<Animator>();
        // Starts the "salto" parameter at 0, the same value that is written when E is released.
        piruetas.SetInteger("salto", 0);
        caida = false;

        pilotoRender = piloto.GetComponent<SkinnedMeshRenderer>();
        pilotoAnimadoRender = pilotoAnimado.GetComponent<SkinnedMeshRenderer>();
		triggerAnimacionScript = triggerAnimate.GetComponent<TriggerAnimacionIA>();

        foreach (Rigidbody rigid in rigidAnimate)
        {
            rigid.isKinematic = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (caida == false && triggerAnimacionScript.puedeAnimar == true)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Int Random.Range excludes its upper bound, so the trick value is 1 to 7.
                aleatorio = UnityEngine.Random.Range(1, 8);
                pilotoRender.enabled = false;
                pilotoAnimadoRender.enabled = true;
                piruetas.SetInteger("salto", aleatorio);
            }
            else if (Input.GetKeyUp(KeyCode.E))
            {
                piruetas.SetInteger("salto", 0);
            }
        }

        if (caida == true)
        {

            crashText.enabled = true;
            piruetas.enabled = false;
            Motorcycle_Controller.crash = true;
            Motorcycle_Controller.crashed = false;
        }

    }

    public void AcabaAnimacion()
    {
        // Runs only when there was no crash: it adds 150 to the shared static score and shows it,
        // so 300 becomes 450 and the text reads "SCORE : 450".
        if(caida == false)
        {
            piruetaParticle.Emit(1);
            Motorcycle_Controller.score += 150;
            scoreText.text = "SCORE : " + Motorcycle_Controller.score;
        }
    }
}
