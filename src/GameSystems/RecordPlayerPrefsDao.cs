/*
 * Keeps at most five records, the ones with the highest RecordTime, trimming the list both when it
 * is read and on Close.
 */
namespace GameSystems
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class RecordPlayerPrefsDao : PlayerPrefsDao<Record>
	{
		private const int RecordsCount = 5;

		public RecordPlayerPrefsDao(string sourceName) : base(sourceName)
		{
		}

		public override bool Close()
		{
			var records = this.GetRecordsClamped();
			var data = this.SerializeData(records);
			PlayerPrefs.SetString(this.SourceName, data);
			return true;
		}

		public override List<Record> GetAllRecords()
		{
			// Without a stored key this returns a fresh empty list and leaves allRecords
			// untouched.
			if (!PlayerPrefs.HasKey(this.SourceName))
			{
				return new List<Record>();
			}

            return this.GetRecordsClamped();            
		}

		private List<Record> GetRecordsClamped()
		{
			if (this.allRecords.Count > RecordsCount)
			{
                var clampedRecords = new List<Record>(RecordsCount);
				// Sorting happens only when trimming, so five or fewer records stay in insertion
				// order.
				this.allRecords = this.allRecords.OrderByDescending(x => x.RecordTime).ToList();
				for (int i = 0; i < RecordsCount; i++)
				{
					clampedRecords.Add(this.allRecords[i]);
				}

                this.allRecords = clampedRecords;
			}

			return this.allRecords;
		}
	}
}
