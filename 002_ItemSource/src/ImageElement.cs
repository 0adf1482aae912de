/*
 * An image shape whose picture bytes live in a TempImageStore. It is placed at Offset and drawn
 * Scale units wide, and GetImageBounds takes its height from the stored bitmap's aspect ratio.
 * Drawing, hit testing, area tests and drag extents all go through those bounds and return false
 * or do nothing when no image data is loaded. XML saving has two modes chosen by filePath: a null
 * path embeds the store's file through a shared numbered file list, otherwise the path itself is
 * saved. Binary I/O, import, cloning and copying return false or null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

internal sealed class ImageElement : ReferenceSlot
{
	/// <summary>
	/// Written to XML only in embedded mode, where it keeps the image's file name alongside its
	/// numbered list entry.
	/// </summary>
	private string fileName;

	/// <summary>
	/// Null means the image is embedded when saved; SaveXml writes by this rule and LoadXml
	/// restores it.
	/// </summary>
	private string filePath;

	private TempImageStore imageStore;

	public PointF Offset = new PointF(0f, 0f);

	/// <summary>
	/// Drawn width; GetImageBounds returns empty bounds when it is zero or negative.
	/// </summary>
	public float Scale;

	private BoundingBoxShape boundingShape;

	public ImageElement(string _path, bool _isTemp, PointF _offset, float _scale)
	{
		this.imageStore = new TempImageStore(_path, _isTemp);
		this.Offset = _offset;
		this.Scale = _scale;
	}

	public ImageElement(TempImageStore _store, PointF _offset, float _scale)
	{
		this.imageStore = _store;
		this.Offset = _offset;
		this.Scale = _scale;
	}

	public override string ToString()
	{
		return StringResourceLoader.LookupString(-622458206);
	}

	protected override void ReleaseResources()
	{
		base.ReleaseResources();
		if (this.imageStore != null)
		{
			// Once the store is nulled, Attach and GetImageBounds return early.
			this.imageStore.Dispose();
			this.imageStore = null;
		}
	}

	public string GetFilePath()
	{
		return this.filePath;
	}

	public void SetFilePath(string _path)
	{
		// The path is stored even when null or empty, which puts SaveXml into embedded mode, but
		// the store and fileName are then left unchanged.
		this.filePath = _path;
		if (string.IsNullOrEmpty(_path))
		{
			return;
		}
		if (this.imageStore == null)
		{
			this.imageStore = new TempImageStore(_path);
		}
		else
		{
			string text;
			this.imageStore.ImportImage(_path, out text);
		}
		this.fileName = Path.GetFileName(_path);
	}

	public RectangleF GetImageBounds()
	{
		PointF point = this.Offset;
		float num = this.Scale;
		if (num <= 0f)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}
		if (this.imageStore == null)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}
		byte[] array = this.imageStore.LoadImageData().Bytes;
		if (array == null)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}
		unsafe
		{
			fixed (byte* ptr = &array[0])
			{
				// The header is read sizeof(Canvas.BitmapInfo) bytes into the data; only its width
				// and height are used.
				Canvas.BitmapHeader* ptr2 = (Canvas.BitmapHeader*)(ptr + sizeof(Canvas.BitmapInfo));
				int width = ((*ptr2).Info).Width;
				int height = ((*ptr2).Info).Height;
				// Height keeps the aspect ratio: Scale 200 on a 400 by 300 bitmap gives a 200 by
				// 150 rectangle at Offset.
				return new RectangleF(point.X, point.Y, num, (float)height * num / (float)width);
			}
		}
	}

	public override ShapeKind GetKind()
	{
		return ShapeKind.Image;
	}

	/// <summary>
	/// Draws the bitmap over its bounds in the plain passes; the highlight, selected and preview
	/// passes outline the bounds in the style's colour instead.
	/// </summary>
	public override void Attach(Canvas _canvas, IRefreshable _note, DrawMode2 _mode, Vector2 _offset)
	{
		if (!((ISelectable)this).IsVisible() || this.imageStore == null)
		{
			return;
		}
		RectangleF bounds = this.GetImageBounds();
		if (bounds.Width <= 0f || bounds.Height <= 0f)
		{
			return;
		}
		// Bounds are computed in shape coordinates and moved by the caller's offset only for
		// drawing.
		bounds.Offset(_offset.GetX(), _offset.GetY());
		StyleConfig style = _note.Style;
		switch (_mode)
		{
		case DrawMode2.Highlight:
			_canvas.DrawRectangle(new PenSpec(style.HighlightColor, 3f), bounds);
			return;
		case DrawMode2.Selected:
			_canvas.DrawRectangle(new PenSpec(style.PrimaryStyle.FillColor, 3f), bounds);
			return;
		case DrawMode2.Secondary:
			_canvas.DrawRectangle(new PenSpec(style.SecondaryStyle.FillColor, 3f), bounds);
			return;
		}
		// The plain passes decode the bytes into a new Bitmap on every call and dispose it after
		// drawing; Length limits decoding to the filled part of the buffer.
		TempImageStore.DataBuffer data = this.imageStore.LoadImageData();
		if (data == null || data.Bytes == null)
		{
			return;
		}
		using (MemoryStream stream = new MemoryStream(data.Bytes, 0, data.Length))
		using (Bitmap bitmap = new Bitmap(stream))
		{
			_canvas.DrawImage(bitmap, bounds);
		}
	}

	public override bool HitTest(Graphics _g, IRefreshable _note, Point _pt, PointF _ptF, float _thin)
	{
		// Hit and containment tests use the bounds without any drawing offset, so _ptF and _rectF
		// must be in shape coordinates.
		TempImageStore.DataBuffer lo = this.imageStore.LoadImageData();
		if (lo == null || lo.Bytes == null)
		{
			return false;
		}
		return this.GetImageBounds().Contains(_ptF);
	}

	public override bool Intersects(Graphics _g, IRefreshable _note, Vector2 _pt, Vector2 _scale, PointF _dif, Vector2 _margin, Vector2 _space, PointF _origin)
	{
		TempImageStore.DataBuffer lo = this.imageStore.LoadImageData();
		if (lo == null || lo.Bytes == null)
		{
			return false;
		}
		RectangleF src2 = this.GetImageBounds();
		// Builds a box around _origin that reaches margin plus space on each side: margin 2, space
		// 3 and origin X 10 give left 5 and width 10. A negative sum is flipped so the width stays
		// positive, which gives the same box.
		float num = (_margin.GetX() + _space.GetX()) * 2f;
		float num2 = (_margin.GetY() + _space.GetY()) * 2f;
		float num3 = _origin.X - _margin.GetX() - _space.GetX();
		float num4 = _origin.Y - _margin.GetY() - _space.GetY();
		if (num < 0f)
		{
			num = -num;
			num3 = _origin.X + _margin.GetX() + _space.GetX();
		}
		if (num2 < 0f)
		{
			num2 = -num2;
			num4 = _origin.Y + _margin.GetY() + _space.GetY();
		}
		RectangleF src3 = new RectangleF(num3, num4, num, num2);
		// Any overlap counts; RectangleF.Intersect returns Empty when the rectangles do not meet.
		return RectangleF.Intersect(src2, src3) != RectangleF.Empty;
	}

	public override bool IsInside(Graphics _g, IRefreshable _note, Rectangle _rect, RectangleF _rectF)
	{
		TempImageStore.DataBuffer lo = this.imageStore.LoadImageData();
		if (lo == null || lo.Bytes == null)
		{
			return false;
		}
		return _rectF.Contains(this.GetImageBounds());
	}

	public override bool LoadXml(XmlNode _node, StyleConfig _note, Dictionary<int, string> _fileList)
	{
		XmlAttributeCollection attributes = _node.Attributes;
		// The embedded flag chooses the mode: embedded images are looked up by number in
		// _fileList, others reload from their saved path.
		bool flag = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622453933)]);
		if (flag)
		{
			int num = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622453852)]);
			string text;
			if (!_fileList.TryGetValue(num, out text))
			{
				return false;
			}
			if (this.imageStore == null)
			{
				this.imageStore = new TempImageStore(text, true);
			}
			else
			{
				this.imageStore.SetFile(text, true);
			}
			// The number is removed once used, so each list entry is claimed by only one image.
			_fileList.Remove(num);
			this.fileName = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622453837)], false);
			// A null path keeps the shape in embedded mode for its next save.
			this.filePath = null;
		}
		else
		{
			string text2 = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622453888)], false);
			if (string.IsNullOrEmpty(text2))
			{
				return false;
			}
			if (this.imageStore == null)
			{
				this.imageStore = new TempImageStore(text2);
			}
			else
			{
				string text3;
				this.imageStore.ImportImage(text2, out text3);
			}
			this.fileName = Path.GetFileName(text2);
			this.filePath = text2;
		}
		// Offset and Scale fall back to zero when missing or unparsable, and a zero Scale leaves
		// the image with empty bounds.
		this.Offset = XmlAttributeParser.GetPointF(attributes[StringResourceLoader.LookupString(-622453871)]);
		this.Scale = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622453032)]);
		this.SetEditing(false);
		this.Invalidate();
		((ISelectable)this).CurrentEngine = null;
		return true;
	}

	public override bool SaveXml(XmlNode _node, StyleConfig _note, Dictionary<int, string> _fileList)
	{
		if (this.imageStore == null)
		{
			return false;
		}
		XmlDocument ownerDocument = _node.OwnerDocument;
		XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453933), this.filePath == null);
		if (this.filePath == null)
		{
			// Embedding needs the store's file on disk; without it no number is added and false is
			// returned.
			if (!File.Exists(this.imageStore.GetFilePath()))
			{
				return false;
			}
			// Picks the first free number from Count + 1 upward: with keys 1, 2 and 4, Count is 3,
			// 4 is taken, so 5 is used.
			int num = _fileList.Count + 1;
			while (_fileList.ContainsKey(num))
			{
				num++;
			}
			_fileList.Add(num, this.imageStore.GetFilePath());
			XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453852), num);
			if (this.fileName != null)
			{
				XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453837), this.fileName);
			}
		}
		else
		{
			XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453888), this.filePath);
		}
		XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453871), this.Offset);
		XmlAttributeWriter2.AppendAttribute(ownerDocument, _node.Attributes, StringResourceLoader.LookupString(-622453032), (decimal)this.Scale);
		return true;
	}

	public override bool ReadBinary(Stream _stream, StyleConfig _note, ExportFormat _pens, float _scale, int _syokiIdx)
	{
		return false;
	}

	public override bool WriteBinary(Stream _stream, StyleConfig _note, ExportFormat _pens, PointF _topLeft, float _scale)
	{
		return false;
	}

	public override bool Import(DataModel _undo, Graphics _g, StyleConfig _note, PointF _topLeft, float _scale)
	{
		return false;
	}

	public override bool Validate(StyleConfig _note)
	{
		return true;
	}

	public override void Bind(IRefreshable _note)
	{
	}

	/// <summary>
	/// Widens _min and _max to take in this image's bounds, so callers can fold many shapes into
	/// one enclosing box.
	/// </summary>
	public override void Drag(Graphics g, IRefreshable nt, ref PointF _min, ref PointF _max)
	{
		TempImageStore.DataBuffer lo = this.imageStore.LoadImageData();
		if (lo == null || lo.Bytes == null)
		{
			return;
		}
		RectangleF rectangleF = this.GetImageBounds();
		if (_min.X > rectangleF.Left)
		{
			_min.X = rectangleF.Left;
		}
		if (_min.Y > rectangleF.Top)
		{
			_min.Y = rectangleF.Top;
		}
		if (_max.X < rectangleF.Right)
		{
			_max.X = rectangleF.Right;
		}
		if (_max.Y < rectangleF.Bottom)
		{
			_max.Y = rectangleF.Bottom;
		}
	}

	public override IShape Clone()
	{
		return null;
	}

	public override bool CopyTo(IShape _pPt)
	{
		return false;
	}

	public override void GetSize(ref int _oldVersion, ref int _newVersion)
	{
	}

	public override void Invalidate()
	{
	}

	public override void Render(Graphics _g, IRefreshable _note, PointF _hitPt, TransformMatrix _meas, EditorHost.MoveMode _distMode, float _dist, PointF _dif)
	{
	}

	protected override void CommitEdit()
	{
	}
}
