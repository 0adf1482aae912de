/*
 * Turns XML attribute text into typed values and returns a default instead of throwing when an
 * attribute is missing or malformed. Multi-part values are split on the single separator in
 * Separators and must have exactly the expected number of parts. Floats are parsed with the
 * invariant culture, while GetInt and GetDecimal use the current culture.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Xml;

internal static class XmlAttributeParser
{
	/// <summary>
	/// Stripped only from the end, and only when GetTrimmedValue is asked to trim.
	/// </summary>
	private static char[] TrimChars;

	/// <summary>
	/// Public and shared by every multi-part reader, so changing it changes all of them.
	/// </summary>
	public static string[] Separators;

	static XmlAttributeParser()
	{
		XmlAttributeParser.TrimChars = new char[]
		{
			'\r',
			'\n',
			' ',
			'\t'
		};
		XmlAttributeParser.Separators = new string[]
		{
			StringResourceLoader.LookupString(-622452932)
		};
	}

	public static string GetTrimmedValue(XmlAttribute _node, bool _trimEnd)
	{
		// A missing attribute gives null, so callers can tell it apart from an empty value.
		if (_node == null)
		{
			return null;
		}
		if (!_trimEnd)
		{
			if (_node.Value != null)
			{
				return _node.Value;
			}
			return string.Empty;
		}
		else
		{
			if (_node.Value != null)
			{
				return _node.Value.TrimEnd(XmlAttributeParser.TrimChars);
			}
			return string.Empty;
		}
	}

	public static int GetInt(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			int result;
			if (int.TryParse(_node.Value, out result))
			{
				return result;
			}
		}
		// Missing, non-numeric or out-of-range text all give 0, which looks the same as a stored
		// 0.
		return 0;
	}

	public static decimal GetDecimal(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			decimal result;
			if (decimal.TryParse(_node.Value, out result))
			{
				return result;
			}
		}
		return 0m;
	}

	public static bool GetBool(XmlAttribute _node)
	{
		// True only for an exact, case-sensitive match with the resource string; anything else,
		// including a missing attribute, is false.
		return _node != null && _node.Value != null && _node.Value == StringResourceLoader.LookupString(-622453633);
	}

	public static Color GetColor(XmlAttribute _node)
	{
		// An empty value gives Color.Empty, but unparsable text goes through GetInt as 0 and gives
		// Color.FromArgb(0), which is not Color.Empty.
		if (_node != null && !string.IsNullOrEmpty(_node.Value))
		{
			int argb = XmlAttributeParser.GetInt(_node);
			return Color.FromArgb(argb);
		}
		return Color.Empty;
	}

	public static Point GetPoint(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			// StringSplitOptions.None keeps empty parts, so a trailing separator adds a third part
			// and fails the count of two.
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			int x;
			int y;
			if (array.Length == 2 && int.TryParse(array[0], out x) && int.TryParse(array[1], out y))
			{
				return new Point(x, y);
			}
		}
		return new Point(0, 0);
	}

	public static PointF GetPointF(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			float num;
			float num2;
			if (array.Length == 2 && float.TryParse(array[0], NumberStyles.Float, CultureInfo.InvariantCulture, out num) && float.TryParse(array[1], NumberStyles.Float, CultureInfo.InvariantCulture, out num2))
			{
				return new PointF(num, num2);
			}
		}
		return new PointF(0f, 0f);
	}

	public static Size GetSize(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			int width;
			int height;
			if (array.Length == 2 && int.TryParse(array[0], out width) && int.TryParse(array[1], out height))
			{
				return new Size(width, height);
			}
		}
		return new Size(0, 0);
	}

	public static SizeF GetSizeF(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			float width;
			float height;
			if (array.Length == 2 && float.TryParse(array[0], NumberStyles.Float, CultureInfo.InvariantCulture, out width) && float.TryParse(array[1], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
			{
				return new SizeF(width, height);
			}
		}
		return new SizeF(0f, 0f);
	}

	public static Rectangle GetRectangle(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			int x;
			int y;
			int width;
			int height;
			// Parts are x, y, width and height in that order; if any part is bad, the whole result
			// is zero.
			if (array.Length == 4 && int.TryParse(array[0], out x) && int.TryParse(array[1], out y) && int.TryParse(array[2], out width) && int.TryParse(array[3], out height))
			{
				return new Rectangle(x, y, width, height);
			}
		}
		return new Rectangle(0, 0, 0, 0);
	}

	public static RectangleF GetRectangleF(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			float x;
			float y;
			float width;
			float height;
			if (array.Length == 4 && float.TryParse(array[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(array[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(array[2], NumberStyles.Float, CultureInfo.InvariantCulture, out width) && float.TryParse(array[3], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
			{
				return new RectangleF(x, y, width, height);
			}
		}
		return new RectangleF(0f, 0f, 0f, 0f);
	}

	public static IntPoint GetIntPair(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			int a;
			int b;
			if (array.Length == 2 && int.TryParse(array[0], out a) && int.TryParse(array[1], out b))
			{
				return new IntPoint(a, b);
			}
		}
		// On failure the result is the type's default value, as the Drawing readers return zeros.
		return default(IntPoint);
	}

	public static Vector2 GetFloatPair(XmlAttribute _node)
	{
		if (_node != null && _node.Value != null)
		{
			string[] array = _node.Value.Split(XmlAttributeParser.Separators, StringSplitOptions.None);
			float a;
			float b;
			if (array.Length == 2 && float.TryParse(array[0], NumberStyles.Float, CultureInfo.InvariantCulture, out a) && float.TryParse(array[1], NumberStyles.Float, CultureInfo.InvariantCulture, out b))
			{
				return new Vector2(a, b);
			}
		}
		return default(Vector2);
	}
}
