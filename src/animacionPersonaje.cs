/*
 * Controls the rider's trick animations and crash handling on the motorcycle. Start picks the
 * visible rider pair from MainMenuManager.RiderStatus. Update starts a random trick on E (desktop)
 * or while Motorcycle_Controller.airFlip is set (mobile), swapping the static rider mesh for the
 * animated one. caida is set when the animated mesh is visible and either the static crash flag is
 * set or the trigger stops allowing animation. AcabaAnimacion then either pays out the finished
 * trick or clears caida. The static EventoCaida releases the ragdoll bodies of every enabled
 * instance, and EventoAnuncio counts toward a skippable ad.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class animacionPersonaje : MonoBehaviour
{
    public Animator anim;
    public GameObject pilotoTrial, pilotoNieve, pilotoTrialAnimado, pilotoNieveAnimado, pilotoAnimadoPadre;
    public bool caida;
    public List<ParticleSystem> piruetaParticle = new List<ParticleSystem>();
    public int animAleatoria;
    public GameObject motorcicle;
    public List<Rigidbody> rigidAnimate = new List<Rigidbody>();
	
	private triggerAnimacion triggerAnimScript;
	private GameObject piloto, pilotoAnimado;
	private Rigidbody frontFork, rearFork, frontWheel, rearWheel, body, bodyTrigger;
	
    public delegate void DelegadoDeCaida();
    public static event DelegadoDeCaida EventoCaida;
    public static void CastCaida()
    {
        if (EventoCaida != null)
        {
            EventoCaida();
        }
    }

    public delegate void DelegadoAnuncio();
    public static event DelegadoAnuncio EventoAnuncio;
    public static void CastAnuncio()
    {
        if (EventoAnuncio != null)
        {
            EventoAnuncio();
        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps disabled or destroyed instances from
    /// reacting to the static events.
    /// </summary>
    void OnEnable()
    {
        EventoCaida += Caerse;
        EventoAnuncio += Anuncio;
    }
    void OnDisable()
    {
        EventoCaida -= Caerse;
        EventoAnuncio -= Anuncio;
    }

    /// <summary>
    /// Drops kinematic on every listed body so it falls under physics and sets entries from index
    /// 15 on to a mass of 250. After two seconds it puts indices 0 to 24 to sleep, so the list
    /// needs at least 25 entries.
    /// </summary>
    IEnumerator RigidADormir()
    {
        for (int i = 0; i <= rigidAnimate.Count - 1; i++)
        {
            rigidAnimate[i].isKinematic = false;

            if (i >= 15)
            {
                rigidAnimate[i].mass = 250;
            }
        }

        yield return new WaitForSeconds(2);

        for (int i = 0; i <= 24; i++)
        {
            rigidAnimate[i].Sleep();
        }

    }

    void Awake()
    {
        // The six motorcycle part bodies are appended after any entries assigned in the Inspector,
        // so their indices depend on how many were assigned.
        frontFork = GameObject.Find("front forkP").GetComponent<Rigidbody>();
        rearFork = GameObject.Find("rear forkP").GetComponent<Rigidbody>();
        frontWheel = GameObject.Find("front wheelP").GetComponent<Rigidbody>();
        rearWheel = GameObject.Find("rear wheelP").GetComponent<Rigidbody>();
        body = GameObject.Find("bodyP").GetComponent <Rigidbody>();
        bodyTrigger = GameObject.Find("body triggerP").GetComponent<Rigidbody>();

        rigidAnimate.Add(frontFork);
        rigidAnimate.Add(rearFork);
        rigidAnimate.Add(frontWheel);
        rigidAnimate.Add(rearWheel);
        rigidAnimate.Add(body);
        rigidAnimate.Add(bodyTrigger);
    }

    // Use this for initialization
    void Start()
    {
        // Only these two status strings pick a rider pair; each one hides both animated meshes and
        // every static mesh except the chosen one.
        if(MainMenuManager.RiderStatus == "pilotoMC")
        {
            piloto = pilotoTrial;
            pilotoAnimado = pilotoTrialAnimado;

            pilotoTrial.GetComponent<SkinnedMeshRenderer>().enabled = true;
            pilotoTrialAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
            pilotoNieve.GetComponent<SkinnedMeshRenderer>().enabled = false;
            pilotoNieveAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
        }
        else if(MainMenuManager.RiderStatus == "pilotoML")
        {
            piloto = pilotoNieve;
            pilotoAnimado = pilotoNieveAnimado;

            pilotoTrial.GetComponent<SkinnedMeshRenderer>().enabled = false;
            pilotoTrialAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
            pilotoNieve.GetComponent<SkinnedMeshRenderer>().enabled = true;
            pilotoNieveAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
        }
        triggerAnimScript = GameObject.Find("triggerAnimacion").GetComponent<triggerAnimacion>();
        caida = false;

        for (int i = 0; i <= 24; i++)
        {
            rigidAnimate[i].isKinematic = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (caida == false && triggerAnimScript.puedeAnimar == true)
        {
            if (motorcicle.GetComponent<Motorcycle_Controller>().forMobile == false)
            {
                if (Input.GetKeyDown(KeyCode.E))
                {
                    Debug.Log("Animando que es gerundio");
                    piloto.GetComponent<SkinnedMeshRenderer>().enabled = false;
                    pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    // Int Random.Range excludes its upper bound, so desktop tricks are 1 to 5 and
                    // mobile tricks 1 to 6.
                    animAleatoria = UnityEngine.Random.Range(1, 6);
                    anim.SetInteger("saltando", animAleatoria);
                }
                else if (Input.GetKeyUp(KeyCode.E))
                {
                    anim.SetInteger("saltando", 0);
                }
            }

            if (motorcicle.GetComponent<Motorcycle_Controller>().forMobile == true)
            {
                // While airFlip stays true, a new random trick value is written every frame, not
                // once per flip.
                if (motorcicle.GetComponent<Motorcycle_Controller>().airFlip == true)
                {
                    piloto.GetComponent<SkinnedMeshRenderer>().enabled = false;
                    pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    animAleatoria = UnityEngine.Random.Range(1, 7);
                    anim.SetInteger("saltando", animAleatoria);
                }
                else if (motorcicle.GetComponent<Motorcycle_Controller>().airFlip == false)
                {
                    anim.SetInteger("saltando", 0);
                }
            }

        }

        if (caida == true)
        {
            // For every frame that caida stays true, EventManager.CastCheckCaerse is raised and
            // the static mesh is shown again.
            EventManager.CastCheckCaerse();
            pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
            piloto.GetComponent<SkinnedMeshRenderer>().enabled = true;
        }

        // A crash only sets caida while the animated mesh is visible, that is, during a trick.
        if (pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled == true)
        {
            if (Motorcycle_Controller.crash == true)
            {
                caida = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled == true)
        {
            if(triggerAnimScript.puedeAnimar == false)
            {
                caida = true;
            }
        }
    }

    IEnumerator LlamarParticula()
    {
        yield return new WaitForSeconds(1f);
        // An animAleatoria of 3 emits from piruetaParticle[2], so the list needs one system per
        // possible trick value, up to 6 on mobile.
        piruetaParticle[animAleatoria - 1].Emit(1);
    }
    //Al caerse para la animacion
    private void Caerse()
    {
        StartCoroutine(RigidADormir());
        StopCoroutine(RigidADormir());
    }

    #region (Anuncio) 4 intentos para que lo muestre
    public static int timeCaida
    {
        get { return PlayerPrefs.GetInt("timeCaida", 0); }
        set { PlayerPrefs.SetInt("timeCaida", value); } // save as an integer
    }
    private void Anuncio()
    {
        // The counter is kept in PlayerPrefs, so it survives restarts. Starting from 0, calls one
        // to four store 1 to 4; the fifth sees 4, shows the ad, resets to 0 and then increments to
        // 1. After that an ad comes every fourth call.
        if (timeCaida == 4)
        {
            WelbeVo.PriledexUnit.Ads.ShowSkippableVideo();
            timeCaida = 0;
        }
        timeCaida++;
    }
    #endregion

    public void AcabaAnimacion()
    {
        // A trick that ends without a crash restores the static mesh, emits that trick's particle
        // one second later, adds 150 to the score and increments both acrobatics counters. After a
        // crash, it only clears caida so tricks can start again.
        if(caida == false)
        {
            piloto.GetComponent<SkinnedMeshRenderer>().enabled = true;
            pilotoAnimado.GetComponent<SkinnedMeshRenderer>().enabled = false;
            StartCoroutine(LlamarParticula());
            StopCoroutine(LlamarParticula());

            Motorcycle_Controller.score += 150;

            FinishPopup.playerRaceAcrobaticsCount++;
            MenuFinishScriptNivel4.acrobaciasJugador++;
        }
        else
        {
            caida = false;
        }
    }
}
