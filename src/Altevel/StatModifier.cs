/*
 * A named bonus that changes one stat type. Activate records the owner, registers through Pick and
 * switches the object on. OnDisable removes it from its owner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
	public class StatModifier : Modifier, IBonus
	{
		public TypeOfStat Stat;
		public string Name;

		public Player Owner { get; protected set; }

		protected virtual void OnDisable()
		{
			if (Owner != null)
				Owner.Remove(this);
		}

		/// <summary>
		/// Adds up the percent values of the modifiers that match the parameter's stat and stores
		/// the sum as a fraction; for example, 10 and 15 give 0.25. The result replaces
		/// AdditionalCoef rather than adding to it.
		/// </summary>
		public static void Modify<T>(Parameter<T> parameter, List<StatModifier> modifiers)
		{
			var totalCoef = 0f;
			foreach (var modifier in modifiers)
			{
				if (modifier.Stat != parameter.StatType)
					continue;

				totalCoef += modifier.Modify() / 100.0f;
			}
			parameter.AdditionalCoef = totalCoef;
		}

		public virtual void Activate(Player player)
		{
			Owner = player;
			Owner.Pick(this);

			if (!gameObject.activeSelf)
				gameObject.SetActive(true);
		}

		public string GetName()
		{
			return Name;
		}
	}
}
