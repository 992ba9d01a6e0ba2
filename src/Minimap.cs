/*
 * Places UI markers for the player, the opponents and the checkpoints along a strip, according to
 * where each object's x position falls between the start and end transforms. Awake hides marker
 * slots that have no matching object, and Update repositions the remaining markers every frame; y
 * and z positions are ignored.
 */
using UnityEngine;

public class Minimap: MonoBehaviour {
    [Header("Reference points")]
    [SerializeField] private Transform raceStart = default;
    [SerializeField] private Transform raceEnd = default;

    [Header("Followable objects")]
    [SerializeField] private Transform player = default;
    [SerializeField] private Transform[] foes = default;

    [SerializeField] private Transform[] checkpoints = default;

    [Header("Radar indicators")]
    [SerializeField] public RectTransform playerIndicator = default;
    [SerializeField] public RectTransform[] foeIndicators = default;
    [SerializeField] public RectTransform[] checkpointIndicators = default;

    /// <summary>
    /// Indicator slots beyond the foe or checkpoint count are deactivated; the foes and checkpoints
    /// arrays must be assigned, or reading Length throws.
    /// </summary>
    private void Awake() {
        for (int i = 0; i < foeIndicators.Length; i++) {
            foeIndicators[i].gameObject.SetActive(i < foes.Length);
        }

        for(int i = 0; i < checkpointIndicators.Length; i++) {
            checkpointIndicators[i].gameObject.SetActive(i < checkpoints.Length);
        }
    }

    private void Update() {
        // InverseLerp clamps the result to 0..1. With start x at 0, end x at 200 and the player at
        // x 50, t is 0.25 and both anchors become (0.25, 0.25). Markers therefore move along the
        // parent's diagonal, and equal min and max anchors pin each marker to that point.
        Vector2 playerAnchor = Vector2.one * Mathf.InverseLerp(raceStart.position.x, raceEnd.position.x, player.position.x);
        playerIndicator.anchorMin = playerAnchor;
        playerIndicator.anchorMax = playerAnchor;

        for (int i = 0; i < foeIndicators.Length; i++) {
            // Stops at the shorter of the two arrays, which matches the slots Awake left active.
            if (i >= foes.Length) { break; }

            Vector2 foeAnchor = Vector2.one * Mathf.InverseLerp(
                raceStart.position.x, raceEnd.position.x, foes[i].position.x
            );

            foeIndicators[i].anchorMin = foeAnchor;
            foeIndicators[i].anchorMax = foeAnchor;
        }

        for (int i = 0; i < checkpointIndicators.Length; i++) {
            if (i >= checkpoints.Length) { break; }

            Vector2 checkpointAnchor = Vector2.one * Mathf.InverseLerp(
                raceStart.position.x, raceEnd.position.x, checkpoints[i].position.x
            );

            checkpointIndicators[i].anchorMin = checkpointAnchor;
            checkpointIndicators[i].anchorMax = checkpointAnchor;
        }
    }
}
