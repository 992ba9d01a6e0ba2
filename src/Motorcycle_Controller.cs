using System.Collections;
using UnityEngine;

/// <summary>
/// The player's bike: the arrow keys drive its rigidbodies as InteligenciaArtificial drives the AI's,
/// once EventManager.OnGameStarts gives control. A crash hands the rider to the ragdoll and, two
/// seconds later, respawns the bike at its last checkpoint.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour
{
    public static bool crash;
    /// <summary>
    /// Set once the current crash has been handled, so its ragdoll, ad and respawn run only once.
    /// </summary>
    public static bool crashed;
    public static bool isControllable;
    public static int score;

    public bool forMobile;
    public bool airFlip;

    public float speed = 30f;
    public float groundedWeightFactor = 20;

    private Rigidbody rearWheel, body;
    private triggerAnimacion triggerAnimScript;

    void OnEnable()
    {
        EventManager.OnGameStarts += DarControl;
    }
    void OnDisable()
    {
        EventManager.OnGameStarts -= DarControl;
    }

    void Start()
    {
        isControllable = false;
        crash = false;
        crashed = false;
        score = 0;
        rearWheel = GameObject.Find("rear wheelP").GetComponent<Rigidbody>();
        body = GameObject.Find("bodyP").GetComponent<Rigidbody>();
        triggerAnimScript = GameObject.Find("triggerAnimacion").GetComponent<triggerAnimacion>();
        // As for the AI, the rear wheel spins at most speed radians per second.
        rearWheel.maxAngularVelocity = speed;
    }

    void DarControl()
    {
        isControllable = true;
    }

    void Update()
    {
        airFlip = forMobile && triggerAnimScript.puedeAnimar;

        if (crash && !crashed)
        {
            crashed = true;
            animacionPersonaje.CastCaida();
            animacionPersonaje.CastAnuncio();
            StartCoroutine(Caerse());
        }
        else if (!crash)
        {
            crashed = false;
        }
    }

    // The ragdoll puts its bodies to sleep after two seconds; then the bike respawns.
    IEnumerator Caerse()
    {
        yield return new WaitForSeconds(2);
        EventManager.CastCheckCaerse();
    }

    void FixedUpdate()
    {
        if (!isControllable)
        {
            // Without control the rear wheel stays braked, so the bike stands still before the
            // start and after the finish.
            rearWheel.freezeRotation = true;
            return;
        }
        // A crashed rider has let go of the bike.
        if (crash)
        {
            return;
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            rearWheel.freezeRotation = false;
            rearWheel.AddTorque(new Vector3(0, 0, -speed * Time.deltaTime) * 2, ForceMode.Impulse);
        }

        // Freezing the rear wheel's rotation is how the bike brakes.
        rearWheel.freezeRotation = Input.GetKey(KeyCode.DownArrow);

        // Left leans back (positive z torque), right leans forward.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            body.AddTorque(new Vector3(0, 0, groundedWeightFactor * 100 * Time.deltaTime));
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            body.AddTorque(new Vector3(0, 0, -groundedWeightFactor * 100 * Time.deltaTime));
        }
    }
}
