using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameSystems;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_Perks : MonoBehaviour
	{
		/// <summary>
		/// The bar has seven steps: three activations fill 3/7, and seven or more fill it
		/// completely.
		/// </summary>
		const float oneBarSize = 1 / 7.0f;

		[Header("GUI")]
		public GameObject PerkSelectionButton;
		public GameObject PerkSelectionPopup;
		public Afterpause Afterpause;

		public GameObject[] PerkPanels;

		PerksManager perksManager;
		Player player;

		Perk[] supposedPerks;

		protected void Start()
		{
			perksManager = FindObjectOfType<PerksManager>();
			player = FindObjectOfType<Player>();
			player.Killed += Player_Killed;
			perksManager.NewPerkAvailable += PerksManager_NewPerkAvailable;
		}

		void PerksManager_NewPerkAvailable(PerksManager sender)
		{
			// A dead player gets no perk prompt.
			if (!player.IsAlive)
				return;

			PerkSelectionButton.SetActive(true);
			// Clicks the button in code, so its configured handlers run as they would on a real
			// press.
			PerkSelectionButton.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
		}

		void Player_Killed(IKillable sender, IDamageDealer args)
		{
			// Death closes the perk button and popup and hides any Afterpause overlay.
			PerkSelectionButton.SetActive(false);
			PerkSelectionPopup.SetActive(false);

			if (Afterpause.gameObject.activeSelf)
			{
				Afterpause.Hide();
			}
		}

		public void ShowPerksButton()
		{
			// генерируем массив перков для селекшн борда
			supposedPerks = perksManager.PrepareSupposedPerks();
			// проставляем для них модели
			PrepareGui(supposedPerks);
			// показываем саму панель
			PerkSelectionPopup.SetActive(true);
			Singleton<TimeManager>.Instance.SetPause();
			Singleton<EscapeKey>.Instance.DeactivateEscapeKey();
		}

		public void SelectionButtonPressed(int buttonIndex)
		{
			// buttonIndex must match a prepared slot; null slots keep their panels hidden.
			perksManager.ApplyPerk(supposedPerks[buttonIndex]);

			// если еще есть перки для продвижения
			if (perksManager.AvailablePerks > 0)
			{
				// генерируем новый массив перков для селекшн борда 
				supposedPerks = perksManager.PrepareSupposedPerks();
				// обновляем гуи
				PrepareGui(supposedPerks);
			}
			else
			{
				Afterpause.Show();
				StartCoroutine(DisableDelayed());
				Singleton<EscapeKey>.Instance.ActivateEscapeKey();
			}
		}

		public IEnumerator DisableDelayed()
		{
			// стабильно выключается ровно на следующем кадре - делаем задержку для лучшей функциональности
			yield return null;

			PerkSelectionPopup.SetActive(false);
		}

		// виды на GUI:
		void PrepareGui(Perk[] supposedPerks)
		{
			// все панели скрываем 
			for (int i = 0; i < PerkPanels.Length; i++)
			{
				PerkPanels[i].SetActive(false);
			}

			// supposedPerks must not be longer than PerkPanels; a null entry leaves its panel
			// hidden.
			for (int i = 0; i < supposedPerks.Length; i++)
			{
				var perk = supposedPerks[i];
				if (perk != null)
				{
					// включаем их
					PerkPanels[i].SetActive(true);
					// получаем две картинки перка
					// спрайт самого перка
					var icon = PerkPanels[i].GetComponentsInChildren<Image>(true).FirstOrDefault(x => x.name == "PerkImage");
					// его прогресс бар
					var bar = PerkPanels[i].GetComponentsInChildren<Image>(true).FirstOrDefault(x => x.name == "ProgressBar");
					// настраиваем
					icon.sprite = perk.Sprite;
					bar.fillAmount = Mathf.Clamp01(perk.ActivationCount * oneBarSize);
				}
			}
		}
	}
}
