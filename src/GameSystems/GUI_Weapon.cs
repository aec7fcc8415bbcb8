/*
 * Shows the player's current weapon icon and an ammo bar. It subscribes to the player's
 * weapon-switch and reload events in Start. Update fills the bar from ammo when no reload is
 * running. During a reload, a coroutine fills the bar in ten steps instead.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Weapon : MonoBehaviour
    {
        [Serializable]
        public class CustomTypeDictionary : SerializableDictionary<TypeOfWeapon, Sprite> { }

        PlayerComponent player;
        public Image AmmoBar;
        public Image WeaponImage;
        public CustomTypeDictionary WeaponImagesDictionary;

        // Use this for initialization
        protected virtual void Start()
        {
            // Takes the first PlayerComponent in the scene. Start needs it to exist before it can
            // subscribe.
            player = FindObjectOfType<PlayerComponent>();
            player.WeaponSwitched += this.Player_WeaponSwitched;
            player.WeaponReloadStarted += this.Player_WeaponReloadStarted;

            // ValueNormalized is divided by 100, so it is read as a 0–100 value that maps onto the
            // 0–1 fill.
            AmmoBar.fillAmount = player.Weapon.Ammo.ValueNormalized / 100;
            WeaponImage.sprite = WeaponImagesDictionary[player.Weapon.WeaponType];
        }

        void Player_WeaponReloadStarted(PlayerComponent sender, WeaponComponent args0, float args1)
        {
            // Stops any running reload animation by name first, so that only one runs at a time.
            this.StopCoroutine("WeaponReloadingGuiCoroutime");
            StartCoroutine("WeaponReloadingGuiCoroutime", args1);
        }

        void Player_WeaponSwitched(PlayerComponent sender, WeaponComponent args)
        {
            WeaponImage.sprite = WeaponImagesDictionary[args.WeaponType];
        }

        protected virtual void Update()
        {
            // Leaves the bar to the reload coroutine while reloading.
            if (player.IsWeaponReloading)
                return;
            float fillAmount = player.Weapon.Ammo.ValueNormalized/100;
            AmmoBar.fillAmount = fillAmount;
        }

        IEnumerator WeaponReloadingGuiCoroutime(float reloadTime)
        {
            for (int i = 0; i < 10; i++)
            {
                // Each of the ten steps waits a tenth of the reload time. The fill shows 0, 0.1 …
                // 0.9 and never reaches 1 here.
                yield return new WaitForSeconds(reloadTime/10);
                // Stops early if the reload ends, and Update then takes the bar back.
                if (!player.IsWeaponReloading)
                    yield break;
                AmmoBar.fillAmount = i/10.0f;
            }
        }
    }
}
