/*
 * Finds the hand and weapon mount transforms inside a skin prefab by child name. Each property
 * searches all descendants, inactive ones included, on first use and caches the first match. The
 * search repeats on every access while nothing is found or the cached object was destroyed, since
 * Unity's null check treats destroyed objects as null.
 */
using System.Linq;
using UnityEngine;

namespace Altevel
{
	public class SkinComponent : MonoBehaviour
	{
		/// <summary>
		/// These names must match the child objects in the skin prefab exactly.
		/// </summary>
		private const string LEFT_HAND = "LeftHand";
		private const string LEFT_HAND1= "LeftHand1";
		private const string RIGHT_HAND = "RightHand";
		private const string WEAPONS = "Weapons";
		
		private Transform leftHand;
		private Transform leftHand1;
		private Transform rightHand;
		private Transform weaponsPosition;

		public Transform LeftHand
		{
			get
			{
				if (leftHand == null)
				{
					leftHand = GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == LEFT_HAND);
				}
				return leftHand;
			}
		}
		
		public Transform LeftHand1
		{
			get
			{
				if (leftHand1 == null)
				{
					leftHand1 = GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == LEFT_HAND1);
				}
				return leftHand1;
			}
		}
		
		public Transform RightHand
		{
			get
			{
				if (rightHand == null)
				{
					rightHand = GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == RIGHT_HAND);
				}
				return rightHand;
			}
		}
		
		public Transform WeaponsPosition
		{
			get
			{
				if (weaponsPosition == null)
				{
					weaponsPosition = GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == WEAPONS);
				}
				return weaponsPosition;
			}
		}
	}
}
