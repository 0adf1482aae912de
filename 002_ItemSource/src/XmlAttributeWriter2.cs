using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Writes drawing values as XML attributes. Each overload appends exactly one attribute, except the
/// Color overload, which appends none for an empty color.
/// </summary>
internal static class XmlAttributeWriter2
{
	#region XMLライター

	/// <summary>
	/// Stirng型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, string value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// A null value is written as an empty string, so reading the attribute back cannot tell
		// null from empty.
		attr.Value = (value == null) ? string.Empty : value;
		attributes.Append(attr);
	}

	/// <summary>
	/// int型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, int value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// The text is produced with the current culture.
		attr.Value = value.ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// decimal型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, decimal value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Formatted with the current culture, so the decimal separator depends on the machine's
		// locale. Whatever reads this value must parse it with the same culture.
		attr.Value = value.ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// bool型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, bool value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Lowercase "true"/"false" is spelled out because bool.ToString() gives "True"/"False".
		attr.Value = (value == true) ? "true" : "false";
		attributes.Append(attr);
	}

	/// <summary>
	/// Color型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, Color value)
	{
		//Colorが登録されているならば
		if (!value.IsEmpty)
		{
			//新しい属性を登録する
			XmlAttribute attr = document.CreateAttribute(name);
			// ToArgb packs alpha, red, green and blue into a signed int, so any opaque color is
			// negative. For example, opaque white 0xFFFFFFFF is written as -1. A color name is not
			// kept, only its components.
			int argb = value.ToArgb();
			attr.Value = argb.ToString();
			attributes.Append(attr);
		}
	}

	/// <summary>
	/// Point型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, Point value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Layout is "X,Y" with no spaces, for example Point(3, -4) gives "3,-4".
		attr.Value = value.X.ToString()
					+ ","
					+ value.Y.ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// PointF型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, PointF value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Same "X,Y" layout as Point, with each float in its default ToString form under the invariant culture.
		attr.Value = value.X.ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.Y.ToString(CultureInfo.InvariantCulture);
		attributes.Append(attr);
	}

	/// <summary>
	/// Size型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, Size value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Layout is "Width,Height", for example Size(46, 36) gives "46,36".
		attr.Value = value.Width.ToString()
					+ ","
					+ value.Height.ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// SizeF型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, SizeF value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		attr.Value = value.Width.ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.Height.ToString(CultureInfo.InvariantCulture);
		attributes.Append(attr);
	}

	/// <summary>
	/// Rectangle型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, Rectangle value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Layout is "X,Y,Width,Height", for example Rectangle(10, 20, 30, 40) gives "10,20,30,40".
		// Right and Bottom are not stored and must be recomputed.
		attr.Value = value.X.ToString()
					+ ","
					+ value.Y.ToString()
					+ ","
					+ value.Width.ToString()
					+ ","
					+ value.Height.ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// RectangleF型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, RectangleF value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Same four-field layout as Rectangle, with float components.
		attr.Value = value.X.ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.Y.ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.Width.ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.Height.ToString(CultureInfo.InvariantCulture);
		attributes.Append(attr);
	}

	/// <summary>
	/// IntPoint型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, IntPoint value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Coordinates are taken through GetX/GetY and written as "X,Y".
		attr.Value = value.GetX().ToString()
					+ ","
					+ value.GetY().ToString();
		attributes.Append(attr);
	}

	/// <summary>
	/// Vector2型のプロパティをXMLに書き出す
	/// </summary>
	/// <param name="document">XMLドキュメント</param>
	/// <param name="attributes">ノードの属性を管理するコレクション</param>
	/// <param name="name">属性名</param>
	/// <param name="value">属性値</param>
	public static void AppendAttribute(XmlDocument document, XmlAttributeCollection attributes, string name, Vector2 value)
	{
		//新しい属性を登録する
		XmlAttribute attr = document.CreateAttribute(name);
		// Coordinates are taken through GetX/GetY and written as "X,Y".
		attr.Value = value.GetX().ToString(CultureInfo.InvariantCulture)
					+ ","
					+ value.GetY().ToString(CultureInfo.InvariantCulture);
		attributes.Append(attr);
	}
	#endregion
}
