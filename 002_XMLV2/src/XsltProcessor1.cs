/*
 * Compiles an XSLT stylesheet, applies it to an XML file that is loaded through a URL resolver,
 * and prints the transformed text.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Query;


namespace XMLV2 {

public class XsltProcessor1 {

  [STAThread]
  static void Main(string[] args) {

    XsltProcessor xslt = new XsltProcessor();
    xslt.Compile("../../XsltProcessor/XSLT/Books.xslt");

    StringWriter writer = new StringWriter();
    xslt.Execute("../../XsltProcessor/Xml/Books.xml", new XmlUrlResolver(), null, writer);

    string s = writer.ToString();
    Console.WriteLine( s );
    Console.ReadLine();
  }

}
}
