using UnityEngine;

/// <summary>
/// The in-race HUD canvas, held by GameManager as a prefab next to the gameplay canvas.
/// </summary>
public class HudCanvas : MonoBehaviour
{
}
