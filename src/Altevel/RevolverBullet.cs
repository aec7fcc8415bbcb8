/*
 * A bullet that passes through up to PenetrationCount killable targets, damaging each one, and
 * stops at the first non-killable collider; penetrating mode keeps it flying regardless.
 */
using UnityEngine;

namespace Altevel
{
	public class RevolverBullet : BulletComponent
	{
		public int PenetrationCount = 2;
		private int penetrationsLeft;

		protected override void OnEnable()
		{
			base.OnEnable();
			this.penetrationsLeft = this.PenetrationCount;
		}

		protected virtual void OnDisable()
		{
			// Counts one session hit if penetrationsLeft has moved from its starting value before
			// the bullet turns off.
			if (this.penetrationsLeft != this.PenetrationCount)
			{
				Singleton<GameStatManager>.Instance.SessionStatistic.HitsCount++;
			}
		}

		protected override void BulletHitLogic(Collider2D collision)
		{
			var hittable = collision.GetComponent<IKillable>();

			if (hittable != null)
			{
				DoDamage(hittable);
				RotateKilledMob(hittable, Velocity);
				penetrationsLeft--;
			}
			else
				penetrationsLeft = 0;

			if (!IsPenetrating && penetrationsLeft <= 0)
			{
				gameObject.SetActive(false);
				this.penetrationsLeft = this.PenetrationCount;
			}
		}
	}
}
