/*
 * Flashes a tint on a UI image whenever the player takes positive damage, and hides itself when
 * the player dies. Start finds the player and subscribes to both events. Each hit starts TintColor
 * unless a tint is already running; it lerps the image to TargetColor, then back to the colour it
 * started from.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Vignet : MonoBehaviour
{
    private PlayerComponent player;
    public float ShowTime;
    public Color TargetColor;
    public Image VignetImage;
    private bool isActive;
    [Range(0f, 1f)]
    public float LerpSpeed = 0.2f;
    public float ColorThreshold = 0.01f;

    private void Start()
    {
        player = FindObjectOfType<PlayerComponent>();
        player.DamageReceived += Player_DamageReceived;
        player.Killed += Player_Killed;
    }

    private void Player_Killed(IKillable sender, IDamageDealer dealer)
    {
        gameObject.SetActive(false);
    }

    private void Player_DamageReceived(IDamageReceiver sender, IDamageDealer dealer, float amount)
    {
        if (amount <= 0)
        {
            return;
        }
        ShowBloodyVignet();
    }

    private void ShowBloodyVignet()
    {
        if (isActive)
        {
            return;
        }
        // Unity cannot start a coroutine on an inactive object, which is the state Player_Killed
        // leaves this one in.
        if (gameObject.activeSelf)
        {
            StartCoroutine(TintColor());
        }
    }

    private IEnumerator TintColor()
    {
        isActive = true;
        // TargetColor takes the image's current alpha, so only the RGB channels change.
        TargetColor.a = VignetImage.color.a;
        var baseColor = VignetImage.color;
        while (true)
        {
            // Each frame closes LerpSpeed of the remaining gap, regardless of frame time. At 0.2,
            // a gap of 1 drops below a 0.01 threshold after 21 frames.
            VignetImage.color = Color.Lerp(VignetImage.color, TargetColor, LerpSpeed);
            if (CompareColors(VignetImage.color, TargetColor)) break;
            yield return null;
        }

        while (true)
        {
            VignetImage.color = Color.Lerp(VignetImage.color, baseColor, LerpSpeed);
            if (CompareColors(VignetImage.color, baseColor)) break;
            yield return null;
        }
        isActive = false;
    }

    public bool CompareColors(Color c1, Color c2)
    {
        if (Mathf.Abs(c1.r - c2.r) > ColorThreshold)
            return false;

        if (Mathf.Abs(c1.g - c2.g) > ColorThreshold)
            return false;

        if (Mathf.Abs(c1.b - c2.b) > ColorThreshold)
            return false;

        if (Mathf.Abs(c1.a - c2.a) > ColorThreshold)
            return false;

        return true;
    }
}
