// Stand-ins for the database server, on in-memory SQLite databases filled from <database>.sql.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient {
public class SqlConnection : SqliteConnection {
  string database;

  public SqlConnection(string connectionString) : base("Data Source=:memory:") {
    database = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["database"];
  }

  public override void Open() {
    base.Open();
    SqliteCommand cmd = CreateCommand();
    cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, database + ".sql"));
    cmd.ExecuteNonQuery();
  }
}
}

namespace System.Data.Sql {
public class SqlProcedureAttribute : Attribute {
}
}

namespace System.Data.SqlServer {
public static class SqlContext {
  public static SqlCommand GetCommand() {
    SqlCommand cmd = new SqlCommand();
    cmd.Connection = new SqlConnection("database=context");
    cmd.Connection.Open();
    return cmd;
  }

  public static SqlPipe GetPipe() {
    return new SqlPipe();
  }
}

public class SqlCommand : SqliteCommand {
  public new SqlDataReader ExecuteReader() {
    foreach (SqliteParameter p in Parameters) {
      if (p.Value is SqlString s) p.Value = s.Value;
    }
    return new SqlDataReader(base.ExecuteReader());
  }
}

public static class SqlParameters {
  public static SqliteParameter Add(this SqliteParameterCollection parameters, string name, SqlDbType type) {
    return parameters.Add(name, SqliteType.Text);
  }
}

public class SqlDataReader {
  public SqliteDataReader Reader;

  public SqlDataReader(SqliteDataReader reader) {
    Reader = reader;
  }
}

public class SqlPipe {
  public void Send(SqlDataReader reader) {
    while (reader.Reader.Read()) {
      object[] values = new object[reader.Reader.FieldCount];
      reader.Reader.GetValues(values);
      Console.WriteLine(string.Join("\t", values));
    }
  }
}
}
