using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
	/// <summary>Класс для управления загрузками сцен</summary>
	public class GUI_SceneManager : MonoBehaviour
	{
		/// <summary>Загружает сцену главного меню</summary>
		public void LoadMainMenu()
		{
			// The time scale is reset before every load, because pause leaves it changed and it
			// carries across scenes.
			Time.timeScale = 1;
			Application.LoadLevel(SceneUtils.MainMenuScene);
		}

		/// <summary>Загружает сцену боевой зоны</summary>
		public void LoadBattlezone()
		{
			Time.timeScale = 1;
            // The battle zone goes through the loading scene.
            Application.LoadLevel(SceneUtils.LoadingScene);
		}

		/// <summary>Загружает сцену конца игры</summary>
		public void LoadGameOver()
		{
			Time.timeScale = 1;
			Application.LoadLevel(SceneUtils.GameOverScene);
		}
	}
}
