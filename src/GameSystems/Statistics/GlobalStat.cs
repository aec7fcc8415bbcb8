/*
 * Loads the persistent statistics from the local SQLite database into one object. GetGlobalStat
 * reads four tables and precomputes a count for each enum value. The cached getters then answer
 * from those dictionaries, so they return the values as they were at load time. Save writes the
 * four sets of records back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLite4Unity3d;
using UnityEngine;
using Altevel;

namespace GameSystems.Statistics
{
	[Serializable]
	public class GlobalStat
	{
		public AuxiliaryStatData Auxiliary;
		public List<WeaponDeadshotsData> WeaponDeadshots;
		public List<MobsKilledData> MobsKilled;
		public List<BestPlaytimeStatData> BestPlaytimes;

		private readonly Dictionary<TypeOfMob, int> killedMobsCountCache = new Dictionary<TypeOfMob, int>();
		private readonly Dictionary<TypeOfWeapon, int> weaponDeadshotsCountCache = new Dictionary<TypeOfWeapon, int>();

		/// <summary>
		/// Protected, so code outside the class gets instances through GetGlobalStat.
		/// </summary>
		protected GlobalStat()
		{
		}

		public void Save()
		{
			var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);

			db.Update(Auxiliary);
			db.UpdateAll(WeaponDeadshots);
			db.UpdateAll(MobsKilled);
			db.UpdateAll(BestPlaytimes);
		}

		public static GlobalStat GetGlobalStat()
		{
			var stat = new GlobalStat()
			{
				Auxiliary = AuxiliaryStatData.GetAuxiliaryStat(),
				WeaponDeadshots = WeaponDeadshotsData.GetAllWeaponDeadshotsData(),
				MobsKilled = MobsKilledData.GetAllMobsKilledData(),
				BestPlaytimes = BestPlaytimeStatData.GetAllBestPlaytimeStatData(),
			};

			var mobsTypes = Enum.GetValues(typeof(TypeOfMob));
			stat.killedMobsCountCache.Clear();
			foreach (TypeOfMob mobType in mobsTypes)
			{
				// First throws InvalidOperationException when no row has the enum value's
				// invariant name, so every TypeOfMob and TypeOfWeapon value needs a row before
				// loading.
				stat.killedMobsCountCache.Add(mobType, stat.GetKilledMobsCountUncached(mobType));
			}

			var weaponsTypes = Enum.GetValues(typeof(TypeOfWeapon));
			stat.weaponDeadshotsCountCache.Clear();
			foreach (TypeOfWeapon weaponType in weaponsTypes)
			{
				stat.weaponDeadshotsCountCache.Add(weaponType, stat.GetWeaponDedshotsCountUncached(weaponType));
			}

			return stat;
		}

		public int GetKilledMobsCount(TypeOfMob mobType)
		{
			// A type with no cached entry is added and reported as 0.
			if (!killedMobsCountCache.ContainsKey(mobType))
			{
				killedMobsCountCache.Add(mobType, 0);
			}

			return killedMobsCountCache[mobType];
		}

		public int GetKilledMobsCountUncached(TypeOfMob mobType)
		{
			var record = MobsKilled.First(i => i.Mob.Equals(mobType.ToStringInvariant()));
			return record.Count;
		}

		public int GetWeaponDedshotsCount(TypeOfWeapon weaponType)
		{
			if (!weaponDeadshotsCountCache.ContainsKey(weaponType))
			{
				weaponDeadshotsCountCache.Add(weaponType, 0);
			}

			return weaponDeadshotsCountCache[weaponType];
		}

		public int GetWeaponDedshotsCountUncached(TypeOfWeapon weaponType)
		{
			var record = WeaponDeadshots.First(i => i.Weapon.Equals(weaponType.ToStringInvariant()));
			return record.Count;
		}

		public void UpdateBestPlaytimeStat(float currentPlaytime)
		{
			// The sorted copy holds the same record objects, so the writes below change
			// BestPlaytimes entries in place and a later Save stores them. A playtime below every
			// entry changes nothing.
			var bestPlaytimes = BestPlaytimes.OrderByDescending(i => i.Playtime).ToList();
			for (var index = 0; index < bestPlaytimes.Count; index++)
			{
				var play = bestPlaytimes[index];
				// A tie counts as reaching that slot.
				if (currentPlaytime < play.Playtime)
				{
					continue;
				}

				// Shifts the lower entries down one slot and drops the last. With 50, 30, 10 and a
				// new 40, index 1 is chosen and the result is 50, 40, 30.
				for (var j = bestPlaytimes.Count - 1; j > index; j--)
				{
					bestPlaytimes[j].Playtime = bestPlaytimes[j - 1].Playtime;
					bestPlaytimes[j].TimeStamp = bestPlaytimes[j - 1].TimeStamp;
				}

				bestPlaytimes[index].Playtime = currentPlaytime;
				bestPlaytimes[index].TimeStamp = DateTime.Now;
				break;
			}
		}
	}
}
