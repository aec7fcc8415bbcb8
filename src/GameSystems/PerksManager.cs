/*
 * Turns mob kills into experience and hands out perks. Each kill adds experience according to mob
 * type. Reaching the cap raises NewPerkAvailable, enlarges the cap and counts one unspent perk.
 * PrepareSupposedPerks draws distinct random perks from Perks. ApplyPerk activates the chosen perk
 * on Player, records the activation and spends one available perk.
 */
namespace GameSystems
{
	using System;
	using System.Collections.Generic;
	using Altevel;
	using UnityEngine;

	/// <summary>
	/// Реализует логику работы игры c перками.
	/// Обработка перков, предоставление информации о наборе перков и т.д.
	/// </summary>
	[Balance("Managers")]
	public class PerksManager : MonoBehaviour
	{
		public int SelectionVariants = 2;

        public Player Player;

        public List<Perk> Perks;

        private List<GameObject> perkPanels;

        private Perk[] supposedPerks;
		
		private Dictionary<Perk, int> perkActivationsCount;

        private float curExp;

        /// <summary>
        /// Multiplied by 1 + capMod on each perk, so the cap runs 40, then 100, then 250.
        /// </summary>
        private float capExp = 40f;

        private float capMod = 1.5f;

        private int availablePerks;

		public event TypedEventHandler<PerksManager> NewPerkAvailable;

		private MobEventListener mobListener
		{
			get
			{
				return Singleton<MobEventListener>.Instance;
			}
		}

        public int AvailablePerks
        {
            get { return this.availablePerks;}
        }

        protected virtual void Awake()
		{
			this.InitializeDictionary();
			this.supposedPerks = new Perk[SelectionVariants];
			this.mobListener.Killed += MobListener_Killed;
		}

		private void MobListener_Killed(MobEventListener sender, MobComponent args0, IDamageDealer args1)
		{
            // Adds 1 plus the enum's integer value, so a type with value 0 gives 1 point and one
            // with value 2 gives 3.
            this.curExp += (1 + (int)args0.TypeOfMob);
			// Experience is never reset, so after the cap grows the running total must climb to
			// the new, larger cap.
			if (this.curExp >= this.capExp)
            {
                this.GivePerk();
            }
		}

        public void GivePerk()
        {
            // Handlers run before the cap and the count change, so they still see the old values.
            this.OnNewPerkAvailable();
            this.capExp *= (1f + capMod);
            this.availablePerks++;
        }

		public Perk[] PrepareSupposedPerks()
		{
            // Draws from a copy so that removing picked perks leaves Perks itself untouched.
            var perksCopy = new Perk[this.Perks.Count];
            this.Perks.CopyTo(perksCopy);
            var list = new List<Perk>(perksCopy);

			// With fewer perks than variants the array shrinks, and it stays at that size for
			// later calls.
			if (list.Count < this.supposedPerks.Length)
			{
				Array.Resize(ref this.supposedPerks, list.Count);
			}

			for (int i = 0; i < this.supposedPerks.Length; i++)
			{
				// Each picked perk is removed from the working list, so no perk is offered twice
				// in one call.
				int r = UnityEngine.Random.Range(0, list.Count);
				this.supposedPerks[i] = list[r];
				list.Remove(list[r]);
			}

			// The same array is returned and overwritten on every call.
			return this.supposedPerks;
		}

        private void InitializeDictionary()
        {
            this.perkActivationsCount = new Dictionary<Perk, int>();
			foreach (var perk in Perks)
			{
				perkActivationsCount.Add(perk, 0);
			}
		}

		public void ApplyPerk(Perk selectedPerk)
		{
			selectedPerk.Activate(this.Player);
			// The dictionary indexer throws for a perk that was not in Perks when Awake ran.
			this.perkActivationsCount[selectedPerk]++;
            this.availablePerks--;
		}

		protected virtual void OnNewPerkAvailable()
		{
			var handler = this.NewPerkAvailable;
			if (handler != null)
			{
				handler(this);
			}
		}
	}
}
