/*
 * Holds the icon sprite that GUI_Bonus displays for a bonus object carrying this component.
 */
using UnityEngine;

namespace Altevel
{
	public class GUIContainer : MonoBehaviour
	{
		public Sprite IcoUI;
	}
}
