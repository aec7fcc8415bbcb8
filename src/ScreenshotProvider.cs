/*
 * Produces a PNG of the screen with a stats overlay shown on top, for the Session or Records
 * screenshot type. GetScreenshotBytesAsync fills the overlay texts and stores the chosen overlay
 * and canvas group in fields. It then starts a coroutine that fades the overlay in, captures and
 * encodes the frame, and hands the bytes to the callback. The coroutine then waits
 * ScreenshotDelay, fades the overlay out and hides it. Because the coroutine reads those fields at
 * each step, starting a second capture before the first ends changes the overlay the first one
 * works on.
 */
using SqLite;
using System;
using System.Collections;
using Singleton;
using UnityEngine;
using UnityEngine.UI;
using GameSystems.Statistics;

[SingletonPrefab("CustomScreenshotStudio")]
public class ScreenshotProvider : Singleton<ScreenshotProvider> {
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

    public float FadeTime = 1.0f;
    public float ScreenshotDelay = 1.0f;

    private ScreenshotType currentScreenshotType;
    private GameObject currentGUI;
    private CanvasGroup currentCanvasGroup;
    private float fadeSpeed;

    /// <summary>
    /// Captures a square of side Screen.height, centred horizontally, and scales it to 700 by 700;
    /// on a 1920 by 1080 screen the square starts at x = 960 - 540 = 420. Both textures are
    /// destroyed after encoding, so only the byte array remains.
    /// </summary>
    public byte[] GetScreenshotBytes(ScreenshotType screenshotType) {
        currentCanvasGroup = GetCurrentCanvasGroup(screenshotType);
        currentScreenshotType = screenshotType;
        Texture2D screenshot = TextureProvider.GetScreenshotTexture(new Rect(Screen.width / 2 - Screen.height / 2, 0, Screen.height, Screen.height));
        var resised = ResizeTexture(screenshot, 700, 700);
        var bytes = resised.EncodeToPNG();
        Destroy(screenshot);
        Destroy(resised);
        return bytes;
    }
    public Texture2D ResizeTexture(Texture2D source, int targetWidth, int targetHeight) {
        var result = new Texture2D(targetWidth, targetHeight, source.format, true);
        // Reading the new texture only provides a mip-0 buffer of the right size; every entry is
        // overwritten below.
        var oldPixels = result.GetPixels(0);
        // The source.width factors cancel, so each step is 1 / targetWidth in UV space, which is
        // 1/700 for a 700-wide target.
        var incX = (1.0f / source.width) * ((float)source.width / targetWidth);
        var incY = (1.0f / source.height) * ((float)source.height / targetHeight);

        // Pixels are filled in row order, with px % targetWidth as the column and px / targetWidth
        // as the row; px 1401 at width 700 samples column 1 of row 2.
        for (int px = 0; px < oldPixels.Length; px++) {
            oldPixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor((float)(px / targetWidth)));
        }
        result.SetPixels(oldPixels, 0);
        result.Apply();

        return result;
    }
    /// <summary>
    /// A type with no case here yields null.
    /// </summary>
    private CanvasGroup GetCurrentCanvasGroup(ScreenshotType screenshotType) {
        CanvasGroup canvasGroup = null;
        switch (screenshotType) {
            case ScreenshotType.Session: canvasGroup = SessionScreenshotCanvasGroup;
                break;
            case ScreenshotType.Records: canvasGroup = RecordsScreenshotCanvasGroup;
                break;
        }
        return canvasGroup;
    }
    private void InitializeScreenshot(ScreenshotType screenshotType) {
        // The star is hidden first so that a star from an earlier Records capture does not carry
        // over.
        RecordStar.SetActive(false);
        switch (screenshotType) {
            case ScreenshotType.Session:
                SessionStat sessionStat = (SessionStat)LevelDataTransferer.GetValueByKey("SessionStat");
                LifetimeValue.text = TimeManager.ToMMSSmmm(sessionStat.PlayTime);
                KilledValue.text = sessionStat.KilledMobsCount.ToString();
                break;
            case ScreenshotType.Records:
                AuxiliaryStatData auxiliaryStatData = AuxiliaryStatData.GetAuxiliaryStat();
                BestLifetimeValue.text = TimeManager.ToMMSSmmm(auxiliaryStatData.MaxPlayTime);
                GameProgressValue.text = Mathf.RoundToInt(auxiliaryStatData.TotalGameProgress) + "%";
                // The star appears only above 90: a progress of 90.4 shows 90% with no star, and
                // 90.6 shows 91% with a star.
                if (auxiliaryStatData.TotalGameProgress > 90) {
                        RecordStar.SetActive(true);
                    }
                break;
        }
    }
    public void GetScreenshotBytesAsync(ScreenshotType screenshotType, Action<byte[]> postScreenshotCallback) {
        currentScreenshotType = screenshotType;
        InitializeScreenshot(currentScreenshotType);
        currentCanvasGroup = GetCurrentCanvasGroup(currentScreenshotType);
        currentGUI = GetCurrentGUI(currentScreenshotType);
        // Starting the coroutine by name passes the callback as its single argument.
        StartCoroutine("GetScreenshotCoroutine", postScreenshotCallback);
    }

    /// <summary>
    /// A type with no case here yields null.
    /// </summary>
    private GameObject GetCurrentGUI(ScreenshotType screenshotType) {
        GameObject gui = null;
        switch (screenshotType) {
            case ScreenshotType.Session: gui = SessionGUI;
                break;
            case ScreenshotType.Records: gui = RecordsGUI;
                break;
        }
        return gui;
    }
    private IEnumerator GetScreenshotCoroutine(Action<byte[]> postScreenshotCallback) {
        currentGUI.SetActive(true);
        currentCanvasGroup.alpha = 0;
        // With a FadeTime of 1, alpha rises by Time.deltaTime each frame, so the fade lasts about
        // a second; a FadeTime of 0 gives an infinite speed, and Clamp01 sets alpha to 1 on the
        // first step.
        fadeSpeed = 1 / FadeTime;
        while (!Mathf.Approximately(currentCanvasGroup.alpha, 1)) {
            currentCanvasGroup.alpha += fadeSpeed * Time.deltaTime;
            // Clamping lets the loop end, because alpha lands exactly on 1 instead of overshooting
            // a value that Mathf.Approximately would never match.
            currentCanvasGroup.alpha = Mathf.Clamp01(currentCanvasGroup.alpha);
            yield return null;
        }
        // ReadPixels needs the frame fully rendered, so the capture waits for the end of the frame
        // with the overlay fully visible.
        yield return new WaitForEndOfFrame();
        PlaySound();
        byte[] screenshotBytes = GetScreenshotBytes(currentScreenshotType);
        postScreenshotCallback(screenshotBytes);

        // After the capture, the overlay stays visible for ScreenshotDelay seconds before it fades
        // out.
        yield return new WaitForSeconds(ScreenshotDelay);
        while (!Mathf.Approximately(currentCanvasGroup.alpha, 0)) {
            currentCanvasGroup.alpha -= fadeSpeed * Time.deltaTime;
            currentCanvasGroup.alpha = Mathf.Clamp01(currentCanvasGroup.alpha);
            yield return null;
        }
        currentGUI.SetActive(false);
    }
    private void PlaySound() {
        Source.Play();
    }
}
