/*
 * Builds a version.xml document whose "version" root element carries the add-in's assembly version
 * in its number attribute; the constructor creates the whole document.
 */
using System.Reflection;
using System.Xml;

namespace Fenletor.CalvaZa.Core.Business.Xml
{
    /// <summary>
    /// The version.xml document: which version of the add-in wrote the synchronization file.
    /// </summary>
    public class XmlVersionDocument : XmlDocument
    {
        public XmlVersionDocument()
            : base()
        {
            XmlDeclaration xmldecl = this.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            XmlElement root = this.CreateElement("version");
            XmlAttribute number = this.CreateAttribute("number");
            // The assembly that holds this class supplies the version, not the one that calls it.
            number.Value = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            root.Attributes.Append(number);

            // The declaration must be the document's first node, so it is appended before the
            // root.
            this.AppendChild(xmldecl);
            this.AppendChild(root);
        }
    }
}
