using UnityEngine;

namespace Altevel
{
	/// <summary>
	/// Base bonus value: returns Magnitude, negated when the modification is being reversed.
	/// </summary>
	public class Modifier : MonoBehaviour
	{
		public float Magnitude;

		/// <summary>
		/// Реализовать целевые вычисления для бонуса
		/// </summary>
		/// <param name="isReverseModification">Если используется для отмены бонуса - будет инвертировано</param>
		/// <returns>Числовое значение модификации</returns>
		public virtual float Modify(bool isReverseModification = false)
		{
			return Modify(Magnitude, isReverseModification);
		}

		/// <summary>
		/// Returns the negated value, so Modify plus Unmodify sums to zero.
		/// </summary>
		public float Unmodify()
		{
			return Modify(isReverseModification: true);
		}

		/// <summary>
		/// Magnitude 5 gives 5, or -5 when reversing.
		/// </summary>
		public static float Modify(float magnitude, bool isReverseModification = false)
		{
			if (isReverseModification)
				magnitude = -magnitude;

			return magnitude;
		}
	}

	/// <summary>
	/// Abstract counterpart for subclasses that supply their own calculation.
	/// </summary>
	public abstract class ModifierBase : MonoBehaviour
	{
		public float Magnitude;

		/// <summary>
		/// Реализовать целевые вычисления для бонуса
		/// </summary>
		/// <param name="isReverseModification">Если используется для отмены бонуса - будет инвертировано</param>
		/// <returns>Числовое значение модификации</returns>
		public abstract float Modify(bool isReverseModification = false);

		public abstract float Unmodify();
	}
}
