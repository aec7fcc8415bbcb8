/*
 * Database row holding a kill count for each mob name. It has loaders for one row or all rows, and
 * IPair accessors that return Mob as the key and Count as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite4Unity3d;
using Altevel;

namespace GameSystems.Statistics
{
	[Serializable]
	public class MobsKilledData : SqLite.DbEntityKeyAuto, IPair
	{
		public string Mob { get; set; }
		public int Count { get; set; }

		public static MobsKilledData GetMobsKilledData(TypeOfMob mobType)
		{
			var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			// The name is taken outside the query, which passes it as a parameter.
			var mob = mobType.ToStringInvariant();
			// First throws when no row matches the name.
			return db.Table<MobsKilledData>().Where(i => i.Mob == mob).First();
		}

		public static List<MobsKilledData> GetAllMobsKilledData()
		{
			var db = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			// Reads the whole table into a new list.
			return db.Table<MobsKilledData>().ToList();
		}

		public object GetKey()
		{
			return Mob;
		}

		public object GetValue()
		{
			return Count;
		}
	}
}
