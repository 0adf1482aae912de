/*
 * Places and edits images on the page. While the tool is idle, a right click hit-tests the images
 * and keeps the image it finds in selectedElement. It then opens a context menu. Every menu
 * handler returns at once when selectedElement is null. The handlers can start a move or a corner
 * resize, which shows an outline polygon that DragContext.frc reshapes on each mouse move. They
 * can also delete the image, enter the Pan phase, or realign the image through an options dialog
 * and a TransformTween. Loading goes through OnLoadImageRequested: a file dialog, then a progress
 * dialog that runs ApplyTextInput to build the element, then either automatic alignment to the
 * page or the BeginPlace phase. dragState is the shared switch: outside None, right clicks and new
 * loads are ignored and toolbar commands are consumed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

// 画像配置
internal sealed partial class EditorTool : ItemBase
{
    /// <summary>
    /// Refilled with the same five items on every right click that hits an image; its Closed event
    /// goes to OnMenuClosed.
    /// </summary>
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem addItem;
    private ToolStripMenuItem deleteItem;
    private ToolStripMenuItem propertiesItem;
    private ToolStripMenuItem loadImageItem;
    private ToolStripMenuItem removeItem;
    /// <summary>
    /// Image that the menu or the running phase works on, set in frd after AddRef or by
    /// ApplyTextInput after a load.
    /// </summary>
    private ImageElement selectedElement;
    /// <summary>
    /// Four-corner outline for move and resize previews: corner 0 is top-left, 1 top-right, 2
    /// bottom-right, 3 bottom-left. It is created lazily, reused, and released in ResetEditor.
    /// </summary>
    private PathShape selectionPolygon;
    private LineShape overlay;
    /// <summary>
    /// Image bounds taken when a move or resize starts; they give the Move preview its starting
    /// rectangle and DragHandle the aspect ratio it keeps.
    /// </summary>
    private RectangleF selectionBounds;
    /// <summary>
    /// None means idle; any other value blocks right-click selection and image loading and makes
    /// the command handlers report Handled.
    /// </summary>
    private DragPhase dragState;
    /// <summary>
    /// Toolbar taken from Host.Toolbar; Apply shows it, and its Select and LoadImage commands are
    /// disabled while a move, resize or Pan phase runs.
    /// </summary>
    private ToolbarPanel commandSink;

    /// <summary>
    /// The base gets a resource string and the value 6. The click handlers are: addItem starts a
    /// move, deleteItem deletes, propertiesItem starts a resize, loadImageItem enters Pan, and
    /// removeItem opens the options dialog.
    /// </summary>
    public EditorTool(EditorHost host)
        : base(host, StringResourceLoader.LookupString(-622458206), 6)
    {
        commandSink = Host.Toolbar;

        contextMenu = new ContextMenuStrip();
        contextMenu.Closed += new ToolStripDropDownClosedEventHandler(OnMenuClosed);

        addItem = new ToolStripMenuItem();
        addItem.Text = StringResourceLoader.LookupString(-622426482);
        addItem.Click += new EventHandler(BeginShapeEdit);

        deleteItem = new ToolStripMenuItem();
        deleteItem.Text = StringResourceLoader.LookupString(-622426465);
        deleteItem.Click += new EventHandler(DeleteSelected);

        propertiesItem = new ToolStripMenuItem();
        propertiesItem.Text = StringResourceLoader.LookupString(-622426388);
        propertiesItem.Click += new EventHandler(BeginResize);

        loadImageItem = new ToolStripMenuItem();
        loadImageItem.Text = StringResourceLoader.LookupString(-622426431);
        loadImageItem.Click += new EventHandler(BeginPan);

        removeItem = new ToolStripMenuItem();
        removeItem.Text = StringResourceLoader.LookupString(-622426844);
        removeItem.Click += new EventHandler(EditProperties);

        // Runs ResetEditor on disposal so the outline, guide line and any held image are released.
        AddDisposed(new EventHandler<EventArgs>(ResetEditor));
    }

    protected override void Apply()
    {
        // Shows the tool's toolbar in the host's content area, then passes the result of
        // DragRoutine to Host.crt.
        AutoSizeHost contentHost = Host.cqi;
        contentHost.SetContent(commandSink);
        Host.crt(DragRoutine());
    }

    private void ResetSelection(bool redraw)
    {
        // Returns to idle: clears temporary shapes, restores the default cursor and releases the
        // held image. redraw only decides whether the overlay is refreshed after the selection is
        // cleared.
        dragState = DragPhase.None;
        Host.ClearTemporary();
        Host.cre = EditorHost.CursorMode.Default;
        if (selectedElement != null)
        {
            ((ISelectable)selectedElement).Release();
            selectedElement = null;
        }
        // Select and LoadImage are re-enabled only when IsItemSelected() returns true.
        if (IsItemSelected())
        {
            Host.ClearSelection();
            if (redraw)
            {
                Host.cru(EditorHost.ActionKind.Overlay);
            }
            commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.Select, true);
            commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.LoadImage, true);
        }
    }

    // 用紙に合わせて画像を配置する
    private void AlignElement(bool fitWidth, int alignment)
    {
        // Sets selectedElement's Scale and Offset so it fills the page in one direction; the
        // offsets treat Scale as the image width in page units. With fitWidth, alignment 0, 1, 2
        // centres it vertically, or puts it at the top or at the bottom. Otherwise the height is
        // matched and 0, 1, 2 centre it, or put it at the left or right. Any other alignment
        // changes Scale but leaves Offset.
        RectangleF page = Host.GetDocument().GetPageBounds();
        float height;
        if (fitWidth)
        {
            switch (alignment)
            {
                case 0:
                    selectedElement.Scale = page.Width;
                    height = selectedElement.GetImageBounds().Height;
                    // Centres vertically: for a page top of 0, a page height of 300 and an image
                    // height of 100, the image top goes to 100.
                    selectedElement.Offset = new PointF(page.Left, page.Top + (page.Height - height) / 2f);
                    return;
                case 1:
                    selectedElement.Scale = page.Width;
                    selectedElement.Offset = new PointF(page.Left, page.Top);
                    return;
                case 2:
                    selectedElement.Scale = page.Width;
                    height = selectedElement.GetImageBounds().Height;
                    selectedElement.Offset = new PointF(page.Left, page.Top + page.Height - height);
                    return;
                default:
                    return;
            }
        }
        selectedElement.Scale = page.Width;
        // Scale is set to the page width, then multiplied by page height over the resulting image
        // height. Example: a 200×300 page at the origin and an image 100 high at scale 200 give
        // scale 600. Alignment 0 then gives x = (200 − 600) / 2 = −200.
        selectedElement.Scale = selectedElement.Scale * (page.Height / selectedElement.GetImageBounds().Height);
        float width = selectedElement.Scale;
        switch (alignment)
        {
            case 0:
                selectedElement.Offset = new PointF(page.Left + (page.Width - width) / 2f, page.Top);
                return;
            case 1:
                selectedElement.Offset = new PointF(page.Left, page.Top);
                return;
            case 2:
                selectedElement.Offset = new PointF(page.Left + page.Width - width, page.Top);
                return;
            default:
                return;
        }
    }

    // 縦横比を保ったまま角をドラッグする
    private bool DragHandle(int handle, PointF point)
    {
        // Moves corner `handle` (0–3) toward point while the diagonally opposite corner stays put
        // and the rectangle keeps selectionBounds' ratio. Returns false with no polygon or a
        // handle outside 0–3, and true after rewriting the corners.
        if (selectionPolygon == null)
        {
            return false;
        }
        float width;
        float height;
        // width and height are measured from the fixed corner toward the cursor, so they go
        // negative once the cursor crosses that corner.
        switch (handle)
        {
            case 0:
                width = selectionPolygon.GetBasePath()[2].X - point.X;
                height = selectionPolygon.GetBasePath()[2].Y - point.Y;
                break;
            case 1:
                width = point.X - selectionPolygon.GetBasePath()[3].X;
                height = selectionPolygon.GetBasePath()[3].Y - point.Y;
                break;
            case 2:
                width = point.X - selectionPolygon.GetBasePath()[0].X;
                height = point.Y - selectionPolygon.GetBasePath()[0].Y;
                break;
            case 3:
                width = selectionPolygon.GetBasePath()[1].X - point.X;
                height = point.Y - selectionPolygon.GetBasePath()[1].Y;
                break;
            default:
                return false;
        }
        // Under 0.01 in either direction, a minimal rectangle is used: the shorter side of
        // selectionBounds becomes 0.01 and the other follows the ratio. For example, bounds of
        // 100×50 give height 0.01 and width 0.02.
        if (width < 0.01f || height < 0.01f)
        {
            if (selectionBounds.Width < selectionBounds.Height)
            {
                width = 0.01f;
                height = selectionBounds.Height * width / selectionBounds.Width;
            }
            else
            {
                height = 0.01f;
                width = selectionBounds.Width * height / selectionBounds.Height;
            }
        }
        else if (width / height < selectionBounds.Width / selectionBounds.Height)
        {
            // Otherwise the largest rectangle with the bounds' ratio that fits inside the cursor
            // span is kept. For bounds of 100×50 (ratio 2) and a span of 80×60, 80/60 < 2, so
            // height becomes 50·80/100 = 40 and width stays 80.
            height = selectionBounds.Height * width / selectionBounds.Width;
        }
        else
        {
            width = selectionBounds.Width * height / selectionBounds.Height;
        }
        // Each case writes the three corners other than the fixed one, computing them from the
        // fixed corner, which none of these assignments change.
        switch (handle)
        {
            case 0:
                selectionPolygon.GetBasePath()[0] = new PointF(selectionPolygon.GetBasePath()[2].X - width, selectionPolygon.GetBasePath()[2].Y - height);
                selectionPolygon.GetBasePath()[1] = new PointF(selectionPolygon.GetBasePath()[2].X, selectionPolygon.GetBasePath()[2].Y - height);
                selectionPolygon.GetBasePath()[3] = new PointF(selectionPolygon.GetBasePath()[2].X - width, selectionPolygon.GetBasePath()[2].Y);
                break;
            case 1:
                selectionPolygon.GetBasePath()[1] = new PointF(selectionPolygon.GetBasePath()[3].X + width, selectionPolygon.GetBasePath()[3].Y - height);
                selectionPolygon.GetBasePath()[0] = new PointF(selectionPolygon.GetBasePath()[3].X, selectionPolygon.GetBasePath()[3].Y - height);
                selectionPolygon.GetBasePath()[2] = new PointF(selectionPolygon.GetBasePath()[3].X + width, selectionPolygon.GetBasePath()[3].Y);
                break;
            case 2:
                selectionPolygon.GetBasePath()[2] = new PointF(selectionPolygon.GetBasePath()[0].X + width, selectionPolygon.GetBasePath()[0].Y + height);
                selectionPolygon.GetBasePath()[1] = new PointF(selectionPolygon.GetBasePath()[0].X + width, selectionPolygon.GetBasePath()[0].Y);
                selectionPolygon.GetBasePath()[3] = new PointF(selectionPolygon.GetBasePath()[0].X, selectionPolygon.GetBasePath()[0].Y + height);
                break;
            case 3:
                selectionPolygon.GetBasePath()[3] = new PointF(selectionPolygon.GetBasePath()[1].X - width, selectionPolygon.GetBasePath()[1].Y + height);
                selectionPolygon.GetBasePath()[0] = new PointF(selectionPolygon.GetBasePath()[1].X - width, selectionPolygon.GetBasePath()[1].Y);
                selectionPolygon.GetBasePath()[2] = new PointF(selectionPolygon.GetBasePath()[1].X, selectionPolygon.GetBasePath()[1].Y + height);
                break;
            default:
                return false;
        }
        return true;
    }

    // 画像ファイルを読み込む (進捗ダイアログから呼ばれる)
    private void ApplyTextInput(FormInvoker invoker, object argument)
    {
        // Runs as the progress dialog's work item with the chosen path as argument. On import
        // failure the message goes to invoker.ErrorMessage and selectedElement is left unchanged.
        // On success a new element sits at the page's top-left corner with the page width as
        // scale, ready for OnLoadImageRequested.
        string path = argument as string;
        invoker.MessageText = StringResourceLoader.LookupString(-622426821);
        TempImageStore store = new TempImageStore();
        string errorMessage;
        if (!store.ImportImage(path, out errorMessage))
        {
            invoker.ErrorMessage = errorMessage;
            return;
        }
        RectangleF page = Host.GetDocument().GetPageBounds();
        selectedElement = new ImageElement(store, page.Location, Host.GetDocument().GetPageBounds().Width);
    }

    private void OnMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        // Closing by an item click keeps the host selection for that item's handler; any other
        // close reason clears it and redraws the overlay.
        if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
        {
            return;
        }
        Host.ClearSelection();
        Host.cru(EditorHost.ActionKind.Overlay);
    }

    private void BeginShapeEdit(object sender, EventArgs e)
    {
        if (selectedElement == null)
        {
            return;
        }
        // Starts a move. The cursor is put on the screen position of Host.jfw(), the same point
        // frc measures the move from, so the outline starts with no offset. Select and LoadImage
        // stay disabled until ResetSelection.
        Host.ClearTemporary();
        Host.cru(Host.jfw());
        if (selectionPolygon == null)
        {
            // Created once with four empty corners and reused by later moves and resizes.
            selectionPolygon = new PathShape(Color.Empty, new PointF[4], true);
        }
        selectionBounds = selectedElement.GetImageBounds();
        selectionPolygon.GetBasePath()[0] = new PointF(selectionBounds.Left, selectionBounds.Top);
        selectionPolygon.GetBasePath()[1] = new PointF(selectionBounds.Right, selectionBounds.Top);
        selectionPolygon.GetBasePath()[2] = new PointF(selectionBounds.Right, selectionBounds.Bottom);
        selectionPolygon.GetBasePath()[3] = new PointF(selectionBounds.Left, selectionBounds.Bottom);
        Host.crx(selectionPolygon);
        Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(Host.jfw()));
        dragState = DragPhase.Move;
        Host.cre = EditorHost.CursorMode.Cross;
        Host.cru(EditorHost.ActionKind.Overlay);
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.Select, false);
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.LoadImage, false);
    }

    private void DeleteSelected(object sender, EventArgs e)
    {
        if (selectedElement == null)
        {
            return;
        }
        // The element is wrapped in a LayerPainter for Host.crt. selectedElement is nulled before
        // ResetSelection so that ResetSelection does not Release it.
        IShape[] shapes = new IShape[1];
        shapes[0] = selectedElement;
        Host.crt(new LayerPainter(shapes, Host.GetStyleConfig(), false, Host.jfw(), true));
        selectedElement = null;
        ResetSelection(false);
        Host.cru(EditorHost.ActionKind.Canvas);
    }

    // カーソルに近い角からサイズ変更を始める
    private void BeginResize(object sender, EventArgs e)
    {
        if (selectedElement == null)
        {
            return;
        }
        Host.ClearTemporary();
        if (selectionPolygon == null)
        {
            selectionPolygon = new PathShape(Color.Empty, new PointF[4], true);
        }
        selectionBounds = selectedElement.GetImageBounds();
        selectionPolygon.GetBasePath()[0] = new PointF(selectionBounds.Left, selectionBounds.Top);
        selectionPolygon.GetBasePath()[1] = new PointF(selectionBounds.Right, selectionBounds.Top);
        selectionPolygon.GetBasePath()[2] = new PointF(selectionBounds.Right, selectionBounds.Bottom);
        selectionPolygon.GetBasePath()[3] = new PointF(selectionBounds.Left, selectionBounds.Bottom);
        PointF cursor = Host.jfw();
        // Picks the corner by which half of the bounds the cursor lies in. For bounds x 0–100, y
        // 0–50 and cursor (30, 40): 30 < 70 means left and 40 ≥ 10 means bottom, so the result is
        // ResizeBottomLeft and corner 3. Ties go right or bottom.
        if (cursor.X - selectionBounds.Left < selectionBounds.Right - cursor.X)
        {
            if (cursor.Y - selectionBounds.Top < selectionBounds.Bottom - cursor.Y)
            {
                dragState = DragPhase.ResizeTopLeft;
                // Moving the mouse onto the chosen corner makes frc's first DragHandle call start
                // from the unchanged rectangle.
                Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(selectionPolygon.GetBasePath()[0]));
            }
            else
            {
                dragState = DragPhase.ResizeBottomLeft;
                Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(selectionPolygon.GetBasePath()[3]));
            }
        }
        else if (cursor.Y - selectionBounds.Top < selectionBounds.Bottom - cursor.Y)
        {
            dragState = DragPhase.ResizeTopRight;
            Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(selectionPolygon.GetBasePath()[1]));
        }
        else
        {
            dragState = DragPhase.ResizeBottomRight;
            Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(selectionPolygon.GetBasePath()[2]));
        }
        Host.crx(selectionPolygon);
        Host.cru(EditorHost.ActionKind.Overlay);
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.Select, false);
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.LoadImage, false);
    }

    private void BeginPan(object sender, EventArgs e)
    {
        if (selectedElement == null)
        {
            return;
        }
        // Pan shares its value with BeginScale; no outline is built, and frc has no case for this
        // value.
        Host.CaptureMouse();
        Host.ClearTemporary();
        dragState = DragPhase.Pan;
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.Select, false);
        commandSink.SetEnabledFor(SelectionEventArgs2.ItemInfo.LoadImage, false);
        Host.cru(EditorHost.ActionKind.Canvas);
    }

    private void EditProperties(object sender, EventArgs e)
    {
        if (selectedElement == null)
        {
            return;
        }
        // The dialog starts from the style's fit and alignment settings.
        using (OptionsDialog dialog = new OptionsDialog(Host.GetStyleConfig().FitImageToWidth, Host.GetStyleConfig().ImageAlignment))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // AlignElement is run only to compute the target. The old scale and offset are put
                // back, so the element changes only through the TransformTween given to Host.crt.
                // On OK selectedElement is nulled without Release; on cancel it is released.
                float oldScale = selectedElement.Scale;
                PointF oldOffset = selectedElement.Offset;
                AlignElement(dialog.Accepted, dialog.SelectedOption);
                PointF newOffset = selectedElement.Offset;
                float newScale = selectedElement.Scale;
                selectedElement.Scale = oldScale;
                selectedElement.Offset = oldOffset;
                Host.crt(new TransformTween(selectedElement, newOffset, newScale, true));
                selectedElement = null;
            }
            else
            {
                ((ISelectable)selectedElement).Release();
                selectedElement = null;
            }
        }
        ResetSelection(false);
        Host.cru(EditorHost.ActionKind.Canvas);
    }

    private void ResetEditor(object sender, EventArgs e)
    {
        if (selectionPolygon != null)
        {
            ((ISelectable)selectionPolygon).Release();
            selectionPolygon = null;
        }
        if (overlay != null)
        {
            ((ISelectable)overlay).Release();
            overlay = null;
        }
        Host.IsCapturing = false;
        Host.ClearTemporary();
        Host.ClearSelection();
        if (selectedElement != null)
        {
            ((ISelectable)selectedElement).SetVisible(false);
            ((ISelectable)selectedElement).Release();
            selectedElement = null;
        }
    }

    private void OnLoadImageRequested(object sender, SelectionEventArgs2 e)
    {
        // Ignored while a phase runs; only the LoadImage request opens the file dialog.
        if (dragState != DragPhase.None)
        {
            return;
        }
        if (e.Info == SelectionEventArgs2.ItemInfo.LoadImage)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if (!string.IsNullOrEmpty(Host.GetStyleConfig().LastImageDirectory))
            {
                fileDialog.InitialDirectory = Host.GetStyleConfig().LastImageDirectory;
            }
            // The filter is seven resource strings joined in order; FilterIndex is 1-based, so the
            // sixth entry is preselected.
            string filter = StringResourceLoader.LookupString(-622431683);
            filter += StringResourceLoader.LookupString(-622431626);
            filter += StringResourceLoader.LookupString(-622431587);
            filter += StringResourceLoader.LookupString(-622431974);
            filter += StringResourceLoader.LookupString(-622431867);
            filter += StringResourceLoader.LookupString(-622432218);
            filter += StringResourceLoader.LookupString(-622432177);
            fileDialog.Filter = filter;
            fileDialog.FilterIndex = 6;
            ProgressDialog progress = null;
            try
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Remembers the chosen file's folder in the style so the next dialog opens
                    // there.
                    Host.GetStyleConfig().LastImageDirectory = Path.GetDirectoryName(fileDialog.FileName);
                    progress = new ProgressDialog(new ItemActionHandler(ApplyTextInput));
                    progress.SetStyle(ProgressBarStyle.Marquee);
                    progress.SetHeight(10);
                    // Any result other than Succeeded leaves without placing, and finally still
                    // disposes the dialog and redraws.
                    if (progress.RunWith(fileDialog.FileName) != ProgressResult.Succeeded)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
                // With AutoPlaceImage the image is aligned by the style's settings, the sequence
                // is marked modified, and the image is handed to Host.crt in a RecordView, then
                // released. Otherwise it stays selected for hand placement.
                if (Host.GetStyleConfig().AutoPlaceImage)
                {
                    AlignElement(Host.GetStyleConfig().FitImageToWidth, Host.GetStyleConfig().ImageAlignment);
                    Host.GetItemSequence().MarkModified();
                    Host.crt(new RecordView(selectedElement, Host.cqy.GetActiveValue()));
                    ((ISelectable)selectedElement).Release();
                    selectedElement = null;
                }
                else
                {
                    dragState = DragPhase.BeginPlace;
                }
            }
            finally
            {
                // Runs on every exit, including cancel and failed import, so the dialog is
                // disposed and the overlay redrawn.
                if (progress != null)
                {
                    progress.Dispose();
                    progress = null;
                }
                Host.cru(EditorHost.ActionKind.Overlay);
            }
        }
    }

    private void UpdateSaveEnabled(object sender, CommandEventArgs e)
    {
        // Overwrites Handled with whether a phase is running, so the command is consumed only
        // mid-phase.
        e.Handled = dragState != DragPhase.None;
    }

    private void OnToolClick(object sender, CommandEventArgs e)
    {
        // A command during a phase cancels the phase with a redraw and is consumed; when idle it
        // passes through.
        if (dragState != DragPhase.None)
        {
            ResetSelection(true);
            e.Handled = true;
        }
    }

    private void UpdateDeleteEnabled(object sender, CommandEventArgs e)
    {
        // Same rule as UpdateSaveEnabled: Handled is overwritten either way.
        e.Handled = dragState != DragPhase.None;
    }

    private void UpdateLoadEnabled(object sender, CommandEventArgs e)
    {
        // Only ever sets Handled to true, so an earlier true survives when idle.
        if (dragState != DragPhase.None)
        {
            e.Handled = true;
        }
    }

    private void OnDeactivate(object sender, EventArgs e)
    {
        // Clears cursor mode, capture, temporary shapes and the held image; dragState is left as
        // it is.
        Host.cre = EditorHost.CursorMode.Default;
        Host.IsCapturing = false;
        Host.ClearTemporary();
        if (selectedElement != null)
        {
            ((ISelectable)selectedElement).Release();
            selectedElement = null;
        }
    }

    /// <summary>
    /// Step of an image edit: first and second click of a hand placement, moving, resizing from
    /// one of the four corners, and measuring a distance to scale by.
    /// </summary>
    private enum DragPhase
    {
        None = 0,
        BeginPlace,
        Placing,
        Move,
        /// <summary>
        /// Moving is an alias with Move's value 3, so a case for one matches the other.
        /// </summary>
        Moving = Move,
        ResizeTopLeft,
        /// <summary>
        /// ResizeTopLeft through ResizeBottomLeft are 4–7, and each ResizeHandleN alias equals N +
        /// 4, where N is the corner index that frc passes to DragHandle.
        /// </summary>
        ResizeHandle0 = ResizeTopLeft,
        ResizeTopRight,
        ResizeHandle1 = ResizeTopRight,
        ResizeBottomRight,
        ResizeHandle2 = ResizeBottomRight,
        ResizeBottomLeft,
        ResizeHandle3 = ResizeBottomLeft,
        Pan,
        /// <summary>
        /// BeginScale equals Pan (8); Scaling follows as 9.
        /// </summary>
        BeginScale = Pan,
        Scaling,
    }

    /// <summary>
    /// The state of DragRoutine: its monitor, the last click in drawing coordinates, and the mouse
    /// handlers that show the current phase's preview and open the image menu.
    /// </summary>
    private sealed class DragContext
    {
        /// <summary>
        /// Owner is the tool whose fields both handlers read and change.
        /// </summary>
        public EditorTool Owner;
        public DragMonitor Shape;
        public PointF Location;

        /// <summary>
        /// Mouse move: the outline or guide line of the running phase follows the cursor.
        /// </summary>
        public void frc(object sender, MouseEventArgs e)
        {
            EditorTool tool = this.Owner;
            // View pixels are converted to document coordinates before any geometry changes.
            PointF point = tool.Host.GetDocument().ViewPointToDocument(e.Location);
            switch (tool.dragState)
            {
                // Placing drags corner 1, so corner 3 stays put, and redraws with the Polygon
                // action.
                case DragPhase.Placing:
                    tool.DragHandle(1, point);
                    tool.Host.cru(EditorHost.ActionKind.Polygon);
                    break;
                case DragPhase.Move:
                    if (tool.selectionPolygon != null)
                    {
                        // The outline is the image bounds shifted by the cursor's way from the
                        // point the move started at.
                        PointF start = tool.Host.jfw();
                        RectangleF bounds = tool.selectionBounds;
                        bounds.Offset(point.X - start.X, point.Y - start.Y);
                        tool.selectionPolygon.GetBasePath()[0] = new PointF(bounds.Left, bounds.Top);
                        tool.selectionPolygon.GetBasePath()[1] = new PointF(bounds.Right, bounds.Top);
                        tool.selectionPolygon.GetBasePath()[2] = new PointF(bounds.Right, bounds.Bottom);
                        tool.selectionPolygon.GetBasePath()[3] = new PointF(bounds.Left, bounds.Bottom);
                        tool.Host.cru(EditorHost.ActionKind.Overlay);
                    }
                    break;
                case DragPhase.ResizeTopLeft:
                    tool.DragHandle(0, point);
                    tool.Host.cru(EditorHost.ActionKind.Overlay);
                    break;
                case DragPhase.ResizeTopRight:
                    tool.DragHandle(1, point);
                    tool.Host.cru(EditorHost.ActionKind.Overlay);
                    break;
                case DragPhase.ResizeBottomRight:
                    tool.DragHandle(2, point);
                    tool.Host.cru(EditorHost.ActionKind.Overlay);
                    break;
                case DragPhase.ResizeBottomLeft:
                    tool.DragHandle(3, point);
                    tool.Host.cru(EditorHost.ActionKind.Overlay);
                    break;
                case DragPhase.Scaling:
                    // Scaling moves only the guide line's end point, and only when a line exists.
                    if (tool.overlay != null)
                    {
                        tool.overlay.SetEndPoint(point);
                        tool.Host.cru(EditorHost.ActionKind.Line);
                    }
                    break;
            }
        }

        /// <summary>
        /// Right button outside any phase: picks the topmost image under the cursor and opens the
        /// image menu for it; the menu's handlers start from the clicked point.
        /// </summary>
        public void frd(object sender, MouseEventArgs e)
        {
            EditorTool tool = this.Owner;
            if (e.Button != MouseButtons.Right || tool.dragState != DragPhase.None)
            {
                return;
            }
            // The old selection is dropped first, so a right click on empty space leaves nothing
            // selected and opens no menu.
            tool.ResetSelection(false);
            PointF point = tool.Host.GetDocument().ViewPointToDocument(e.Location);
            tool.Host.jgk(point);
            // Hit tolerance is 5 times the fit scale; for example, a fit scale of 2 gives 10.
            float tolerance = 5f * tool.Host.GetDocument().GetFitScale();
            using (Graphics g = tool.Host.CreateGraphics())
            {
                foreach (IShape shape in tool.Host.GetItemSequence().GetShapes(true))
                {
                    ImageElement image = shape as ImageElement;
                    if (image != null && image.HitTest(g, tool.Host, e.Location, point, tolerance))
                    {
                        // AddRef pairs with the Release the tool calls when it drops
                        // selectedElement; only the first hit image is used.
                        image.AddRef();
                        tool.selectedElement = image;
                        tool.contextMenu.Items.Clear();
                        tool.contextMenu.Items.AddRange(new ToolStripItem[] { tool.addItem, tool.deleteItem, tool.propertiesItem, tool.loadImageItem, tool.removeItem });
                        tool.contextMenu.Show(tool.Host, e.Location);
                        return;
                    }
                }
            }
        }
    }
}
