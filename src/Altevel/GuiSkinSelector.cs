/*
 * Base class for a component tied to one skin; each subclass decides whether that skin is
 * unlocked.
 */
using UnityEngine;

namespace Altevel
{
	public abstract class GuiSkinSelector : MonoBehaviour
	{
		public ESkinType Skin;

		public abstract bool IsUnlocked();
	}
}
