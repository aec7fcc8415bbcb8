/*
 * Shows the nickname stored in AmSettings in this object's Text: the Text is fetched in Awake and
 * filled in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_NicknameBattlezone : MonoBehaviour
	{
		Text nicknameTextField;

		protected virtual void Awake()
		{
			nicknameTextField = GetComponent<Text>();
		}

		protected virtual void Start()
		{
			nicknameTextField.text = Singleton<AmSettings>.Instance.Nickname;
		}
	}
}
