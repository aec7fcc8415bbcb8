/*
 * A stat modifier that stacks. Each Activate raises ActivationCount, and Modify scales Magnitude
 * by that count; for example, magnitude 5 after three activations yields 15. Disabling clears the
 * owner and resets the count to zero.
 */
using UnityEngine;

namespace Altevel
{
	public class Perk : StatModifier, IPerk
	{
		public int ActivationCount;

		public Sprite Sprite;

		public override void Activate(Player player)
		{
			ActivationCount++;
			base.Activate(player);
		}

		public void SetName(string perkName)
		{
			Name = perkName;
		}

		public override float Modify(bool isReverseModification = false)
		{
			return Modify(Magnitude * ActivationCount, isReverseModification);		}

		protected override void OnDisable()
		{
			base.OnDisable();

			Owner = null;
			ActivationCount = 0;
		}
	}
}
