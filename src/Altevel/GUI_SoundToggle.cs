/*
 * Binds a toggle to the AmSettings sound flag: the toggle starts from the stored value and writes
 * each change back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_SoundToggle : GuiAutotoggle
	{
		public override void OnValueChanged(bool value)
		{
			Singleton<AmSettings>.Instance.IsSoundOn = value;
		}

		protected override void InitializeToggle()
		{
			toggle.isOn = Singleton<AmSettings>.Instance.IsSoundOn;
		}
	}
}
