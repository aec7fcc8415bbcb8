/*
 * A skin selector carrying a Cost value that always reports itself as locked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_BuyableSkinSelector : GuiSkinSelector
	{
		public float Cost = 999;

		public override bool IsUnlocked()
		{
			return false;
		}
	}
}
