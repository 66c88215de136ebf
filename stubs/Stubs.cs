// Stand-ins for the database server (in-memory SQLite filled from <database>.sql), System.Xml.Query
// and System.Data.Mapping (on the XPath2 package).
using System.Data.Common;
using System.Data.Mapping;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Query;
using Microsoft.Data.Sqlite;
using Wmhelp.XPath2;

namespace System.Data.SqlClient {
public class SqlConnection : SqliteConnection {
  string database;

  /// <summary>
  /// Unlike SqlClient's SqlConnection, which connects to the server named in the connection string,
  /// this stub keeps only the database key and opens an in-memory SQLite database, which Open then
  /// fills by running the matching .sql script.
  /// </summary>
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
    SqlCommand cmd = new SqlCommand { Connection = new SqlConnection("database=context") };
    cmd.Connection.Open();
    return cmd;
  }

  public static SqlPipe GetPipe() {
    return new SqlPipe();
  }
}

public class SqlCommand : SqliteCommand {
  public new SqlDataReader ExecuteReader() {
    foreach (SqliteParameter p in Parameters) if (p.Value is SqlString s) p.Value = s.Value;
    return new SqlDataReader { Reader = base.ExecuteReader() };
  }
}

public static class SqlParameters {
  public static void Add(this SqliteParameterCollection parameters, string name, SqlDbType type) {
    // The SqlDbType is ignored here and every parameter is declared as SQLite text, whereas
    // SqlClient gives the new parameter the requested type.
    parameters.Add(name, SqliteType.Text);
  }
}

public class SqlDataReader {
  public SqliteDataReader Reader;
}

public class SqlPipe {
  /// <summary>
  /// In this stub the rows are printed to the console as tab-separated lines, whereas the server's
  /// SqlPipe sends them to the client as a result set.
  /// </summary>
  public void Send(SqlDataReader reader) {
    while (reader.Reader.Read()) {
      object[] values = new object[reader.Reader.FieldCount];
      reader.Reader.GetValues(values);
      Console.WriteLine(string.Join("\t", values));
    }
  }
}
}

namespace System.Xml.Query {
public class XmlDataSourceResolver : Dictionary<string, object> {
}

public class XmlCommand {
  internal static XmlCommand Current;
  internal XPath2Expression Expression;
  internal Dictionary<string, MappingSchema> Views;
  internal XmlDataSourceResolver Resolver;

  internal XPath2NodeIterator Execute(XmlDataSourceResolver resolver) {
    Resolver = resolver;
    Current = this;
    return XPath2NodeIterator.Create(Expression.Evaluate());
  }
}

public class XQueryProcessor {
  public Dictionary<string, MappingSchema> XmlViewSchemaDictionary = new Dictionary<string, MappingSchema>();
  public XmlCommand XmlCommand;

  static XQueryProcessor() {
    FunctionTable.Inst.Add("http://www.w3.org/2003/11/xpath-functions", "doc", 1, XPath2ResultType.Navigator,
      (_, _, args) => new XPathDocument((string)XmlCommand.Current.Resolver[(string)args[0]]).CreateNavigator());
    FunctionTable.Inst.Add("http://schemas.microsoft.com/xml/2002/09/28/mappingfunctions", "view", 1, XPath2ResultType.Navigator,
      (_, _, args) => XmlCommand.Current.Views[(string)args[0]].View(XmlCommand.Current.Resolver));
  }

  public void Compile(string query) {
    XmlNamespaceManager namespaces = new XmlNamespaceManager(new NameTable());
    Match prolog = Regex.Match(query, @"^\s*declare namespace (\w+)\s*=\s*'([^']*)'\s*;?");
    if (prolog.Success) namespaces.AddNamespace(prolog.Groups[1].Value, prolog.Groups[2].Value);
    XmlCommand = new XmlCommand { Expression = XPath2Expression.Compile(query.Substring(prolog.Length), namespaces), Views = XmlViewSchemaDictionary };
  }

  public void Execute(XmlDataSourceResolver resolver, TextWriter results) {
    foreach (XPathItem item in XmlCommand.Execute(resolver)) results.WriteLine(item.IsNode ? ((XPathNavigator)item).OuterXml : item.Value);
  }
}

public class XPathDocument2 : XmlDocument {
}

public class XsltProcessor {
  XslCompiledTransform transform = new XslCompiledTransform();

  public void Compile(string stylesheetUri) {
    transform.Load(stylesheetUri);
  }

  public void Execute(string inputUri, XmlResolver resolver, XsltArgumentList args, TextWriter results) {
    transform.Transform(XmlReader.Create(inputUri, new XmlReaderSettings { XmlResolver = resolver }), args, results);
  }
}
}

namespace System.Data.Mapping {
public class MappingSchema {
  XmlDocument schema = new XmlDocument();

  public MappingSchema(string path) {
    schema.Load(path);
  }

  internal XPathNavigator View(XmlDataSourceResolver resolver) {
    XmlElement root = schema.DocumentElement;
    XmlDocument view = new XmlDocument();
    Fill(view.AppendChild(view.CreateElement(root.Name)), root, (SqliteConnection)resolver[root.GetAttribute("source")]);
    return view.DocumentElement.CreateNavigator();
  }

  static void Fill(XmlNode parent, XmlElement map, SqliteConnection connection) {
    foreach (XmlElement element in map.SelectNodes("*")) {
      SqliteCommand cmd = connection.CreateCommand();
      cmd.CommandText = element.GetAttribute("sql");
      foreach (XmlAttribute attribute in parent.Attributes) cmd.Parameters.AddWithValue("@" + attribute.Name, attribute.Value);
      SqliteDataReader reader = cmd.ExecuteReader();
      while (reader.Read()) {
        XmlElement row = parent.OwnerDocument.CreateElement(element.Name);
        for (int i = 0; i < reader.FieldCount; i++) row.SetAttribute(reader.GetName(i), reader.GetString(i));
        Fill(parent.AppendChild(row), element, connection);
      }
    }
  }
}

public class XmlAdapter {
  XmlDataSourceResolver resolver;

  public XmlAdapter(XmlDataSourceResolver resolver) {
    this.resolver = resolver;
  }

  public void Fill(XPathDocument2 doc, XmlCommand command) {
    foreach (XPathNavigator node in command.Execute(resolver)) doc.CreateNavigator().AppendChild(node);
  }
}
}
