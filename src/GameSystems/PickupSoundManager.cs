namespace GameSystems
{
	using Altevel;
	using UnityEngine;

	/// <summary>
	/// Plays the pickup sound when the player picks a bonus (perks count as bonuses too).
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class PickupSoundManager : MonoBehaviour
	{
		public Player Player;

		public AudioClip PickupSound;

		private AudioSource source;

		public void Awake()
		{
			this.source = this.GetComponent<AudioSource>();
			this.Player.BonusPicked += this.Player_BonusPicked;
		}

		private void Player_BonusPicked(Player sender, IBonus bonus, bool contains)
		{
			this.source.clip = this.PickupSound;
			this.source.Play();
		}
	}
}
