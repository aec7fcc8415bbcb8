/*
 * Each setter stores its value in PlayerPrefs at once, and Save adds the language and calls
 * PlayerPrefs.Save. Awake loads the fields directly, bypassing the setters, so it has to apply the
 * sound setting itself.
 */
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The player's options, kept in PlayerPrefs under the keys of the older PlayerGameSettings
    /// (bools as "True"/"False" text, the skin as an int). Sound is applied to the audio
    /// listener; Save also keeps the current language, and Awake restores it.
    /// </summary>
    public class AmSettings : Singleton<AmSettings>
    {
        private const string LANGUAGE_KEY = "Language";

        private bool isSoundOn = true;
        private bool isVibroOn = true;
        private bool isAutoAimOn;
        private bool isBloodRed;
        /// <summary>
        /// Nickname has no setter, so this default stays unless a "Nickname" key is stored.
        /// </summary>
        private string nickname = "Player_007";
        private ESkinType skin;

        public bool IsSoundOn
        {
            get { return this.isSoundOn; }
            set
            {
                this.isSoundOn = value;
                // bool.ToString gives "True" or "False", which Load's bool.TryParse reads back.
                PlayerPrefs.SetString("IsSoundOn", value.ToString());
                // Turning sound off pauses all audio through the listener instead of muting single
                // sources.
                AudioListener.pause = !value;
            }
        }

        public bool IsVibroOn
        {
            get { return this.isVibroOn; }
            set
            {
                this.isVibroOn = value;
                PlayerPrefs.SetString("IsVibroOn", value.ToString());
            }
        }

        public bool IsAutoAimOn
        {
            get { return this.isAutoAimOn; }
            set
            {
                this.isAutoAimOn = value;
                PlayerPrefs.SetString("IsAutoAimOn", value.ToString());
            }
        }

        public bool IsBloodRed
        {
            get { return this.isBloodRed; }
            set
            {
                this.isBloodRed = value;
                PlayerPrefs.SetString("IsBloodRed", value.ToString());
            }
        }

        public string Nickname
        {
            get { return this.nickname; }
        }

        public ESkinType Skin
        {
            get { return this.skin; }
            set
            {
                this.skin = value;
                PlayerPrefs.SetInt("PlayerSkin", (int)value);
            }
        }

        public void Save()
        {
            PlayerPrefs.SetString(LANGUAGE_KEY, Lean.LocalizationInfo.CurrentCulture);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A key that is missing or does not parse leaves the default in place.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            this.isSoundOn = Load("IsSoundOn", this.isSoundOn);
            this.isVibroOn = Load("IsVibroOn", this.isVibroOn);
            this.isAutoAimOn = Load("IsAutoAimOn", this.isAutoAimOn);
            this.isBloodRed = Load("IsBloodRed", this.isBloodRed);
            this.nickname = PlayerPrefs.GetString("Nickname", this.nickname);
            // Unlike the other fields, a missing skin key gives enum value 0 rather than the
            // field's current value.
            this.skin = (ESkinType)PlayerPrefs.GetInt("PlayerSkin", 0);

            // The language is applied only if one was saved, so otherwise the localization keeps
            // its own culture.
            if (PlayerPrefs.HasKey(LANGUAGE_KEY))
            {
                Lean.LocalizationInfo.CurrentCulture = PlayerPrefs.GetString(LANGUAGE_KEY);
            }

            // This is needed because the fields above were set without going through the IsSoundOn
            // setter.
            AudioListener.pause = !this.isSoundOn;
        }

        private static bool Load(string key, bool defaultValue)
        {
            bool value;
            // A missing key yields an empty string, which does not parse, so the default is
            // returned.
            return bool.TryParse(PlayerPrefs.GetString(key, string.Empty), out value) ? value : defaultValue;
        }
    }
}
