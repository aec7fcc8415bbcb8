/*
 * Picks a bullet's overlay colour from its penetrating and boosted flags, with a fourth colour for
 * both at once; missile, electro and cannon bullets are left untouched.
 */
using UnityEngine;

namespace Altevel
{
	public class BulletsColorManager : Singleton<BulletsColorManager>
	{
		public Color32 NormalColor = new Color32(255, 255, 0, 255);
		public Color32 PenetratingColor = new Color32(0, 181, 255, 255);
		public Color32 BoostedColor = new Color32(0, 255, 65, 255);
		public Color32 MixedBoosterColor = new Color32(255, 62, 62, 255);
		public BulletsColorManager()
		{
		}

		public void ModifyBulletColor(ref BulletComponent bullet)
		{
			if (bullet is BazookaMissileComponent || bullet is ElectroBullet || bullet is CannonBullet)
			{
				return;
			}

			// The combined case must be tested first, or one of the single-flag branches would
			// win.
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
}
