using System;
using System.Collections.Generic;
using System.Linq;
using Data;
using UnityEngine;

namespace Altevel
{
	/// <summary>
	/// Статистика за текующую игровую сессию.
	/// </summary>
	[Serializable]
	public class SessionStat
	{
		public bool IsAutotargetingEnabled;
		public bool IsNewPlaytimeRecord;
		public List<int> SessionUnlockedAchievementsIDs = new List<int>();

		public float CoveredDistance;	// Пройденный дистанция.
		public float PlayTime;	// Время, проваденное в игре.
		public int BulletShots;	// Количество произведенных выстрелов.
		public int HitsCount;	// Попадания пуль.
		public float DamageReceivedAmount;	// Урон, полученный игроком.
		public float HealReceivedAmount;	// Колличество полученного здоровья.
		public int PerksUnlockedCount;	// Количество открытых перков.
		public int BonusesPickedCount;	// Количество подобранных бонусов.

		private bool isFirstPlayerStep = true;
		private Vector3 prevPlayerPos;

		/// <summary>
		/// Both dictionaries are prefilled with 0 for every enum value, so a lookup by any mob or
		/// weapon type always finds an entry.
		/// </summary>
		public SessionStat()
		{
			var mobsTypes = Enum.GetValues(typeof(TypeOfMob));
			KilledMobs = new XDictionary<TypeOfMob, int>();
			foreach (TypeOfMob mobType in mobsTypes)
			{
				KilledMobs.Add(mobType, 0);
			}

			var weaponsTypes = Enum.GetValues(typeof(TypeOfWeapon));
			UsedWeaponDeadshots = new XDictionary<TypeOfWeapon, int>();
			foreach (TypeOfWeapon weaponType in weaponsTypes)
			{
				UsedWeaponDeadshots.Add(weaponType, 0);
			}
		}

		public XDictionary<TypeOfMob, int> KilledMobs { get; protected set; } // Полученные зомби.
		public XDictionary<TypeOfWeapon, int> UsedWeaponDeadshots { get; protected set; } // Использованное оружие.
		public XDictionary<int, int> SpawnedMobs = new XDictionary<int, int>(); // Spawned mobs by the TypeOfMob value.

		public int KilledMobsCount
		{
			get
			{
				return KilledMobs.Sum(i => i.Value);
			}
		}

		/// <summary>
		/// Adds up path length from successive positions. The first call only records the position
		/// and adds zero, so the start is not measured from the origin. Example: calls at (0,0),
		/// (3,4) and (3,0) add 0, 5 and 4.
		/// </summary>
		public void UpdateCoveredDisatence(Vector3 position)
		{
			if (isFirstPlayerStep)
			{
				isFirstPlayerStep = false;
				prevPlayerPos = position;
			}
			
			CoveredDistance += Vector3.Distance(position, prevPlayerPos);
			prevPlayerPos = position;
		}
	}
}
