/*
 * A pooled projectile that moves by its Rigidbody2D, counts down TTL each frame and deactivates
 * itself when it runs out. Hits come from OnTriggerEnter2D and from a linecast each physics step
 * between the last and current positions, so a hit between two steps is still found; penetrating
 * bullets skip the linecast. BulletHitLogic damages live IKillable targets through DoDamage and
 * turns killed mobs along the flight. DoDamage lets DamageDealing handlers change the amount, then
 * reports the final value through DamageDone.
 */
using UnityEngine;

namespace Altevel
{
	[RequireComponent(typeof(SpriteRenderer))]
	[RequireComponent(typeof(Rigidbody2D))]
	[RequireComponent(typeof(Collider2D))]
	[RequireComponent(typeof(Animator))]
	public class BulletComponent : MonoBehaviour, IDamageDealer, IMonoInterface
	{
		/// <summary>
		/// Raised before damage is applied; handlers get the base Damage and may change the amount
		/// passed by ref.
		/// </summary>
		public event ValueModifierEventHandler DamageDealing;

		public event TypedEventHandler<IDamageDealer, IDamageReceiver, float> DamageDone;

		public LayerMask HitMask;

		[HideInInspector]
		public float Damage = 10f;

		[HideInInspector]
		public float TTL = 1f;

		private Rigidbody2D body;

		private Collider2D bulletCollider;

		private Animator bulletAnimator;

		private SpriteRenderer bulletRenderer;

		private Vector2 velocity;

		[HideInInspector]
		public bool IsPenetrating;

		[HideInInspector]
		public bool IsBoosted;


		private Color32 overlayColor;

		/// <summary>
		/// Start of the next linecast segment; set to the current position on enable and advanced
		/// after every physics step.
		/// </summary>
		private Vector2 lastPos;

		public Rigidbody2D Body
		{
			get { return this.GetOrAddComponent(ref body); }
		}

		public Collider2D BulletCollider
		{
			get { return this.GetOrAddComponent(ref bulletCollider); }
		}

		public Animator BulletAnimator
		{
			get { return this.GetOrAddComponent(ref bulletAnimator); }
		}

		public SpriteRenderer BulletRenderer
		{
			get { return this.GetOrAddComponent(ref bulletRenderer); }
		}

		public Vector2 Velocity
		{
			get { return velocity; }
			set
			{
				velocity = value;
				Body.velocity = value;
			}
		}

		public Color32 OverlayColor
		{
			get { return overlayColor; }
			set
			{
				// Skips the renderer write when the colour has not changed.
				if (value.IsSameColor(ref overlayColor))
					return;

				overlayColor = value;
				BulletRenderer.color = overlayColor;
			}
		}

		private void OnDisable()
		{
			BulletRenderer.sprite = null;
			// Clears both the stored and the physical velocity, so a reactivated bullet stays at
			// rest until a new velocity is set.
			Velocity = Vector2.zero;
		}

		protected virtual void OnEnable()
		{
			lastPos = transform.position;
		}

		// Update is called once per frame
		protected virtual void Update()
		{
			float dt = Time.deltaTime;
			TTL -= dt;
			if (TTL <= 0.0f)
			{
				gameObject.SetActive(false);
			}
		}

		protected virtual void FixedUpdate()
		{
			ShotTrace();
		}

		private void ShotTrace()
		{
			if (IsPenetrating)
				return;
			
			RaycastHit2D hit = Physics2D.Linecast(lastPos, transform.position, HitMask.value);
			if (hit.collider != null)
			{
				// Snaps the bullet to the contact point before handling the hit.
				gameObject.transform.position = hit.point;
				BulletHitLogic(hit.collider);
			}
			lastPos = Body.position;
		}

		protected virtual void OnTriggerEnter2D(Collider2D collision)
		{
			BulletHitLogic(collision);
		}

		protected virtual void BulletHitLogic(Collider2D collision)
		{
			// A collider with no IKillable stops a normal bullet, while a penetrating one ignores
			// it and flies on.
			var hittable = collision.GetComponent<IKillable>();
			if (hittable == null && !IsPenetrating)
			{
				gameObject.SetActive(false);
				return;
			}

			if (hittable == null)
				return;

			if (hittable.IsAlive)
			{
				Singleton<GameStatManager>.Instance.SessionStatistic.HitsCount++;
				DoDamage(hittable);
			}

			// Called after DoDamage, so a target killed by this hit is already dead and gets
			// turned along the bullet's velocity.
			RotateKilledMob(hittable, Velocity);

			if (!IsPenetrating)
				gameObject.SetActive(false);
		}

		public static void RotateKilledMob(IKillable killable, Vector3 up)
		{
			var mob = killable as MobComponent;
			if (mob != null && !killable.IsAlive)
			{
				mob.GraphicsModule.RotatableGraphics.up = up;
			}
		}

		public void DoDamage(IDamageReceiver damageReceiver)
		{
			// Example: Damage 10 with a handler that doubles it passes 20 to the receiver, which
			// may alter it again by ref; DamageDone reports whatever is left.
			float modifiedDamage = Damage;
			OnDamageDealing(Damage, ref modifiedDamage);
			damageReceiver.ReceiveDamage(this, ref modifiedDamage);
			OnDamageDone(damageReceiver, modifiedDamage);
		}

		protected virtual void OnDamageDealing(float originalvalue, ref float modifiedvalue)
		{
			var handler = DamageDealing;
			if (handler != null)
				handler(this, originalvalue, ref modifiedvalue);
		}


		protected virtual void OnDamageDone(IDamageReceiver args0, float args1)
		{
			var handler = DamageDone;
			if (handler != null)
				handler(this, args0, args1);
		}

		GameObject IMonoInterface.gameObject
		{
			get
			{
				return gameObject;
			}
		}
	}
}
