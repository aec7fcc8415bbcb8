using System;
using Newtonsoft.Json;

namespace GameSystems.Statistics
{
	/// <summary>
	/// Row type holding only a mob name; its key comes from the auto-key base.
	/// </summary>
	[Serializable]
	public class KilledMobsStat : SqLite.DbEntityKeyAuto
	{
		public string MobName { get; set; }
	}
}
