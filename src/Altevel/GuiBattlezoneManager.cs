using UnityEngine;

namespace Altevel
{
	public class GuiBattlezoneManager : Singleton<GuiBattlezoneManager>
	{
		[HideInInspector]
		public Afterpause AfterpauseGui;

		protected override void Awake()
		{
			base.Awake();
			// Passing true also finds Afterpause while its object is inactive.
			AfterpauseGui = GetComponentInChildren<Afterpause>(true);
		}

		protected virtual void Start()
		{
			// At zero health the revive offer opens before the player dies.
			Singleton<Player>.Instance.Killed += (sender, killer) => Singleton<SecondBreath>.Instance.Show();
		}
	}
}
