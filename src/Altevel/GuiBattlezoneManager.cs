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
	}
}
