/*
 * Keeps the settings toggles and nickname field in sync with PlayerGameSettings. Update copies the
 * stored values into all four toggles every frame, so each must be assigned. The change handlers
 * write toggle, nickname and skin values back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Settings : MonoBehaviour
    {
        [Header("IngameSettings")]
        public SpriteSwapToggle SoundToggle;
        public SpriteSwapToggle VibroToggle;

        [Header("OutgameSettings")]
        public SpriteSwapToggle AimToggle;
        public SpriteSwapToggle BloodToggle;
        public InputField NicknameInput;

        public void OnEnable()
        {
            // The nickname field is optional and loaded only on enable, so the frame loop never
            // overwrites what is being typed.
            if (this.NicknameInput != null)
            {
                this.NicknameInput.text = PlayerGameSettings.Nickname;
            }
        }

        private void Update()
        {
            // Any toggle change that misses its handler is reverted the next frame.
            this.SoundToggle.isOn = PlayerGameSettings.IsSoundOn;
            this.VibroToggle.isOn = PlayerGameSettings.IsVibroOn;
            this.AimToggle.isOn = PlayerGameSettings.IsAutoAimOn;
            this.BloodToggle.isOn = PlayerGameSettings.IsBloodRed;
        }

        public void SoundValueChanged(bool value)
        {
            PlayerGameSettings.IsSoundOn = value;
        }

        public void VibroValueChanged(bool value)
        {
            PlayerGameSettings.IsVibroOn = value;
        }

        public void AimValueChanged(bool value)
        {
            PlayerGameSettings.IsAutoAimOn = value;
        }

        public void BloodValueChanged(bool value)
        {
            PlayerGameSettings.IsBloodRed = value;
        }

        public void NicknameChanged(string value)
        {
            PlayerGameSettings.Nickname = value;
        }

        public void PlayerSkinChanged(int value)
        {
            // The skin index is stored unchanged, with no range check here.
            PlayerGameSettings.PlayerSkin = value;
        }
    }
}
