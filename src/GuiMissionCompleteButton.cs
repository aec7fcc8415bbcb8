/*
 * Button that asks the Cheats singleton to complete the current mission at once.
 */
using UnityEngine;

public class GuiMissionCompleteButton : Altevel.AutocacheButton
{
	protected override void OnButtonClick()
	{
		Altevel.Singleton<Cheats>.Instance.CompleteMissionNow();
	}
}
