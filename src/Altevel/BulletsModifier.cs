/*
 * Keeps static bullet state in step with the player's bonuses, subscribing in Awake: any picked
 * bonus turns penetration on and any removed bonus turns it off. CurrentColor is chosen from the
 * four inspector colours by that change and by the static IsPowered flag.
 */
using UnityEngine;

namespace Altevel
{
	public class BulletsModifier : MonoBehaviour
	{
		public static bool IsPenetrating = false;

		public Player Player;
		public Color BaseColor;
		public Color PenetratingBulletColor;
		public Color PoweredBulletColor;
		public Color BlendedBulletColor;

		public static bool IsPowered;
		public static Color CurrentColor;

		private void Awake()
		{
			Player.BonusPicked += PlayerBonusPicked;
			Player.BonusRemoved += PlayerBonusRemoved;
			CurrentColor = BaseColor;
		}

		private void PlayerBonusPicked(Player sender, IPlayerActivatable bonus, bool contains)
		{
			IsPenetrating = true;
			if (IsPowered)
				CurrentColor = BlendedBulletColor;
			else
				CurrentColor = PenetratingBulletColor;
		}

		private void PlayerBonusRemoved(Player sender, IPlayerActivatable bonus)
		{
			IsPenetrating = false;
			if (IsPowered)
				CurrentColor = PoweredBulletColor;
			else
				CurrentColor = BaseColor;
		}
	}
}
