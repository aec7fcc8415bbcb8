/*
 * Stores a list of records as one JSON string under the PlayerPrefs key SourceName. Open loads the
 * list into memory, and Create, Update, Delete and Clear change it there. Close serialises the
 * list and writes it back, so changes reach PlayerPrefs only when Close is called.
 */
namespace GameSystems
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class PlayerPrefsDao<T> : Dao<T>
	{
		protected List<T> allRecords;

		public PlayerPrefsDao(string sourceName) : base(sourceName)
		{
			// Seeds the key so that Open on a brand-new store finds it instead of returning false.
			if (!PlayerPrefs.HasKey(this.SourceName))
            {
                PlayerPrefs.SetFloat(this.SourceName, 0);
            }
		}

		public override bool Open()
        {
            if (!PlayerPrefs.HasKey(this.SourceName))
            {
                return false;
            }

            string data = PlayerPrefs.GetString(this.SourceName);
            // Falls back to an empty list whenever FromJSON does not return a List<T>.
            this.allRecords = this.DeserializeData(data);

            this.isOpened = true;
            return true;
        }

		public override bool Close()
		{
			string data = this.SerializeData(this.allRecords);
			PlayerPrefs.SetString(this.SourceName, data);
			return true;
		}

		public override bool Create(T obj)
		{
			if (!this.isOpened)
			{
				throw new Exception("Dao wasn't opened");
			}

			this.allRecords.Add(obj);
			return true;
		}

		public override bool Update(T obj)
		{
			if (!this.isOpened)
			{
				throw new Exception("Dao wasn't opened");
			}

			// Lookup uses T's equality, so for Record a match is by id and the stored entry is
			// swapped for obj.
			if (!this.allRecords.Contains(obj))
			{
				return false;
			}

			this.allRecords[this.allRecords.IndexOf(obj)] = obj;
			return true;
		}

		public override bool Delete(T obj)
		{
			if (!this.allRecords.Contains(obj))
			{
				return false;
			}

			return this.allRecords.Remove(obj);
		}

		public override bool Clear()
		{
			if (!this.isOpened)
			{
				throw new Exception("Dao wasn't opened");
			}

			this.allRecords.Clear();
			return true;
		}

		public override List<T> GetAllRecords()
		{
			// Returns the live list, so a caller's edits change what Close will save.
			return this.allRecords;
		}

		protected List<T> DeserializeData(string data)
		{
			var test = JsonHelper.FromJSON(data, typeof(List<T>));
            return JsonHelper.FromJSON(data, typeof(List<T>)) as List<T> ?? new List<T>();
		}

		protected string SerializeData(List<T> data)
		{
			return JsonHelper.ToJSON(data, JsonHelper.JsonSerializationType.JavaSerializer);
		}
	}
}
