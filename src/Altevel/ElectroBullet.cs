/*
 * A lightning bolt drawn from the player's current weapon rather than from its own position. On
 * enable and on each refresh it rebuilds a line along the weapon's facing, cut short at the first
 * PenetrationStopLayers hit. On enable it passes every HitMask collider on that line to
 * BulletHitLogic; later refreshes only redraw the bolt. It counts down TTL itself, and its empty
 * FixedUpdate turns off the base linecast.
 */
using UnityEngine;

namespace Altevel
{
	public class ElectroBullet : BulletComponent
	{
		[Header("Prefabs")] public LineRenderer[] lineRenderer;

		public LineRenderer lightRenderer;
		public LayerMask PenetrationStopLayers;
		private LightningBolt lightningBolt { get; set; }

		[Header("Config")]

		private float nextRefresh;

		private Vector2 srcPos;
		private Vector2 dstPos;

		private Transform weaponTransform;
		public float timeRefresh = 0.01f;
		public float segmentLength = 0.2f;
		public float defaultSegmentDisperse = 0.2f;
		private float segmentDisperse = 0.2f;
		public float lightningLength = 15f;
		public float lightningSpawnOffset = 0.7f;

		/// <summary>
		/// Besides returning a randomly translucent colour, this getter sets segmentDisperse:
		/// tripled in the combined state, the default in the plain state, and left unchanged when
		/// only one flag is set.
		/// </summary>
		private Color LightColor
		{
			get
			{
				if (IsPenetrating && IsBoosted)
				{
					segmentDisperse = defaultSegmentDisperse*3;
					return new Color32(255, 62, 62, (byte) Random.Range(255/5, 255/5*4));
				}
				if (IsPenetrating)
				{
					return new Color32(138, 43, 226, (byte)Random.Range(255 / 5, 255 / 5 * 4));
				}
				if (IsBoosted)
				{
					return new Color32(0, 255, 65, (byte)Random.Range(255 / 5, 255 / 5 * 4));
				}

				segmentDisperse = defaultSegmentDisperse;
				return new Color(144/255f, 150/255f, 1, Random.Range(0.2f, 0.8f));
			}
		}

		protected virtual void Awake()
		{
			// Make new LightningBolt object
			lightningBolt = new LightningBolt(segmentLength, 0);

			// Call LightningBolt init function, pass in the line renderers
			lightningBolt.Init(lineRenderer, lightRenderer);
		}

		/// <summary>
		/// Up to 64 hits are read per linecast; any further hits on the same line are dropped.
		/// </summary>
		readonly RaycastHit2D[] hitBuffer = new RaycastHit2D[64];
		
		protected override void OnEnable()
		{
			base.OnEnable();
			WeaponComponent weapon = Singleton<Player>.Instance.Weapon;
			// A bolt enabled while the player holds no electro gun switches itself straight off.
			if (weapon == null || weapon.WeaponType != TypeOfWeapon._WeaponElectrogun)
			{
				gameObject.SetActive(false);
				return;
			}
			weaponTransform = weapon.transform;
			BuildChain();
			// Unlike Update, this applies the stop-layer cut even to penetrating bolts.
			CheckCollision();
			int count = Physics2D.LinecastNonAlloc(srcPos, dstPos, hitBuffer, HitMask.value);
			for (var i = 0; i < count; i++)
			{
				var hit = hitBuffer[i];
				BulletHitLogic(hit.collider);
			}
		}

		protected override void Update()
		{
			if (Time.time > nextRefresh)
			{
				BuildChain();

				// Penetrating bolts keep their full length on redraws.
				if(!IsPenetrating)
					CheckCollision();

				lightningBolt.Activate();
				// Main Lightning Call
				lightningBolt.DrawLightning(srcPos, dstPos, LightColor, segmentDisperse);

				// Next refresh time
				nextRefresh = Time.time + timeRefresh;
			}
			float dt = Time.deltaTime;
			TTL -= dt;
			if (TTL <= 0.0f)
			{
				gameObject.SetActive(false);
				lightningBolt.Deactivate();
			}
		}

		protected override void FixedUpdate()
		{
			
		}

		

		/// <summary>
		/// Unlike the base, this never deactivates the bolt and ignores non-killable or dead
		/// colliders, so one bolt can hit many targets.
		/// </summary>
		protected override void BulletHitLogic(Collider2D collision)
		{
			var hittable = collision.GetComponent<IKillable>();
			if (hittable == null)
				return;

			if (!hittable.IsAlive)
			{
				return;
			}

			Singleton<GameStatManager>.Instance.SessionStatistic.HitsCount++;
			DoDamage(hittable);

			RotateKilledMob(hittable, -dstPos);
		}

		public void BuildChain()
		{
			Vector2 position = weaponTransform.position;
			Quaternion weaponRotation = weaponTransform.rotation;
			Vector2 direction = Quaternion.Euler(0, 0, 180)*QuaternionExt.Quaternion2DGetUp(ref weaponRotation);
			srcPos = position + direction*lightningSpawnOffset;
			// Example: if the weapon sits at (0,0) with up vector (0,1), direction is (0,-1), so
			// an offset of 0.7 and a length of 15 give a bolt from (0,-0.7) to (0,-15).
			dstPos = direction*lightningLength + position;

		}

		public void CheckCollision()
		{
			var hit = Physics2D.Linecast(srcPos, dstPos, PenetrationStopLayers.value);
			if (hit.collider != null)
			{
				dstPos = hit.point;
			}
		}
	}
}
