/*
 * Keeps a bullet colour in static fields, driven by the player's bonus events subscribed in Awake.
 * Every picked bonus turns IsPenetrating on and every removed one turns it off, whatever the bonus
 * is. IsPowered is only read here, to choose between the blended and powered colours.
 */
using UnityEngine;

public class BulletsModifier : MonoBehaviour
{
    public static bool IsPenetrating = false;
    public static bool IsPowered;

    public PlayerComponent Player;
    public Color BaseColor;
    public Color PenetratingBulletColor;
    public Color PoweredBulletColor;
    public Color BlendedBulletColor;
    public static Color CurrentColor;

    private void Awake()
    {
        Player.BonusPicked += PlayerBonusPicked;
        Player.BonusRemoved += PlayerBonusRemoved;
        // These fields are static, so every instance shares them.
        CurrentColor = BaseColor;
    }

    private void PlayerBonusPicked(PlayerComponent sender, IPlayerActivatable bonus)
    {
        IsPenetrating = true;
        if (IsPowered)
        {
            CurrentColor = BlendedBulletColor;
        }
        else
        {
            CurrentColor = PenetratingBulletColor;
        }
    }

    private void PlayerBonusRemoved(PlayerComponent sender, IPlayerActivatable bonus)
    {
        IsPenetrating = false;
        if (IsPowered)
        {
            CurrentColor = PoweredBulletColor;
        }
        else
        {
            CurrentColor = BaseColor;
        }
    }
}
