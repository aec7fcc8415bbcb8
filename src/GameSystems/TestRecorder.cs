/*
 * Editor harness for the record store. It opens the store in Awake, and its context-menu actions
 * add a record named with a random digit and the current game time or list all records into a
 * Text. The store is saved when the object is destroyed.
 */
namespace GameSystems
{
	using UnityEngine;
	using UnityEngine.UI;

	public class TestRecorder : MonoBehaviour
	{
		public Text text;

		public string SourceName = "LocalRecords";

		private RecordPlayerPrefsDao Dao;

		private void Awake()
		{
			this.Dao = new RecordPlayerPrefsDao(this.SourceName);
			this.Dao.Open();
		}

		[ContextMenu("AddRecord")]
		private void AddRecord()
		{
			// Integer Random.Range excludes the upper bound, so names run from AAA0 to AAA9.
			var record = new Record("AAA" + Random.Range(0, 10), Time.time);

			this.Dao.Create(record);
        }

        [ContextMenu("GetRecord")]
        private void GetAllRecords()
		{
			var records = this.Dao.GetAllRecords();
            Debug.Log(records.Count);
			this.text.text = string.Empty;
			for (int i = 0; i < records.Count; i++)
			{
				this.text.text += (records[i].ToString()) + "\n";
			}
		}

		public void OnDestroy()
		{
			this.Dao.Close();
		}
	}
}
