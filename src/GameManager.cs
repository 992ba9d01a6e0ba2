/*
 * A lazily created singleton that owns the gameplay canvas and respawns fallen rigidbodies.
 * Instance loads the Resources prefab named by the class's Prefab attribute, instantiates it, and,
 * when the attribute is persistent, keeps it across scene loads. CastCaete raises the static
 * OnCaerseAlSuelo event. Each enabled manager handles that event by starting Respawnear, which
 * stops the body, waits a physics step, moves it to the target pose and restores gravity.
 */
using UnityEngine;
using System;
using System.Collections;

[Prefab( "GameManager", true )]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static event, so handlers outlive any one instance; OnDisable removes this manager's handler
    /// so a disabled or destroyed manager is no longer called.
    /// </summary>
    public static event Action<Rigidbody, Vector3, Quaternion> OnCaerseAlSuelo;
    [SerializeField] private HudCanvas hudCanvasPrefab;
    [SerializeField] private GameplayCanvas gameplayCanvasPrefab;

    private HudCanvas hudCanvas;
    private GameplayCanvas gameplayCanvas;
    private Motorcycle_Controller guardadoDeLaClase;
    private GameObject moto;

    private MaterialManager materialManager;

    public GameplayCanvas GameplayCanvas
    {
        get { return gameplayCanvas; }
    }

    public MaterialManager MaterialManager
    {
        get
        {
            // Caches the component on first use; if it is absent, the as cast yields null and the
            // lookup repeats on the next access.
            if( materialManager == null )
            {
                materialManager = GetComponent( typeof( MaterialManager ) ) as MaterialManager;
            }
            return materialManager;
        }
    }

    #region Singleton
    public static GameManager Instance
    {
        get
        {
			if (instance == null)
			{
				// Each failure below logs and returns null while leaving instance null, so the
				// next access tries the whole load again.
				var prefabAttribute = Attribute.GetCustomAttribute(typeof(GameManager), typeof(PrefabAttribute)) as PrefabAttribute;
				if (prefabAttribute == null)
				{
					Debug.LogError("Prefab attribute is not defined for current GameManager.");
					return null;
				}

				string prefabName = prefabAttribute.Name;
				if (string.IsNullOrEmpty(prefabName))
				{
					Debug.LogError("Prefab attribute has an empty name for current GameManager.");
					return null;
				}

				var prefabObject = Resources.Load<GameObject>(prefabName);
				if (prefabObject == null)
				{
					Debug.LogError("Unable to find a prefab named {0} in the resources folder, for Singleton of type GameManager.");
					return null;
				}

				var instantiatedObject = Instantiate<GameObject>(prefabObject);
				instantiatedObject.name = prefabName;

				instance = instantiatedObject.GetComponent<GameManager>();
				if (instance == null)
				{
					Debug.LogWarning("There is no component of type GameManager in the instantiated object." +
						"A component of type {0} is being created.");

					instance = null;
					return null;
				}

				// The class is declared with Persistent set to true, so the loaded manager
				// survives scene changes.
				if (prefabAttribute.Persistent)
				{
					DontDestroyOnLoad(instance.gameObject);
				}
			}
			return instance;
			}
        }

    private static GameManager instance = null;
    #endregion


	private void OnDisable()
	{
		OnCaerseAlSuelo -= IniciarCorrutina;
	}

	private void OnEnable()
	{
		OnCaerseAlSuelo += IniciarCorrutina;
	}

    public GameplayCanvas AddGameplayCanvas()
    {
        // Destroys any existing canvas first, so the manager holds at most one.
        if( gameplayCanvas != null )
        {
            Destroy( gameplayCanvas.gameObject );
        }
        
        gameplayCanvas = Instantiate<GameplayCanvas>( gameplayCanvasPrefab );
        return gameplayCanvas;
    }

    public void RemoveGameplayCanvas()
    {
        // Unity's overloaded == reports destroyed objects as null, so this check and the one in
        // AddGameplayCanvas still behave after the field is left pointing at a destroyed canvas.
        if( gameplayCanvas != null )
        {
            Destroy( gameplayCanvas.gameObject );
        }
    }

	public void IniciarCorrutina(Rigidbody rB, Vector3 targetPos, Quaternion targetRot)
	{
		StartCoroutine(Respawnear(rB, targetPos, targetRot));
	}

	public void PararCorrutina(Rigidbody rB, Vector3 targetPos, Quaternion targetRot)
	{
		StopCoroutine(Respawnear(rB, targetPos, targetRot));
	}

	public static void CastCaete(Rigidbody rB, Vector3 targetPos, Quaternion targetRot)
	{
		// An event with no subscribers is null, so raising it unchecked would throw.
		if (OnCaerseAlSuelo != null)
		{
			OnCaerseAlSuelo(rB, targetPos, targetRot);
		}
	}

	private IEnumerator Respawnear(Rigidbody rB, Vector3 targetPos, Quaternion targetRot)
	{
		// Clears motion and disables gravity so the body stays still until the physics step below
		// has passed and it is teleported.
		rB.velocity = Vector3.zero;
		rB.angularVelocity = Vector3.zero;
		rB.useGravity = false;
		yield return new WaitForFixedUpdate();
		rB.transform.position = targetPos;
		rB.transform.rotation = targetRot;
		rB.useGravity = true;
		yield return new WaitForEndOfFrame();
		PararCorrutina(rB, targetPos, targetRot);
	}
}
