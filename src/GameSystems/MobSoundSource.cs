namespace GameSystems
{
	using UnityEngine;

	/// <summary>
	/// The three sound sources of one mob type: its attack, its damage and its death.
	/// </summary>
	public class MobSoundSource
	{
		public AudioSource AttackedSource;
		public AudioSource DamagedSource;
		public AudioSource KilledSource;
	}
}
