// Replacement for the SQLite plug-in's SQLiteDB and SQLiteQuery, over Mono.Data.Sqlite.
// The served SQLite has no cipher: Key and Rekey take the key and apply none.
using System;
using System.Data;
using Mono.Data.Sqlite;

public class SQLiteDB
{
	SqliteConnection _Connection;

	internal SqliteConnection connection { get { return _Connection; } }

	public void Open(string aFilename)
	{
		_Connection = new SqliteConnection("Data Source=" + aFilename + ";Version=3");
		_Connection.Open();
	}

	public void Key(string aKey) {}

	public void Rekey(string aKey) {}

	public void Close()
	{
		if (_Connection != null) _Connection.Dispose();
		_Connection = null;
	}
}

public class SQLiteQuery
{
	SqliteCommand _Command;
	IDataReader _Reader;

	public SQLiteQuery(SQLiteDB aDb, string aQuery)
	{
		_Command = new SqliteCommand(aQuery, aDb.connection);
	}

	/// <summary>True while a row is there; a statement that returns no rows runs on the first call.</summary>
	public bool Step()
	{
		if (_Reader == null) _Reader = _Command.ExecuteReader();
		if (_Reader.IsClosed) return false;
		if (_Reader.Read()) return true;
		_Reader.Close();
		return false;
	}

	public int GetInteger(string aColumn) { return Convert.ToInt32(_Reader[aColumn]); }

	public double GetDouble(string aColumn) { return Convert.ToDouble(_Reader[aColumn]); }

	public void Release()
	{
		if (_Reader != null) _Reader.Dispose();
		_Command.Dispose();
	}
}
