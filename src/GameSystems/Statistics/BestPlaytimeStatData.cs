/*
 * A database row pairing a timestamp with a play time. GetAllBestPlaytimeStatData loads every row
 * of its table from the local database into a list.
 */
namespace GameSystems.Statistics
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;
	using Altevel;

	public class BestPlaytimeStatData : SqLite.DbEntityKeyAuto
	{
		public BestPlaytimeStatData()
		{
		}

		public DateTime TimeStamp
		{
			get;
			set;
		}

		public float Playtime
		{
			get;
			set;
		}

		public static List<BestPlaytimeStatData> GetAllBestPlaytimeStatData()
		{
			var connection = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			return connection.Table<BestPlaytimeStatData>().ToList();
		}
	}
}
