using System.Drawing;
using System.Xml;
using Xunit;

// The settings files and the drawing's XML are written by XmlAttributeWriter2 and read by XmlAttributeParser.
public class XmlAttributeTests
{
	[Fact]
	public void WhatTheWriterWritesTheParserReadsBack()
	{
		var document = new XmlDocument();
		var element = document.CreateElement("e");
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "i", -42);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "d", 12.5m);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "t", true);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "f", false);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "c", Color.FromArgb(128, 10, 20, 30));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "p", new Point(3, -4));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "pf", new PointF(1.5f, -2.25f));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "s", new Size(640, 480));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "r", new Rectangle(1, 2, 3, 4));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "rf", new RectangleF(0.5f, 1, 2, 3.5f));

		var read = element.Attributes;
		Assert.Equal(-42, XmlAttributeParser.GetInt(read["i"]));
		Assert.Equal(12.5m, XmlAttributeParser.GetDecimal(read["d"]));
		Assert.True(XmlAttributeParser.GetBool(read["t"]));
		Assert.False(XmlAttributeParser.GetBool(read["f"]));
		Assert.Equal(Color.FromArgb(128, 10, 20, 30).ToArgb(), XmlAttributeParser.GetColor(read["c"]).ToArgb());
		Assert.Equal(new Point(3, -4), XmlAttributeParser.GetPoint(read["p"]));
		Assert.Equal(new PointF(1.5f, -2.25f), XmlAttributeParser.GetPointF(read["pf"]));
		Assert.Equal(new Size(640, 480), XmlAttributeParser.GetSize(read["s"]));
		Assert.Equal(new Rectangle(1, 2, 3, 4), XmlAttributeParser.GetRectangle(read["r"]));
		Assert.Equal(new RectangleF(0.5f, 1, 2, 3.5f), XmlAttributeParser.GetRectangleF(read["rf"]));
	}

	[Fact]
	public void MissingOrBadValuesReadAsDefaults()
	{
		var document = new XmlDocument();
		var element = document.CreateElement("e");
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "p", "3;4");
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "i", "3000000000");

		Assert.Equal(Point.Empty, XmlAttributeParser.GetPoint(element.Attributes["p"]));
		Assert.Equal(0, XmlAttributeParser.GetInt(element.Attributes["i"]));
		Assert.True(XmlAttributeParser.GetColor(element.Attributes["none"]).IsEmpty);
		Assert.Null(XmlAttributeParser.GetTrimmedValue(element.Attributes["none"], true));
	}

	[Fact]
	public void TheOtherWriterAndReaderPairAgreeToo()
	{
		var document = new XmlDocument();
		var element = document.CreateElement("e");
		var when = new System.DateTime(2020, 2, 29, 13, 45, 0, System.DateTimeKind.Utc);
		XmlAttributeWriter.WriteAttribute(document, element.Attributes, "t", true);
		XmlAttributeWriter.WriteAttribute(document, element.Attributes, "f", false);
		XmlAttributeWriter.WriteAttribute(document, element.Attributes, "l", long.MinValue);
		XmlAttributeWriter.WriteAttribute(document, element.Attributes, "w", when);
		XmlAttributeWriter.WriteAttribute(document, element.Attributes, "s", (string)null);

		Assert.True(XmlAttributeReader.GetAttributeBool(element.Attributes["t"]));
		Assert.False(XmlAttributeReader.GetAttributeBool(element.Attributes["f"]));
		Assert.Equal(long.MinValue, XmlAttributeReader.GetAttributeLong(element.Attributes["l"]));
		Assert.Equal(when, XmlAttributeReader.GetAttributeDateTime(element.Attributes["w"]));
		Assert.Equal(string.Empty, XmlAttributeReader.GetAttributeText(element.Attributes["s"], true));
	}
}
