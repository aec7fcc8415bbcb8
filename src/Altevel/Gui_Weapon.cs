/*
 * Shows the current weapon's icon and ammo bar for the Player found in the scene. Start subscribes
 * to the weapon-switch and reload events and sets the starting icon and fill. Update eases the bar
 * toward the ammo level but stands aside while the weapon reloads; during a reload a coroutine
 * fills the bar from 0 over the scaled reload time. A weapon switch fills the bar, stops any
 * reload animation and swaps the icon.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Altevel
{
    public class GUI_Weapon : MonoBehaviour
    {
        private Player player;
        public Image AmmoBar;
        public Image WeaponImage;
        
		public CustomTypeDictionary WeaponImagesDictionary;

        protected virtual void Start()
        {
            player = FindObjectOfType<Player>();

            player.WeaponSwitched += Player_WeaponSwitched;
            player.WeaponReloadStarted += Player_WeaponReloadStarted;

            // The ammo value is divided by 100 to bring it into the 0–1 fill range.
            AmmoBar.fillAmount = player.Weapon.Ammo.ValueNormalized / 100f;
            WeaponImage.sprite = WeaponImagesDictionary[player.Weapon.WeaponType];
        }

        private void Player_WeaponReloadStarted(Player sender, WeaponComponent weapon, float reloadTime)
        {
            StopAllCoroutines();
            // Started by name, so the string must match the coroutine's method name. The duration
            // is the weapon's ReloadTime divided by the player's reload speed, so 2 s at speed
            // 1.25 lasts 1.6 s.
            StartCoroutine("WeaponReloadingGuiCoroutime", weapon.ReloadTime / sender.ReloadSpeed.Amount);
        }

        private void Player_WeaponSwitched(Player sender, WeaponComponent args)
        {
            AmmoBar.fillAmount = 1f;
            
            StopAllCoroutines();
            
            WeaponImage.sprite = WeaponImagesDictionary[args.WeaponType];
        }

        protected virtual void Update()
        {
            if (player.IsWeaponReloading)
            {
                return;
            }
            const float k = 0.15f;
            // Closes 15% of the remaining gap each frame, for example 1.0 toward 0.5 gives 0.925
            // and then about 0.861, so the speed depends on frame rate.
            AmmoBar.fillAmount = Mathf.Lerp(AmmoBar.fillAmount, player.Weapon.Ammo.ValueNormalized / 100f, k);
        }

        private IEnumerator WeaponReloadingGuiCoroutime(float reloadTime)
        {
            float startTime = Time.time;
            // Mathf.Lerp clamps t, so the bar stays full if the reload outlasts the computed time.
            while (player.IsWeaponReloading)
            {
                AmmoBar.fillAmount = Mathf.Lerp(0f, 1f, (Time.time - startTime) / reloadTime);
                yield return null;
            }
        }

        /// <summary>
        /// Non-generic subclass marked Serializable, so the field above has a concrete type that
        /// Unity can serialize.
        /// </summary>
        [Serializable]
        public class CustomTypeDictionary : 
            SerializableDictionary<TypeOfWeapon, Sprite> {}
    }
}
