/*
 * Keeps GuiObject hidden until GameStatManager reports a new playtime record, then shows it. After
 * that, isReceived stops the polling in Update.
 */
using UnityEngine;

namespace Altevel
{
	public class GUI_NewPlaytimeRecord : MonoBehaviour
	{
		bool isReceived;
		public GameObject GuiObject;

		protected virtual void Awake()
		{
			GuiObject.SetActive(false);
		}

		protected virtual void Update()
		{
			if (isReceived)
				return;

			var isRecord = Singleton<GameStatManager>.Instance.IsNewPlaytimeRecord;
			if (!isRecord)
				return;

			isReceived = true;
			GuiObject.SetActive(true);
		}
	}
}
