/*
 * Debug helper on a camera. Releasing the middle mouse button saves the rendered frame to
 * ScreenshotTexture.png, logs how long the save took, and pauses the editor a tenth of a second
 * later.
 */
using System.Diagnostics;
using System.IO;
using Debug = UnityEngine.Debug;

namespace Altevel
{
    public class ScreenshotMaker : UnityEngine.MonoBehaviour
    {
        public void OnRenderImage(UnityEngine.RenderTexture source, UnityEngine.RenderTexture destination)
        {
            // The frame is passed through unchanged; without this Blit the camera's output would
            // not reach the destination.
            UnityEngine.Graphics.Blit(source, destination);
            if (UnityEngine.Input.GetMouseButtonUp(2))
            {
                var stopwatch = new Stopwatch();
                stopwatch.Reset();
                stopwatch.Start();
                ScreenTexture();
                stopwatch.Stop();
                Logger.Log("Screen saved in " + stopwatch.Elapsed);
                // Profile is called by name through Invoke.
                Invoke("Profile", 0.1f);
            }
        }

        public void Profile()
        {
            Debug.Break();
        }

        public void ScreenTexture()
        {
            var width = UnityEngine.Screen.width;
            var height = UnityEngine.Screen.height;
            var tex = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.RGB24, false);
            // Reads a full-screen rectangle from the active render target into the texture.
            tex.ReadPixels(new UnityEngine.Rect(0, 0, width, height), 0, 0);
            tex.Apply();

            var bytes = tex.EncodeToPNG();
            // The texture is destroyed once encoded, since only the PNG bytes are needed.
            Destroy(tex);
            // The relative path writes into the current working directory, and FileMode.Create
            // overwrites the previous screenshot.
            using (var fileStream = new FileStream("ScreenshotTexture.png", FileMode.Create))
            {
                using (var binaryWriter = new BinaryWriter(fileStream))
                {
                    binaryWriter.Write(bytes);
                }
            }
        }
    }
}
