/*
 * Copies pixels from the current render target into a new RGB24 texture. The overloads default to
 * the whole screen or to a rectangle anchored at the bottom-left.
 */
using UnityEngine;

public static class TextureProvider {
    public static Texture2D GetScreenshotTexture() {
        return GetScreenshotTexture(Screen.width, Screen.height);
    }
    public static Texture2D GetScreenshotTexture(int width, int height) {
        return GetScreenshotTexture(new Rect(0, 0, width, height));
    }
    public static Texture2D GetScreenshotTexture(Rect screenshotRect) {
        Texture2D screenshot;
        screenshot = new Texture2D((int)screenshotRect.width, (int)screenshotRect.height, TextureFormat.RGB24, false);
        // ReadPixels writes into the texture at 0,0, and Apply uploads the copy so the texture can
        // be encoded or drawn.
        screenshot.ReadPixels(screenshotRect, 0, 0);
        screenshot.Apply();
        return screenshot;
    }
}
