/*
 * Base class for a toggle bound to one setting. Start caches the Toggle, subscribes
 * OnValueChanged, and then lets the subclass set the starting state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public abstract class GuiAutotoggle : MonoBehaviour
	{
		protected Toggle toggle;

		protected virtual void Start()
		{
			toggle = GetComponent<Toggle>();
			toggle.onValueChanged.AddListener(OnValueChanged);
			// The listener is already attached, so if this changes isOn the new value is written
			// straight back to the setting.
			InitializeToggle();
		}

		public abstract void OnValueChanged(bool value);

		protected abstract void InitializeToggle();
	}
}
