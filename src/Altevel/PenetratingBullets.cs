/*
 * A named bonus whose Activate records the player as owner and registers itself through Pick. When
 * disabled, it removes itself from that owner and clears Owner, so a later disable without a new
 * activation does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
	public class PenetratingBullets : MonoBehaviour, IBonus
	{
		public string Name = "Penetration";

		public Player Owner
		{
			get;
			private set;
		}

		public void Activate(Player player)
		{
			Owner = player;
			Owner.Pick(this);
		}

		public string GetName()
		{
			return this.Name;
		}

		protected virtual void OnDisable()
		{
			if (Owner == null)
				return;

			Owner.Remove(this);
			Owner = null;
		}
	}
}
