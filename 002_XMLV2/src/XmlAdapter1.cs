/*
 * Queries a SQL Server database through an XML view. An XQuery over a mapping schema is compiled
 * into a command, which runs against an open connection, and its results fill an in-memory XML
 * document that is then printed. Any exception is printed, and the finally block closes the
 * connection.
 */
using System;
using System.IO;
using System.Data.Mapping;
using System.Data.SqlClient;
using System.Xml.Query;


namespace XMLV2 {
public class XmlAdapter1 {

  [STAThread]
  static void Main(string[] args) {

    // create the sqlconnection
    SqlConnection ssconn = null; 
    try {
      string xquery = "declare namespace map='http://schemas.microsoft.com/xml/2002/09/28/mappingfunctions' map:view('CustomersOrders')/Customer[@id='ALFKI']";

      // compile the XQuery into an XmlCommand
      XQueryProcessor xqp = new XQueryProcessor();
      MappingSchema schema = new MappingSchema("../../XmlAdapter/Queries/CustomersOrdersMapping.xml");
      // The key here must match the name given to map:view in the query.
      xqp.XmlViewSchemaDictionary.Add( "CustomersOrders", schema );
      xqp.Compile( xquery ); 

      // connect to sql
      ssconn = new SqlConnection(File.ReadAllText("../../XmlAdapter/ConnectionString.txt"));
      ssconn.Open();
      XmlDataSourceResolver resolver = new XmlDataSourceResolver();
      resolver.Add("SQL-Northwind", ssconn);

      // create an XmlAdapter and fill the document with the results of
      // executing the XmlCommand
      XmlAdapter adapter = new XmlAdapter( resolver );
      XPathDocument2 doc = new XPathDocument2();
      adapter.Fill( doc, xqp.XmlCommand );

      // dump the document
      StringWriter sw = new StringWriter();
      doc.Save( sw );
      Console.WriteLine( sw.ToString() );
    } 
    catch (Exception e)
    {
      Console.WriteLine(e.ToString());
    } 
    finally
    {
      // ssconn stays null when the failure comes before the connection is created, so it is
      // checked before its state.
      if( ssconn != null && ssconn.State != System.Data.ConnectionState.Closed )
        ssconn.Close();
    }
    Console.ReadLine();
  }
}
}
