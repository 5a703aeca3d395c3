using System;
using System.Collections.Generic;
using System.Xml;
using Fenletor.CalvaZa.Core.Model;

namespace Fenletor.CalvaZa.Core.Business.Xml
{
	/// <summary>
	/// This class handles the metadata XML file
	/// </summary>
	public class XmlMetadataDocument : XmlDocument
	{
		private XmlNode root;


		/// <summary>
		/// Creates a metadata XML document
		/// </summary>
		public XmlMetadataDocument() : base()
		{
			// The declaration is appended before the root because an XML declaration must be the
			// first node of the document.
			XmlDeclaration xmldecl = this.CreateXmlDeclaration("1.0", "UTF-8", "yes");
			this.root = this.CreateElement("sections");
			this.AppendChild(xmldecl);
			this.AppendChild(this.root);
		}


		/// <summary>
		/// Adds a section in the file.
		/// </summary>
		/// <param name="sectionName">The name of the section to be added in the file</param>
		/// <param name="datas">The metadata written in the section</param>
		public void AddSection(string sectionName, List<Metadata> datas)
		{
			XmlElement xmlSection = this.CreateElement("section");
			XmlAttribute xmlAttribute = this.CreateAttribute("name");
			xmlAttribute.Value = sectionName;
			xmlSection.Attributes.Append(xmlAttribute);
			XmlElement xmlMetadata;
			// Every item in the list becomes its own metadata element; an empty list gives a
			// section with no children, and a null list throws.
			foreach (Metadata d in datas)
			{
				xmlMetadata = this.CreateElement("metadata");
				xmlAttribute = this.CreateAttribute("name");
				xmlAttribute.Value = d.Name;
				xmlMetadata.Attributes.Append(xmlAttribute);
				xmlAttribute = this.CreateAttribute("type");
				// A type with no matching case leaves the type attribute empty.
				switch (d.Type)
				{
					case Metadata.Types.Text:
						xmlAttribute.Value = "text";
						break;
					case Metadata.Types.Number:
						xmlAttribute.Value = "number";
						break;
					case Metadata.Types.Float:
						xmlAttribute.Value = "float";
						break;
					case Metadata.Types.Date:
						xmlAttribute.Value = "date";
						break;
					case Metadata.Types.Boolean:
						xmlAttribute.Value = "boolean";
						break;
					case Metadata.Types.Unknown:
						xmlAttribute.Value = "unknown";
						break;
				}
				xmlMetadata.Attributes.Append(xmlAttribute);
				xmlAttribute = this.CreateAttribute("value");
				// The value is written as text with no check against the type, so formatting it
				// correctly is left to the caller.
				xmlAttribute.Value = d.Value;
				xmlMetadata.Attributes.Append(xmlAttribute);
				xmlSection.AppendChild(xmlMetadata);
			}
			// Sections are added in call order, and nothing stops two sections from having the
			// same name.
			this.root.AppendChild(xmlSection);
		}
	}
}
