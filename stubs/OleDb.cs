// Stand-in for System.Data.OleDb with the Microsoft Jet engine, which run only on Windows.
// It covers what DatabaseGame calls and no more, and hands the SQL as written to SQLite through
// Microsoft.Data.Sqlite: the "Data Source" of the connection string names the database file,
// the "?" placeholders are bound in the order the parameters are added, and values come back
// with the types Jet gives (TEXT as string, INTEGER and count(*) as int, CURRENCY as decimal,
// BIT as bool).
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
  public class OleDbConnection
  {
    public string ConnectionString;
    internal SqliteConnection Sqlite;

    public OleDbConnection() { }

    public OleDbConnection(string connStr)
    {
      ConnectionString = connStr;
    }

    public ConnectionState State
    {
      get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
    }

    // As with Jet, a missing file is an error here, not a new empty database; a relative name is
    // found from the working directory. As with OleDb, a connection that is still open can't be
    // opened again.
    public void Open()
    {
      if (State == ConnectionState.Open)
        throw new InvalidOperationException("The connection is already open.");
      DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
      jet.ConnectionString = ConnectionString;
      SqliteConnectionStringBuilder file = new SqliteConnectionStringBuilder();
      file.DataSource = (string)jet["Data Source"];
      file.Mode = SqliteOpenMode.ReadWrite;
      // Each Open opens the file named now, not a pooled one opened before.
      file.Pooling = false;
      Sqlite = new SqliteConnection(file.ToString());
      Sqlite.Open();
    }

    public void Close()
    {
      Sqlite.Close();
    }
  }

  public class OleDbParameterCollection
  {
    internal List<object> Values = new List<object>();

    // OleDb binds by position, so the name is not used.
    public void Add(string name, object value)
    {
      Values.Add(value);
    }
  }

  public class OleDbCommand
  {
    private string m_sql;
    private OleDbConnection m_conn;
    public OleDbParameterCollection Parameters = new OleDbParameterCollection();

    public OleDbCommand(string sql, OleDbConnection conn)
    {
      m_sql = sql;
      m_conn = conn;
    }

    // SQLite binds numbered placeholders, so the n-th "?" becomes "?n".
    private SqliteCommand Prepare()
    {
      SqliteCommand cmd = m_conn.Sqlite.CreateCommand();
      int n = 0;
      cmd.CommandText = Regex.Replace(m_sql, @"\?", m => "?" + (++n));
      for (int i = 0; i < Parameters.Values.Count; i++)
        cmd.Parameters.AddWithValue("?" + (i + 1), Parameters.Values[i]);
      return cmd;
    }

    public int ExecuteNonQuery()
    {
      return Prepare().ExecuteNonQuery();
    }

    // The rows are read at once, so the connection is free while the caller reads them.
    public IDataReader ExecuteReader()
    {
      DataTable table = new DataTable();
      using (SqliteDataReader reader = Prepare().ExecuteReader())
      {
        for (int i = 0; i < reader.FieldCount; i++)
          table.Columns.Add(reader.GetName(i), typeof(object));
        while (reader.Read())
        {
          object[] row = new object[reader.FieldCount];
          for (int i = 0; i < reader.FieldCount; i++)
            row[i] = JetValue(reader, i);
          table.Rows.Add(row);
        }
      }
      return table.CreateDataReader();
    }

    // null where no row comes back.
    public object ExecuteScalar()
    {
      IDataReader reader = ExecuteReader();
      return reader.Read() ? reader[0] : null;
    }

    // SQLite gives long and double; the declared type of the column says what Jet would give.
    private static object JetValue(SqliteDataReader reader, int i)
    {
      if (reader.IsDBNull(i))
        return DBNull.Value;
      switch (reader.GetDataTypeName(i).ToUpperInvariant())
      {
        case "CURRENCY": return reader.GetDecimal(i);
        case "BIT": return reader.GetBoolean(i);
        case "INTEGER": return reader.GetInt32(i);
        default: return reader.GetValue(i);
      }
    }
  }
}
