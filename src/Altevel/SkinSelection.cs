/*
 * Holds the selected skin, stores it in AmSettings.Skin and raises SelectedChanged when it
 * changes. Start loads the saved skin, falls back to _CharAstro if SkinManager reports it is not
 * opened, records it as the last played skin and announces it. The setter ignores a value equal to
 * the current one.
 */
using System;

namespace Altevel
{
	public class SkinSelection : Singleton<SkinSelection>
	{
		private ESkinType selectedSkin;
		/// <summary>
		/// Set only in Start, so it keeps the skin the session began with.
		/// </summary>
		private ESkinType lastSelectedSkin;

		public event Action<ESkinType> SelectedChanged;

		private void Start()
		{
			selectedSkin = Singleton<AmSettings>.Instance.Skin;

			if (!Singleton<SkinManager>.Instance.IsSkinOpened(selectedSkin))
			{
				selectedSkin = ESkinType._CharAstro;
			}

			lastSelectedSkin = selectedSkin;
			OnSelectedChanged();
		}

		public ESkinType SelectedSkin
		{
			get
			{
				return selectedSkin;
			}
			set
			{
				if (selectedSkin == value)
				{
					return;
				}
				selectedSkin = value;
				Singleton<AmSettings>.Instance.Skin = selectedSkin;
				OnSelectedChanged();
			}
		}

		/// <summary>
		/// Goes through the setter, so it saves and notifies only if the skin actually changes.
		/// </summary>
		public void ReturnToLastPlayedSkin()
		{
			SelectedSkin = lastSelectedSkin;
		}

		protected virtual void OnSelectedChanged()
		{
			if (SelectedChanged != null)
			{
				SelectedChanged(selectedSkin);
			}
		}
	}
}
