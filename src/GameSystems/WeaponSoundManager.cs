/*
 * Plays a weapon-specific fire sound through the attached AudioSource each time the scene's Player
 * fires. Awake caches the source; Start finds the Player, subscribes to its switch and shoot
 * events, and loads the clip for the current weapon. A switch swaps the clip, and a shot restarts
 * playback.
 */
using Altevel;
using UnityEngine;

namespace GameSystems
{
    [RequireComponent(typeof(AudioSource))]
    public class WeaponSoundManager : MonoBehaviour
    {
        /// <summary>
        /// Closed subclass of the generic dictionary so Unity can serialize the weapon-type-to-clip
        /// map.
        /// </summary>
        [System.Serializable] public class CustomTypeDictionary : SerializableDictionary
            <TypeOfWeapon,AudioClip> { }
        private Player player;
        [SerializeField]
        public CustomTypeDictionary WeaponFireSounds = new CustomTypeDictionary();

        AudioSource source;

        protected virtual void Awake()
        {
            source = GetComponent<AudioSource>();
        }

        private void Player_WeaponShooted(Player sender, WeaponComponent args0, BulletComponent args1)
        {
            source.Stop();
            source.Play();
        }

        protected virtual void Start()
        {
            // Runs after Awake, so source is already cached before the clip is assigned.
            player = FindObjectOfType<Player>();
            player.WeaponSwitched += Player_WeaponSwitched;
            player.WeaponShooted += Player_WeaponShooted;
            source.clip = WeaponFireSounds[player.Weapon.WeaponType];
        }

        private void Player_WeaponSwitched(Player sender, WeaponComponent args)
        {
            source.clip = WeaponFireSounds[args.WeaponType];
        }
    }
}
