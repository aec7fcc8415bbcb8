// Stand-in for the SQLite4Unity3d plugin: a thin namespace over sqlite-net-pcl, the library the plugin is built on.
// Its attributes are sqlite-net's own (PrimaryKey, AutoIncrement in namespace SQLite).
using System;

namespace SQLite4Unity3d
{
	[Flags]
	public enum SQLiteOpenFlags
	{
		ReadOnly = 1,
		ReadWrite = 2,
		Create = 4,
	}

	public class SQLiteConnection : SQLite.SQLiteConnection
	{
		public SQLiteConnection(string databasePath, SQLiteOpenFlags openFlags)
			: base(databasePath, (SQLite.SQLiteOpenFlags)openFlags)
		{
		}

		/// <summary>
		/// The native handle; zero once the connection is closed.
		/// </summary>
		public new IntPtr Handle
		{
			get { return base.Handle == null ? IntPtr.Zero : base.Handle.DangerousGetHandle(); }
		}
	}
}
