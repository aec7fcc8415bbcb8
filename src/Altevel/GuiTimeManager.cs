/*
 * Forwards pause and resume calls to the TimeManager singleton through a component that scene
 * objects can reference.
 */
using UnityEngine;

namespace Altevel
{
	public class GuiTimeManager : MonoBehaviour
	{
		public void SetPause()
		{
			Singleton<TimeManager>.Instance.SetPause();
		}

		public void ResetPause()
		{
			Singleton<TimeManager>.Instance.ResetPause();
		}
	}
}
