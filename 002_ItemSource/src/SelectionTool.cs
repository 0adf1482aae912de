/*
 * Implements a selection tool with three pick modes chosen by the project's paper layout: crossing
 * and enclosing picks made with a two-click rubber band, and a single-point hit test for any other
 * layout. Apply hands the host a SelectionToolStepper, a hand-written iterator. Its first MoveNext
 * opens a session and wires the DragMonitor's events to the tool's handlers. Each later MoveNext
 * makes one pick at the monitor's mouse location and yields the monitor again. The stepper and the
 * handlers share activeShape; while crv reports it on the host, a band is pending, which changes
 * how the pick code, MoveShapePoint and the command handlers behave.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

internal sealed partial class SelectionTool : ItemBase
{
    private sealed partial class SelectionToolStepper :
    System.Collections.Generic.IEnumerable<IEventHub>,
    System.Collections.Generic.IEnumerator<IEventHub>,
    System.Collections.IEnumerable,
    System.Collections.IEnumerator,
    System.IDisposable
    {
        /// <summary>
        /// Iterator state: -2 before GetEnumerator, 0 ready to set up, 1 after setup, 11 after a
        /// pick, -1 while a step runs; any other value ends enumeration.
        /// </summary>
        private int state;
        private IEventHub current;
        /// <summary>
        /// Compared in GetEnumerator so that only the creating thread can reuse this instance.
        /// </summary>
        private int initialThreadId;
        public SelectionTool tool;
        private DragMonitor monitor;
        private PointF localPoint;
        /// <summary>
        /// Hit radius for point picks, set once on the first pick and reused afterwards; a fit
        /// scale of 0.5 gives 2.5.
        /// </summary>
        private float tolerance;

        [System.Diagnostics.DebuggerHidden]
        public SelectionToolStepper(int initialState)
        {
            state = initialState;
            initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
        IEventHub System.Collections.Generic.IEnumerator<IEventHub>.Current
        {
            get { return current; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return current; }
        }

        void System.Collections.IEnumerator.Reset()
        {
            // The stepper cannot restart; a fresh run needs a new enumerator from GetEnumerator.
            throw new NotSupportedException();
        }

        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// The first enumeration on the creating thread uses this stepper; any other gets a fresh
        /// one for the same tool.
        /// </summary>
        System.Collections.Generic.IEnumerator<IEventHub> System.Collections.Generic.IEnumerable<IEventHub>.GetEnumerator()
        {
            // Only an instance still in state -2, on its creating thread, is reused; any other
            // call gets a new stepper at state 0 that shares only the tool, with its own monitor.
            if (state == -2 && initialThreadId == System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                return this;
            }
            SelectionToolStepper stepper = new SelectionToolStepper(0);
            stepper.tool = tool;
            return stepper;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<IEventHub>)this).GetEnumerator();
        }

        bool
        System.Collections.IEnumerator.MoveNext()
        {
            // State 0 only sets up and yields the monitor; states 1 and 11 fall through to the
            // pick code below, so every pick comes from a later call.
            switch (state)
            {
                case 0:
                    // Held at -1 while running, so if a step throws, later calls reach the default
                    // branch and return false.
                    state = -1;
                    tool.Host.BeginSession();
                    monitor = new DragMonitor(tool);
                    monitor.AddMouseMove(new MouseEventHandler(tool.MoveShapePoint));
                    monitor.AddKeyInput(new EventHandler<SelectionEventArgs2>(tool.HandleCommand));
                    monitor.AddBeforeUndo(new EventHandler<CommandEventArgs>(tool.FlagHandled));
                    monitor.AddBeforeRedo(new EventHandler<CommandEventArgs>(tool.CommitShape));
                    monitor.AddBeforeCut(new EventHandler<CommandEventArgs>(tool.FlagCancelled));
                    monitor.AddBeforePaste(new EventHandler<CommandEventArgs>(tool.FlagRestored));
                    monitor.AddDeselect(new EventHandler(tool.FinishShape));
                    // Yielding the monitor ends the setup step; no pick is made on this call.
                    current = monitor;
                    state = 1;
                    return true;
                case 1:
                    state = -1;
                    tolerance = 5f * tool.Host.GetDocument().GetFitScale();
                    break;
                case 11:
                    state = -1;
                    break;
                default:
                    return false;
            }

            // Cursor position in document coordinates; the monitor's mouse args are read again
            // below for the screen-space tests.
            localPoint = tool.Host.GetDocument().ViewPointToDocument(monitor.GetMouseArgs().Location);
            if (tool.Host.GetProject().Layout == Project.PaperLayout.Crossing)
            {
                // A pending band means this click is the second one: the band is taken off the
                // host and its extent from vertex 0 to the click is tested; otherwise this click
                // anchors a new band.
                if (tool.Host.crv(tool.activeShape))
                {
                    tool.Host.cry(tool.activeShape);
                    System.Drawing.Point start = tool.Host.GetDocument().ToRoundedViewPoint(tool.activeShape.GetBasePath()[0]);
                    System.Drawing.Point end = monitor.GetMouseArgs().Location;
                    // Half-extents and centre of the band in view pixels; start (10,40) and end
                    // (30,20) give half-height (0,10), half-width (10,0) and centre (20,30). The
                    // local values repeat this in document units.
                    Vector2 screenHalfHeight = new Vector2(0f, (start.Y - end.Y) / 2f);
                    Vector2 screenHalfWidth = new Vector2((end.X - start.X) / 2f, 0f);
                    PointF screenCenter = new PointF((start.X + end.X) / 2f, (start.Y + end.Y) / 2f);
                    PointF localStart = tool.activeShape.GetBasePath()[0];
                    Vector2 localHalfHeight = new Vector2(0f, (localStart.Y - localPoint.Y) / 2f);
                    Vector2 localHalfWidth = new Vector2((localPoint.X - localStart.X) / 2f, 0f);
                    PointF localCenter = new PointF((localStart.X + localPoint.X) / 2f, (localStart.Y + localPoint.Y) / 2f);

                    using (var g = tool.Host.CreateGraphics())
                    {
                        // With the checked state on, candidates come from jfx unfiltered and are
                        // sent as an ItemBatch; otherwise shapes from the item sequence are
                        // filtered and sent as a FilteredItemBatch.
                        if (tool.Host.cqm.GetCheckedState())
                        {
                            List<IShape> connectLines = new List<IShape>();
                            foreach (var item in tool.Host.jfx())
                            {
                                if (item.Intersects(g, tool.Host, screenHalfHeight, screenHalfWidth, screenCenter, localHalfHeight, localHalfWidth, localCenter))
                                {
                                    connectLines.Add(item);
                                }
                            }
                            // No batch is submitted when nothing intersected the band.
                            if (connectLines.Count > 0)
                            {
                                tool.Host.crt(new ItemBatch(connectLines, false, new PointF(), false, true));
                            }
                        }
                        else
                        {
                            List<IShape> connectLines = new List<IShape>();
                            foreach (var item in tool.Host.GetItemSequence().GetShapes(false))
                            {
                                if (!tool.Host.jgo(item))
                                {
                                    // Read with the next test: with the flip state on, an item
                                    // needs the whole Primary or Secondary bit; with it off, its
                                    // kind must equal Geometry exactly. Items for which jgo is
                                    // true are skipped in both cases.
                                    if (!tool.Host.cqm.GetFlipState() ||
                                         (item.GetKind() & ShapeKind.Primary) == ShapeKind.Primary ||
                                         (item.GetKind() & ShapeKind.Secondary) == ShapeKind.Secondary)
                                    {
                                        if (tool.Host.cqm.GetFlipState() ||
                                            item.GetKind() == ShapeKind.Geometry)
                                        {
                                            if (item.Intersects(g, tool.Host, screenHalfHeight, screenHalfWidth, screenCenter, localHalfHeight, localHalfWidth, localCenter))
                                            {
                                                connectLines.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                            if (connectLines.Count > 0)
                            {
                                tool.Host.crt(new FilteredItemBatch(connectLines, false, new PointF(), false, true));
                            }
                        }
                    }
                }
                else
                {
                    if (tool.activeShape == null)
                    {
                        // Created only when null; the pick code and DropBand just remove it from
                        // the host, so later bands reuse and overwrite these four vertices.
                        tool.activeShape = new PathShape(System.Drawing.Color.Empty, new PointF[4], true);
                    }
                    // All four vertices start at the click, giving a zero-size band until
                    // MoveShapePoint stretches it.
                    tool.activeShape.GetBasePath()[0] = localPoint;
                    tool.activeShape.GetBasePath()[1] = localPoint;
                    tool.activeShape.GetBasePath()[2] = localPoint;
                    tool.activeShape.GetBasePath()[3] = localPoint;
                    tool.Host.crx(tool.activeShape);
                    tool.Host.cru(EditorHost.ActionKind.Redraw);
                }
            }
            else if (tool.Host.GetProject().Layout == Project.PaperLayout.Enclosing)
            {
                if (tool.Host.crv(tool.activeShape))
                {
                    tool.Host.cry(tool.activeShape);
                    System.Drawing.Point tl = tool.Host.GetDocument().ToRoundedViewPoint(tool.activeShape.GetBasePath()[0]);
                    // The click may lie above or left of the anchor, so both corner pairs are put
                    // in order next.
                    System.Drawing.Point br = monitor.GetMouseArgs().Location;
                    var pt_s = tool.activeShape.GetBasePath()[0];
                    var pt_e = localPoint;
                    int temp = 0;
                    // Swapping per axis makes tl the minimum and br the maximum; tl (50,10) and br
                    // (20,30) become (20,10) and (50,30), giving a 30 by 20 rectangle.
                    if (tl.X > br.X)
                    {
                        temp = tl.X;
                        tl.X = br.X;
                        br.X = temp;
                    }

                    if (tl.Y > br.Y)
                    {
                        temp = tl.Y;
                        tl.Y = br.Y;
                        br.Y = temp;
                    }

                    float temp1 = 0;
                    if (pt_s.X > pt_e.X)
                    {
                        temp1 = pt_s.X;
                        pt_s.X = pt_e.X;
                        pt_e.X = temp1;
                    }

                    if (pt_s.Y > pt_e.Y)
                    {
                        temp1 = pt_s.Y;
                        pt_s.Y = pt_e.Y;
                        pt_e.Y = temp1;
                    }

                    // The same window in view pixels and in document units, each with non-negative
                    // width and height.
                    Rectangle rec_flr_global = new Rectangle(tl.X, tl.Y, br.X - tl.X, br.Y - tl.Y);
                    RectangleF rec_flr_local = new RectangleF(pt_s.X, pt_s.Y, pt_e.X - pt_s.X, pt_e.Y - pt_s.Y);

                    using (var g = tool.Host.CreateGraphics())
                    {
                        if (tool.Host.cqm.GetCheckedState())
                        {
                            List<IShape> connectLines = new List<IShape>();
                            foreach (var item in tool.Host.jfx())
                            {
                                if (item.IsInside(g, tool.Host, rec_flr_global, rec_flr_local))
                                {
                                    connectLines.Add(item);
                                }
                            }
                            if (connectLines.Count > 0)
                            {
                                tool.Host.crt(new ItemBatch(connectLines, false, new PointF(), false, true));
                            }
                        }
                        else
                        {
                            List<IShape> connectLines = new List<IShape>();
                            foreach (var item in tool.Host.GetItemSequence().GetShapes(false))
                            {
                                if (!tool.Host.jgo(item))
                                {
                                    if (!tool.Host.cqm.GetFlipState() ||
                                         (item.GetKind() & ShapeKind.Primary) == ShapeKind.Primary ||
                                         (item.GetKind() & ShapeKind.Secondary) == ShapeKind.Secondary)
                                    {
                                        if (tool.Host.cqm.GetFlipState() ||
                                            item.GetKind() == ShapeKind.Geometry)
                                        {
                                            if (item.IsInside(g, tool.Host, rec_flr_global, rec_flr_local))
                                            {
                                                connectLines.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                            if (connectLines.Count > 0)
                            {
                                tool.Host.crt(new FilteredItemBatch(connectLines, false, new PointF(), false, true));
                            }
                        }
                    }
                }
                else
                {
                    if (tool.activeShape == null)
                    {
                        tool.activeShape = new PathShape(System.Drawing.Color.Empty, new PointF[4], true);
                    }
                    tool.activeShape.GetBasePath()[0] = localPoint;
                    tool.activeShape.GetBasePath()[1] = localPoint;
                    tool.activeShape.GetBasePath()[2] = localPoint;
                    tool.activeShape.GetBasePath()[3] = localPoint;
                    tool.Host.crx(tool.activeShape);
                    tool.Host.cru(EditorHost.ActionKind.Redraw);
                }
            }
            else
            {
                // Point pick: no band is used; each candidate is hit-tested at the click within
                // the tolerance.
                using (var g = tool.Host.CreateGraphics())
                {
                    if (tool.Host.cqm.GetCheckedState())
                    {
                        foreach (var item in tool.Host.jfx())
                        {
                            if (item.HitTest(g, tool.Host, monitor.GetMouseArgs().Location, localPoint, tolerance))
                            {
                                tool.Host.crt(new ItemBatch(new IShape[] { item }, false, new PointF(), false, true));
                                // Only the first item that passes is selected; later candidates
                                // are not tested.
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in tool.Host.GetItemSequence().GetShapes(true))
                        {
                            if (!tool.Host.jgo(item))
                            {
                                if (!tool.Host.cqm.GetFlipState() ||
                                     (item.GetKind() & ShapeKind.Primary) == ShapeKind.Primary ||
                                     (item.GetKind() & ShapeKind.Secondary) == ShapeKind.Secondary)
                                {
                                    if (tool.Host.cqm.GetFlipState() ||
                                        item.GetKind() == ShapeKind.Geometry)
                                    {
                                        if (item.HitTest(g, tool.Host, monitor.GetMouseArgs().Location, localPoint, tolerance))
                                        {
                                            tool.Host.crt(new FilteredItemBatch(new IShape[] { item }, false, new PointF(), false, true));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every pick step yields the monitor again and returns to state 11, so the enumeration
            // never finishes by itself.
            current = monitor;
            state = 11;
            return true;
        }
    }

    /// <summary>
    /// Rubber band of the line (crossing) and window (enclosing) picks, shown as an overlay while
    /// the second click is awaited.
    /// </summary>
    private PathShape activeShape;

    public SelectionTool(EditorHost host)
        : base(host, StringResourceLoader.LookupString(-622458263), -1)
    {
        // The band shape is released when the tool is disposed.
        AddDisposed(new EventHandler<EventArgs>(ReleaseShape));
    }

    protected override void Apply()
    {
        // The tool's option strip is put into the cqi area before the stepper starts.
        Host.cqi.SetContent(Host.cqm);
        // The stepper starts in state -2, so its first GetEnumerator on this thread returns the
        // same instance.
        Host.crt(new SelectionToolStepper(-2) { tool = this });
    }

    /// <summary>
    /// Vertex 0 stays at the first click and vertex 2 follows the cursor; 1 and 3 keep the band
    /// axis-aligned.
    /// </summary>
    private void MoveShapePoint(object sender, MouseEventArgs e)
    {
        if (activeShape == null || !Host.crv(activeShape))
        {
            return;
        }
        // With anchor (0,0) and cursor (4,3) the vertices become (0,0), (0,3), (4,3), (4,0).
        PointF anchor = activeShape.GetBasePath()[0];
        PointF point = Host.GetDocument().ViewPointToDocument(e.Location);
        activeShape.GetBasePath()[2] = point;
        activeShape.GetBasePath()[1] = new PointF(anchor.X, point.Y);
        activeShape.GetBasePath()[3] = new PointF(point.X, anchor.Y);
        Host.cru(EditorHost.ActionKind.Redraw);
    }

    /// <summary>
    /// A cancel from the option strip drops a pending band.
    /// </summary>
    private void HandleCommand(object sender, SelectionEventArgs2 e)
    {
        if (e.Info == SelectionEventArgs2.ItemInfo.Cancel)
        {
            DropBand();
        }
    }

    private bool IsBandActive()
    {
        // activeShape survives DropBand, so being non-null alone does not mean a band is pending;
        // crv decides that.
        return activeShape != null && Host.crv(activeShape);
    }

    /// <summary>
    /// While a band is pending, undo is taken by the tool.
    /// </summary>
    private void FlagHandled(object sender, CommandEventArgs e)
    {
        // Wired to the monitor's before-undo event: while a band is pending the event is marked
        // handled and the band stays in place.
        if (IsBandActive())
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Undo during a band drops the band instead of undoing.
    /// </summary>
    private void CommitShape(object sender, CommandEventArgs e)
    {
        // Wired to the before-redo event: a pending band is removed and the event is marked
        // handled.
        if (IsBandActive())
        {
            DropBand();
            e.Handled = true;
        }
    }

    private void FlagCancelled(object sender, CommandEventArgs e)
    {
        // Wired to the before-cut event: the cut is cancelled while a band is pending.
        if (IsBandActive())
        {
            e.Cancelled = true;
        }
    }

    private void FlagRestored(object sender, CommandEventArgs e)
    {
        // Wired to the before-paste event: marked handled while a band is pending.
        if (IsBandActive())
        {
            e.Handled = true;
        }
    }

    private void FinishShape(object sender, EventArgs e)
    {
        // Wired to the monitor's deselect event; it only removes a pending band.
        DropBand();
    }

    private void DropBand()
    {
        if (IsBandActive())
        {
            // Only the overlay is removed; the shape object is kept for the next anchor click.
            Host.cry(activeShape);
            Host.cru(EditorHost.ActionKind.Redraw);
        }
    }

    private void ReleaseShape(object sender, EventArgs e)
    {
        if (activeShape != null)
        {
            // Releasing and clearing here leaves later handlers seeing no band, since their checks
            // start with null.
            activeShape.Release();
            activeShape = null;
        }
    }

    /// <summary>
    /// Selects the shapes of a tree node that have one of the kind bits, as a box pick with this
    /// tool does: Primary picks from the node's primary shapes, Secondary from its secondary ones.
    /// </summary>
    internal void CountByKind(IElementContainer node, ShapeKind kind)
    {
        List<IShape> shapes = new List<IShape>();
        // The kind bit that chooses the source is masked out of the match, so items need another
        // bit of kind; Primary|Geometry picks primary items with the Geometry bit, while Primary
        // alone matches none.
        if ((kind & ShapeKind.Primary) == ShapeKind.Primary)
        {
            foreach (IShape item in node.Query(ItemFilter.All))
            {
                if (!Host.jgo(item) && (item.GetKind() & kind & ~ShapeKind.Primary) != 0)
                {
                    shapes.Add(item);
                }
            }
        }
        if ((kind & ShapeKind.Secondary) == ShapeKind.Secondary)
        {
            foreach (IShape item in node.QuerySecondary(ItemFilter.All))
            {
                if (!Host.jgo(item) && (item.GetKind() & kind & ~ShapeKind.Secondary) != 0)
                {
                    shapes.Add(item);
                }
            }
        }
        // When no shape matched, nothing is submitted to the host.
        if (shapes.Count > 0)
        {
            Host.crt(new FilteredItemBatch(shapes, false, new PointF(), false, true));
        }
    }
}
