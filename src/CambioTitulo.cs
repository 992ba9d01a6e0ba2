/*
 * Sets a UI Text title from MainMenuManager.RaceStatus each time the static CambiarTituloEvent is
 * raised through CastCambiarTitulo. Each instance subscribes in OnEnable and unsubscribes in
 * OnDisable, so only enabled titles refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class CambioTitulo : MonoBehaviour {

    public delegate void EventDelegateCambioTitulo();
    public static event EventDelegateCambioTitulo CambiarTituloEvent;

    public static void CastCambiarTitulo()
    {
        // The null check skips the call when no instance is enabled, because raising an event with
        // no subscribers would throw.
        if (CambiarTituloEvent != null)
        {
            CambiarTituloEvent();
        }
    }

	void OnEnable()
    {
        CambiarTituloEvent += CambiarTitulo;

    }
    void OnDisable()
    {
        CambiarTituloEvent -= CambiarTitulo;

    }
    public void CambiarTitulo()
    {

        // An empty status maps to "garage", and any status other than the three listed leaves the
        // current text unchanged.
        if (MainMenuManager.RaceStatus.CompareTo(string.Empty) == 0)
        {
            this.GetComponent<Text>().text = "garage";
        }
        else if (MainMenuManager.RaceStatus.CompareTo("Quick") == 0)
        {
            this.GetComponent<Text>().text = "Quick Race";
        }
        else if (MainMenuManager.RaceStatus.CompareTo("Championship") == 0)
        {
            this.GetComponent<Text>().text = "Championship";
        }     
    }
    
}
