using UnityEngine;

namespace Altevel
{
	public class GuiBattlezoneManager : Singleton<GuiBattlezoneManager>
	{
		[HideInInspector]
		public Afterpause AfterpauseGui;
		[HideInInspector]
		public GUI_GameOver GameOverGui;

		protected override void Awake()
		{
			base.Awake();
			// Passing true also finds Afterpause while its object is inactive.
			AfterpauseGui = GetComponentInChildren<Afterpause>(true);
			GameOverGui = GetComponentInChildren<GUI_GameOver>(true);
		}

		protected virtual void Start()
		{
			// At zero health the revive offer opens before the player dies.
			Singleton<Player>.Instance.Killed += (sender, killer) => Singleton<SecondBreath>.Instance.Show();
			// After the death the run's result shows.
			// (A mission's end is its MissionController's.)
			if (GameOverGui != null)
			{
				Singleton<Player>.Instance.Died += (sender, killer) => GameOverGui.gameObject.SetActive(true);
			}
		}
	}
}
