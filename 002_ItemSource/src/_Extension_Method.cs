using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal interface IControlWindow
{
	void RefreshView();
	void PaintContent(Graphics graphics, StyleConfig style);
	bool IsFor(SheetSettings.SummaryTable table);
	void ProcessMessage(ref Message message);
}

internal delegate void ValueChangedHandler(int value);

/// <summary>
/// Disposable, so a transaction can sit in a using block around the work it covers.
/// </summary>
internal interface ITransaction : IDisposable
{
	bool Commit();
}

/// <summary>
/// Shapes compare to each other, so lists of them sort with the default comparer.
/// </summary>
internal interface IShape : IComparable<IShape>
{
	ulong GetId();
	void SetId(ulong id);
	ShapeKind GetKind();
	FilterableTreeNode GetOwner();
	void AddSegment(FilterableTreeNode node);
	void Detach();
	void AddRef();
	void Release();
	bool IsEditing();
	void SetEditing(bool editing);
	void Commit();
	Bounds2 GetEditMode();
	void SetMode(Bounds2 mode);
	bool IsActive();
	void SetLocked(bool locked);
	bool IsLocked();
	void SetVisible(bool visible);
	void SetOpacity(float? opacity);
	void Invalidate();
	void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 origin);
	void Render(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float zoom, PointF offset);
	bool HitTest(Graphics graphics, IRefreshable view, Point point, PointF origin, float zoom);
	bool Intersects(Graphics graphics, IRefreshable view, Vector2 start1, Vector2 end1, PointF offset1, Vector2 start2, Vector2 end2, PointF offset2);
	bool IsInside(Graphics graphics, IRefreshable view, Rectangle screenArea, RectangleF modelArea);
	/// <summary>
	/// The point is passed by ref so an implementation can write the snapped position back to the
	/// caller.
	/// </summary>
	bool TrySnap(Graphics graphics, IRefreshable view, ref PointF point, float tolerance);
	bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> names);
	bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> names);
	bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float zoom, int version);
	bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF offset, float zoom);
	bool Import(DataModel model, Graphics graphics, StyleConfig style, PointF offset, float zoom);
	bool Validate(StyleConfig style);
	void Bind(IRefreshable view);
	void Drag(Graphics graphics, IRefreshable view, ref PointF start, ref PointF end);
	IShape Clone();
	bool CopyTo(IShape other);
	/// <summary>
	/// Both sizes are ref, so the caller's values reach the implementation and can be overwritten.
	/// </summary>
	void GetSize(ref int width, ref int height);
	void Highlight(Graphics graphics, IRefreshable view, TransformMatrix matrix, bool on);
	void RenderWithShadow(Graphics graphics, IRefreshable view, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float zoom, PointF offset, bool shadow);
}

internal struct NameEntry
{
	public string Name;
	public uint Offset;
	public uint Length;
}

internal struct ColumnRecord
{
	public string Label;
	public uint Start;
	public uint End;
	public double Weight;
	public uint Flags;
}

internal interface IElementContainer
{
	void Reset();
	void SetBusy(bool busy);
	/// <summary>
	/// state must always be assigned; changed is ref, so it keeps the caller's value unless the
	/// implementation sets it.
	/// </summary>
	bool TryGetState(out bool state, ref bool changed);
	void Populate(bool clear, List<FilterableTreeNode> nodes);
	void Adopt(IElementContainer child);
	void InsertChild(int index, IElementContainer child);
	void Flush();
	/// <summary>
	/// Reference count: the creator holds the first reference, each parent one more.
	/// </summary>
	void AddRef();
	void Release();
	/// <summary>
	/// Shown (drawn and picked).
	/// </summary>
	bool IsBusy();
	/// <summary>
	/// The active layer, or a tree holding it.
	/// </summary>
	bool IsChecked();
	/// <summary>
	/// Detaches the shapes of this subtree from their layers and returns the first active layer.
	/// </summary>
	FilterableTreeNode DetachAndFindActive();
	IEnumerable<IShape> Query(ItemFilter filter);
	IEnumerable<IShape> QuerySecondary(ItemFilter filter);
	IEnumerable<IShape> QueryFiltered(ItemFilter filter);
}

internal interface IEventHub
{
	void Subscribe(ValueChangedHandler handler);
	void ClearHandlers();
	void Start();
	void Stop();
}

internal struct SpatialSample
{
	public double X;
	public double Y;
	public double Z;
	public uint Kind;
}

internal struct SizePair
{
	public uint Width;
	public uint Height;
}

internal struct TimedSample
{
	public uint Index;
	public uint Count;
	public double Duration;
}

internal struct IndexBlock
{
	public uint FirstRow;
	public uint LastRow;
	public uint FirstColumn;
	public uint LastColumn;
	public uint StartIndex;
	public uint EndIndex;
}

internal struct Transform
{
	public double OffsetX;
	public double OffsetY;
	public double Scale;
	public uint Mode;
}

internal abstract class HeaderBase
{
	public uint Id;
	public byte Kind;
	public ushort Left;
	public ushort Top;
	public ushort Right;
	public ushort Bottom;
	public ushort Depth;
}

internal interface IHitTarget
{
	/// <summary>
	/// Index of the vertex or corner being edited.
	/// </summary>
	int Priority { get; set; }
	void MeasureHit(Graphics graphics, IRefreshable view, Point point, PointF origin, ref HitInfo hit);
	/// <summary>
	/// Position of vertex index, NaN when there is none.
	/// </summary>
	PointF GetPointLocation(int index);
	/// <summary>
	/// Whether vertex index is a corner that can be rounded.
	/// </summary>
	bool HasCorner(int index);
	/// <summary>
	/// Real length of the line: drawing length over the layer scale times 1000, three decimals.
	/// </summary>
	decimal GetLength();
}

internal interface IChildProvider
{
	ICollection<ContainerItemBase> GetChildren();
}

internal interface IRefreshable
{
	Project Project { get; }
	StyleConfig Style { get; }
	ItemSequence Items { get; }
	/// <summary>
	/// Scratch matrix for computing points; Refresh resets it.
	/// </summary>
	System.Drawing.Drawing2D.Matrix Transform { get; }
	ViewportTransform Viewport { get; }
	void Refresh();
}

internal interface IResolver<TFirst, TSecond>
{
	int Resolve(TFirst first, TSecond second);
}

internal delegate void NotifyHandler(object state);

internal delegate void ItemActionHandler(FormInvoker invoker, object state);

internal delegate bool PairPredicate<T>(T first, T second);

internal interface IDisplayState
{
	void Activate();
	bool IsEnabledFor(SelectionEventArgs2.ItemInfo item);
	void SetEnabledFor(SelectionEventArgs2.ItemInfo item, bool enabled);
	void SetLevel(float level);
	/// <summary>
	/// Called after the strip's size changes.
	/// </summary>
	void Relayout();
	/// <summary>
	/// Called when the strip is shown in the dock: shows the current values.
	/// </summary>
	void Present();
}

internal struct ChannelHandle
{
	public uint Channel;
}

internal interface IRenderSink : IDisposable
{
	/// <summary>
	/// Takes the change back; Release makes (or remakes) it.
	/// </summary>
	void Undo(EditorHost host);
	/// <summary>
	/// True for a record that leaves the drawing as it was, so it neither counts as a change nor
	/// is kept when the history is compacted.
	/// </summary>
	bool GetMergeable();
	void Release(EditorHost host);
}

internal static partial class GridClipboard
{
	private sealed partial class CatalogScope : IDisposable
	{
		/// <summary>
		/// Lazy iterator: nothing runs until enumeration starts, and each pass builds a new header,
		/// so no two passes share one. The header always comes first, then the formats in their own
		/// order; with no formats the sequence holds only the header.
		/// </summary>
		internal IEnumerable<CatalogItem> GetItems()
		{
			// Color.Empty and the default sort kind leave colour and sort unset for the header;
			// both texts are looked up by resource id.
			CatalogItem header = new CatalogItem(StringResourceLoader.LookupString(-622422602), 11, false, false, Color.Empty, Color.Empty, default(SortKey.SortKind));
			header.Notes = StringResourceLoader.LookupString(-622452975);
			yield return header;
			// formats is read while the caller enumerates, not when GetItems is called, so changes
			// made to it before iteration show up in the result.
			foreach (CatalogItem item in formats)
			{
				yield return item;
			}
		}
	}
}
