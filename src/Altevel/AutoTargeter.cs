/*
 * Picks the nearest living enemy around the player and turns the player's view toward it each
 * frame while auto-aim is on. Update picks again once SelectionRate seconds have passed since the
 * last successful pick, or sooner if the current target is missing, disabled or dead. SelectTarget
 * widens a circle search by doubling its radius, falls back to an on-screen rectangle, and keeps
 * the closest live IKillable. SetActiveAutoTarget ties this component's enabled state to the fire
 * joystick's AutoTarget flag and hides the joystick background while aiming is automatic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Altevel
{
	public class AutoTargeter : MonoBehaviour
	{
		public float SelectionRate = 1f;
		public float Offset = 30;

		public Joystick FireJoystick;
		public PlayerInput PlayerInput;
		private const int ArraySize = 20;

		public Image JoystickBackground;
		
		public int TargetLayerMask;

		private float lastSelectionTime;
		private IKillable target;
		private Camera mainCamera;
		private bool fireMode;
		/// <summary>
		/// Shared buffer for both non-allocating physics queries, so each query returns at most 20
		/// colliders.
		/// </summary>
		private readonly Collider2D[] nearestEnemies = new Collider2D[ArraySize];

		public float RotationSpeed = 1f;
		public bool SmootheRotation = false;

		private void Awake()
		{
			mainCamera = Camera.main;
			SetActiveAutoTarget(Singleton<AmSettings>.Instance.IsAutoAimOn);
			// Replaces any mask set in the inspector with the two mob layers.
			TargetLayerMask = LayerMask.GetMask("Mobs", "FlyMobs");
		}

		private void Update()
		{
			// lastSelectionTime moves only when a live target is found, so while nothing is found
			// SelectTarget runs every frame.
			if (Time.time - lastSelectionTime > SelectionRate)
			{
				SelectTarget();
			}

			else if (target == null || ((MonoBehaviour)target).enabled == false || target.IsAlive == false)
			{
				SelectTarget();
			}
			if (target != null)
			{
				// This object's position minus the target's position, flattened to this object's z
				// on the next line.
				Vector3 direction = - ((MonoBehaviour)target).transform.position + transform.position;
				direction.z = transform.position.z;
				if (SmootheRotation)
				{
					// SmootheRotate takes one MoveTowards step and ends, so the view turns at most
					// one step per frame.
					StartCoroutine("SmootheRotate", direction);
				}
				else
				{
					Singleton<Player>.Instance.SetView(direction.x, direction.y);
				}
			}
		}

		public void SwitchFireMode()
		{
			fireMode = !fireMode;
			SetActiveAutoTarget(fireMode);
		}

		public void SetActiveAutoTarget(bool value)
		{
			fireMode = value;
			// A disabled component gets no Update calls, so no targets are picked while auto-aim
			// is off.
			enabled = value;

			if (value)
			{
				FireJoystick.AutoTarget = true;
				JoystickBackground.enabled = false;
			}
			else
			{
				FireJoystick.AutoTarget = false;
				JoystickBackground.enabled = true;
			}
		}

		private IEnumerator SmootheRotate(Vector3 targetDirection)
		{
			var player = Singleton<Player>.Instance;
			Vector3 newDirection = Vector3.MoveTowards(player.RotatableGraphics.up, targetDirection, Time.deltaTime * RotationSpeed);
			player.SetView(newDirection.x, newDirection.y);
			yield break;
		}

		private void SelectTarget()
		{
			Collider2D targetCollider = null;
			int i;
			Vector3 characterPosition = transform.position;
			int collidersCount = 0;

			float cameraHeight = mainCamera.orthographicSize;
			float cameraWidth = cameraHeight * mainCamera.aspect;
			// orthographicSize is half the view height, so cameraWidth is half the view width.
			// With size 5 and aspect 2, the radius starts at 1.25 and is doubled before each
			// query, giving queries at 2.5, 5, 10 and 20 before the loop breaks.
			float searchRadius = cameraWidth / 8;

			// Keeps searching while there are no hits or none of the hits is a live IKillable.
			while (collidersCount == 0 || !nearestEnemies.Take(collidersCount).Any(IsAliveKillable))
			{
				if (searchRadius > cameraWidth)
				{
					break;
				}

				searchRadius *= 2;

				collidersCount = Physics2D.OverlapCircleNonAlloc(characterPosition, searchRadius, nearestEnemies, TargetLayerMask);
			}

			// The rectangle fallback runs only when the last circle found nothing at all. If it
			// found only dead enemies, the loop below picks nothing and the method returns.
			if (collidersCount == 0)
			{
				// The corners are inset by Offset pixels from the screen edges, with the
				// horizontal inset scaled by the aspect ratio.
				var min = (Vector2)mainCamera.ScreenToWorldPoint(new Vector2(Offset * mainCamera.aspect, Offset));
				var max = (Vector2)mainCamera.ScreenToWorldPoint(new Vector2(Screen.width - Offset * mainCamera.aspect, Screen.height - Offset));

				collidersCount = Physics2D.OverlapAreaNonAlloc(min, max, nearestEnemies, TargetLayerMask);
				if (collidersCount == 0)
				{
					return;
				}
			}

			float minSqrDist = float.MaxValue;
			for (i = 0; i < collidersCount; i++)
			{
				// Distance is measured in the XY plane only, because of the Vector2 cast.
				float sqrDistance = ((Vector2)(nearestEnemies[i].transform.position - characterPosition)).sqrMagnitude;
				if (sqrDistance < minSqrDist)
				{
					// The component is looked up only for a closer candidate. Colliders with no
					// IKillable, or with a dead one, are passed over.
					var killable = nearestEnemies[i].GetComponent<IKillable>();
					if (killable != null && killable.IsAlive)
					{
						minSqrDist = sqrDistance;
						targetCollider = nearestEnemies[i];
					}
				}
			}
			if (targetCollider == null)
			{
				// Returning here leaves the previous target in place.
				return;
			}
			target = targetCollider.GetComponent<IKillable>();

			this.target = target.IsAlive
				? target
				: null;
			if (target != null)
			{
				lastSelectionTime = Time.time;
			}
		}

		/// <summary>
		/// Predicate for the search loop; it is false for colliders that have no IKillable.
		/// </summary>
		private bool IsAliveKillable(Collider2D enemy)
		{
			var killable = enemy.GetComponent<IKillable>();
			if (killable == null)
			{
				return false;
			}
			return killable.IsAlive;
		}
	}
}
