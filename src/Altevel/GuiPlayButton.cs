/*
 * Button that opens the mode-selection popup when clicked.
 */
namespace Altevel
{
	public class GuiPlayButton : AutocacheButton
	{
		protected override void OnButtonClick()
		{
			Singleton<SelectModePopup>.Instance.Show();
		}
	}
}
