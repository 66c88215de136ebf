/*
 * Runs a compiled XQuery over two named XML documents, one of books and one of authors, and prints
 * the combined output to the console.
 */
using System;
using System.IO;
using System.Xml.Query;


namespace XMLV2 {
internal class XQuery2 {

  [STAThread]
  static void Main(string[] args) {

    StreamReader sr = new StreamReader("../../XQuery/Queries/BooksAuthors.xquery");
    XQueryProcessor xqp = new XQueryProcessor();
    xqp.Compile(sr.ReadToEnd());
    sr.Close();

    // Both names are bound before Execute, which reads the documents through this resolver.
    XmlDataSourceResolver resolver = new XmlDataSourceResolver();
    resolver.Add("BooksDoc", "../../XQuery/XML/Books.xml"); 
    resolver.Add("AuthorsDoc", "../../XQuery/XML/Authors.xml"); 
    StringWriter sw = new StringWriter();
    xqp.Execute(resolver, sw);

    Console.Write(sw.ToString());
    Console.ReadLine();
  }
}
}
