/*
 * A bullet that explodes on its first hit. It stops, sets the animator's damage flag, damages
 * every IKillable within Radius on HitMask and turns killed mobs away from the blast. It then
 * returns itself to the object pool after DestroyDelay. Each enable restores Radius from its Awake
 * value and re-enables the collider, so changes made for one shot do not carry over.
 */
using ObjectsPool;
using UnityEngine;

namespace Altevel
{
	public class ExplosiveBulletComponent : BulletComponent
	{
		public float DestroyDelay = 1f;
		public float Radius = 1f;

		protected float InitialRadius;
		protected bool IsExoloded;

		readonly Collider2D[] allocatedColliders = new Collider2D[256];

		protected virtual void Awake()
		{
			InitialRadius = Radius;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Radius = InitialRadius;
			IsExoloded = false;
			BulletCollider.enabled = true;
		}

		protected virtual void Explode()
		{
			// At most 256 colliders are read, and the hit counter goes up once per blast that
			// finds any collider, not once per target.
			int length = Physics2D.OverlapCircleNonAlloc(transform.position, Radius, allocatedColliders, HitMask.value);
			if (length > 0)
			{
				Singleton<GameStatManager>.Instance.SessionStatistic.HitsCount++;
			}
			for (int i = 0; i < length; i++)
			{
				var col = allocatedColliders[i];
				var hittable = col.GetComponent<IKillable>();
				if (hittable == null) continue;
				DoDamage(hittable);
				RotateKilledMob(hittable, (hittable.gameObject.transform.position - this.transform.position));
			}
			BulletCollider.enabled = false;
			
			IsExoloded = true;
		}

		protected override void BulletHitLogic(Collider2D collision)
		{
			if (IsExoloded)
				return;
			Velocity = Vector2.zero;
			BulletAnimator.SetBool("isDamage", true);
			Explode();
			Invoke("Deinitialize", DestroyDelay);
		}

		public void Deinitialize()
		{
			ObjectPool.ReturnComponent(this, false);
		}
	}
}
