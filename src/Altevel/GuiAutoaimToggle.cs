/*
 * Binds a UI toggle to the auto-aim setting in AmSettings and calls PlayerPrefs.Save after every
 * change.
 */
using UnityEngine;

namespace Altevel
{
	public class GuiAutoaimToggle : GuiAutotoggle
	{
		public override void OnValueChanged(bool value)
		{
			Singleton<AmSettings>.Instance.IsAutoAimOn = value;
			PlayerPrefs.Save();
		}

		protected override void InitializeToggle()
		{
			toggle.isOn = Singleton<AmSettings>.Instance.IsAutoAimOn;
		}
	}
}
