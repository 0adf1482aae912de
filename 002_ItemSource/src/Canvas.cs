using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

/// <summary>
/// Draws shapes given in drawing coordinates (Y up) onto a Graphics through the view's viewport.
/// Pen widths stay in device pixels whatever the zoom. Also holds the arc and text geometry the
/// shapes share.
/// </summary>
internal sealed class Canvas : IDisposable
{
	private readonly Graphics graphics;

	private readonly ViewportTransform viewport;

	private readonly System.Drawing.Drawing2D.GraphicsState saved;

	public Canvas(Graphics graphics, IRefreshable view)
	{
		this.graphics = graphics;
		this.viewport = view.Viewport;
		this.saved = graphics.Save();
	}

	public void Dispose()
	{
		graphics.Restore(saved);
	}

	public ViewportTransform GetTransform()
	{
		return viewport;
	}

	public void Clear(Color color)
	{
		graphics.Clear(color);
	}

	/// <summary>
	/// Screen drawing: smooth lines and text.
	/// </summary>
	public void Prepare()
	{
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
	}

	/// <summary>
	/// Printing: the same settings, in high quality.
	/// </summary>
	public void BeginDraw()
	{
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
	}

	/// <summary>
	/// Drawing to device coordinates: x scaled, Y flipped against the page height.
	/// </summary>
	private Matrix CreateMatrix()
	{
		float scale = viewport.GetFitScale();
		RectangleF view = viewport.GetViewBounds();
		float height = viewport.GetPageSize().Height;
		return new Matrix(1f / scale, 0f, 0f, -1f / scale, -view.X / scale, height + view.Y / scale);
	}

	private void Stroke(PenSpec pen, GraphicsPath path)
	{
		using (Matrix matrix = CreateMatrix())
		{
			path.Transform(matrix);
		}
		graphics.DrawPath(pen.GetCachedPen(), path);
	}

	private void Fill(CachedColorBrush brush, GraphicsPath path)
	{
		using (Matrix matrix = CreateMatrix())
		{
			path.Transform(matrix);
		}
		graphics.FillPath(brush.GetBrush(), path);
	}

	public void DrawLine(PenSpec pen, PointF start, PointF end)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddLine(start, end);
			Stroke(pen, path);
		}
	}

	/// <summary>
	/// A line in device pixels; without antiAlias it stays one crisp pixel wide.
	/// </summary>
	public void DrawLine(PenSpec pen, Point start, Point end, bool antiAlias)
	{
		SmoothingMode mode = graphics.SmoothingMode;
		if (!antiAlias)
		{
			graphics.SmoothingMode = SmoothingMode.None;
		}
		graphics.DrawLine(pen.GetCachedPen(), start, end);
		graphics.SmoothingMode = mode;
	}

	public void DrawPolyline(PenSpec pen, PointF[] points, bool closed)
	{
		if (points.Length < 2)
		{
			return;
		}
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddLines(points);
			if (closed)
			{
				path.CloseFigure();
			}
			Stroke(pen, path);
		}
	}

	public void DrawRectangle(PenSpec pen, RectangleF rect)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddRectangle(rect);
			Stroke(pen, path);
		}
	}

	/// <summary>
	/// A rectangle in device pixels.
	/// </summary>
	public void DrawRectangle(PenSpec pen, Rectangle rect)
	{
		graphics.DrawRectangle(pen.GetCachedPen(), rect);
	}

	public void FillRectangle(CachedColorBrush brush, RectangleF rect)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddRectangle(rect);
			Fill(brush, path);
		}
	}

	/// <summary>
	/// Draws image upright over rect (drawing coordinates).
	/// </summary>
	public void DrawImage(Image image, RectangleF rect)
	{
		PointF[] corners = new PointF[] {
			new PointF(rect.Left, rect.Bottom),
			new PointF(rect.Right, rect.Bottom),
			new PointF(rect.Left, rect.Top)
		};
		using (Matrix matrix = CreateMatrix())
		{
			matrix.TransformPoints(corners);
		}
		graphics.DrawImage(image, corners);
	}

	public void FillPolygon(CachedColorBrush brush, PointF[] points, FillMode mode)
	{
		using (GraphicsPath path = new GraphicsPath(mode))
		{
			path.AddPolygon(points);
			Fill(brush, path);
		}
	}

	public void DrawCircle(PenSpec pen, PointF center, float radius)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddEllipse(center.X - radius, center.Y - radius, radius * 2f, radius * 2f);
			Stroke(pen, path);
		}
	}

	/// <summary>
	/// Angles are in degrees, counter-clockwise from +X.
	/// </summary>
	public void DrawArc(PenSpec pen, PointF center, float radius, float begin, float extent)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddArc(center.X - radius, center.Y - radius, radius * 2f, radius * 2f, begin, extent);
			Stroke(pen, path);
		}
	}

	/// <summary>
	/// An ellipse with radii Width along its own X axis and Height along its Y axis, its X axis
	/// turned by tilt degrees.
	/// </summary>
	public void DrawEllipse(PenSpec pen, PointF center, SizeF radius, float tilt)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddEllipse(-radius.Width, -radius.Height, radius.Width * 2f, radius.Height * 2f);
			Place(path, center, tilt);
			Stroke(pen, path);
		}
	}

	/// <summary>
	/// Part of a tilted ellipse from the absolute angle begin, extent degrees counter-clockwise.
	/// </summary>
	public void DrawEllipticArc(PenSpec pen, PointF center, SizeF radius, float tilt, float begin, float extent)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddArc(-radius.Width, -radius.Height, radius.Width * 2f, radius.Height * 2f, begin - tilt, extent);
			Place(path, center, tilt);
			Stroke(pen, path);
		}
	}

	private static void Place(GraphicsPath path, PointF center, float tilt)
	{
		using (Matrix matrix = new Matrix())
		{
			matrix.Rotate(tilt, MatrixOrder.Append);
			matrix.Translate(center.X, center.Y, MatrixOrder.Append);
			path.Transform(matrix);
		}
	}

	/// <summary>
	/// Draws text laid out as GetTextBounds lays it out: the glyphs fill the box.
	/// </summary>
	public void DrawText(string text, FontSpec font, CachedColorBrush brush, PenSpec pen, PointF position, ContentAlignment alignment, float width, float height, float spacing, float angle)
	{
		OrientedBox box = GetTextBounds(graphics, null, text, font, position, alignment, width, height, spacing, angle);
		FillText(text, font, brush, box);
	}

	/// <summary>
	/// Draws a label's text of the given height with margin around it and returns its box; an
	/// empty text gives a box of no width.
	/// </summary>
	public void DrawText(string text, FontSpec font, CachedColorBrush brush, PenSpec pen, PointF position, ContentAlignment alignment, float size, float margin, float angle, out OrientedBox box)
	{
		box = MeasureText(graphics, null, text, font, position, alignment, size, margin, 0f, angle);
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		OrientedBox inner = Deflate(box, margin);
		FillText(text, font, brush, inner);
	}

	private void FillText(string text, FontSpec font, CachedColorBrush brush, OrientedBox box)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		using (GraphicsPath path = CreateTextPath(text, font))
		{
			RectangleF glyphs = path.GetBounds();
			if (glyphs.Width <= 0f || glyphs.Height <= 0f)
			{
				return;
			}
			// Glyph space is Y down; the box's bottom-left takes the glyphs' bottom-left.
			PointF[] target = new PointF[] { box.TopLeft, box.TopRight, box.BottomLeft };
			using (Matrix matrix = new Matrix(glyphs, target))
			{
				path.Transform(matrix);
			}
			Fill(brush, path);
		}
	}

	private static GraphicsPath CreateTextPath(string text, FontSpec font)
	{
		GraphicsPath path = new GraphicsPath();
		FontFamily family;
		try
		{
			family = new FontFamily(font.FamilyName.TrimStart('@'));
		}
		catch (ArgumentException)
		{
			family = FontFamily.GenericSansSerif;
		}
		FontStyle style = font.Style;
		if (!family.IsStyleAvailable(style))
		{
			style = FontStyle.Regular;
		}
		path.AddString(text, family, (int)style, 100f, PointF.Empty, StringFormat.GenericTypographic);
		return path;
	}

	/// <summary>
	/// Width over height of the text's glyphs.
	/// </summary>
	private static float GlyphRatio(string text, FontSpec font)
	{
		if (string.IsNullOrEmpty(text))
		{
			return 0f;
		}
		using (GraphicsPath path = CreateTextPath(text, font))
		{
			RectangleF glyphs = path.GetBounds();
			if (glyphs.Height <= 0f)
			{
				return 0f;
			}
			return glyphs.Width / glyphs.Height;
		}
	}

	/// <summary>
	/// Size of a text block: each character width wide with spacing between them and height high;
	/// with no character width the width follows the glyphs.
	/// </summary>
	public static SizeF MeasureText(Graphics graphics, string text, FontSpec font, float width, float height, float spacing)
	{
		int count = string.IsNullOrEmpty(text) ? 0 : text.Length;
		if (count == 0)
		{
			return new SizeF(0f, height);
		}
		if (width > 0f)
		{
			return new SizeF(width * count + spacing * (count - 1), height);
		}
		return new SizeF(height * GlyphRatio(text, font), height);
	}

	/// <summary>
	/// Box of a text block placed at position by its alignment point and turned by angle degrees
	/// about it.
	/// </summary>
	public static OrientedBox GetTextBounds(Graphics graphics, IRefreshable view, string text, FontSpec font, PointF position, ContentAlignment alignment, float width, float height, float spacing, float angle)
	{
		SizeF size = MeasureText(graphics, text, font, width, height, spacing);
		return Layout(position, alignment, size, angle);
	}

	/// <summary>
	/// Box of a label: text size high with margin around it, placed like GetTextBounds.
	/// </summary>
	public static OrientedBox MeasureText(Graphics graphics, IRefreshable view, string text, FontSpec font, PointF position, ContentAlignment alignment, float size, float margin, float spacing, float angle)
	{
		SizeF textSize = MeasureText(graphics, text, font, 0f, size, spacing);
		if (textSize.Width <= 0f)
		{
			return Layout(position, alignment, new SizeF(0f, 0f), angle);
		}
		return Layout(position, alignment, new SizeF(textSize.Width + margin * 2f, textSize.Height + margin * 2f), angle);
	}

	private static OrientedBox Layout(PointF position, ContentAlignment alignment, SizeF size, float angle)
	{
		float left = 0f;
		float bottom = 0f;
		switch (alignment)
		{
		case ContentAlignment.TopCenter:
		case ContentAlignment.MiddleCenter:
		case ContentAlignment.BottomCenter:
			left = -size.Width / 2f;
			break;
		case ContentAlignment.TopRight:
		case ContentAlignment.MiddleRight:
		case ContentAlignment.BottomRight:
			left = -size.Width;
			break;
		}
		switch (alignment)
		{
		case ContentAlignment.MiddleLeft:
		case ContentAlignment.MiddleCenter:
		case ContentAlignment.MiddleRight:
			bottom = -size.Height / 2f;
			break;
		case ContentAlignment.TopLeft:
		case ContentAlignment.TopCenter:
		case ContentAlignment.TopRight:
			bottom = -size.Height;
			break;
		}
		PointF[] corners = new PointF[] {
			new PointF(left, bottom),
			new PointF(left + size.Width, bottom),
			new PointF(left + size.Width, bottom + size.Height),
			new PointF(left, bottom + size.Height)
		};
		using (Matrix matrix = new Matrix())
		{
			matrix.Rotate(angle, MatrixOrder.Append);
			matrix.Translate(position.X, position.Y, MatrixOrder.Append);
			matrix.TransformPoints(corners);
		}
		OrientedBox box = new OrientedBox();
		box.Anchor = position;
		box.Origin = corners[0];
		box.BottomLeft = corners[0];
		box.BottomRight = corners[1];
		box.TopRight = corners[2];
		box.TopLeft = corners[3];
		return box;
	}

	private static OrientedBox Deflate(OrientedBox box, float margin)
	{
		PointF across = Unit(box.BottomLeft, box.BottomRight);
		PointF up = Unit(box.BottomLeft, box.TopLeft);
		OrientedBox inner = box;
		inner.BottomLeft = Shift(box.BottomLeft, across, up, margin, margin);
		inner.BottomRight = Shift(box.BottomRight, across, up, -margin, margin);
		inner.TopRight = Shift(box.TopRight, across, up, -margin, -margin);
		inner.TopLeft = Shift(box.TopLeft, across, up, margin, -margin);
		return inner;
	}

	private static PointF Unit(PointF from, PointF to)
	{
		float dx = to.X - from.X;
		float dy = to.Y - from.Y;
		float length = (float)Math.Sqrt(dx * dx + dy * dy);
		if (length == 0f)
		{
			return PointF.Empty;
		}
		return new PointF(dx / length, dy / length);
	}

	private static PointF Shift(PointF point, PointF across, PointF up, float a, float u)
	{
		return new PointF(point.X + across.X * a + up.X * u, point.Y + across.Y * a + up.Y * u);
	}

	/// <summary>
	/// Brings the angles into [0, 360). An extent of 0 or at least 360 is a whole turn (extent 360).
	/// Radii that differ make an ellipse.
	/// </summary>
	public static void NormalizeArc(SizeF radius, ref float tilt, ref float begin, ref float extent, out bool isFullCircle, out bool isEllipse)
	{
		float largest = Math.Max(Math.Abs(radius.Width), Math.Abs(radius.Height));
		isEllipse = Math.Abs(radius.Width - radius.Height) > largest * 1e-6f;
		isFullCircle = extent <= 0f || extent >= 360f;
		if (isFullCircle)
		{
			extent = 360f;
		}
		tilt = Wrap(tilt);
		begin = Wrap(begin);
	}

	private static float Wrap(float angle)
	{
		angle %= 360f;
		if (angle < 0f)
		{
			angle += 360f;
		}
		return angle;
	}

	/// <summary>
	/// Point of a tilted ellipse in the direction angle (degrees, absolute).
	/// </summary>
	private static PointF PointAt(PointF center, SizeF radius, float tilt, double angle)
	{
		double local = (angle - tilt) * Math.PI / 180d;
		double a = radius.Width;
		double b = radius.Height;
		double cos = Math.Cos(local);
		double sin = Math.Sin(local);
		double denominator = Math.Sqrt(b * b * cos * cos + a * a * sin * sin);
		double r = denominator == 0d ? 0d : a * b / denominator;
		double x = r * cos;
		double y = r * sin;
		double t = tilt * Math.PI / 180d;
		return new PointF((float)(center.X + x * Math.Cos(t) - y * Math.Sin(t)), (float)(center.Y + x * Math.Sin(t) + y * Math.Cos(t)));
	}

	public static void GetArcEndPoints(PointF center, SizeF radius, float tilt, float begin, float extent, out PointF start, out PointF end)
	{
		start = PointAt(center, radius, tilt, begin);
		end = PointAt(center, radius, tilt, begin + extent);
	}

	/// <summary>
	/// End points of an arc of an untilted ellipse.
	/// </summary>
	public static void GetArcEndPoints(PointF center, SizeF radius, float begin, float extent, out PointF start, out PointF end)
	{
		GetArcEndPoints(center, radius, 0f, begin, extent, out start, out end);
	}

	public static void GetArcBounds(PointF center, SizeF radius, float tilt, float begin, float extent, out RectangleF bounds, out PointF start, out PointF end)
	{
		GetArcEndPoints(center, radius, tilt, begin, extent, out start, out end);
		float minX = Math.Min(start.X, end.X);
		float minY = Math.Min(start.Y, end.Y);
		float maxX = Math.Max(start.X, end.X);
		float maxY = Math.Max(start.Y, end.Y);
		// Sampled each degree; close enough for picking and fitting.
		for (int step = 1; step < (int)Math.Ceiling(extent); step++)
		{
			PointF p = PointAt(center, radius, tilt, begin + step);
			minX = Math.Min(minX, p.X);
			minY = Math.Min(minY, p.Y);
			maxX = Math.Max(maxX, p.X);
			maxY = Math.Max(maxY, p.Y);
		}
		bounds = RectangleF.FromLTRB(minX, minY, maxX, maxY);
	}

	public static void GetArcBounds(PointF center, SizeF radius, float tilt, float begin, float extent, out RectangleF bounds)
	{
		PointF start, end;
		GetArcBounds(center, radius, tilt, begin, extent, out bounds, out start, out end);
	}

	/// <summary>
	/// Corners of a text box; Anchor is the placing point, Origin the bottom-left corner. A NaN
	/// Anchor or Origin marks no box.
	/// </summary>
	public struct OrientedBox
	{
		public PointF Anchor;
		public PointF Origin;
		public PointF TopLeft;
		public PointF TopRight;
		public PointF BottomLeft;
		public PointF BottomRight;

		/// <summary>
		/// Corners counter-clockwise from the bottom-left.
		/// </summary>
		public PointF GetCorner(int index)
		{
			switch (index & 3)
			{
			case 0: return BottomLeft;
			case 1: return BottomRight;
			case 2: return TopRight;
			default: return TopLeft;
			}
		}
	}

	/// <summary>
	/// Adds a matrix to the Graphics' transform until disposed.
	/// </summary>
	public sealed class GraphicsState : IDisposable
	{
		private readonly Graphics graphics;

		private readonly System.Drawing.Drawing2D.GraphicsState state;

		public GraphicsState(Graphics graphics, Matrix matrix)
		{
			this.graphics = graphics;
			this.state = graphics.Save();
			graphics.MultiplyTransform(matrix, MatrixOrder.Prepend);
		}

		void IDisposable.Dispose()
		{
			graphics.Restore(state);
		}
	}

	/// <summary>
	/// BITMAPFILEHEADER.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct BitmapInfo
	{
		public ushort Type;
		public uint Size;
		public ushort Reserved1;
		public ushort Reserved2;
		public uint OffBits;
	}

	/// <summary>
	/// BITMAPINFO: the header that follows the file header.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct BitmapHeader
	{
		public BitmapInfoHeader Info;
	}

	/// <summary>
	/// BITMAPINFOHEADER.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct BitmapInfoHeader
	{
		public uint Size;
		public int Width;
		public int Height;
		public ushort Planes;
		public ushort BitCount;
		public uint Compression;
		public uint SizeImage;
		public int XPelsPerMeter;
		public int YPelsPerMeter;
		public uint ClrUsed;
		public uint ClrImportant;
	}
}
