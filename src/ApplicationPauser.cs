using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ApplicationPauser : MonoBehaviour
{
	Button pauseButton;

	void Start()
	{
		// Needs a child Button named exactly "Pause"; First throws when there is none.
		pauseButton = GetComponentsInChildren<Button>().First(x => x.name == "Pause");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// если игра уже на паузе
		if (Time.timeScale == 0f)
			return;

		if (pauseStatus) // всплывающее событие на паузу
		{
			pauseButton.onClick.Invoke();
		}
	}
}
