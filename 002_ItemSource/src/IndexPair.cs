/*
 * Holds two integer indices: the first picks an entry from the config's cell styles, the second
 * from its pen styles. The protected Resolve methods turn the indices into style objects, falling
 * back to entry 0 for out-of-range values. The pair is persisted as two XML attributes or as two
 * binary values, always first then second, so load and save must keep that order. Drawing, sizing
 * and edit commit are empty here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.IO;

internal abstract class IndexPair : EngineHolder
{
	private int firstIndex;

	private int secondIndex;

	/// <summary>
	/// Stores the indices unchecked, so negative or oversized values are allowed.
	/// </summary>
	public IndexPair(int first, int second)
	{
		SetLocked(false);
		firstIndex = first;
		secondIndex = second;
	}

	/// <summary>
	/// Reports valid for any config, since the Resolve methods never index out of range.
	/// </summary>
	public override bool Validate(StyleConfig config)
	{
		return true;
	}

	public int FirstIndex()
	{
		return firstIndex;
	}

	public void FirstIndex(int value)
	{
		firstIndex = value;
	}

	public int SecondIndex()
	{
		return secondIndex;
	}

	public void SecondIndex(int value)
	{
		secondIndex = value;
	}

	protected StyleConfig.CellStyle2 ResolveFirstItem(StyleConfig config)
	{
		// Out-of-range values fall back to entry 0. For example, firstIndex 5 with three cell
		// styles returns CellStyles[0].
		if (firstIndex < 0)
		{
			return config.CellStyles[0];
		}
		if (firstIndex >= config.CellStyles.Count)
		{
			return config.CellStyles[0];
		}
		return config.CellStyles[firstIndex];
	}

	protected StyleConfig.PenStyle ResolveSecondItem(StyleConfig config)
	{
		if (secondIndex < 0)
		{
			return config.PenStyles[0];
		}
		if (secondIndex >= config.PenStyles.Count)
		{
			return config.PenStyles[0];
		}
		return config.PenStyles[secondIndex];
	}

	/// <summary>
	/// Makes the indices the current style for new lines, with the label mode off. Copies the raw
	/// indices without range checks; only the Resolve methods clamp them.
	/// </summary>
	public override void Bind(IRefreshable target)
	{
		target.Project.CopiesAcross = firstIndex;
		target.Project.CopiesDown = secondIndex;
		target.Project.SnapToGrid = false;
	}

	public override bool CopyTo(IShape target)
	{
		// Only another IndexPair can receive the values; any other target is left unchanged and
		// gets false.
		if (!(target is IndexPair other))
		{
			return false;
		}
		other.firstIndex = firstIndex;
		other.secondIndex = secondIndex;
		return true;
	}

	public override void GetSize(ref int first, ref int second)
	{
	}

	public override void Render(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float scale, PointF offset)
	{
	}

	protected override void CommitEdit()
	{
	}

	public override bool LoadXml(XmlNode node, StyleConfig config, Dictionary<int, string> names)
	{
		XmlAttributeCollection attributes = node.Attributes;
		// Uses the same two attribute names as SaveXml, so the two methods must stay in step.
		firstIndex = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622445822)]);
		secondIndex = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622445803)]);
		((ISelectable)this).CurrentEngine = null;
		return true;
	}

	public override bool SaveXml(XmlNode node, StyleConfig config, Dictionary<int, string> names)
	{
		XmlDocument ownerDocument = node.OwnerDocument;
		XmlAttributeWriter2.AppendAttribute(ownerDocument, node.Attributes, StringResourceLoader.LookupString(-622445822), firstIndex);
		XmlAttributeWriter2.AppendAttribute(ownerDocument, node.Attributes, StringResourceLoader.LookupString(-622445803), secondIndex);
		return true;
	}

	public override bool ReadBinary(Stream stream, StyleConfig config, ExportFormat format, float scale, int version)
	{
		// Reads the second value only if the first read succeeded; otherwise it returns false at
		// once.
		if (ItemSequence.Read(stream, out firstIndex))
		{
			return ItemSequence.Read(stream, out secondIndex);
		}
		return false;
	}

	public override bool WriteBinary(Stream stream, StyleConfig config, ExportFormat format, PointF offset, float scale)
	{
		ItemSequence.Write(stream, firstIndex);
		ItemSequence.Write(stream, secondIndex);
		return true;
	}
}
