/*
 * Plays the PlayerDeath clip on the required AudioSource when the assigned Player raises Killed.
 * Player must be set before Awake subscribes.
 */
namespace GameSystems
{
	using Altevel;
	using UnityEngine;

	[RequireComponent(typeof(AudioSource))]
	public class PlayerSoundManager : MonoBehaviour
	{
		public Player Player;

		public AudioClip PlayerDeath;

		private AudioSource source;

		public void Awake()
		{
			this.source = this.GetComponent<AudioSource>();
			this.Player.Killed += this.Player_Killed;
		}

		private void Player_Killed(IKillable sender, IDamageDealer args)
		{
			this.source.clip = this.PlayerDeath;
			this.source.Play();
		}
	}
}
