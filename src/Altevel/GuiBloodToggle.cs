/*
 * Binds a UI toggle to the red-blood setting in AmSettings, both reading it and writing it back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GuiBloodToggle : GuiAutotoggle
	{ 
		public override void OnValueChanged(bool value)
		{
			Singleton<AmSettings>.Instance.IsBloodRed = value;
		}

		protected override void InitializeToggle()
		{
			toggle.isOn = Singleton<AmSettings>.Instance.IsBloodRed;
		}
	}
}
