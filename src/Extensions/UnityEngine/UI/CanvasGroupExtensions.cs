/*
 * Switches a CanvasGroup's input on or off by setting interactable and blocksRaycasts together.
 * The Hide and Show pair also set alpha to 0 or 1, while the Disable and Enable pair leave alpha
 * as it is. None of them deactivates the GameObject.
 */
using UnityEngine;

namespace Extensions.UnityEngine.UI
{
    public static class CanvasGroupExtensions
    {
        public static void DisableAllInteraction(this CanvasGroup canvasGroup)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
        public static void EnableAllInteraction(this CanvasGroup canvasGroup)
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
        public static void HideAndDeactivate(this CanvasGroup canvasGroup)
        {
            canvasGroup.alpha = 0f;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
        public static void ShowAndActivate(this CanvasGroup canvasGroup)
        {
            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }
}
