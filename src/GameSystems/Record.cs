/*
 * A player name and play time, compared by a generated id rather than by those fields.
 */
namespace GameSystems
{
	using System;
	using UnityEngine;

	public struct Record : IEquatable<Record>
	{
		public string id;

		/// <summary>
		/// Имя игрока
		/// </summary>
		public string PlayerName;

		/// <summary>
		/// Время прохождения в секундах
		/// </summary>
		public float RecordTime;

		public Record(string playerName, float time)
		{
            // The id joins name, time and the current time of day, so two records with equal name
            // and time normally still differ.
            this.id = playerName + time + DateTime.Now.TimeOfDay;
            this.PlayerName = playerName;
            this.RecordTime = time;
        }
        
		public bool Equals(Record other)
		{
			return this.id == other.id;
		}

		public override string ToString()
		{
            // A RecordTime of 125.5 gives 2 minutes, 5 seconds and 500 ms, shown as "02:05:500".
            int minutes = Mathf.FloorToInt(this.RecordTime / 60F);
            int seconds = (int)this.RecordTime % 60;
            int milliseconds = (int)((this.RecordTime - (int)this.RecordTime) * 1000);
            return this.PlayerName + " " + string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
        }
    }
}
