/*
 * After waiting Delay seconds from Start, drops the configured weapon at the fixed Position, but
 * only if the store reports that weapon as opened.
 */
using System.Collections;
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine;

public class SpecialWeaponDropper : MonoBehaviour
{
	public TypeOfWeapon Weapon;
	public Vector2 Position;

	public float Delay;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(Delay);

		var isOpened = Store.Instance.IsWeaponOpened(Weapon);
		
		if (isOpened)
		{
			DropManager.Instance.DropWeapon(Weapon, Position);
		}
	}
}
