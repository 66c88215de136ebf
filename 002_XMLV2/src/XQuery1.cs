/*
 * Compiles an XQuery read from a file, runs it against one named XML document, and prints the
 * whole result to the console.
 */
using System;
using System.IO;
using System.Xml.Query;



namespace XMLV2 {
internal class XQuery1 {

  [STAThread]
  static void Main(string[] args) {

    StreamReader sr = new StreamReader("../../XQuery/Queries/Books.xquery");
    XQueryProcessor xqp = new XQueryProcessor();
    xqp.Compile(sr.ReadToEnd());
    sr.Close();

    // The query finds its input through the name BooksDoc bound here.
    XmlDataSourceResolver resolver = new XmlDataSourceResolver();
    resolver.Add("BooksDoc", "../../XQuery/XML/Books.xml");
    StringWriter sw = new StringWriter();
    xqp.Execute(resolver, sw);

    Console.Write(sw.ToString());
    Console.ReadLine();
  }
}
}
