using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class DragSelectionTool : ItemBase
{
    /// <summary>
    /// This is an iterator with a loop that never exits on its own. After each yield, the code runs
    /// once for the latest event, and the consumer decides when to stop enumerating.
    /// </summary>
    private IEnumerable<IEventHub> EnumerateItems()
    {
        this.ResetSelection(false);
        this.ctrlHeld = false;
        PointF point;
        // When snapping is on, snap state is seeded from the current cursor position before the
        // first click, so the snap gates below see a current value.
        if (this.Host.IsSnapEnabled())
        {
            point = this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
            if (this.Host.TrySnap(ref point, null))
            {
                this.Host.SnapState.Location = point;
                this.Host.IsSnapped = true;
            }
            else if (this.Host.IsSnapped)
            {
                this.Host.IsSnapped = false;
            }
            this.ctrlHeld = true;
        }
        DragMonitor monitor = new DragMonitor(this);
        monitor.AddMouseMove(new MouseEventHandler(this.HandleMouseMove));
        monitor.AddMouseUp(new MouseEventHandler(this.HandleRightClick));
        monitor.AddKeyDown(new KeyEventHandler(this.HandleKeyDown));
        monitor.AddKeyUp(new KeyEventHandler(this.HandleKeyUp));
        monitor.AddKeyInput(new EventHandler<SelectionEventArgs2>(this.HandleInput));
        monitor.AddBeforeUndo(new EventHandler<CommandEventArgs>(this.UpdateCheckedState));
        monitor.AddBeforeRedo(new EventHandler<CommandEventArgs>(this.ClearOnRequest));
        monitor.AddBeforeCut(new EventHandler<CommandEventArgs>(this.UpdateVisibility));
        monitor.AddBeforePaste(new EventHandler<CommandEventArgs>(this.MarkActive));
        monitor.AddDeselect(new EventHandler(this.ClearAll));
        this.stateController.SetEnabledFor(SelectionEventArgs2.ItemInfo.LabelPlacement, false);
        this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
        this.Host.Tools.SetToolsEnabled(true);
        this.Host.cru(EditorHost.ActionKind.Started);
        while (true)
        {
            yield return monitor;
            // Model coordinates of the last mouse event, computed once per wake-up. Locate and
            // ResetStyle hit-test against them.
            point = this.Host.GetDocument().ViewPointToDocument(monitor.GetMouseArgs().Location);
            switch (this.currentMode)
            {
                case ToolMode.Place:
                case ToolMode.Resume:
                    // Resume first commits and finishes the previous action, then continues as an
                    // ordinary placement.
                    if (this.currentMode == ToolMode.Resume)
                    {
                        this.Host.CommitPending();
                        this.Host.cru(EditorHost.ActionKind.Finished);
                        this.currentMode = ToolMode.Place;
                    }
                    if (this.pendingItem == null)
                    {
                        this.ResetSelection(true);
                    }
                    else if (!string.IsNullOrEmpty(this.pendingItem.GetText()))
                    {
                        // With snapping enabled, placement and moving wait until the cursor is
                        // snapped. Otherwise nothing changes and the state is kept.
                        if (!this.Host.IsSnapEnabled() || this.Host.IsSnapped)
                        {
                            // Everything is deselected before the new label is committed.
                            this.Host.ClearSelection();
                            ((ISelectable)this.pendingItem).Commit();
                            this.pendingItem.SetMode(Bounds2.None);
                            this.Host.crt(new RecordView(this.pendingItem, this.Host.cqy.GetActiveValue()));
                            this.stateController.RememberText(this.pendingItem.GetText());
                            // Clearing the pending label lets the next click start a fresh one.
                            this.pendingItem = null;
                            this.Host.cqy.Refresh();
                            this.ResetSelection(false);
                        }
                    }
                    break;
                case ToolMode.Move:
                    // A move needs both a hovered and a selected item; otherwise the selection is
                    // only reset.
                    if (this.hoverItem == null || this.selectedItem == null)
                    {
                        this.ResetSelection(true);
                    }
                    else if (!this.Host.IsSnapEnabled() || this.Host.IsSnapped)
                    {
                        this.Host.crt(new ItemPainter(new IShape[]
                        {
                            this.selectedItem
                        }, null, true, null, this.selectedItem.GetLocation(), this.selectedItem.GetOffset(), false));
                        this.ResetSelection(true);
                    }
                    break;
                case ToolMode.Rotate:
                    // The finally block resets the selection even if the command throws.
                    try
                    {
                        if (this.selectedItem != null && this.hoverItem != null)
                        {
                            PointF location;
                            bool flag = this.hoverItem.TryGetLocation(out location);
                            float num = this.Host.GetDocument().GetAngleDegrees(location, monitor.GetMouseArgs().Location, this.Host.GetProject().IsGrayscale);
                            // When no location is returned, the angle is turned by 180 and wrapped
                            // once. For example, 270 becomes 450, then 90.
                            if (!flag)
                            {
                                num += 180f;
                                if (num >= 360f)
                                {
                                    num -= 360f;
                                }
                            }
                            // Every style of the label is kept except rotation, which becomes the
                            // computed angle.
                            CellDefinition definition = new CellDefinition(this.selectedItem.GetText(), this.selectedItem.FirstIndex(), this.selectedItem.fontName, this.selectedItem.IsItalic(), this.selectedItem.IsBold(), this.selectedItem.GetSize(), this.selectedItem.GetBorderWidth(), num, false, this.selectedItem.GetAlignment());
                            this.Host.crt(new ApplyFontCommand(this.Host, new TextLabel[]
                            {
                                this.selectedItem
                            }, definition, false, false));
                        }
                    }
                    finally
                    {
                        this.ResetSelection(true);
                    }
                    break;
                case ToolMode.Locate:
                    {
                        // The tolerance is five screen pixels in model units. For example, a pixel
                        // size of 0.2 gives 1.0.
                        float tolerance = 5f * this.Host.GetDocument().GetFitScale();
                        using (Graphics graphics = this.Host.CreateGraphics())
                        {
                            // Only the first label hit is used; break stops the scan.
                            foreach (IShape item in this.Host.GetItemSequence().GetItems(ItemFilter.All))
                            {
                                if (item.GetKind() == ShapeKind.Label && item.HitTest(graphics, this.Host, monitor.GetMouseArgs().Location, point, tolerance))
                                {
                                    item.Bind(this.Host);
                                    this.Host.cqy.SetActiveValue(item.GetOwner());
                                    // The parent is expanded so the selected node is visible.
                                    item.GetOwner().Parent.Expand();
                                    this.stateController.__n4684bae880b639ca8476b60d();
                                    break;
                                }
                            }
                        }
                        this.ResetSelection(true);
                        break;
                    }
                case ToolMode.ResetStyle:
                    {
                        float tolerance2 = 5f * this.Host.GetDocument().GetFitScale();
                        using (Graphics graphics2 = this.Host.CreateGraphics())
                        {
                            foreach (IShape item2 in this.Host.GetItemSequence().GetItems(ItemFilter.All))
                            {
                                TextLabel label = item2 as TextLabel;
                                if (label != null && item2.HitTest(graphics2, this.Host, monitor.GetMouseArgs().Location, point, tolerance2))
                                {
                                    // Text and rotation are kept. Everything else reverts to the
                                    // canvas defaults, with bottom-left alignment.
                                    CellDefinition definition2 = new CellDefinition(label.GetText(), this.Host.GetProject().CellCount, this.Host.GetProject().CellLabel, this.Host.GetProject().ShowCellBorders, this.Host.GetProject().ShowCellNumbers, this.Host.GetProject().CellSize, this.Host.GetProject().CellSpacingY, label.GetRotation(), false, ContentAlignment.BottomLeft);
                                    this.Host.crt(new ApplyFontCommand(this.Host, new TextLabel[]
                                    {
                                        label
                                    }, definition2, false, false));
                                    break;
                                }
                            }
                        }
                        // Unlike Locate, this leaves the selection untouched.
                        break;
                    }
            }
        }
    }
}
