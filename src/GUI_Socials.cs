/*
 * Posts a screenshot to a social network and shows the result popups. Buttons first set the
 * screenshot type through SetScreenshotType, then call PostScreenshot with a network name. The
 * post runs through the child ScreenshotToVk component, which reports back to PostResult. The last
 * network name is kept so that Repeat can retry the same post.
 */
using Assets.Scripts;
using GameSystems.Achievements;
using UnityEngine;

[Altevel.SingletonPrefab("[Resource]Socials")]
public class GUI_Socials : Altevel.Singleton<GUI_Socials>
{
	public GameObject Popup;
	public GameObject PopupConnecting;
	public GameObject PopupResultFail;
	public GameObject PopupResultSuccess;

	private ScreenshotToVk socialVk;
	private string lastPostRequestNetwork;
	private ScreenshotType currentScreenshotType;

	protected override void Awake()
	{
		base.Awake();
		// Looked up once here. PostScreenshot uses it on each "Vk" request.
		socialVk = GetComponentInChildren<ScreenshotToVk>();
	}

	public void PopupSetActive(bool value)
	{
		Popup.SetActive(value);
	}

	public void Repeat()
	{
		PostScreenshot(lastPostRequestNetwork);
	}

	public void PostScreenshot(string network)
	{
		// Stored before the check, so Repeat retries even a name that posts nothing.
		lastPostRequestNetwork = network;
		// Only "Vk" starts a post. Any other name is recorded and then does nothing.
		if (network == "Vk")
		{
			socialVk.PostScreenshot(currentScreenshotType, PostResult);
		}
	}

	private void PostResult(bool isSucceed)
	{
		Altevel.Logger.Log("PostResult - " + isSucceed);
		if (isSucceed)
		{
			// Both outcomes close the connecting popup before opening the result popup.
			PopupConnecting.SetActive(false);
			PopupResultSuccess.SetActive(true);
			// The ShareScreenshot achievement is unlocked only after a successful post.
			AchievUserData.UnlockAchievement((int) AchievementType.ShareScreenshot);
		}
		else
		{
			PopupConnecting.SetActive(false);
			PopupResultFail.SetActive(true);
		}
	}

	private ScreenshotType GetScreenshotType()
	{
		// Session on the game-over scene and Records elsewhere.
		return Application.loadedLevelName == SceneUtils.GameOverScene ? ScreenshotType.Session : ScreenshotType.Records;
	}

	public void SetScreenshotType(ScreenshotType screenshotType)
	{
		currentScreenshotType = screenshotType;
	}
}
