/*
 * Database row holding a deadshot count for each weapon name. It has loaders for one row or all
 * rows, and IPair accessors that return Weapon as the key and Count as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite4Unity3d;
using Altevel;

namespace GameSystems.Statistics
{
	[Serializable]
	public class WeaponDeadshotsData : SqLite.DbEntityKeyAuto, IPair
	{
		public string Weapon { get; set; }
		public int Count { get; set; }

		public static WeaponDeadshotsData GetWeaponDeadshotsData(TypeOfWeapon weaponType)
		{
			var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			// The name is taken outside the query, which passes it as a parameter.
			var weapon = weaponType.ToStringInvariant();
			// First throws when no row matches the name.
			return db.Table<WeaponDeadshotsData>().Where(i => i.Weapon == weapon).First();
		}

		public static List<WeaponDeadshotsData> GetAllWeaponDeadshotsData()
		{
			var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			// Reads the whole table into a new list.
			return db.Table<WeaponDeadshotsData>().ToList();
		}

		public object GetKey()
		{
			return Weapon;
		}

		public object GetValue()
		{
			return Count;
		}
	}
}
