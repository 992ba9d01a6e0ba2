/*
 * Steers a rigidbody bike with no input device. Start looks up six ray marker objects by name,
 * turns off collisions between the bike's own parts and caps the rear wheel's spin. Update reads
 * the airborne flag and pulls the bike forward when it lags. FixedUpdate turns three raycasts and
 * the body's velocity into the flags it then applies as wheel and body torques. The static
 * isControllableIA gates both loops, and frontWheelIA, rearWheelIA, bodyIA and body must be
 * assigned before Start runs, since it dereferences them.
 */
using UnityEngine;

/// <summary>
/// Drives the opponent bike of levels 1 to 3 (InteligenciaArtificialNivel4 is the level 4 copy):
/// brakes before crates, toggles throttle when stuck, rights itself on the ground and in the air,
/// and jumps forward when far behind the player.
/// </summary>
public class InteligenciaArtificial : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it: each Start sets it true, and TiempoScript clears it at
    /// the finish line, which stops both Update and FixedUpdate logic.
    /// </summary>
    public static bool isControllableIA=false;
    [HideInInspector] public bool acelerarIA=false;
    [HideInInspector] public bool frenarIA=false;
    [HideInInspector] public bool leftIA=false;
    [HideInInspector] public bool rightIA=false;
    [HideInInspector] public bool inAirIA=false;
    [HideInInspector] public bool onObstacle = false;
    [HideInInspector] public bool subiendo=false;
    [HideInInspector] public bool bajando = false;
    [HideInInspector]public bool ruedaAtras = false;
    [HideInInspector]public bool ruedaAdelante = false;
    [HideInInspector] public Rigidbody rearWheelIA;
    [HideInInspector] public Rigidbody frontWheelIA;
    /// <summary>
    /// This class only resets it to zero in Start.
    /// </summary>
    public static int scoreIA = 0;

    [Header("DOCs-Bodies")]
    [HideInInspector] public Rigidbody bodyIA;
    [HideInInspector] public Rigidbody body;
    public float groundedWeightFactor = 20;
    public float wheelieStrength = 15f;

    [Header("DOCs-Controller")]

    public float speedIA =30f;

    /// <summary>
    /// Seconds spent below 3 units/s without braking; past 4 it flips the throttle and restarts.
    /// </summary>
    float tiempo = 0;
    /// <summary>
    /// Seconds spent climbing or grounded; the lean-back torque below applies only during the first
    /// second.
    /// </summary>
    float tiempoEscalar = 0;
    RaycastHit hit;
    float smoothIA = 0;

    //Raycast
    Transform inicioRay;
    Transform finalRay;
    Transform abajoRay;
    Transform ruedaAtrasRay;
    Transform horizontalInicioRay;
    Transform horizontalFinalRay;

    // Start is called before the first frame update
    void Start()
    {
        isControllableIA = true;
        // GameObject.Find returns only active objects; if a marker is missing, .transform throws
        // and the rest of Start is skipped.
        inicioRay = GameObject.Find("InicioRay").transform;
        finalRay = GameObject.Find("FinalRay").transform;
        abajoRay = GameObject.Find("AbajoRay").transform;
        ruedaAtrasRay = GameObject.Find("RuedaAtrasRay").transform;
        horizontalInicioRay = GameObject.Find("HorizontalInicioRay").transform;
        horizontalFinalRay = GameObject.Find("HorizontalFinRay").transform;
        Physics.IgnoreCollision(frontWheelIA.gameObject.GetComponent<Collider>(), bodyIA.transform.GetComponent<Collider>());
        Physics.IgnoreCollision(rearWheelIA.gameObject.GetComponent<Collider>(), bodyIA.transform.GetComponent<Collider>());
        // Layer ignores are global, so they also hold between any two bikes on the MotorcycleIA
        // layer.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("MotorcycleIA"), LayerMask.NameToLayer("RagdollIA"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("MotorcycleIA"), LayerMask.NameToLayer("MotorcycleIA"));
        scoreIA = 0;
        tiempo = 0;
        tiempoEscalar = 0;

        // Radians per second: with speedIA at 30, the rear wheel never exceeds 30 rad/s, which
        // caps top speed.
        rearWheelIA.transform.GetComponent<Rigidbody>().maxAngularVelocity = speedIA;

    }

    // Update is called once per frame
    void Update()
    {
        if (isControllableIA==true)
        {
            Debug.DrawRay(inicioRay.position, finalRay.position - (inicioRay.position));
            Debug.DrawRay(ruedaAtrasRay.position, abajoRay.position - (ruedaAtrasRay.position));
            Debug.DrawRay(horizontalInicioRay.position, horizontalFinalRay.position - (horizontalInicioRay.position));

            // Reads the trigger singleton, so that trigger's Start must have run before
            // this first Update.
            inAirIA = TriggerAnimacionIA.instance.puedeAnimar;

            // Vector3.Distance is 3D. Example: player at x 500 and AI at x 390 on equal height
            // gives 110 > 100, so the AI root moves to x 475, 25 units above the player, keeping
            // its own z.
            if (body.transform.position.x > bodyIA.transform.position.x && Vector3.Distance(body.transform.position, bodyIA.transform.position) > 100)
            {
                bodyIA.transform.root.position = new Vector3(body.transform.position.x-25, body.transform.position.y+25, bodyIA.transform.position.z);
            }

        }
    }
       
    void FixedUpdate()
    {
        if (isControllableIA == true)
        {

            //Raycast frenado
            if (Physics.Raycast(horizontalInicioRay.position, horizontalFinalRay.position - (horizontalInicioRay.position), out hit, 5f))
            {
                if (hit.collider.tag == "caja")
                {

                    frenarIA = true;
                    acelerarIA = false;

                }
            }
            else
            {
                frenarIA = false;
            }

            // Ray of 0.5 units from the rear wheel marker; ruedaAtras is true only over a "Ground"
            // collider.
            if (Physics.Raycast(ruedaAtrasRay.position, abajoRay.position - (ruedaAtrasRay.position), out hit, 0.5f))
            {
                if (hit.collider.tag == "Ground")
                {
                    ruedaAtras = true;

                }
                else
                {
                    ruedaAtras = false;
                }
            }
            else
            {
                ruedaAtras = false;
            }

            if (Physics.Raycast(inicioRay.position, finalRay.position - (inicioRay.position), out hit, 0.5f))
            {
                if (hit.collider.tag == "Ground")
                {
                    ruedaAdelante = true;

                }
                else
                {
                    ruedaAdelante = false;
                }
            }
            else
            {
                ruedaAdelante = false;
            }
            // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s it takes about 200
            // slow steps to toggle.
            if (bodyIA.velocity.magnitude < 3f)
            {
                if (!frenarIA)
                {

                    tiempo = tiempo + Time.deltaTime;
                    if (tiempo > 4 && acelerarIA == true)
                    {
                        acelerarIA = false;
                        tiempo = 0f;
                    }
                    else if (tiempo > 4 && acelerarIA == false)
                    {
                        acelerarIA = true;
                        tiempo = 0f;
                    }

                }
            }
            else
            {
                tiempo = 0;
            }

	    // Positive z torque leans back. With the factor at 20 and a 0.02 s step, 0.505 × 20 × 100
	    // × 0.02 gives 20.2 per step.
	    if (bodyIA.velocity.magnitude < 5f && !ruedaAtras)
	    {
		bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(0.505f) * groundedWeightFactor * 100 * Time.deltaTime));
	    }

	    // eulerAngles.z lies in [0, 360), so a nose-down tilt of -20° reads 340 and also passes
	    // this test.
	    if (bodyIA.rotation.eulerAngles.z > 10f && !inAirIA)
	    {
		bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(0.505f) * groundedWeightFactor * 100 * Time.deltaTime));
	    }

            // Between -2 and 2 units/s of vertical speed neither flag is set; bajando also needs
            // forward x speed.
            if (bodyIA.velocity.y > 2f)
            {
                subiendo = true;
                bajando = false;
            }
            else
            {
                subiendo = false;
            }
            if (bodyIA.velocity.y < -2f && bodyIA.velocity.x > 0)
            {

                bajando = true;
                subiendo = false;

            }
            else
            {
                bajando = false;

            }

            //ControlMoto
            smoothIA = Mathf.Clamp(Time.deltaTime * bodyIA.velocity.sqrMagnitude * 2, 0.3f, 1f);


            if (acelerarIA)
            {

                rearWheelIA.freezeRotation = false;
                // Negative z spins the wheel forward: with speedIA 30 and a 0.02 s step, each
                // impulse is -1.2.
                rearWheelIA.AddTorque(new Vector3(0, 0, -speedIA * Time.deltaTime) * 2, ForceMode.Impulse);

            }

            // This runs after the throttle block, so braking refreezes the wheel in the same step
            // that torque was added.
            if (frenarIA)
            {

                rearWheelIA.freezeRotation = true;
			    
            }
            else
            {

                rearWheelIA.freezeRotation = false;

            }
            // Once tiempoEscalar passes 1 it keeps growing without torque until the bike is
            // airborne and not climbing, which resets it.
            if (subiendo || !inAirIA)
            {
                tiempoEscalar = tiempoEscalar + Time.deltaTime;
                if (tiempoEscalar < 1f)
                {
                    bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(0.505f) * groundedWeightFactor * 100 * Time.deltaTime));
                }

            }
            else
            {
                tiempoEscalar = 0;
            }

            // Three bands of tilt: 10 to 90 gets forward torque, 270 to 350 gets backward torque
            // of 60.6 per 0.02 s step, and 90 to 270 (upside down) picks a side below.
            if (inAirIA)
            {

                if (bodyIA.transform.rotation.eulerAngles.z > 10f)
                {
                    if (bodyIA.transform.rotation.eulerAngles.z < 90f)
                    {
                        bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(1.515f) * -groundedWeightFactor * 100 * Time.deltaTime));

                    }
                }
                if (bodyIA.transform.rotation.eulerAngles.z < 350f)
                {
                    if (bodyIA.transform.rotation.eulerAngles.z > 270f)
                    {
                        bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(1.515f) * groundedWeightFactor * 100 * Time.deltaTime));

                    }
                }
                if (bodyIA.transform.rotation.eulerAngles.z < 270f)
                {
                    if (bodyIA.transform.rotation.eulerAngles.z > 90f)
                    {


                        // rotation.z is the quaternion component, not an angle; its sign picks the
                        // turning direction, and at exactly zero no torque is added.
                        if (bodyIA.rotation.z > 0f)
                        {
                            bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(1.515f) * groundedWeightFactor * 100 * Time.deltaTime));


                        }
                        if (bodyIA.rotation.z < 0f)
                        {
                            bodyIA.AddTorque(new Vector3(0, 0, Mathf.Abs(1.515f) * -groundedWeightFactor * 100 * Time.deltaTime));


                        }

                    }
                }
            }

        }
    }

}
