/*
 * Edits point handles on the host's document through a context menu. With snapping off and no mode
 * running, a right-click hit-tests the selectable secondary items, and the first PointHandle found
 * becomes the menu's target. Each menu item either starts a mode (Moving, Rotating or Attaching)
 * or runs a one-shot action and resets. The mode field decides how mouse moves, the Ctrl key and
 * host tool commands act. selectedPoint is the menu target, hoverPoint is the handle that follows
 * the cursor, and tempPoint is a fresh handle made whenever nothing else hovers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class PointEditorTool : ItemBase
{
    // Fields
    private ContextMenuStrip pointMenu;
    private ToolStripMenuItem selectItem;
    private ToolStripMenuItem cursorItem;
    private ToolStripMenuItem propertiesItem;
    private ToolStripMenuItem attachItem;
    private ToolStripMenuItem expandItem;
    private ToolStripMenuItem addItem;
    /// <summary>
    /// Handle the menu was opened on. ShowContextMenu sets it, and ResetEditing, OnClearClicked,
    /// OnDeactivate and OnPropertiesClicked hide or release it and clear it.
    /// </summary>
    private PointHandle selectedPoint;
    /// <summary>
    /// Handle that ApplyPoint moves and that the Rotating case turns. SetHoverPoint replaces it and
    /// falls back to tempPoint when given null.
    /// </summary>
    private PointHandle hoverPoint;
    /// <summary>
    /// Handle that SetHoverPoint(null) creates at the cursor's document position. It is released as
    /// soon as the hover handle is swapped again.
    /// </summary>
    private PointHandle tempPoint;
    /// <summary>
    /// Current state, read by the mouse, key and command handlers; Pen, Line and Arc come from the
    /// controller's active sub-tool, the others from menu items.
    /// </summary>
    private EditMode mode;
    /// <summary>
    /// Taken from Host.cqp. It is refreshed after attaching or expanding and is handed to Host.cqi
    /// in Apply.
    /// </summary>
    private PageStripControl undoCommand;
    /// <summary>
    /// Set on the first Ctrl key-down and cleared on key-up, so auto-repeated key-downs do not
    /// re-place the handle again.
    /// </summary>
    private bool ctrlPressed;

    // Methods
    public PointEditorTool(EditorHost host)
        : base(host, StringResourceLoader.LookupString(-622458294), 4)
    {
        undoCommand = Host.cqp;

        // The menu items are built once here; ShowContextMenu clears the menu and re-adds them
        // with fresh Enabled flags on each right-click hit.
        pointMenu = new ContextMenuStrip();
        pointMenu.Closed += OnMenuClosed;
        selectItem = new ToolStripMenuItem();
        selectItem.Text = StringResourceLoader.LookupString(-622426327);
        selectItem.Click += OnSelectClicked;
        cursorItem = new ToolStripMenuItem();
        cursorItem.Text = StringResourceLoader.LookupString(-622426314);
        cursorItem.Click += OnCursorClicked;
        propertiesItem = new ToolStripMenuItem();
        propertiesItem.Text = StringResourceLoader.LookupString(-622426361);
        propertiesItem.Click += OnPropertiesClicked;
        attachItem = new ToolStripMenuItem();
        attachItem.Text = StringResourceLoader.LookupString(-622426352);
        attachItem.Click += OnAttachClicked;
        expandItem = new ToolStripMenuItem();
        expandItem.Text = StringResourceLoader.LookupString(-622458156);
        expandItem.Click += OnExpandClicked;
        addItem = new ToolStripMenuItem();
        addItem.Text = StringResourceLoader.LookupString(-622430841);
        addItem.Click += OnAddClicked;
        // Registers OnDeactivate through AddDisposed so the hover and selected handles get
        // released.
        base.AddDisposed(OnDeactivate);
    }
    /// <summary>
    /// Starts Rotating on the selected point. The handle is made active and editable and becomes
    /// the hover point. Its secondary angle is set at once from its text point toward the current
    /// cursor, so it already matches the cursor before any mouse move.
    /// </summary>
    private void OnSelectClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetMode(Bounds2.Label);
            this.selectedPoint.mode = HandleMode.Active;
            Host.ClearSelection();
            PointF ef;
            bool flag = this.selectedPoint.TryGetTextPoint(out ef);
            float num = Host.GetDocument().GetAngleDegrees(ef, Host.PointToClient(Cursor.Position), Host.GetProject().IsGrayscale);
            // When TryGetTextPoint fails, the angle is turned half a turn and wrapped into [0,
            // 360). For example, 250 becomes 430 and then 70.
            if (!flag)
            {
                num += 180f;
                if (num >= 360f)
                {
                    num -= 360f;
                }
            }
            // Editing is switched off and on again, the same sequence the Cursor and Attach items
            // use before taking over the handle.
            this.selectedPoint.SetEditing(false);
            this.selectedPoint.SetEditing(true);
            this.selectedPoint.SetSecondaryAngle(num);
            this.selectedPoint.Visibility = HandleMode.None;
            // With select false, SetHoverPoint resets the old hover handle and releases any
            // tempPoint, but it does not release this handle.
            this.SetHoverPoint(this.selectedPoint, false);
            this.mode = EditMode.Rotating;
            Host.cru(EditorHost.ActionKind.Repaint);
            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426339));
            // Other sub-tools stay disabled while the mode runs; ResetEditing turns them back on
            // only when an item is selected.
            Host.Tools.SetToolsEnabled(false);
            Host.jga();
        }
    }

    /// <summary>
    /// Starts Moving. The selected point becomes the hover point, and ApplyPoint re-places its
    /// secondary position where it already is, snapped if snapping is on. The system cursor is then
    /// warped onto the handle's main position, converted to screen coordinates.
    /// </summary>
    private void OnCursorClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetMode(Bounds2.Label);
            this.selectedPoint.mode = HandleMode.Active;
            Host.ClearSelection();
            this.selectedPoint.SetEditing(false);
            this.selectedPoint.SetEditing(true);
            this.selectedPoint.Visibility = HandleMode.None;
            this.SetHoverPoint(this.selectedPoint, false);
            this.mode = EditMode.Moving;
            this.ApplyPoint(this.selectedPoint.GetSecondaryPosition(), Host.IsSnapEnabled(), true);
            Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(this.selectedPoint.GetPosition()));
            Host.cru(EditorHost.ActionKind.Repaint);
            Host.Tools.SetToolsEnabled(false);
            Host.jga();
            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426280));
        }
    }

    /// <summary>
    /// Opens ColumnPickerForm modally for the selected point alone, with an invisible
    /// AlignmentOption built from the point's reference and alignment. Afterwards the point is
    /// released and the tool is reset without its own reload, because a Reload is issued right
    /// after.
    /// </summary>
    private void OnPropertiesClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            AlignmentOption option = null;
            if (selectedPoint != null)
                option = new AlignmentOption(this.selectedPoint.GetReference(), true, selectedPoint.Alignment);
            else
                return;
            option.Visible = false;
            using (ColumnPickerForm form = new ColumnPickerForm(Host, (System.Collections.Generic.ICollection<PointHandle>)new PointHandle[] { this.selectedPoint }, option))
            {
                form.ShowDialog();
            }
            if (this.selectedPoint != null)
            {
                this.selectedPoint.Release();
                // Cleared before ResetEditing, so ResetEditing skips its own SetMode(None) and
                // SetEditing(false) on this point.
                this.selectedPoint = null;
            }
            this.ResetEditing(false);
            Host.cru(EditorHost.ActionKind.Reload);
            Host.jga();
        }
    }

    /// <summary>
    /// Starts Attaching. The selected point switches to Target mode and is bound to the host, then
    /// becomes the hover point. ApplyPoint, with secondary false, moves its target to its own local
    /// position and its secondary position to that position plus the layout's TotalsColor offset.
    /// </summary>
    private void OnAttachClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetEditing(false);
            this.selectedPoint.SetEditing(true);
            this.selectedPoint.SetMode(Bounds2.Target);
            this.selectedPoint.Bind(this.Host);
            this.undoCommand.RefreshView();
            Host.ClearSelection();
            this.SetHoverPoint(this.selectedPoint, false);
            Host.Tools.SetToolsEnabled(false);
            this.mode = EditMode.Attaching;
            this.ApplyPoint(this.hoverPoint.LocalPosition(), Host.IsSnapEnabled(), false);
            // Warps the cursor onto the handle's local position, in screen coordinates, so mouse
            // moves continue from the handle.
            Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(this.hoverPoint.LocalPosition()));
            Host.cru(EditorHost.ActionKind.Repaint);
            Host.jga();
            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426217));
        }
    }

    /// <summary>
    /// Binds the point, makes its owner the active value of Host.cqy and expands the owner's
    /// parent. It then resets the tool and reloads.
    /// </summary>
    private void OnExpandClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            this.selectedPoint.Bind(this.Host);
            this.Host.cqy.SetActiveValue(this.selectedPoint.GetOwner());
            this.selectedPoint.GetOwner().Parent.Expand();
            this.undoCommand.RefreshView();
            this.ResetEditing(true);
        }
    }

    /// <summary>
    /// Dispatches an AlternateApplyAction for the selected point, using the layout's secondary path
    /// and bottom-left alignment, then resets the tool and reloads.
    /// </summary>
    private void OnAddClicked(object sender, EventArgs e)
    {
        if (this.selectedPoint != null)
        {
            ViewSettings.PathSelection path = this.Host.GetStyleConfig().layout.SecondaryPath;
            AlternateApplyAction action = new AlternateApplyAction(this.Host, new PointHandle[] {this.selectedPoint}, new AlignmentOption(path, false, ContentAlignment.BottomLeft), false, false);
            Host.crt(action);
            this.ResetEditing(true);
        }
    }

    protected override void Apply()
    {
        // undoCommand is handed to Host.cqi before the enumerator is dispatched.
        this.Host.cqi.SetContent(this.undoCommand);
        this.Host.crt(this.CreateEnumerator());
    }
    /// <summary>
    /// Moves the hover handle to a document point. With snap on, TrySnap may adjust point in place,
    /// and its result goes to IsSnapped and SnapState. With secondary true, only the secondary
    /// position moves. Otherwise the target moves and the secondary position follows at the
    /// TotalsColor X/Y offset: target (10, 20) with offset (5, -3) puts the secondary position at
    /// (15, 17). With no hover handle, only the snap state changes.
    /// </summary>
    private void ApplyPoint(PointF point, bool snap, bool secondary)
    {
        if (snap)
        {
            this.Host.IsSnapped = this.Host.TrySnap(ref point, null);
            if (this.Host.IsSnapped)
            {
                this.Host.SnapState.Location = point;
            }
        }
        if (this.hoverPoint != null)
        {
            if (secondary)
            {
                this.hoverPoint.SetSecondaryPosition(point);
            }
            else
            {
                this.hoverPoint.TargetPosition(point);
                this.hoverPoint.SetSecondaryPosition(new PointF(point.X + this.Host.GetStyleConfig().layout.TotalsColor.GetX(), point.Y + this.Host.GetStyleConfig().layout.TotalsColor.GetY()));
            }
        }
    }
    /// <summary>
    /// Returns to None. A fresh tempPoint replaces the hover handle, selection and highlights are
    /// cleared, and the sub-tools are set to None and disabled. The selected point is hidden and
    /// released. Only when IsItemSelected holds are the tools re-enabled and the prompt shown, with
    /// a Reload first if refresh is true.
    /// </summary>
    private void ResetEditing(bool refresh)
    {
        // mode becomes None before SetActiveTool(None), so a ToolChanged raised by that call maps
        // to None and finds nothing to change.
        this.mode = EditMode.None;
        this.SetHoverPoint(null, false);
        this.Host.ClearSelection();
        this.Host.ClearHighlights();
        this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
        this.Host.Tools.SetToolsEnabled(false);
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetMode(Bounds2.None);
            this.selectedPoint.SetEditing(false);
            this.selectedPoint.SetVisible(false);
            this.selectedPoint.Release();
            this.selectedPoint = null;
        }
        if (this.IsItemSelected())
        {
            if (refresh)
            {
                Host.cru(EditorHost.ActionKind.Reload);
            }
            this.Host.Tools.SetToolsEnabled(true);
            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426158));
        }
    }
    /// <summary>
    /// Swaps the hover handle. The previous handle goes back to None and stops editing, any
    /// tempPoint is released, and snapping is reset. A null point creates a new editable tempPoint
    /// at the cursor, numbered by NextItemNumber, and forces select to false so that handle is not
    /// released. The new handle goes to Host.crx and is released afterwards only when select is
    /// true.
    /// </summary>
    private void SetHoverPoint(PointHandle point, bool select)
    {
        if (this.hoverPoint != null)
        {
            this.hoverPoint.SetMode(Bounds2.None);
            this.hoverPoint.SetEditing(false);
        }
        if (this.tempPoint != null)
        {
            this.tempPoint.Release();
            this.tempPoint = null;
        }
        this.hoverPoint = point;
        this.Host.IsSnapped = false;
        this.Host.csl();
        if (point == null)
        {
            PointF location = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
            this.tempPoint = new PointHandle(this.Host.GetStyleConfig(), this.Host.GetStyleConfig().layout.SecondaryPath, this.Host.GetItemSequence().NextItemNumber, location);
            this.tempPoint.SetEditing(true);
            this.hoverPoint = this.tempPoint;
            select = false;
        }
        this.Host.crx(this.hoverPoint);
        if (select)
        {
            this.hoverPoint.Release();
        }
    }
    /// <summary>
    /// In the positioning modes the hover handle follows the cursor, and only Moving moves its
    /// secondary position; a stale snap is dropped once snapping is off. Rotating recomputes the
    /// angle the same way OnSelectClicked does. Pen and Line ignore moves.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        switch (this.mode)
        {
            case EditMode.None:
            case EditMode.Attaching:
            case EditMode.Moving:
            case EditMode.Arc:
            {
                PointF location = this.Host.GetDocument().ViewPointToDocument(e.Location);
                if (!this.Host.IsSnapEnabled() && this.Host.IsSnapped)
                {
                    this.Host.IsSnapped = false;
                }
                this.ApplyPoint(location, this.Host.IsSnapEnabled(), this.mode == EditMode.Moving);
                this.Host.cru(EditorHost.ActionKind.Repaint);
                return;
            }
            case EditMode.Rotating:
            {
                PointF ef;
                // hoverPoint here is the selected point that OnSelectClicked installed.
                bool flag = this.hoverPoint.TryGetTextPoint(out ef);
                float num = this.Host.GetDocument().GetAngleDegrees(ef, e.Location, this.Host.GetProject().IsGrayscale);
                if (!flag)
                {
                    num += 180f;
                    if (num >= 360f)
                    {
                        num -= 360f;
                    }
                }
                this.hoverPoint.SetSecondaryAngle(num);
                this.Host.cru(EditorHost.ActionKind.Repaint);
                return;
            }
        }
    }

    private void ShowContextMenu(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            // sender must be a DragMonitor, or Resume and GetPressEvent throw.
            DragMonitor monitor = sender as DragMonitor;
            // While snapping is on, a right-click never opens the menu. It only resumes the drag when
            // already snapped.
            if (this.Host.IsSnapEnabled())
            {
                switch (this.mode)
                {
                    case EditMode.None:
                    case EditMode.Attaching:
                    case EditMode.Moving:
                    case EditMode.Arc:
                        if (this.Host.IsSnapped)
                        {
                            monitor.Resume();
                        }
                        return;

                    case EditMode.Rotating:
                    case EditMode.Pen:
                    case EditMode.Line:
                        return;
                }
            }
            else if (this.mode == EditMode.None)
            {
                // Hit tolerance is 5 scaled by the fit scale, so a fit scale of 2 gives 10.
                float num = 5f * this.Host.GetDocument().GetFitScale();
                PointF location = this.Host.GetDocument().ViewPointToDocument(e.Location);
                // Items are tested in order and the first PointHandle hit wins; shapes of other
                // kinds are skipped.
                foreach (IShape shape in this.Host.GetItemSequence().GetSecondaryItems(ItemFilter.Selectable))
                {
                    PointHandle item = shape as PointHandle;
                    if (item == null)
                    {
                    }
                    else
                    {
                        // A Graphics is created and disposed for each PointHandle tested.
                        using (Graphics g = this.Host.CreateGraphics())
                        {
                            if (shape.HitTest(g, this.Host, monitor.GetPressEvent().Location, location, num))
                            {
                                this.Host.csl();
                                this.Host.ClearSelection();
                                // The previous target is hidden and released before the hit handle
                                // replaces it.
                                if (this.selectedPoint != null)
                                {
                                    this.selectedPoint.SetVisible(false);
                                    this.selectedPoint.Release();
                                    this.selectedPoint = null;
                                }
                                this.selectedPoint = item;
                                this.selectedPoint.GetOwner();
                                this.Host.crt(this.selectedPoint, false);
                                // Items are cleared and re-added in a fixed order each time.
                                this.pointMenu.Items.Clear();
                                // Cursor and Select need text: each is disabled when BuildText
                                // returns null or empty for the current style, while Expand, Add
                                // and Attach are set enabled.
                                this.cursorItem.Enabled = !string.IsNullOrEmpty(item.BuildText(this.Host.GetStyleConfig()));
                                this.pointMenu.Items.Add(this.cursorItem);
                                this.selectItem.Enabled = !string.IsNullOrEmpty(item.BuildText(this.Host.GetStyleConfig()));
                                this.pointMenu.Items.Add(this.selectItem);
                                this.pointMenu.Items.Add(this.propertiesItem);
                                this.expandItem.Enabled = true;
                                this.pointMenu.Items.Add(this.expandItem);
                                this.addItem.Enabled = true;
                                this.pointMenu.Items.Add(this.addItem);
                                this.attachItem.Enabled = true;
                                this.pointMenu.Items.Add(this.attachItem);
                                this.Host.cru(EditorHost.ActionKind.Reload);
                                // The menu opens at the screen cursor position, not at e.Location.
                                this.pointMenu.Show(Cursor.Position);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// On the first Ctrl press in a positioning mode, the hover handle is re-placed at the cursor
    /// with snapping forced on, whatever the snap setting is.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (!this.ctrlPressed && (e.KeyCode == Keys.ControlKey))
        {
            if ((((this.mode == EditMode.None) || (this.mode == EditMode.Arc)) || (this.mode == EditMode.Attaching)) || (this.mode == EditMode.Moving))
            {
                PointF location = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
                this.ApplyPoint(location, true, this.mode == EditMode.Moving);
                this.Host.cru(EditorHost.ActionKind.Repaint);
            }
            this.ctrlPressed = true;
        }
    }
    /// <summary>
    /// Releasing Ctrl drops any snap, and repaints only if something was snapped.
    /// </summary>
    private void OnKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.ControlKey)
        {
            if (this.Host.IsSnapped)
            {
                this.Host.IsSnapped = false;
                this.Host.cru(EditorHost.ActionKind.Repaint);
            }
            this.ctrlPressed = false;
        }
    }
    /// <summary>
    /// Ignored while Rotating. Completed in Arc resets the tool, and ToolChanged maps the
    /// controller's active sub-tool to a mode. Other infos act only when a hover handle exists:
    /// SnapChanged re-places it under the current snap setting.
    /// </summary>
    private void OnToolCommand(object sender, SelectionEventArgs2 e)
    {
        switch (this.mode)
        {
            case EditMode.None:
            case EditMode.Attaching:
            case EditMode.Moving:
            case EditMode.Pen:
            case EditMode.Line:
            case EditMode.Arc:
                break;

            default:
                return;
        }
        if ((e.Info == SelectionEventArgs2.ItemInfo.Completed) && (this.mode == EditMode.Arc))
        {
            this.ResetEditing(true);
        }
        else if (e.Info == SelectionEventArgs2.ItemInfo.ToolChanged)
        {
            EditMode newMode = EditMode.None;
            switch (this.Host.Tools.GetActiveTool())
            {
                case ToolController.ActiveToolKind.None:
                    newMode = EditMode.None;
                    break;

                case ToolController.ActiveToolKind.Pen:
                    newMode = EditMode.Pen;
                    break;

                case ToolController.ActiveToolKind.Line:
                    newMode = EditMode.Line;
                    break;

                case ToolController.ActiveToolKind.Arc:
                    newMode = EditMode.Arc;
                    break;
            }
            // Leaving Arc clears its highlights and reloads. Entering Arc highlights each visible
            // PointHandle whose reference caption equals the secondary path's caption; handles
            // without a reference are skipped.
            if (this.mode != newMode)
            {
                if (this.mode == EditMode.Arc)
                {
                    this.Host.ClearHighlights();
                    this.Host.cru(EditorHost.ActionKind.Reload);
                }
                this.mode = newMode;
                if (this.mode == EditMode.Arc)
                {
                    ViewSettings settings = this.Host.GetStyleConfig().layout;
                    ViewSettings.PathSelection path = settings.SecondaryPath;
                    if (path != null)
                    {
                        foreach (IShape shape in this.Host.GetItemSequence().GetSecondaryItems(ItemFilter.Visible))
                        {
                            PointHandle item = shape as PointHandle;
                            if (item != null)
                            {
                                ViewSettings.PathSelection reference = item.GetReference();
                                if ((reference != null) && (path.GetCaption().CompareTo(reference.GetCaption()) == 0))
                                {
                                    this.Host.AddHighlight(shape);
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (this.hoverPoint != null)
        {
            if (e.Info == SelectionEventArgs2.ItemInfo.SnapChanged)
            {
                PointF location = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
                this.ApplyPoint(location, this.Host.IsSnapEnabled(), this.mode == EditMode.Moving);
                this.Host.cru(EditorHost.ActionKind.Repaint);
            }
            // A path change in the strip (its Filter event) rebinds the hover point only in None mode.
            if ((this.mode == EditMode.None) && (e.Info == SelectionEventArgs2.ItemInfo.Filter))
            {
                this.hoverPoint.Bind(this.Host.GetStyleConfig(), this.Host.GetStyleConfig().layout.SecondaryPath);
                this.Host.cru(EditorHost.ActionKind.Repaint);
            }
        }
    }
    /// <summary>
    /// Marks handled while any mode other than None or Line is running.
    /// </summary>
    private void OnEnableCheck(object sender, CommandEventArgs e)
    {
        e.Handled = (this.mode != EditMode.None)&& (this.mode != EditMode.Line);
    }

    /// <summary>
    /// In any mode other than None or Line, the command ends editing instead and is marked handled.
    /// </summary>
    private void OnToggleCheck(object sender, CommandEventArgs e)
    {
        if ((this.mode != EditMode.None) && (this.mode != EditMode.Line))
        {
            this.ResetEditing(true);
            e.Handled = true;
        }
    }

    private void OnEditableCheck(object sender, CommandEventArgs e)
    {
        // Cancels whenever any mode is running.
        e.Cancelled = this.mode != EditMode.None;
    }

    private void OnActiveCheck(object sender, CommandEventArgs e)
    {
        // Marks handled in every mode except None.
        if (this.mode != EditMode.None)
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Drops the snap state and the selected point and clears the status text, but leaves mode and
    /// the hover handle untouched.
    /// </summary>
    private void OnClearClicked(object sender, EventArgs e)
    {
        this.Host.IsSnapped = false;
        this.Host.csl();
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetMode(Bounds2.None);
            this.selectedPoint.SetEditing(false);
            this.selectedPoint.SetVisible(false);
            this.selectedPoint.Release();
            this.selectedPoint = null;
        }
        this.Host.StatusBar.ShowMessage(string.Empty);
    }

    private void OnMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        // A menu closed without choosing an item clears the selection and reloads. An item click
        // leaves that work to the item's handler, and the selected point is kept either way.
        if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
        {
            this.Host.ClearSelection();
            this.Host.cru(EditorHost.ActionKind.Reload);
        }
    }

    /// <summary>
    /// Releases the hover handle without creating a new tempPoint, unlike SetHoverPoint(null), then
    /// drops the snap, the selection and the selected point.
    /// </summary>
    private void OnDeactivate(object sender, EventArgs e)
    {
        if (this.hoverPoint != null)
        {
            this.hoverPoint.Release();
            this.hoverPoint = null;
        }
        this.Host.IsSnapped = false;
        this.Host.csl();
        this.Host.ClearSelection();
        if (this.selectedPoint != null)
        {
            this.selectedPoint.SetVisible(false);
            this.selectedPoint.Release();
            this.selectedPoint = null;
        }
    }

    /// <summary>
    /// What a click does; the halves of the tool name the same states differently.
    /// </summary>
    private enum EditMode
    {
        None = 0,
        /// <summary>
        /// Each alias shares its value with the name above it, so the two names are interchangeable
        /// in comparisons and switches.
        /// </summary>
        Create = None,
        Arc = 1,
        CreatePending = Arc,
        Attaching = 2,
        Move = Attaching,
        Moving = 3,
        Anchor = Moving,
        Rotating = 4,
        Rotate = Rotating,
        Pen = 5,
        Select = Pen,
        Line = 6,
        Align = Line,
    }
}
