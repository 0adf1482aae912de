/*
 * Converts a named list of entries to XML text and back. ToXml loads a base document from a
 * resource string and adds one sheet element carrying SheetName, with one child element per
 * record. FromXml parses the text and rebuilds Records and SheetName from the first matching sheet
 * element under the root. Names are matched ignoring case, and Category round-trips through its
 * 16-bit value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class SheetXmlStore
{
	public sealed class Entry
	{
		public ProductId Category;

		public DateTime StartTime;

		public DateTime EndTime;

		public ulong FirstId;

		public ulong LastId;

		public uint Rank;

		public ulong Extra;
	}

	public string SheetName;

	public List<Entry> Records = new List<Entry>();

	public string ToXml()
	{
		XmlDocument xmlDocument = new XmlDocument();
		// The sheet element is appended under this document's root at the end, so the loaded
		// string must contain a root element.
		xmlDocument.LoadXml(StringResourceLoader.LookupString(-622421341));
		XmlElement xmlElement = xmlDocument.CreateElement(StringResourceLoader.LookupString(-622421278));
		XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement.Attributes, StringResourceLoader.LookupString(-622421261), SheetName);
		foreach (Entry entry in this.Records)
		{
			XmlElement xmlElement2 = xmlDocument.CreateElement(StringResourceLoader.LookupString(-622457330));
			// Category is written as its 16-bit value widened to int, matching the ushort cast
			// used when reading.
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421312), (int)(ushort)entry.Category);
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421294), entry.StartTime);
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421726), entry.EndTime);
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421712), entry.FirstId);
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421700), entry.LastId);
			XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421752), entry.Rank);
			// A zero Extra is omitted, so the element carries that attribute only for nonzero
			// values.
			if (entry.Extra != 0)
			{
				XmlAttributeWriter.WriteAttribute(xmlDocument, xmlElement2.Attributes, StringResourceLoader.LookupString(-622421740), entry.Extra);
			}
			xmlElement.AppendChild(xmlElement2);
		}
		xmlDocument.DocumentElement.AppendChild(xmlElement);
		StringWriter stringWriter = new StringWriter();
		xmlDocument.Save(stringWriter);
		return stringWriter.ToString();
	}

	public bool FromXml(string xml)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, parsing does not fetch external resources such as DTDs or entities.
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xml);
		}
		catch
		{
			// Parse failure returns before Records is cleared, so the previous records and
			// SheetName stay as they were.
			return false;
		}
		// If the root has no matching sheet element, Records ends empty while SheetName keeps its
		// old value.
		Records.Clear();
		foreach (XmlNode item in xmlDocument.DocumentElement)
		{
			if (string.Compare(item.Name, StringResourceLoader.LookupString(-622421278), true) != 0)
			{
				continue;
			}
			XmlAttributeCollection attributes = item.Attributes;
			SheetName = XmlAttributeReader.GetAttributeText(attributes[StringResourceLoader.LookupString(-622421261)], false);
			foreach (XmlNode item2 in item)
			{
				// Child nodes with other names, including text or comment nodes, are skipped.
				if (string.Compare(item2.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
				{
					XmlAttributeCollection attributes2 = item2.Attributes;
					Entry entry = new Entry();
					entry.Category = (ProductId)(ushort)XmlAttributeReader.GetAttributeInt(attributes2[StringResourceLoader.LookupString(-622421312)]);
					entry.StartTime = XmlAttributeReader.GetAttributeDateTime(attributes2[StringResourceLoader.LookupString(-622421294)]);
					entry.EndTime = XmlAttributeReader.GetAttributeDateTime(attributes2[StringResourceLoader.LookupString(-622421726)]);
					entry.FirstId = XmlAttributeReader.GetAttributeULong(attributes2[StringResourceLoader.LookupString(-622421712)]);
					entry.LastId = XmlAttributeReader.GetAttributeULong(attributes2[StringResourceLoader.LookupString(-622421700)]);
					entry.Rank = XmlAttributeReader.GetAttributeUInt(attributes2[StringResourceLoader.LookupString(-622421752)]);
					entry.Extra = XmlAttributeReader.GetAttributeULong(attributes2[StringResourceLoader.LookupString(-622421740)]);
					Records.Add(entry);
				}
			}
			// Only the first matching sheet element is read, and any later ones are ignored.
			break;
		}
		return true;
	}
}
