/*
 * A database row holding cumulative and best-ever gameplay totals. GetAuxiliaryStat reads the
 * first row of its table from the local database.
 */
namespace GameSystems.Statistics
{
	using Newtonsoft.Json;
	using Altevel;

	[System.Serializable]
	public class AuxiliaryStatData : SqLite.DbEntityKeyAuto
	{
		public AuxiliaryStatData()
		{
		}

		public float TotalCoveredDistance
		{
			get;
			set;
		}

		public float TotalPlayTime
		{
			get;
			set;
		}

		public float MaxPlayTime
		{
			get;
			set;
		}

		public int TotalShotsMade
		{
			get;
			set;
		}

		public int TotalKilledMobs
		{
			get;
			set;
		}

		public int MaxKilledMobs
		{
			get;
			set;
		}

		public int TotalPlayedSessions
		{
			get;
			set;
		}

		public int TotalBonusesPicked
		{
			get;
			set;
		}

		public int TotalPerksUnlocked
		{
			get;
			set;
		}

		public float TotalGameProgress
		{
			get;
			set;
		}

		public static AuxiliaryStatData GetAuxiliaryStat()
		{
			var connection = Singleton<SqLite.SqDataService>.Instance.GetConnection(Globals.LOCAL_DB_NAME, false);
			// First throws when the table is empty, so a row must already exist before this is
			// called.
			return connection.Table<AuxiliaryStatData>().First();
		}
	}
}
