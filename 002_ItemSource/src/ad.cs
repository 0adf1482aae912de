/*
 * Turns a stored drawing into the editor's document and keeps image bytes in temporary files.
 * PageLayoutBuilder.BuildDocument loads the style, sets the paper size, and builds a 16×16 grid of
 * group and layer nodes under the tree's first root node. It then converts each element record
 * into a shape on the layer its Bottom and Right fields select; group references are expanded
 * recursively through combined transform matrices. TempImageStore keeps an image file and two
 * optional data files, and caches their bytes in DataBuffer objects. All buffers share one static
 * byte budget in which the oldest buffers are freed first, and the files are deleted when a store
 * is disposed or the application exits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

internal sealed partial class PageLayoutBuilder : IDisposable
{
    private readonly EditorHost host;
    private readonly string documentName;
    private readonly ArrayBackedStore store;

    public PageLayoutBuilder(ArrayBackedStore source, EditorHost editor, string name)
    {
        store = source;
        host = editor;
        documentName = name;
    }

    public void ReleaseResources()
    {
    }

    void IDisposable.Dispose()
    {
		this.ReleaseResources();
    }

    /// <summary>
    /// Reads the low byte as red, the next as green and the third as blue, with full alpha; for
    /// example 0x0000FF gives pure red and 0xFF0000 gives pure blue.
    /// </summary>
    private static Color ToColor(uint rgb)
    {
        return Color.FromArgb((int)((int)(rgb & 255u)), (int)((int)(rgb >> 8 & 255u)), (int)((int)(rgb >> 16 & 255u)));
    }


	public bool BuildDocument(string title, out string error)
	{
		// Style loading comes before the try block, so a failed load returns false without
		// reaching the finally block that raises the style change and updates the title.
		if (string.IsNullOrEmpty(this.host.GetItemSequence().StyleFilePath))
		{
			this.host.GetStyleConfig().LoadDefaults(true);
		}
		else if (!this.host.GetStyleConfig().LoadFromFile(true, this.host.GetItemSequence().IsSharedStyle, this.host.GetItemSequence().StyleFilePath, true))
		{
			this.host.GetStyleConfig().ResetDefaults();
			error = StringResourceLoader.LookupString(-622453265);
			return false;
		}
		try
		{
			this.host.GetItemSequence().SetModified(false);
			this.host.GetItemSequence().Title = title;
			// Index 0 and any index without a case, such as 5 to 7 or 15, give 1189×841.
			uint paperIndex = this.store.PaperSizeIndex;
			switch (paperIndex)
			{
			default:
				this.host.GetItemSequence().PaperSize = new Size(1189, 841);
				break;
			case 0u:
				this.host.GetItemSequence().PaperSize = new Size(1189, 841);
				break;
			case 1u:
				this.host.GetItemSequence().PaperSize = new Size(841, 594);
				break;
			case 2u:
				this.host.GetItemSequence().PaperSize = new Size(594, 420);
				break;
			case 3u:
				this.host.GetItemSequence().PaperSize = new Size(420, 297);
				break;
			case 4u:
				this.host.GetItemSequence().PaperSize = new Size(297, 210);
				break;
			case 8u:
				this.host.GetItemSequence().PaperSize = new Size(1682, 1189);
				break;
			case 9u:
				this.host.GetItemSequence().PaperSize = new Size(2378, 1682);
				break;
			case 10u:
				this.host.GetItemSequence().PaperSize = new Size(3364, 2378);
				break;
			case 11u:
				this.host.GetItemSequence().PaperSize = new Size(4756, 3364);
				break;
			case 12u:
				this.host.GetItemSequence().PaperSize = new Size(10000, 7073);
				break;
			case 13u:
				this.host.GetItemSequence().PaperSize = new Size(50000, 35366);
				break;
			case 14u:
				this.host.GetItemSequence().PaperSize = new Size(100000, 70732);
				break;
			}
			// Palette entry 0 becomes the background colour.
			this.host.GetStyleConfig().BackgroundColor = PageLayoutBuilder.ToColor(this.store.Palette[0].Rgb);
			// Holds layer nodes by group (first index) and layer (second index); element records
			// pick their cell by Bottom and Right.
			FilterableTreeNode[,] layers = new FilterableTreeNode[16, 16];
			TreeItemSource root = (this.host.cqy.GetTreeView().Nodes[0] as TreeItemSource);
			for (int i = 0; i < 16; i++)
			{
				FilterableTreeNode group = new FilterableTreeNode(this.host, this.store.Groups[i].Name, 1, (int)this.store.Groups[i].Height);
				// A hidden group gets SetBusy(false), and the inner loop does the same for every
				// one of its layers, whatever the layer's own Visible flag.
				if (this.store.Groups[i].Visible == 0u)
				{
					group.SetBusy(false);
				}
				root.Nodes.Add(group);
				// The size of group 0 becomes the document default.
				if (i == 0)
				{
					this.host.GetItemSequence().DefaultWidth = group.Width;
					this.host.GetItemSequence().DefaultHeight = group.Height;
				}
				for (int j = 0; j < 16; j++)
				{
					layers[i, j] = new FilterableTreeNode(this.host, this.store.Layers[i][j].Name, group.Width, group.Height);
					if (this.store.Groups[i].Visible == 0u || this.store.Layers[i][j].Visible == 0u)
					{
						layers[i, j].SetBusy(false);
					}
					group.Nodes.Add(layers[i, j]);
					// Only the layer whose group is ActiveGroup and whose index is that group's
					// ActiveLayer becomes the active value, so at most one match exists.
					if ((ulong)this.store.ActiveGroup == (ulong)((long)i) && (ulong)this.store.Groups[i].ActiveLayer == (ulong)((long)j))
					{
						this.host.cqy.SetActiveValue(layers[i, j]);
					}
				}
			}
			using (Graphics graphics = this.host.CreateGraphics())
			{
				foreach (HeaderBase element in this.store.Elements)
				{
					if (element != null)
					{
						// Records whose Bottom or Right falls outside 0..15 are skipped silently,
						// because they have no cell in the layer grid.
						if ((long)element.Right >= 0L && (long)element.Right < 16L && (long)element.Bottom >= 0L && (long)element.Bottom < 16L)
						{
							int row = element.Bottom;
							int column = element.Right;
							RateRecord line = element as RateRecord;
							ForecastSummary arc = element as ForecastSummary;
							PricingRecord label = element as PricingRecord;
							BudgetSummary reference = element as BudgetSummary;
							ProjectMetrics picture = element as ProjectMetrics;
							IShape shape = null;
							// Checks run in the order line, label, image, group reference, arc,
							// and each record takes the first type it matches.
							if (line != null)
							{
								shape = this.CreateLine(line);
							}
							else if (label != null)
							{
								shape = this.CreateLabel(label);
							}
							else if (picture != null)
							{
								shape = this.CreateImage(picture);
							}
							else if (reference != null)
							{
								// A group reference adds its shapes straight to the layer inside
								// AddGroupShapes, so shape stays null and nothing more is added
								// below.
								this.AddGroupShapes(graphics, this.host, layers[row, column], reference, this.store.Blocks, null, null, null);
							}
							else if (arc != null)
							{
								shape = this.CreateArc(arc);
							}
							if (shape != null)
							{
								FilterableTreeNode target = layers[row, column];
								target.AddShape(shape, false);
							}
						}
					}
				}
				// Expands the active layer, its group and the root, so the active layer shows in
				// the tree.
				if (this.host.cqy.GetActiveValue() != null)
				{
					this.host.cqy.GetActiveValue().Expand();
					this.host.cqy.GetActiveValue().Parent.Expand();
					this.host.cqy.GetActiveValue().Parent.Parent.Expand();
				}
			}
		}
		finally
		{
			// Runs even when building throws, so the style flags, change event and window title
			// always follow any part of the document already built.
			this.host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.Normal);
			this.host.GetStyleConfig().RaiseChanged();
			this.host.UpdateTitle(this.host.GetItemSequence().Title, this.host.GetItemSequence().FilePath, this.host.GetItemSequence().IsModified);
		}
		error = null;
		return true;
	}

		/// <summary>
		/// Looks up a pen index in the style's IndexMap; any index without an entry maps to 1, so
		/// index 7 with no entry gives 1.
		/// </summary>
		private int MapIndex(int index)
		{
			int result;
			int mapped;
			if (this.host.GetStyleConfig().IndexMap.TryGetValue(index, out mapped))
			{
				result = mapped;
			}
			else
			{
				result = 1;
			}
			return result;
		}
	
		/// <summary>
		/// Same lookup as MapIndex but against ColorIndexMap, again falling back to 1.
		/// </summary>
		private int MapColorIndex(int index)
		{
			int result;
			int mapped;
			if (this.host.GetStyleConfig().ColorIndexMap.TryGetValue(index, out mapped))
			{
				result = mapped;
			}
			else
			{
				result = 1;
			}
			return result;
		}
	
	/// <summary>
	/// The shape for one element record: a line, a text, an image or an arc; null for any other
	/// kind.
	/// </summary>
	internal IShape CreateShape(HeaderBase element)
	{
		// Group references fall through to null here, since they make several shapes only through
		// AddGroupShapes.
		if (element is RateRecord)
		{
			return this.CreateLine((RateRecord)element);
		}
		if (element is PricingRecord)
		{
			return this.CreateLabel((PricingRecord)element);
		}
		if (element is ProjectMetrics)
		{
			return this.CreateImage((ProjectMetrics)element);
		}
		if (element is ForecastSummary)
		{
			return this.CreateArc((ForecastSummary)element);
		}
		return null;
	}

	/// <summary>
	/// Start point is (Low, High) and end point is (Open, Close); the pen comes from Left and the
	/// colour from Kind through the style maps.
	/// </summary>
	private IShape CreateLine(RateRecord record)
    {
        PointF start = new PointF((float)record.Low, (float)record.High);
        PointF end = new PointF((float)record.Open, (float)record.Close);
        int pen = this.MapIndex(record.Left);
        int color = this.MapColorIndex(record.Kind);
        return new LineShape2(start, end, pen, color);
    }

    /// <summary>
    /// Expands one group reference into shapes on target. For a nested call, parentTransform,
    /// parentNormal and parentFlipped carry the enclosing group's matrices.
    /// </summary>
    private void AddGroupShapes(Graphics graphics, EditorHost editor, FilterableTreeNode target, BudgetSummary reference, List<ReportEntry> blocks, TransformMatrix parentTransform, Matrix parentNormal, Matrix parentFlipped)
    {
		if (blocks == null)
		{
			return;
		}
		ReportEntry block = null;
		// The first block whose Level equals the reference's Count is used; with no match, nothing
		// is added.
		foreach (ReportEntry entry in blocks)
		{
			if (entry.Level == (long)reference.Count)
			{
				block = entry;
				break;
			}
		}
		if (block == null)
		{
			return;
		}
		// Variance is in radians and is turned into degrees, so 1.5708 gives about 90.
		float angle = (float)((double)reference.Variance * 180.0 / 3.1415926535897931);
		SizeF scale = new SizeF((float)reference.Committed, (float)reference.Forecast);
		// Scale, then rotate, then translate, in the order they are added to the list.
		ShapeList transforms = new ShapeList();
		transforms.Add(new ScaleTransform(scale.Width, scale.Height));
		transforms.Add(new RotateTransform(angle));
		transforms.Add(new TranslateTransform((float)reference.Budget, (float)reference.Spent));
		Matrix shapeMatrix = null;
		Matrix normalMatrix = null;
		Matrix flippedMatrix = null;
		TransformMatrix transform = null;
		try
		{
			shapeMatrix = new Matrix();
			normalMatrix = new Matrix();
			flippedMatrix = new Matrix();
			transforms.Transform(shapeMatrix);
			bool flag = false;
			// TransformWithFlag may change flag through ref, and the flag it leaves decides
			// whether the parent's flipped or normal matrix is appended.
			transforms.TransformWithFlag(ref flag, normalMatrix);
			// At the top level parentNormal is null, so the group's own matrices are used with no
			// parent.
			if (parentNormal != null)
			{
				if (flag)
				{
					normalMatrix.Multiply(parentFlipped, MatrixOrder.Append);
				}
				else
				{
					normalMatrix.Multiply(parentNormal, MatrixOrder.Append);
				}
			}
			// The flipped matrix is built the same way, starting with flag set to true.
			flag = true;
			transforms.TransformWithFlag(ref flag, flippedMatrix);
			if (parentNormal != null)
			{
				if (flag)
				{
					flippedMatrix.Multiply(parentFlipped, MatrixOrder.Append);
				}
				else
				{
					flippedMatrix.Multiply(parentNormal, MatrixOrder.Append);
				}
			}
			List<IShape> list = new List<IShape>();
			if (parentTransform == null)
			{
				transform = new TransformMatrix(shapeMatrix);
			}
			else
			{
				transform = new TransformMatrix(shapeMatrix, parentTransform, MatrixOrder.Append);
			}
			// Clearing the local after the matrix is handed to transform keeps the finally block
			// from disposing it.
			shapeMatrix = null;
			foreach (HeaderBase element in block.Children)
			{
				// Inside a block only lines, labels and nested references are used; arcs and
				// images are not turned into shapes here.
				if (element != null)
				{
					RateRecord line = element as RateRecord;
					PricingRecord label = element as PricingRecord;
					BudgetSummary nested = element as BudgetSummary;
					ProjectMetrics picture = element as ProjectMetrics;
					IShape shape = null;
					if (line != null)
					{
						shape = this.CreateLine(line);
					}
					else if (label != null)
					{
						shape = this.CreateLabel(label);
					}
					else if (picture == null && nested != null)
					{
						// Recurses with this group's combined matrices as the parent matrices, so
						// transforms compose down each nesting level.
						this.AddGroupShapes(graphics, editor, target, nested, blocks, transform, normalMatrix, flippedMatrix);
					}
					if (shape != null)
					{
						target.AddShape(shape, false);
						list.Add(shape);
					}
				}
			}
			// normalMatrix is handed to transform and then cleared, so finally does not dispose
			// it; flippedMatrix stays local and is disposed there.
			transform.SetExtraMatrix(normalMatrix);
			normalMatrix = null;
			foreach (IShape shape2 in list)
			{
				// Only the shapes made at this level are highlighted with this level's transform;
				// nested levels highlight their own.
				shape2.Highlight(graphics, editor, transform, true);
			}
		}
		finally
		{
			if (transform != null)
			{
				transform.Dispose();
			}
			if (shapeMatrix != null)
			{
				shapeMatrix.Dispose();
			}
			if (normalMatrix != null)
			{
				normalMatrix.Dispose();
			}
			if (flippedMatrix != null)
			{
				flippedMatrix.Dispose();
			}
		}
	}


	/// <summary>
	/// Starts from the record's own text size, scale and pen, which a text style in 1..10 then
	/// replaces.
	/// </summary>
	private IShape CreateLabel(PricingRecord record)
    {
        float pw = (float)record.Spread;
        float ph = (float)record.Weight;
        float docScale = (float)record.Discount;
        int bp = record.Left;
        uint styleCode = record.Count;
        bool isErase = false;
        // Count packs flags above the style number: 20000 means erase and 10000 means on top. For
        // example 30005 gives erase, on top and style 5, and 3 gives style 3 with no flags.
        if (styleCode >= 20000U)
        {
            isErase = true;
            styleCode -= 20000U;
        }
        bool isOnTop = false;
        if (styleCode >= 10000U)
        {
            isOnTop = true;
            styleCode -= 10000U;
        }
        // Only matters for values left at 10000 or more, for example 45000: erase, then on top,
        // leaving 15000, which becomes style 5000 and so keeps the record's own values.
        styleCode %= 10000U;
        if (1U <= styleCode && styleCode <= 10U)
        {
            pw = (float)store.TextStyles[(int)(styleCode - 1U)].Width;
            ph = (float)store.TextStyles[(int)(styleCode - 1U)].Height;
            docScale = (float)store.TextStyles[(int)(styleCode - 1U)].Scale;
            // A style number n uses TextStyles[n-1], so style 1 is the first entry.
            bp = (int)store.TextStyles[(int)(styleCode - 1U)].PenIndex;
        }
        PointF pf = new PointF((float)record.Minimum, (float)record.Maximum);
        SizeF px = new SizeF(pw, ph);
        float ro = (float)record.Premium;
        // Every label gets the bottom-left alignment.
        ContentAlignment align = ContentAlignment.BottomLeft;
        return new TextLabel(record.Label, record.Code, isOnTop, isErase, pf, align, px, docScale, ro, this.MapIndex(bp));
    }

    /// <summary>
    /// Builds an ellipse or arc centred from (Low, Mid) with width High and height High×Reserve, so
    /// Reserve is the height-to-width ratio. Step is the rotation in radians.
    /// </summary>
    private IShape CreateArc(ForecastSummary arc)
    {
        PointF pf = new PointF((float)arc.Low, (float)arc.Mid);
        SizeF sz = new SizeF((float)arc.High, (float)(arc.High * arc.Reserve));
        double radians = (double)arc.Step;
        float rotation = 0f;
        // The shape is rotated only when Reserve is not 1, that is when the shape is not a circle;
        // the angle is folded into [0, 360).
        if (arc.Reserve != 1m)
        {
            rotation = (float)((double)arc.Step * 180.0 / 3.1415926535897931);
            while (rotation < 0f)
            {
                rotation += 360f;
            }
            while (rotation >= 360f)
            {
                rotation -= 360f;
            }
        }
        float startAngle = 0f;
        float sweepAngle = 0f;
        // Only when Rounds is 0 does the code work out a partial arc; otherwise start and sweep
        // stay 0.
        if (arc.Rounds == 0u)
        {
            double startRadians = (double)arc.Floor;
            double endRadians = (double)(arc.Floor + arc.Ceiling);
            // A negative Ceiling swaps the ends so the arc still runs from the smaller angle to
            // the larger.
            if (startRadians > endRadians)
            {
                startRadians = endRadians;
                endRadians = (double)arc.Floor;
            }
            // For an ellipse, Floor and Floor+Ceiling act as parametric angles and atan2 turns
            // them into the actual polar angles on the stretched shape.
            if (arc.Reserve != 1m)
            {
                double adjustedStart = Math.Atan2((double)sz.Height * Math.Sin(startRadians), (double)sz.Width * Math.Cos(startRadians));
                double adjustedEnd = Math.Atan2((double)sz.Height * Math.Sin(endRadians), (double)sz.Width * Math.Cos(endRadians));
                startRadians = adjustedStart;
                endRadians = adjustedEnd;
            }
            // Step is added to both ends even for a circle, whose shape itself is not rotated.
            startRadians += radians;
            endRadians += radians;
            startAngle = (float)(startRadians * 180.0 / 3.1415926535897931);
            while (startAngle < 0f)
            {
                startAngle += 360f;
            }
            while (startAngle >= 360f)
            {
                startAngle -= 360f;
            }
            float endAngle = (float)(endRadians * 180.0 / 3.1415926535897931);
            while (endAngle >= 360f)
            {
                endAngle -= 360f;
            }
            // End is pushed above start, so the sweep lies in [0, 360). For example, start 350°
            // and end 10° give end 370° and a sweep of 20°; Floor 0 and Ceiling π/2 on a circle
            // with Step 0 give start 0 and sweep 90.
            while (endAngle < startAngle)
            {
                endAngle += 360f;
            }
            sweepAngle = endAngle - startAngle;
        }
        int pen = this.MapIndex(arc.Left);
        int color = this.MapColorIndex(arc.Kind);
        return new PositionedShape(pf, sz, rotation, startAngle, sweepAngle, pen, color);
    }

    /// <summary>
    /// Without an attachment the image element is built from Label; otherwise the attachment is
    /// saved to a temporary file that the new TempImageStore deletes when it is disposed. The
    /// element's position is (Revenue, Cost) and its value is Samples[0].
    /// </summary>
    private IShape CreateImage(ProjectMetrics metrics)
    {
        ImageElement result;
        if (metrics.Attachment == null)
        {
            ImageElement image = new ImageElement(metrics.Label, false, new PointF((float)metrics.Revenue, (float)metrics.Cost), (float)metrics.Samples[0]);
            result = image;
        }
        else
        {
            TempImageStore imageStore = new TempImageStore(metrics.Attachment.SaveToTempFile(), true);
            ImageElement image = new ImageElement(imageStore, new PointF((float)metrics.Revenue, (float)metrics.Cost), (float)metrics.Samples[0]);
            // ReleaseData is called only after the image element has been built from the saved
            // file.
            metrics.Attachment.ReleaseData();
            result = image;
        }
        return result;
    }
}


internal sealed partial class TempImageStore : IDisposable
{
	private string filePath;

	/// <summary>
	/// When false, DeleteFiles leaves filePath on disk, as for a file the store did not create.
	/// </summary>
	private bool deleteOnDispose;

	/// <summary>
	/// Files holding the first and second data buffers, written by WriteFirstData and
	/// WriteSecondData so the bytes can be read back after their buffer is freed.
	/// </summary>
	private string firstDataPath;

	private string secondDataPath;

	private TempImageStore.DataBuffer imageData;

	private TempImageStore.DataBuffer firstData;

	private TempImageStore.DataBuffer secondData;

	/// <summary>
	/// The shared budget, 2^30 bytes (1 GiB), for all DataBuffer bytes across every store.
	/// </summary>
	private static int maxBufferSize = 1073741824;

	/// <summary>
	/// Running total of bytes held by all DataBuffer objects; Allocate adds to it and Release
	/// subtracts from it.
	/// </summary>
	private static int allocatedSize;

	/// <summary>
	/// Every store whose files must be deleted when the application exits; the first constructor
	/// call creates it.
	/// </summary>
	private static TrackedList<TempImageStore> instances = null;

	/// <summary>
	/// Buffers holding bytes, which Allocate treats as oldest first when it frees space.
	/// </summary>
	private static TrackedList<TempImageStore.DataBuffer> buffers = null;

	
	public TempImageStore()
	{
		this.filePath = null;
		this.firstDataPath = null;
		this.secondDataPath = null;
		this.imageData = null;
		this.firstData = null;
		this.secondData = null;
		// The first store creates the shared lists and subscribes once to ApplicationExit; after
		// an exit has cleared them, the next store sets them up again.
		if (TempImageStore.instances == null)
		{
			TempImageStore.instances = new TrackedList<TempImageStore>();
			TempImageStore.buffers = new TrackedList<TempImageStore.DataBuffer>();
			Application.ApplicationExit += new EventHandler(TempImageStore.OnApplicationExit);
			TempImageStore.allocatedSize = 0;
		}
		TempImageStore.instances.Register(this);
	}
	
	public TempImageStore(string path, bool deleteOnDispose)
	{
		if (TempImageStore.instances == null)
		{
			TempImageStore.instances = new TrackedList<TempImageStore>();
			TempImageStore.buffers = new TrackedList<TempImageStore.DataBuffer>();
			Application.ApplicationExit += new EventHandler(TempImageStore.OnApplicationExit);
			TempImageStore.allocatedSize = 0;
		}
		// SetFile registers the store, so this constructor does not register it directly.
		this.SetFile(path, deleteOnDispose);
	}

	private static void OnApplicationExit(object sender, EventArgs e)
	{
		if (TempImageStore.instances != null)
		{
			foreach (TempImageStore store in TempImageStore.instances)
			{
				// Passing false deletes files without removing stores from the list while it is
				// being enumerated.
				store.DeleteFiles(false);
			}
			TempImageStore.instances = null;
			TempImageStore.buffers = null;
			Application.ApplicationExit -= new EventHandler(TempImageStore.OnApplicationExit);
		}
	}
	
	public void Dispose()
	{
		this.DeleteFiles(true);
	}
	
	private void DeleteFiles(bool unregister)
	{
		// The main file is deleted only when this store owns it, but the data files are always
		// deleted.
		if (this.deleteOnDispose && !string.IsNullOrEmpty(this.filePath))
		{
			File.Delete(this.filePath);
			this.filePath = null;
		}
		if (!string.IsNullOrEmpty(this.firstDataPath))
		{
			File.Delete(this.firstDataPath);
			this.firstDataPath = null;
		}
		if (!string.IsNullOrEmpty(this.secondDataPath))
		{
			File.Delete(this.secondDataPath);
			this.secondDataPath = null;
		}
		if (unregister)
		{
			if (TempImageStore.instances != null)
			{
				TempImageStore.instances.Remove(this);
			}
			// After the application exits, buffers is null and the bytes are not released through
			// the shared list; the references are still cleared below.
			if (TempImageStore.buffers != null)
			{
				if (this.imageData != null)
				{
					this.imageData.Release();
				}
				if (this.firstData != null)
				{
					this.firstData.Release();
				}
				if (this.secondData != null)
				{
					this.secondData.Release();
				}
			}
		}
		this.imageData = null;
		this.firstData = null;
		this.secondData = null;
	}
	
	public string GetFilePath()
	{
		return this.filePath;
	}
	
	/// <summary>
	/// Returns the first unused name among 1000 candidates in a subfolder of the temp path, or null
	/// if all exist. The file is not created here.
	/// </summary>
	private static string CreateTempFileName()
	{
		string path = Path.Combine(Path.GetTempPath(), StringResourceLoader.LookupString(-622460277));
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		string candidate = null;
		int index = 0;
		while (index < 1000)
		{
			candidate = Path.Combine(path, string.Format(StringResourceLoader.LookupString(-622453571), index++));
			if (!File.Exists(candidate))
			{
				return candidate;
			}
		}
		return null;
	}
	
	public void SetFile(string path, bool deleteOnDispose)
	{
		// Clears any earlier files and buffers and registers the store before taking the new path.
		this.DeleteFiles(true);
		TempImageStore.instances.Register(this);
		this.filePath = path;
		this.deleteOnDispose = deleteOnDispose;
	}

	public bool ImportImage(string sourcePath, out string error)
	{
		this.DeleteFiles(true);
		TempImageStore.instances.Register(this);
		this.filePath = TempImageStore.CreateTempFileName();
		this.deleteOnDispose = true;
		if (string.IsNullOrEmpty(this.filePath))
		{
			error = string.Format(StringResourceLoader.LookupString(-622453612), Path.Combine(Path.GetTempPath(), StringResourceLoader.LookupString(-622460277)));
			return false;
		}
		// A source whose extension matches the resource string, compared without regard to case,
		// is copied byte for byte; others are loaded as images and saved as BMP. Exceptions from
		// File.Copy are not caught here.
		if (string.Compare(Path.GetExtension(sourcePath), StringResourceLoader.LookupString(-622453957), true) == 0)
		{
			File.Copy(sourcePath, this.filePath, false);
		}
		else
		{
			try
			{
				using (Image image = Image.FromFile(sourcePath))
				{
					image.Save(this.filePath, System.Drawing.Imaging.ImageFormat.Bmp);
				}
			}
			catch
			{
				// On a failed conversion the partial target is deleted and filePath cleared, so
				// GetFilePath returns null.
				File.Delete(this.filePath);
				this.filePath = null;
				error = string.Format(StringResourceLoader.LookupString(-622454012), sourcePath);
				return false;
			}
		}
		error = null;
		return true;
	}
	
	/// <summary>
	/// Returns cached bytes if present. If the bytes were freed by the shared budget, they are read
	/// again from filePath; with no path, a size over the budget or a read error, it returns null.
	/// </summary>
	public TempImageStore.DataBuffer LoadImageData()
	{
		if (this.imageData == null)
		{
			this.imageData = new TempImageStore.DataBuffer();
		}
		if (this.imageData.Bytes == null)
		{
			if (string.IsNullOrEmpty(this.filePath))
			{
				return null;
			}
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(this.filePath, FileMode.Open);
				this.imageData.Allocate(fileStream.Length);
				if (this.imageData.Bytes == null)
				{
					return null;
				}
				// A single Read of the whole length; the cast to int cannot overflow because
				// Allocate rejects sizes above 2^30.
				fileStream.Read(this.imageData.Bytes, 0, (int)fileStream.Length);
			}
			catch
			{
				fileStream = null;
				return null;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
		return this.imageData;
	}
	
	/// <summary>
	/// Gives a fresh buffer of size bytes for the caller to fill and deletes any earlier first-data
	/// file; the bytes are kept on disk only after WriteFirstData.
	/// </summary>
	public TempImageStore.DataBuffer AllocateFirstData(int size)
	{
		if (this.firstData == null)
		{
			this.firstData = new TempImageStore.DataBuffer();
		}
		else
		{
			this.firstData.Release();
		}
		if (!string.IsNullOrEmpty(this.firstDataPath))
		{
			File.Delete(this.firstDataPath);
		}
		this.firstData.Allocate((long)size);
		if (this.firstData.Bytes == null)
		{
			return null;
		}
		return this.firstData;
	}
	
	public bool WriteFirstData()
	{
		if (this.firstData == null || this.firstData.Bytes == null)
		{
			return false;
		}
		if (!string.IsNullOrEmpty(this.firstDataPath))
		{
			File.Delete(this.firstDataPath);
		}
		// Each write gets a new temporary name instead of reusing the old one.
		this.firstDataPath = TempImageStore.CreateTempFileName();
		if (string.IsNullOrEmpty(this.firstDataPath))
		{
			return false;
		}
		try
		{
			File.WriteAllBytes(this.firstDataPath, this.firstData.Bytes);
		}
		catch
		{
			File.Delete(this.firstDataPath);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns null when nothing was allocated. If the budget freed the bytes, it reloads them from
	/// the file WriteFirstData wrote; without such a file the open throws and null is returned.
	/// </summary>
	public TempImageStore.DataBuffer ReadFirstData()
	{
		if (this.firstData == null)
		{
			return null;
		}
		if (this.firstData.Bytes == null)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(this.firstDataPath, FileMode.Open);
				this.firstData.Allocate(fileStream.Length);
				if (this.firstData.Bytes == null)
				{
					return null;
				}
				fileStream.Read(this.firstData.Bytes, 0, (int)fileStream.Length);
			}
			catch
			{
				fileStream = null;
				return null;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
		return this.firstData;
	}

	
	/// <summary>
	/// -1 means no buffer exists; Length is kept after Release, so it still reports the size when
	/// the bytes have been freed.
	/// </summary>
	public int GetFirstDataLength()
	{
		if (this.firstData == null)
		{
			return -1;
		}
		return this.firstData.Length;
	}
	
	/// <summary>
	/// Removes both the buffer and its file, so the next GetFirstDataLength returns -1.
	/// </summary>
	public void ClearFirstData()
	{
		if (this.firstData != null)
		{
			this.firstData.Release();
			this.firstData = null;
		}
		if (!string.IsNullOrEmpty(this.firstDataPath))
		{
			File.Delete(this.firstDataPath);
			this.firstDataPath = null;
		}
	}
	
	/// <summary>
	/// Same as AllocateFirstData, for the second buffer and its file.
	/// </summary>
	public TempImageStore.DataBuffer AllocateSecondData(int size)
	{
		if (this.secondData == null)
		{
			this.secondData = new TempImageStore.DataBuffer();
		}
		else
		{
			this.secondData.Release();
		}
		if (!string.IsNullOrEmpty(this.secondDataPath))
		{
			File.Delete(this.secondDataPath);
		}
		this.secondData.Allocate((long)size);
		if (this.secondData.Bytes == null)
		{
			return null;
		}
		return this.secondData;
	}
	
	/// <summary>
	/// Same as WriteFirstData, for the second buffer.
	/// </summary>
	public bool WriteSecondData()
	{
		if (this.secondData == null || this.secondData.Bytes == null)
		{
			return false;
		}
		if (!string.IsNullOrEmpty(this.secondDataPath))
		{
			File.Delete(this.secondDataPath);
		}
		this.secondDataPath = TempImageStore.CreateTempFileName();
		if (string.IsNullOrEmpty(this.secondDataPath))
		{
			return false;
		}
		try
		{
			File.WriteAllBytes(this.secondDataPath, this.secondData.Bytes);
		}
		catch
		{
			File.Delete(this.secondDataPath);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same as ReadFirstData, for the second buffer.
	/// </summary>
	public TempImageStore.DataBuffer ReadSecondData()
	{
		if (this.secondData == null)
		{
			return null;
		}
		if (this.secondData.Bytes == null)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(this.secondDataPath, FileMode.Open);
				this.secondData.Allocate(fileStream.Length);
				if (this.secondData.Bytes == null)
				{
					return null;
				}
				fileStream.Read(this.secondData.Bytes, 0, (int)fileStream.Length);
			}
			catch
			{
				fileStream = null;
				return null;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
		return this.secondData;
	}
	
	/// <summary>
	/// -1 when no second buffer exists; otherwise the last allocated size, even if the bytes were
	/// freed.
	/// </summary>
	public int GetSecondDataLength()
	{
		if (this.secondData == null)
		{
			return -1;
		}
		return this.secondData.Length;
	}
	
	/// <summary>
	/// Same as ClearFirstData, for the second buffer.
	/// </summary>
	public void ClearSecondData()
	{
		if (this.secondData != null)
		{
			this.secondData.Release();
			this.secondData = null;
		}
		if (!string.IsNullOrEmpty(this.secondDataPath))
		{
			File.Delete(this.secondDataPath);
			this.secondDataPath = null;
		}
	}
	
	public sealed partial class DataBuffer
	{
		/// <summary>
		/// Null while the bytes are freed; the owning store reloads them from its file.
		/// </summary>
		public byte[] Bytes;
		public int Length;
		public bool IsValid;
		private static Predicate<TempImageStore.DataBuffer> bufferMatch;

		/// <summary>
		/// Gives the buffer size bytes. While the buffers together would pass maxBufferSize the
		/// oldest ones are released first; a size that can never fit leaves Bytes null.
		/// </summary>
		public void Allocate(long size)
		{
			// Releasing first keeps this buffer's old bytes from counting against the budget.
			this.Release();
			if (size < 0L || size > (long)TempImageStore.maxBufferSize)
			{
				return;
			}
			if (TempImageStore.buffers == null)
			{
				TempImageStore.buffers = new TrackedList<TempImageStore.DataBuffer>();
			}
			// For example, with 900 MiB held and 200 MiB requested, the oldest buffers are freed
			// until at most 824 MiB remain. These may belong to any store.
			while ((long)TempImageStore.allocatedSize + size > (long)TempImageStore.maxBufferSize)
			{
				TempImageStore.DataBuffer oldest = null;
				foreach (TempImageStore.DataBuffer buffer in TempImageStore.buffers)
				{
					oldest = buffer;
					break;
				}
				if (oldest == null)
				{
					break;
				}
				oldest.Release();
			}
			this.Bytes = new byte[size];
			this.Length = (int)size;
			this.IsValid = true;
			TempImageStore.allocatedSize += this.Length;
			// Registered last, so it is the newest buffer and the last to be freed.
			TempImageStore.buffers.Register(this);
		}

		/// <summary>
		/// Frees the bytes; the owner reads them back from its file when needed again.
		/// </summary>
		public void Release()
		{
			if (this.Bytes != null)
			{
				// Length is left unchanged, so GetFirstDataLength and GetSecondDataLength still
				// report the size.
				TempImageStore.allocatedSize -= this.Length;
				this.Bytes = null;
				this.IsValid = false;
				if (TempImageStore.buffers != null)
				{
					TempImageStore.buffers.Remove(this);
				}
			}
		}
	}

	/// <summary>
	/// A store holding a copy of the image at sourcePath, as ImportImage makes it.
	/// </summary>
	public TempImageStore(string sourcePath) : this()
	{
		string error;
		// The error text is dropped; a failed import leaves GetFilePath returning null.
		this.ImportImage(sourcePath, out error);
	}
}
