/*
 * Binds a UI toggle to the vibration setting in AmSettings, both reading it and writing it back.
 */
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_VibroToggle : GuiAutotoggle
	{
		public override void OnValueChanged(bool value)
		{
			Singleton<AmSettings>.Instance.IsVibroOn = value;
		}

		protected override void InitializeToggle()
		{
			toggle.isOn = Singleton<AmSettings>.Instance.IsVibroOn;
		}
	}
}
