/*
 * Keeps player settings in static fields shared by every instance. Each setter writes its value to
 * PlayerPrefs, and Awake reads stored values back over the defaults. Booleans are stored as
 * strings and the skin as an int. Each frame it pauses all audio while sound is off and keeps
 * AutoTargeter in line with the auto-aim setting.
 */
namespace GameSystems
{
	using UnityEngine;

	public class PlayerGameSettings : MonoBehaviour
	{
		[Header("OutgameSettings")]
		public AudioListener Listener;
		public AutoTargeter AutoTargeter;
		/// <summary>
		/// Static, so values outlive the instance, and these defaults hold until Awake finds a
		/// stored key.
		/// </summary>
		private static bool isSoundOn = true;
		private static bool isVibroOn = true;
		private static bool isAutoAimOn;
		private static bool isBloodRed;
		private static string nickname = "Player_007";
		private static int skin;

		public static bool IsSoundOn
		{
			get
			{
				return isSoundOn;
			}
			set
			{
				isSoundOn = value;
				// bool.ToString writes "True" or "False", which Awake reads back with
				// bool.TryParse.
				PlayerPrefs.SetString("IsSoundOn", value.ToString());
			}
		}

		public static bool IsVibroOn
		{
			get
			{
				return isVibroOn;
			}
			set
			{
				isVibroOn = value;
				PlayerPrefs.SetString("IsVibroOn", value.ToString());
			}
		}

		public static bool IsAutoAimOn
		{
			get
			{
				return isAutoAimOn;
			}
			set
			{
				isAutoAimOn = value;
				PlayerPrefs.SetString("IsAutoAimOn", value.ToString());
			}
		}

		public static bool IsBloodRed
		{
			get
			{
				return isBloodRed;
			}
			set
			{
				isBloodRed = value;
				PlayerPrefs.SetString("IsBloodRed", value.ToString());
			}
		}

		public static string Nickname
		{
			get
			{
				return nickname;
			}
			set
			{
				nickname = value;
				PlayerPrefs.SetString("Nickname", value);
			}
		}

		public static int PlayerSkin
		{
			get
			{
				return skin;
			}
			set
			{
				skin = value;
				PlayerPrefs.SetInt("PlayerSkin", value);
			}
		}

		private void Awake()
		{
			bool isSoundOnTemp;
            bool isVibroOnTemp;
            bool isAutoAimOnTemp;
            bool isBloodRedTemp;
			// A missing key or an unparsable string keeps the current value rather than resetting
			// it.
			if (PlayerPrefs.HasKey("IsSoundOn") && bool.TryParse(PlayerPrefs.GetString("IsSoundOn"), out isSoundOnTemp))
			{
				isSoundOn = isSoundOnTemp;
			}

			if (PlayerPrefs.HasKey("IsVibroOn") && bool.TryParse(PlayerPrefs.GetString("IsVibroOn"), out isVibroOnTemp))
			{
				isVibroOn = isVibroOnTemp;
			}

			if (PlayerPrefs.HasKey("IsAutoAimOn") && bool.TryParse(PlayerPrefs.GetString("IsAutoAimOn"), out isAutoAimOnTemp))
			{
				isAutoAimOn = isAutoAimOnTemp;
			}

			if (PlayerPrefs.HasKey("IsBloodRed") && bool.TryParse(PlayerPrefs.GetString("IsBloodRed"), out isBloodRedTemp))
			{
				isBloodRed = isBloodRedTemp;
			}

			if (PlayerPrefs.HasKey("Nickname"))
			{
				nickname = PlayerPrefs.GetString("Nickname");
			}

			if (PlayerPrefs.HasKey("PlayerSkin"))
			{
				skin = PlayerPrefs.GetInt("PlayerSkin", 0);
			}
		}

		private void Update()
		{
			// AudioListener.pause is global, so this silences all audio, not only Listener.
			AudioListener.pause = !PlayerGameSettings.IsSoundOn;

			// SetActiveAutoTarget is called only while the component's enabled state differs from
			// the setting.
			if (this.AutoTargeter != null && this.AutoTargeter.enabled != PlayerGameSettings.IsAutoAimOn)
			{
				this.AutoTargeter.SetActiveAutoTarget(PlayerGameSettings.IsAutoAimOn);
			}
		}
	}
}
