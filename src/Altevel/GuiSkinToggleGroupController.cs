/*
 * Keeps the skin toggles in step with SkinSelection. On enable it switches on the toggle for the
 * selected skin, and after that a toggle the user turns on becomes the new selected skin.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GuiSkinToggleGroupController : GUI_ToggleGroupController<GuiAmSkin>
	{
		/// <summary>
		/// False during base.OnEnable and until the selected toggle has been set, so the enable
		/// callbacks fired meanwhile do not change the selection.
		/// </summary>
		private bool initialized;

		protected override void OnEnable()
		{
			base.OnEnable();
			// First throws if no toggle's GuiAmSkin matches the selected skin.
			Toggle toggle = toggles.First(x => x.GetComponent<GuiAmSkin>().SkinType == Singleton<SkinSelection>.Instance.SelectedSkin);
			toggle.isOn = true;
			initialized = true;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			initialized = false;
		}

		protected override void OnToggleEnable(GuiAmSkin component)
		{
			if (!initialized)
			{
				return;
			}
			Singleton<SkinSelection>.Instance.SelectedSkin = component.SkinType;
		}

		protected override void OnToggleDisable(GuiAmSkin component)
		{
		}		
	}
}
