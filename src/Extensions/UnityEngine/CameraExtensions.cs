using UnityEngine;

namespace Extensions.UnityEngine
{
    public static class CameraExtensions
    {
        /// <summary>
        /// The caller owns the returned Texture2D and must destroy it. Width and height must be
        /// positive.
        /// </summary>
        public static Texture2D RenderToTexture2D(this Camera camera, int width, int height)
        {
            // Save active RenderTexture and Camera target
            RenderTexture activeRenderTexture = RenderTexture.active;

            // Create RenderTexture
            RenderTexture renderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.Default);

            // Render and Read pixels
            RenderTexture.active = renderTexture;
            // The camera's own target is saved and restored, so its normal output is left
            // unchanged.
            RenderTexture cameraTargetTexture = camera.targetTexture;
            camera.targetTexture = renderTexture;
            camera.Render();
            camera.targetTexture = cameraTargetTexture;

            // Create Texture2D
            Texture2D texture2D = new Texture2D(width, height, TextureFormat.ARGB32, false);
            // ReadPixels reads from RenderTexture.active, so this must run before the saved
            // texture is restored.
            texture2D.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
            texture2D.Apply();

            // Revert saved active RenderTexture and Camera target
            RenderTexture.active = activeRenderTexture;

            // Destroy temporary RenderTexture
            Object.Destroy(renderTexture);

            return texture2D;
        }
    }
}
