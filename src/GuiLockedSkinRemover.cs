/*
 * When clicked, switches the selection back to the last played skin if the selected skin is not
 * opened.
 */
using UnityEngine;

public class GuiLockedSkinRemover : Altevel.AutocacheButton
{
	protected override void OnButtonClick()
	{
		var isOpened = Altevel.Singleton<Altevel.SkinManager>.Instance.IsSkinOpened(Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);

		if (!isOpened)
		{
			Altevel.Singleton<Altevel.SkinSelection>.Instance.ReturnToLastPlayedSkin();
		}
	}
}
