/*
 * Tints ordinary bullets by their two flags: both set gives MixedBoosterColor, penetrating only
 * gives PenetratingColor, boosted only gives BoostedColor, and neither gives NormalColor. Bazooka
 * missiles keep their own look.
 */
using Singleton;
using UnityEngine;

public class BulletsColorManager : Singleton<BulletsColorManager>
{
    public Color32 NormalColor = new Color32(255, 255, 0, 255);
    public Color32 PenetratingColor = new Color32(0, 0,255, 255);
    public Color32 BoostedColor = new Color32(255, 0,0, 255);
    public Color32 MixedBoosterColor = new Color32(255, 0, 255, 255);

    /// <summary>
    /// The ref parameter is never reassigned; the colour is written through OverlayColor on the
    /// bullet itself.
    /// </summary>
    public void ModifyBulletColor(ref BulletComponent bullet)
    {
        if (bullet is BazookaMissileComponent)
        {
            return;
        }

        if (bullet.IsPenetrating && bullet.IsBoosted)
        {
            bullet.OverlayColor = MixedBoosterColor;
        }
        else if (bullet.IsPenetrating)
        {
            bullet.OverlayColor = PenetratingColor;
        }
        else if (bullet.IsBoosted)
        {
            bullet.OverlayColor = BoostedColor;
        }
        else
        {
            bullet.OverlayColor = NormalColor;
        }
    }
}
