/*
 * Abstract record store. Subclasses implement opening, closing, CRUD and listing against a source
 * named by SourceName, and track openness in isOpened.
 */
namespace GameSystems
{
	using System.Collections.Generic;

	public abstract class Dao<T>
	{
		public string SourceName;
		protected bool isOpened;

		public abstract bool Open();

		public abstract bool Close();

		public abstract bool Create(T obj);

		public abstract bool Update(T obj);

		public abstract bool Delete(T obj);

		public abstract bool Clear();

		public abstract List<T> GetAllRecords();

		protected Dao(string sourceName)
		{
			this.SourceName = sourceName;
		}
	}
}
