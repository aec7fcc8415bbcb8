/*
 * Bar that shows the selected skin's value for one stat, with its maximum taken from SkinManager.
 * It animates to the new value when enabled and on every selection change.
 */
namespace Altevel
{
	public class GuiSkinParameterBar : GuiParameterBar
	{
		public TypeOfStat StatType = TypeOfStat.Fortune;

		protected override float GetMaxValue()
		{			
			return SkinManager.GetMaxValue(StatType);
		}

		protected void OnEnable()
		{
			OnSelectionChanged(Singleton<SkinSelection>.Instance.SelectedSkin);
			// This subscription is undone in OnDisable, so re-enabling does not add a second
			// handler.
			Singleton<SkinSelection>.Instance.SelectedChanged += OnSelectionChanged;
		}

		protected void OnDisable()
		{
			// Skips unsubscribing if SkinSelection has already been torn down.
			if (SingletonUtils.IsExist<SkinSelection>())
			{
				Singleton<SkinSelection>.Instance.SelectedChanged -= OnSelectionChanged;
			}
		}

		public void OnSelectionChanged(ESkinType skinType)
		{
			float value = Singleton<SkinManager>.Instance.GetSkinValue(StatType, skinType);
			SetValueAnimated(value);
		}
	}
}
