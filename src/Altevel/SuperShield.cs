/*
 * A bonus shield that follows its owner and pushes mobs outward. Activate stores the owner,
 * registers through Pick and starts the tick clock. Each LateUpdate moves the shield to the owner.
 * It then pushes every MobComponent among the colliders from GetAffectedColliders away from the
 * center by Power times the time since the previous tick. OnDisable removes the shield from its
 * owner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(SpriteRenderer))]
	[RequireComponent(typeof(TimedActivator))]
	[RequireComponent(typeof(CircleCollider2D))]
	public class SuperShield : AOE, IBonus
	{
		public float Power = 1.0f;
		public string Name = "SuperShield";

		Animator animatorController;
		public Animator AnimatorController
		{
			get { return this.GetOrAddComponent(ref animatorController); }
		}
		CircleCollider2D shieldCollider;
		public CircleCollider2D ShieldCollider
		{
			get { return this.GetOrAddComponent(ref shieldCollider); }
		}
		float lastTickTime;

		protected virtual void LateUpdate()
		{
			// Owner must already be set by Activate before the first LateUpdate.
			transform.position = Owner.transform.position;
			var affectedCollidres = GetAffectedColliders();
			DoForceFieldMagic(affectedCollidres);
		}

		void DoForceFieldMagic(Collider2D[] coliders)
		{
			var center = transform.position;

			// вычисляем время с прошлого тика
			var t = Time.time;
			// dt is real time between ticks. For example, with Power 2 and a 0.02 s gap, each mob
			// is pushed 0.04 units.
			var dt = t - lastTickTime;
			lastTickTime = t;

			// смещаемся за dt к направлению от центра
			var magnitude = Power * dt;

			foreach (var target in coliders)
			{
				var mobComponent = target.GetComponent<MobComponent>();
				if (mobComponent == null)
					continue;

				var mobPosition = mobComponent.Position;
				// A mob exactly at the center gets a zero direction and is not moved.
				var direction = (mobPosition - center).normalized;
				mobPosition += direction * magnitude;
				mobComponent.Position = mobPosition;
			}
		}

		public Player Owner
		{
			get;
			private set;
		}

		public void Activate(Player player)
		{
			Owner = player;
			player.Pick(this);
			lastTickTime = Time.time;
		}

		public string GetName()
		{
			return Name;
		}

		protected virtual void OnDisable()
		{
			Owner.Remove(this);
		}
	}
}
