using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// The drawing: its title, file, paper, counters and modified state, the queries over the shapes
/// of its layer tree, the expansion of a CAD drawing into it, and the binary read/write helpers
/// its shapes store themselves with.
/// </summary>
internal sealed class ItemSequence
{
	private readonly EditorHost host;

	/// <summary>Name shown for the drawing; empty for a new one.</summary>
	public string Title = string.Empty;

	/// <summary>File the drawing came from.</summary>
	public string FilePath = string.Empty;

	/// <summary>Reference paper size in millimetres; the view fits it.</summary>
	public Size PaperSize = new Size(841, 594);

	/// <summary>Scale ratio (width : height) of a new layer.</summary>
	public int DefaultWidth = 1;

	public int DefaultHeight = 1;

	/// <summary>Id the next shape put into a layer gets.</summary>
	public ulong NextId = 1;

	/// <summary>Number the next annotation label gets.</summary>
	public int NextItemNumber = 1;

	private bool modified;

	public ItemSequence(EditorHost host)
	{
		this.host = host;
	}

	public bool IsModified
	{
		get { return modified; }
	}

	public void SetModified(bool value)
	{
		modified = value;
	}

	public string GetStyleFileName()
	{
		return string.IsNullOrEmpty(StyleFilePath) ? string.Empty : Path.GetFileName(StyleFilePath);
	}

	public void MarkModified()
	{
		modified = true;
	}

	private TreeItemSource GetRoot()
	{
		TreeView tree = host.cqy.GetTreeView();
		if (tree.Nodes.Count == 0)
		{
			return null;
		}
		return tree.Nodes[0] as TreeItemSource;
	}

	/// <summary>
	/// The primary shapes of every layer.
	/// </summary>
	public IEnumerable<IShape> GetItems(ItemFilter filter)
	{
		TreeItemSource root = GetRoot();
		if (root == null)
		{
			yield break;
		}
		foreach (IShape shape in root.Query(filter))
		{
			yield return shape;
		}
	}

	/// <summary>
	/// The secondary shapes of every layer.
	/// </summary>
	public IEnumerable<IShape> GetSecondaryItems(ItemFilter filter)
	{
		TreeItemSource root = GetRoot();
		if (root == null)
		{
			yield break;
		}
		foreach (IShape shape in root.QuerySecondary(filter))
		{
			yield return shape;
		}
	}

	/// <summary>
	/// The marker shapes of every layer.
	/// </summary>
	public IEnumerable<IShape> GetTertiaryItems(ItemFilter filter)
	{
		TreeItemSource root = GetRoot();
		if (root == null)
		{
			yield break;
		}
		foreach (IShape shape in root.QueryFiltered(filter))
		{
			yield return shape;
		}
	}

	/// <summary>
	/// The pickable shapes of the shown layers: primary then secondary in drawing order, or with
	/// topFirst the last drawn first.
	/// </summary>
	public IEnumerable<IShape> GetShapes(bool topFirst)
	{
		if (topFirst)
		{
			foreach (IShape shape in GetSecondaryItems(ItemFilter.Visible | ItemFilter.Reverse))
			{
				yield return shape;
			}
			foreach (IShape shape in GetItems(ItemFilter.Visible | ItemFilter.Reverse))
			{
				yield return shape;
			}
		}
		else
		{
			foreach (IShape shape in GetItems(ItemFilter.Visible))
			{
				yield return shape;
			}
			foreach (IShape shape in GetSecondaryItems(ItemFilter.Visible))
			{
				yield return shape;
			}
		}
	}

	/// <summary>
	/// Expands a CAD drawing into the layer tree. With ask the user picks the file, otherwise the
	/// drawing's own file is read again; with replace the layers are cleared first.
	/// </summary>
	public ActionKind akl(bool ask, bool replace)
	{
		string path = FilePath;
		if (ask)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.FileName = path;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return ActionKind.Cancel;
				}
				path = dialog.FileName;
			}
		}
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
		{
			return ActionKind.IG_File;
		}
		ArrayBackedStore store = new ArrayBackedStore();
		if (store.LookupWithFlag(path, false, null) != 0 || !store.IsReady())
		{
			return ActionKind.Version;
		}
		if (replace)
		{
			host.cqy.ReloadTree();
			host.ClearSelection();
		}
		string title = Path.GetFileNameWithoutExtension(path);
		string message;
		// The path is set first, so the title bar the builder updates shows the new file.
		string previous = FilePath;
		FilePath = path;
		using (PageLayoutBuilder builder = new PageLayoutBuilder(store, host, title))
		{
			if (!builder.BuildDocument(title, out message))
			{
				FilePath = previous;
				return ActionKind.Version;
			}
		}
		// The view frames the paper the drawing names, as opening a drawing does.
		host.GetDocument().ResetView();
		return ActionKind.Compleate;
	}

	// Binary form of the shapes: little-endian values; a string is its length in chars (-1 for
	// null) followed by UTF-16 code units. Each Read returns false when the stream ends early.

	private static bool ReadBytes(Stream stream, byte[] buffer)
	{
		int done = 0;
		while (done < buffer.Length)
		{
			int n = stream.Read(buffer, done, buffer.Length - done);
			if (n <= 0)
			{
				return false;
			}
			done += n;
		}
		return true;
	}

	public static bool Write(Stream stream, int value)
	{
		stream.Write(BitConverter.GetBytes(value), 0, 4);
		return true;
	}

	public static bool Read(Stream stream, out int value)
	{
		byte[] buffer = new byte[4];
		bool ok = ReadBytes(stream, buffer);
		value = ok ? BitConverter.ToInt32(buffer, 0) : 0;
		return ok;
	}

	public static bool Write(Stream stream, bool value)
	{
		stream.WriteByte(value ? (byte)1 : (byte)0);
		return true;
	}

	public static bool Read(Stream stream, out bool value)
	{
		int b = stream.ReadByte();
		value = b > 0;
		return b >= 0;
	}

	public static bool Write(Stream stream, float value)
	{
		stream.Write(BitConverter.GetBytes(value), 0, 4);
		return true;
	}

	public static bool Read(Stream stream, out float value)
	{
		byte[] buffer = new byte[4];
		bool ok = ReadBytes(stream, buffer);
		value = ok ? BitConverter.ToSingle(buffer, 0) : 0f;
		return ok;
	}

	public static bool Write(Stream stream, decimal value)
	{
		foreach (int part in decimal.GetBits(value))
		{
			Write(stream, part);
		}
		return true;
	}

	public static bool Read(Stream stream, out decimal value)
	{
		int[] parts = new int[4];
		value = 0m;
		for (int i = 0; i < parts.Length; i++)
		{
			if (!Read(stream, out parts[i]))
			{
				return false;
			}
		}
		value = new decimal(parts);
		return true;
	}

	public static bool Write(Stream stream, string value)
	{
		if (value == null)
		{
			return Write(stream, -1);
		}
		Write(stream, value.Length);
		byte[] bytes = Encoding.Unicode.GetBytes(value);
		stream.Write(bytes, 0, bytes.Length);
		return true;
	}

	public static bool Read(Stream stream, out string value)
	{
		int length;
		value = null;
		if (!Read(stream, out length))
		{
			return false;
		}
		if (length < 0)
		{
			return true;
		}
		byte[] bytes = new byte[length * 2];
		if (!ReadBytes(stream, bytes))
		{
			return false;
		}
		value = Encoding.Unicode.GetString(bytes);
		return true;
	}

	public static bool Write(Stream stream, PointF value)
	{
		Write(stream, value.X);
		return Write(stream, value.Y);
	}

	public static bool Read(Stream stream, out PointF value)
	{
		float x = 0f, y = 0f;
		bool ok = Read(stream, out x) && Read(stream, out y);
		value = ok ? new PointF(x, y) : PointF.Empty;
		return ok;
	}

	public static bool Write(Stream stream, SizeF value)
	{
		Write(stream, value.Width);
		return Write(stream, value.Height);
	}

	public static bool Read(Stream stream, out SizeF value)
	{
		float width = 0f, height = 0f;
		bool ok = Read(stream, out width) && Read(stream, out height);
		value = ok ? new SizeF(width, height) : SizeF.Empty;
		return ok;
	}

	public static bool Write(Stream stream, Vector2 value)
	{
		Write(stream, value.GetX());
		return Write(stream, value.GetY());
	}

	public static bool Read(Stream stream, out Vector2 value)
	{
		float x = 0f, y = 0f;
		bool ok = Read(stream, out x) && Read(stream, out y);
		value = ok ? new Vector2(x, y) : Vector2.Zero;
		return ok;
	}

	/// <summary>
	/// Redraws every view, the layer tree included, after the styles changed.
	/// </summary>
	public void Redraw()
	{
		host.cru(EditorHost.ActionKind.Full);
	}

	/// <summary>
	/// After a style edit was applied: the drawing counts as modified and is redrawn.
	/// </summary>
	public void MarkChanged()
	{
		MarkModified();
		Redraw();
	}

	/// <summary>
	/// Where the drawing's style set comes from: a file path when IsSharedStyle is set, otherwise a
	/// key of Project.Entries.
	/// </summary>
	public bool IsSharedStyle;

	public string StyleFilePath;

	// The drawing file: an archive whose first entry is the XML of the drawing, its layer tree and
	// the shapes that save themselves (SaveXml), followed by the image files those shapes number.
	private const string FileType = "DRAW";
	private const string DrawingElement = "Drawing";
	private const string LayerElement = "Layer";
	private const string ShapeElement = "Shape";

	/// <summary>
	/// Writes the drawing to path. Shapes whose SaveXml declines (the expanded CAD geometry) are
	/// left out.
	/// </summary>
	public bool Save(string path)
	{
		XmlDocument document = new XmlDocument();
		XmlElement drawing = document.CreateElement(DrawingElement);
		document.AppendChild(drawing);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "Title", Title);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "PaperSize", PaperSize);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "DefaultWidth", DefaultWidth);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "DefaultHeight", DefaultHeight);
		XmlAttributeWriter.WriteAttribute(document, drawing.Attributes, "NextId", NextId);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "NextItemNumber", NextItemNumber);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "IsSharedStyle", IsSharedStyle);
		XmlAttributeWriter2.AppendAttribute(document, drawing.Attributes, "StyleFilePath", StyleFilePath);
		Dictionary<int, string> files = new Dictionary<int, string>();
		TreeItemSource root = GetRoot();
		if (root != null)
		{
			foreach (TreeNode node in root.Nodes)
			{
				FilterableTreeNode layer = node as FilterableTreeNode;
				if (layer != null)
				{
					SaveLayer(drawing, layer, files);
				}
			}
		}
		using (MemoryStream stream = new MemoryStream())
		{
			document.Save(stream);
			stream.Position = 0;
			using (ArchiveWriter writer = new ArchiveWriter(path, FileType))
			{
				if (!writer.AddEntry(stream, 0, true))
				{
					return false;
				}
				foreach (KeyValuePair<int, string> file in files)
				{
					if (!writer.AddFileEntry(file.Value, file.Key.ToString(), 1, true))
					{
						return false;
					}
				}
			}
		}
		FilePath = path;
		modified = false;
		return true;
	}

	private void SaveLayer(XmlNode parent, FilterableTreeNode layer, Dictionary<int, string> files)
	{
		XmlDocument document = parent.OwnerDocument;
		XmlElement element = document.CreateElement(LayerElement);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "Name", layer.GetName());
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "Width", layer.Width);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "Height", layer.Height);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "Visible", layer.IsBusy());
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, "Active", layer.IsChecked());
		parent.AppendChild(element);
		List<IShape> shapes = new List<IShape>(layer.Query(ItemFilter.Shallow));
		shapes.AddRange(layer.QuerySecondary(ItemFilter.Shallow));
		shapes.AddRange(layer.QueryFiltered(ItemFilter.Shallow));
		foreach (IShape shape in shapes)
		{
			XmlElement item = document.CreateElement(ShapeElement);
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, "Type", shape.GetType().Name);
			if (shape.SaveXml(item, host.GetStyleConfig(), files))
			{
				element.AppendChild(item);
			}
		}
		foreach (TreeNode node in layer.Nodes)
		{
			FilterableTreeNode child = node as FilterableTreeNode;
			if (child != null)
			{
				SaveLayer(element, child, files);
			}
		}
	}

	/// <summary>
	/// Reads a drawing Save wrote into the layer tree, in place of the one shown. IG_File when the
	/// file is missing, Version when it is not a drawing.
	/// </summary>
	public ActionKind Open(string path)
	{
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
		{
			return ActionKind.IG_File;
		}
		XmlDocument document = new XmlDocument();
		Dictionary<int, string> files = new Dictionary<int, string>();
		using (ArchiveReader reader = new ArchiveReader(path, FileType))
		{
			if (reader.EntryCount() == 0)
			{
				return ActionKind.Version;
			}
			using (MemoryStream stream = reader.GetEntryStream(0))
			{
				if (stream == null)
				{
					return ActionKind.Version;
				}
				stream.Position = 0;
				document.Load(stream);
			}
			for (int i = 1; i < reader.EntryCount(); i++)
			{
				int number;
				if (int.TryParse(reader.GetName(i), out number))
				{
					string temp = Path.GetTempFileName();
					reader.ExtractToFile(i, temp);
					files[number] = temp;
				}
			}
		}
		XmlElement drawing = document.DocumentElement;
		if (drawing == null || drawing.Name != DrawingElement)
		{
			return ActionKind.Version;
		}
		XmlAttributeCollection attributes = drawing.Attributes;
		IsSharedStyle = XmlAttributeParser.GetBool(attributes["IsSharedStyle"]);
		StyleFilePath = XmlAttributeParser.GetTrimmedValue(attributes["StyleFilePath"], false);
		// The drawing's style comes first: the shapes below take their pens and categories from it.
		host.GetStyleConfig().LoadFromFile(true, IsSharedStyle, StyleFilePath, true);
		Title = XmlAttributeParser.GetTrimmedValue(attributes["Title"], false);
		PaperSize = XmlAttributeParser.GetSize(attributes["PaperSize"]);
		// The style keeps the drawing's paper too; the status strip shows it again.
		host.GetStyleConfig().PageSize = PaperSize;
		host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.PaperSize);
		host.GetStyleConfig().RaiseChanged();
		DefaultWidth = XmlAttributeParser.GetInt(attributes["DefaultWidth"]);
		DefaultHeight = XmlAttributeParser.GetInt(attributes["DefaultHeight"]);
		NextId = XmlAttributeReader.GetAttributeULong(attributes["NextId"]);
		NextItemNumber = XmlAttributeParser.GetInt(attributes["NextItemNumber"]);
		host.cqy.ReloadTree();
		TreeItemSource root = GetRoot();
		FilterableTreeNode active = null;
		foreach (XmlNode node in drawing.ChildNodes)
		{
			if (node.Name == LayerElement)
			{
				root.Nodes.Add(LoadLayer(node, files, ref active));
			}
		}
		host.cqy.SetActiveValue(active);
		root.Expand();
		// Image files no shape took are dropped.
		foreach (string file in files.Values)
		{
			File.Delete(file);
		}
		FilePath = path;
		modified = false;
		return ActionKind.Compleate;
	}

	private FilterableTreeNode LoadLayer(XmlNode element, Dictionary<int, string> files, ref FilterableTreeNode active)
	{
		XmlAttributeCollection attributes = element.Attributes;
		FilterableTreeNode layer = new FilterableTreeNode(host, XmlAttributeParser.GetTrimmedValue(attributes["Name"], false), XmlAttributeParser.GetInt(attributes["Width"]), XmlAttributeParser.GetInt(attributes["Height"]));
		layer.SetBusy(XmlAttributeParser.GetBool(attributes["Visible"]));
		if (active == null && XmlAttributeParser.GetBool(attributes["Active"]))
		{
			active = layer;
		}
		foreach (XmlNode node in element.ChildNodes)
		{
			if (node.Name == LayerElement)
			{
				layer.Nodes.Add(LoadLayer(node, files, ref active));
			}
			else if (node.Name == ShapeElement)
			{
				IShape shape = CreateShape(XmlAttributeParser.GetTrimmedValue(node.Attributes["Type"], false));
				if (shape != null && shape.LoadXml(node, host.GetStyleConfig(), files))
				{
					layer.AddShape(shape, false);
				}
			}
		}
		return layer;
	}

	/// <summary>
	/// A blank shape of the named class, made by its shortest constructor with default arguments;
	/// LoadXml then fills it.
	/// </summary>
	private static IShape CreateShape(string typeName)
	{
		Type type = typeof(ItemSequence).Assembly.GetType(typeName);
		if (type == null || type.IsAbstract || !typeof(IShape).IsAssignableFrom(type))
		{
			return null;
		}
		System.Reflection.ConstructorInfo best = null;
		foreach (System.Reflection.ConstructorInfo constructor in type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
		{
			if (best == null || constructor.GetParameters().Length < best.GetParameters().Length)
			{
				best = constructor;
			}
		}
		if (best == null)
		{
			return null;
		}
		System.Reflection.ParameterInfo[] parameters = best.GetParameters();
		object[] arguments = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			if (parameters[i].IsOptional)
			{
				arguments[i] = parameters[i].DefaultValue;
			}
			else if (parameters[i].ParameterType.IsValueType)
			{
				arguments[i] = Activator.CreateInstance(parameters[i].ParameterType);
			}
		}
		return (IShape)best.Invoke(arguments);
	}
}
