/*
 * Plays per-mob-type sounds when mobs attack, take damage or die. In Awake it adds three
 * AudioSources to this object for every TypeOfMob value, then subscribes to the shared
 * MobEventListener events. Each handler uses the mob's type to pick the matching source and clip.
 * It plays only when that source is idle, so repeated events of one kind for one type never cut
 * off a sound already playing.
 */
namespace GameSystems
{
	using Altevel;
	using UnityEngine;

	public class MobSoundManager : MonoBehaviour
	{
		[System.Serializable]
		public class CustomTypeDictionary : SerializableDictionary<TypeOfMob, AudioClip>
        {
		}

		[SerializeField]
		public CustomTypeDictionary MobDamagedSounds = new CustomTypeDictionary();
		public CustomTypeDictionary MobKilledSounds = new CustomTypeDictionary();
        public CustomTypeDictionary MobAttackSounds = new CustomTypeDictionary();

		public class CustomTypeSourcecDictionary : SerializableDictionary<TypeOfMob, MobSoundSource> 
		{ 
		}

		/// <summary>
		/// Replaced as a whole in Awake by the dictionary built in GetInitializeSources.
		/// </summary>
		private CustomTypeSourcecDictionary sources = new CustomTypeSourcecDictionary();

		private MobEventListener mobListener
		{
			get
			{
				return Singleton<MobEventListener>.Instance;
			}
		}

		protected virtual void Awake()
		{
			// Sources are built before subscribing, because every handler indexes this dictionary
			// by mob type.
			this.sources = this.GetInitializeSources();

			this.mobListener.Damaged += this.MobListener_Damaged;
			this.mobListener.Killed += this.MobListener_Killed;
			this.mobListener.Atack += this.MobListener_Atack;
		}

		private void MobListener_Atack(MobEventListener sender, MobComponent args0, IDamageReceiver args1, float args2)
		{
			var source = this.sources[args0.TypeOfMob].AttackedSource;
			// A source that is still playing is left alone, so an overlapping event of the same
			// kind is dropped rather than restarted.
			if (!source.isPlaying)
			{
				source.clip = this.MobAttackSounds[args0.TypeOfMob];
				source.Play();
			}
		}

		private void MobListener_Killed(MobEventListener sender, MobComponent args0, IDamageDealer args1)
		{
			var source = this.sources[args0.TypeOfMob].KilledSource;
			if (!source.isPlaying)
			{
				source.clip = this.MobKilledSounds[args0.TypeOfMob];
				source.Play();
			}
		}

		private void MobListener_Damaged(MobEventListener sender, MobComponent args0, IDamageDealer args1, float args2)
		{
			var source = this.sources[args0.TypeOfMob].DamagedSource;
			if (!source.isPlaying)
            {
                source.clip = this.MobDamagedSounds[args0.TypeOfMob];
                source.Play();
            }
		}

		private CustomTypeSourcecDictionary GetInitializeSources() 
		{
			var dict = new CustomTypeSourcecDictionary();
            // Adds one entry per enum value, so an enum with N values adds 3N AudioSource
            // components to this GameObject.
            foreach (var type in System.Enum.GetValues(typeof(TypeOfMob)))
            {
                var source = this.GetInitializedMobSources();
                dict.Add((TypeOfMob)type, source);
            }

            return dict;
        }

		/// <summary>
		/// Each call adds three new AudioSource components, one per event kind, so every source
		/// belongs to a single type and kind.
		/// </summary>
		private MobSoundSource GetInitializedMobSources()
		{
            return new MobSoundSource
            {
                AttackedSource = this.gameObject.AddComponent(typeof(AudioSource)) as AudioSource,
                DamagedSource = this.gameObject.AddComponent(typeof(AudioSource)) as AudioSource,
                KilledSource = this.gameObject.AddComponent(typeof(AudioSource)) as AudioSource
            };
        }
	}
}
