using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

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
}
