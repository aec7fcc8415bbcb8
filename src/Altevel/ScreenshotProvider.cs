/*
 * Captures a square, horizontally centred screenshot with an overlay panel faded in, and encodes
 * it as a 700x700 PNG for a callback. GetScreenshotBytesAsync fills the session panel's labels,
 * picks the canvas group and GUI object for the requested type, and starts a coroutine. The
 * coroutine fades the panel in, waits for end of frame, plays a sound, grabs and resizes the
 * screen and hands the bytes to the callback. It then waits, fades out and hides the panel.
 * TextureProvider reads a region of the rendered frame into a new texture.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	[SingletonPrefab("CustomScreenshotStudio")]
	public class ScreenshotProvider : Singleton<ScreenshotProvider>
	{
		public AudioSource Source;

		[Header("SessionGUI")]
		public CanvasGroup SessionScreenshotCanvasGroup;
		public GameObject SessionGUI;

		public Text LifetimeValue;
		public Text KilledValue;

		[Header("RecordsGUI")]
		public CanvasGroup RecordsScreenshotCanvasGroup;
		public GameObject RecordsGUI;

		public Text BestLifetimeValue;
		public Text GameProgressValue;

        public GameObject RecordStar;

        /// <summary>
        /// Count seconds to fade all screenshot rigs
        /// </summary>
        public float FadeTime = 1.0f;

        /// <summary>
        /// Count seconds to waiting after first fade end
        /// </summary>
        public float ScreenshotDelay = 1.0f;

        /// <summary>
        /// These fields are set by GetScreenshotBytesAsync and read by the running coroutine, so a
        /// second call during a capture overwrites them for both.
        /// </summary>
        private ScreenshotType currentScreenshotType;

        private GameObject currentGUI;
        private CanvasGroup currentCanvasGroup;

        private float fadeSpeed;

        public byte[] GetScreenshotBytes(ScreenshotType screenshotType)
        {
            currentCanvasGroup = GetCurrentCanvasGroup(screenshotType);
            currentScreenshotType = screenshotType;

            // The rect is a Screen.height square centred horizontally. On 1920x1080, x = 960 - 540
            // = 420, covering columns 420 to 1499.
            Texture2D texture = TextureProvider.GetScreenshotTexture(new Rect(Screen.width / 2 - Screen.height / 2, 0, Screen.height, Screen.height));

            Texture2D resized = ResizeTexture(texture, 700, 700);
            
            byte[] bytes = resized.EncodeToPNG();  //1:1 aspect ratio
            // Both textures are destroyed after encoding; only the byte array leaves the method.
            Destroy(texture);
            Destroy(resized);
            return bytes;
        }

        /// <summary>
        /// Bilinear resampling per target pixel: incX reduces to 1/targetWidth, so column px %
        /// targetWidth maps to u = column/targetWidth, for example 350/700 = 0.5. The row comes
        /// from integer division px / targetWidth. SetPixels writes mip level 0 and Apply rebuilds
        /// the other levels from it.
        /// </summary>
        public Texture2D ResizeTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
            Color[] rpixels = result.GetPixels(0);
            float incX = (1.0f / source.width) * ((float)source.width / targetWidth);
            float incY = (1.0f / source.height) * ((float)source.height / targetHeight);
            for(int px = 0; px < rpixels.Length; px++)
            {
                rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth),
                                                    incY * Mathf.Floor((float)(px / targetWidth)));
            }
            result.SetPixels(rpixels, 0);
            result.Apply();

            return result;
        }

        private CanvasGroup GetCurrentCanvasGroup(ScreenshotType screenshotType)
        {
            CanvasGroup currentCanvasGroup = null;
            switch (screenshotType)
            {
                case ScreenshotType.Session:
                    currentCanvasGroup = SessionScreenshotCanvasGroup;
                    break;
                case ScreenshotType.Records:
                    currentCanvasGroup = RecordsScreenshotCanvasGroup;
                    break;
                default:
                    break;
            }

            return currentCanvasGroup;
        }

        /// <summary>
        /// Hides the record star on every call. For Session it fills the lifetime and kill labels
        /// from the value stored under "SessionStat"; a value of another type makes the cast throw.
        /// </summary>
        private void InitializeScreenshot(ScreenshotType screenshotType)
        {
            RecordStar.SetActive(false);

            switch (screenshotType)
            {
                case ScreenshotType.Session:
                    SessionStat stat = (SessionStat)LevelDataTransferer.GetValueByKey("SessionStat");

                    LifetimeValue.text = TimeManager.ToMMSSmmm(stat.PlayTime);
                    KilledValue.text = stat.KilledMobsCount.ToString();
                    break;
                case ScreenshotType.Records:
                    break;
                default:
                    break;
            }
        }

        public void GetScreenshotBytesAsync(ScreenshotType screenshotType, System.Action<byte[]> postScreenshotCallback)
        {
            currentScreenshotType = screenshotType;
            InitializeScreenshot(currentScreenshotType);

            currentCanvasGroup = GetCurrentCanvasGroup(currentScreenshotType);
            currentGUI = GetCurrentGUI(currentScreenshotType);

            // Started by string name with one argument, so the callback arrives as the coroutine's
            // parameter.
            StartCoroutine("GetScreenshotCoroutine", postScreenshotCallback);
        }

        private GameObject GetCurrentGUI(ScreenshotType screenshotType)
        {
            GameObject currentGUI = null;
            switch (screenshotType)
            {
                case ScreenshotType.Session:
                    currentGUI = SessionGUI;
                    break;
                case ScreenshotType.Records:
                    currentGUI = RecordsGUI;
                    break;
                default:
                    break;
            }

            return currentGUI;
        }

        /// <summary>
        /// fadeSpeed is 1/FadeTime, so FadeTime 1.0 takes about a second each way. Clamp01 pins
        /// alpha at exactly 1 or 0, which ends the Approximately loops. FadeTime 0 gives infinite
        /// speed, which Clamp01 turns into a one-frame jump.
        /// </summary>
        private IEnumerator GetScreenshotCoroutine(System.Action<byte[]> postScreenshotCallback)
        {
            currentGUI.SetActive(true);
            currentCanvasGroup.alpha = 0.0f;
            fadeSpeed = 1.0f / FadeTime;
            while (!Mathf.Approximately(currentCanvasGroup.alpha, 1.0f))
            {
                currentCanvasGroup.alpha += fadeSpeed * Time.deltaTime;
                currentCanvasGroup.alpha = Mathf.Clamp01(currentCanvasGroup.alpha);
                yield return null;
            }

            // Waiting for end of frame puts the capture after rendering, so ReadPixels sees the
            // finished frame with the panel fully opaque.
            yield return new WaitForEndOfFrame();            PlaySound();

            byte[] screenshotBytes = GetScreenshotBytes(currentScreenshotType);
            // The callback runs before the delay and fade-out, so the caller receives bytes while
            // the panel is still shown.
            postScreenshotCallback(screenshotBytes);

            yield return new WaitForSeconds(ScreenshotDelay);

            while (!Mathf.Approximately(currentCanvasGroup.alpha, 0.0f))
            {
                currentCanvasGroup.alpha -= fadeSpeed * Time.deltaTime;
                currentCanvasGroup.alpha = Mathf.Clamp01(currentCanvasGroup.alpha);
                yield return null;
            }

            currentGUI.SetActive(false);
        }

        private void PlaySound()
        {
            Source.Play();
        }

    }

    public static class TextureProvider
    {
        public static Texture2D GetScreenshotTexture()
        {
            int screenWidth = Screen.width;
            int screenHeight = Screen.height;

            return GetScreenshotTexture(screenWidth, screenHeight);
        }

        public static Texture2D GetScreenshotTexture(int width, int height)
        {
            return GetScreenshotTexture(new Rect(0, 0, width, height));
        }

        /// <summary>
        /// ReadPixels copies from the active render target into the texture at 0,0; RGB24 drops
        /// alpha and no mipmaps are made.
        /// </summary>
        public static Texture2D GetScreenshotTexture(Rect screenshotRect)
        {
            Texture2D screenShot = new Texture2D((int)screenshotRect.width, (int)screenshotRect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(screenshotRect, 0, 0);
            screenShot.Apply();

            return screenShot;
        }
    }

}
