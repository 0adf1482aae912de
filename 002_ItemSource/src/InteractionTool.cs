/*
 * Implements an ItemBase tool that previews, selects and submits shapes through mouse,
 * context-menu, panel-command and copy/paste/delete handlers that all share Host.cre (the cursor
 * mode) and the inputLocked flag. While the mode is Placing, RedrawItems draws the shapes in
 * Host.jfx() through viewTransform, which RebuildTransform builds from the cqv panel's mirror,
 * scale and rotation values. EndDrag and FinishOperation return the tool to Normal mode, dispose
 * the transform and restore the cqm panel and the status prompt. With a Line or Rectangle layout,
 * selectionRect acts as a rubber band: TrackDrag stretches it, and a right click resolves it
 * through DragItems or SelectInRectangle. Each selection path skips shapes for which Host.jgo is
 * true and hands an ItemBatch or FilteredItemBatch to Host.crt. The point it passes is Host.jfw(),
 * the click point or the middle of the selected area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed partial class InteractionTool : ItemBase
{
    /// <summary>
    /// Preview transform that RebuildTransform builds and that rendering and the committing
    /// ItemPainter use. It stays null when no mirror, scale or rotation applies. RebuildTransform,
    /// EndDrag and ReleaseResources each dispose it and set it to null.
    /// </summary>
    private TransformMatrix viewTransform;
    /// <summary>
    /// Created once in the constructor. ShowContextMenu clears and refills its items on every right
    /// click.
    /// </summary>
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem transformItem;
    private ToolStripMenuItem rotateItem;
    private ToolStripMenuItem moveItem;
    private ToolStripMenuItem deleteItem;
    private ToolStripMenuItem selectAllItem;
    /// <summary>
    /// Four-corner path whose point 0 is the rubber-band anchor. TrackDrag rewrites points 1 to 3,
    /// and the two selection methods read point 0 back.
    /// </summary>
    private PathShape selectionRect;
    /// <summary>
    /// Set only by the Rotate command while a rotation is in progress. While it is set, EndDrag
    /// does nothing, HandleCommand takes its first branch and the query handlers take their busy
    /// branch.
    /// </summary>
    private bool inputLocked;

    public InteractionTool(EditorHost a)
        : base(a, "リフレクト", 0)
    {
        // The menu items are created here but are added to the menu only when it is shown.
        contextMenu = new ContextMenuStrip();
        contextMenu.Closed += new ToolStripDropDownClosedEventHandler(OnMenuClosed);
        transformItem = new ToolStripMenuItem();
        transformItem.Text = "移動";
        transformItem.Click += new EventHandler(PlaceAtCursor);
        rotateItem = new ToolStripMenuItem();
        rotateItem.Text = "回転";
        rotateItem.Click += new EventHandler(CommitSelection);
        moveItem = new ToolStripMenuItem();
        moveItem.Text = "基準点を指定";
        moveItem.Click += new EventHandler(MoveSelected);
        deleteItem = new ToolStripMenuItem();
        deleteItem.Text = "対称軸に設定";
        deleteItem.Click += new EventHandler(DeleteSelected);
        selectAllItem = new ToolStripMenuItem();
        selectAllItem.Text = "次のグリップ";
        selectAllItem.Click += new EventHandler(EnableSelectAll);
        // Disposing the tool runs ReleaseResources, which frees selectionRect and viewTransform.
        AddDisposed(new EventHandler<EventArgs>(ReleaseResources));
    }

    /// <summary>
    /// Disposes any previous transform first. It then collects up to three parts in a fixed order:
    /// a mirror when cqv is editing, a uniform scale when the quantity is neither 0 nor 1, and a
    /// rotation when the secondary value is nonzero. For example, quantity 2 with no edit and a
    /// zero secondary value gives only ScaleTransform(2, 2).
    /// </summary>
    private void RebuildTransform()
    {
        if (viewTransform != null)
        {
            viewTransform.Dispose();
            viewTransform = null;
        }
        ShapeList transforms = new ShapeList();
        if (Host.cqv.IsEditing())
        {
            transforms.Add(new MirrorTransform(Host.cqv.GetPrimaryValue()));
        }
        float scale = Host.cqv.GetQuantity();
        // A quantity of 0 is treated like 1, so no scale step is added.
        if (scale != 0F)
        {
            if (scale != 1F)
            {
                transforms.Add(new ScaleTransform(scale, scale));
            }
        }
        if (Host.cqv.GetSecondaryValue() != 0F)
        {
            transforms.Add(new RotateTransform(Host.cqv.GetSecondaryValue()));
        }
        // With no parts, viewTransform stays null, and callers pass that null on to rendering and
        // to ItemPainter.
        if (transforms.IsEmpty() == true)
        {
            return;
        }
        // The list fills two matrices: the main one through Transform and a second one through
        // TransformWithFlag. The second is stored as the extra matrix of the same TransformMatrix.
        Matrix matrix = new Matrix();
        Matrix matrix2 = new Matrix();
        transforms.Transform(matrix);
        bool isRevertFlip = false;
        transforms.TransformWithFlag(ref isRevertFlip, matrix2);
        viewTransform = new TransformMatrix(matrix);
        viewTransform.SetExtraMatrix(matrix2);
    }

    /// <summary>
    /// Draws every shape in Host.jfx() in Preview mode with a freshly rebuilt transform.
    /// HandleCommand calls it on Confirm or Update during an unlocked placement, so the preview
    /// follows panel changes.
    /// </summary>
    private void RedrawItems()
    {
        RebuildTransform();
        float termLength = 0F;
        float? termLengthN;
        termLengthN = null;
        // When IsLocked() is false, termLength stays 0, every shape draws at deltaScale 1 and its
        // opacity is set to null.
        if (Host.cqv.IsLocked() == true)
        {
            // The item sequence is marked modified before the active value's aspect ratio is read
            // as the target ratio.
            Host.GetItemSequence().MarkModified();
            termLength = Host.cqy.GetActiveValue().GetAspectRatio();
            termLengthN = termLength;
        }
        using (Graphics g = Host.CreateGraphics())
        {
            foreach (IShape obj in Host.jfx())
            {
                // Each shape is scaled by the target ratio divided by its owner's ratio. A target
                // of 2 and an owner ratio of 0.5 give a delta scale of 4. Shapes without an owner
                // keep 1.
                float deltaScale = 1F;
                if ((termLength != 0F) && (obj.GetOwner() != null))
                {
                    deltaScale = termLength / obj.GetOwner().GetAspectRatio();
                }
                obj.RenderWithShadow(g, Host, Host.jfw(), viewTransform, EditorHost.MoveMode.Preview, deltaScale, Host.jfw(), false);
                // After drawing, each shape is left in Transient mode and takes termLengthN as its
                // opacity.
                obj.SetMode(Bounds2.Transient);
                obj.SetOpacity(termLengthN);
            }
        }
    }

    /// <summary>
    /// Ends a placement, and does nothing while inputLocked is set or the mode is already Normal.
    /// With test true it cancels, and each shape in Host.jfx() loses its editing flag and mode.
    /// With test false it commits through an ItemPainter that carries viewTransform and point a,
    /// then refreshes the cqv cells. Both paths then dispose the transform and return to Normal
    /// mode.
    /// </summary>
    private void EndDrag(bool test, PointF a)
    {
        if ((inputLocked == true) || (Host.cre == EditorHost.CursorMode.Normal))
        {
            return;
        }
        if (test == true)
        {
            foreach (IShape obj in Host.jfx())
            {
                obj.SetEditing(false);
                obj.SetMode(Bounds2.None);
            }
        }
        else
        {
            FilterableTreeNode drawManager = null;
            // Without IsLocked(), ItemPainter gets a null manager.
            if (Host.cqv.IsLocked() == true)
            {
                Host.GetItemSequence().MarkModified();
                drawManager = Host.cqy.GetActiveValue();
            }
            // The transform given to the painter is disposed only after crt returns, a few lines
            // below.
            Host.crt(new ItemPainter(Host.jfx(), drawManager, true, viewTransform, Host.jfw(), a, false));
            Host.cqv.RefreshCellValues(true);
        }
        if (viewTransform != null)
        {
            viewTransform.Dispose();
            viewTransform = null;
        }
        Host.cre = EditorHost.CursorMode.Normal;
    }

    /// <summary>
    /// Menu handler that starts a placement unless jgl() blocks it. It clears the lock, swaps the
    /// cqv panel in and draws the first preview. It then moves the mouse pointer to Host.jfw() and
    /// switches to Placing mode, after which TrackDrag and HandleCommand treat input as placement
    /// input.
    /// </summary>
    private void PlaceAtCursor(object sender, EventArgs e)
    {
        if (Host.jgl())
        {
            return;
        }
        inputLocked = false;
        Host.csl();
        Host.cqi.SetContent(Host.cqv);
        RedrawItems();
        Host.crv(Host.jfx());
        Host.cru(Host.jfw());
        // Host.jfw() is a document point. It is converted to rounded view coordinates and then to
        // screen coordinates before the pointer moves.
        Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(Host.jfw()));
        Host.cre = EditorHost.CursorMode.Placing;
        Host.cru(EditorHost.ActionKind.Redraw);
        Host.StatusBar.ShowMessage("反転軸を指定してください。");
        Host.jga();
    }

    /// <summary>
    /// Menu handler that commits Host.jfx() at once. It uses an ItemPainter with no transform, the
    /// active cqy value as manager, and Host.jfw() for both of its points.
    /// </summary>
    private void CommitSelection(object sender, EventArgs e)
    {
        if (Host.jgl())
        {
            return;
        }
        Host.csl();
        Host.GetItemSequence().MarkModified();
        Host.crt(new ItemPainter(Host.jfx(), Host.cqy.GetActiveValue(), true, null, Host.jfw(), Host.jfw(), false));
    }

    /// <summary>
    /// Menu handler that submits a LayerPainter built from the host style config, then resets the
    /// tool with a redraw through FinishOperation.
    /// </summary>
    private void MoveSelected(object sender, EventArgs e)
    {
        if (Host.jgl() == true)
        {
            return;
        }
        Host.crt(new LayerPainter(Host.jfx(), Host.GetStyleConfig(), true, Host.jfw(), false));
        FinishOperation(true);
    }

    /// <summary>
    /// Menu handler that passes the current shapes and Host.jfw() to the three-argument crt
    /// overload.
    /// </summary>
    private void DeleteSelected(object sender, EventArgs e)
    {
        if (Host.jgl())
        {
            return;
        }
        Host.crt(Host.jfx(), Host.jfw(), false);
    }

    /// <summary>
    /// Selects coz only when jft() is true. ShowContextMenu enables this item by the same test when
    /// the menu opens, and the test is checked again here at click time.
    /// </summary>
    private void EnableSelectAll(object sender, EventArgs e)
    {
        if (EditorHost.jft() == true)
        {
            Host.coz.SetSelected(true);
        }
    }

    /// <summary>
    /// Entry point of the tool. It shows the cqm panel, turns off its Duplicate, Rotate and Update
    /// items, and hands crt the lazy sequence from EnumerateItems.
    /// </summary>
    protected override void Apply()
    {
        Host.cqi.SetContent(Host.cqm);
        Host.cqm.SetEnabledFor(SelectionEventArgs2.ItemInfo.Duplicate, false);
        Host.cqm.SetEnabledFor(SelectionEventArgs2.ItemInfo.Rotate, false);
        Host.cqm.SetEnabledFor(SelectionEventArgs2.ItemInfo.Update, false);
        Host.crt(EnumerateItems());
    }

    /// <summary>
    /// Selects shapes in container a by kind. If bitFlag holds Primary, shapes from Query are
    /// matched against the other bits. If it holds Secondary, shapes from QuerySecondary are
    /// matched against every bit except Secondary. Shapes for which jgo is true are skipped. For
    /// bitFlag = Primary | Secondary | K, the primary pass matches kinds Secondary | K and the
    /// secondary pass matches Primary | K.
    /// </summary>
    internal void SelectByKind(IElementContainer a, ShapeKind bitFlag)
    {
        System.Collections.Generic.List<IShape> list = new System.Collections.Generic.List<IShape>();
        // The bounds start inverted, so the min <= max test below fails unless some Drag call
        // moved them past each other.
        PointF pointPair1Min = new PointF(float.MaxValue, float.MaxValue);
        PointF pointPair1Max = new PointF(float.MinValue, float.MinValue);
        using (Graphics g = Host.CreateGraphics())
        {
            if ((bitFlag & ShapeKind.Primary) == ShapeKind.Primary)
            {
                ShapeKind bitFlagG5 = bitFlag & ~ShapeKind.Primary;
                foreach (IShape obj in a.Query(ItemFilter.All))
                {
                    if (Host.jgo(obj) == true)
                    {
                        continue;
                    }
                    if ((obj.GetKind() & bitFlagG5) != 0)
                    {
                        obj.Drag(g, Host, ref pointPair1Min, ref pointPair1Max);
                        list.Add(obj);
                    }
                }
            }
            if ((bitFlag & ShapeKind.Secondary) == ShapeKind.Secondary)
            {
                ShapeKind bitFlagG7 = bitFlag & ~ShapeKind.Secondary;
                foreach (IShape obj in a.QuerySecondary(ItemFilter.All))
                {
                    if (Host.jgo(obj) == false)
                    {
                        if ((obj.GetKind() & bitFlagG7) != 0)
                        {
                            obj.Drag(g, Host, ref pointPair1Min, ref pointPair1Max);
                            list.Add(obj);
                        }
                    }
                }
            }
        }
        // Nothing is submitted when no shape widened the bounds. Otherwise the batch point is
        // Host.jfw() when jgj() is true, else the center of the box: bounds (10,20) to (30,60)
        // give (20,40).
        if ((pointPair1Min.X <= pointPair1Max.X) && (pointPair1Min.Y <= pointPair1Max.Y))
        {
            if (Host.jgj() == true)
            {
                Host.crt(new FilteredItemBatch(list, true, Host.jfw(), false, false));
            }
            else
            {
                Host.crt(new FilteredItemBatch(list, true, new PointF((pointPair1Min.X + pointPair1Max.X) / 2F, (pointPair1Min.Y + pointPair1Max.Y) / 2F), false, false));
            }
        }
    }

    /// <summary>
    /// Works like SelectByKind over the given collection, without the kind filter. The result tells
    /// whether the bounds were widened and a batch was submitted, not how many shapes were kept.
    /// </summary>
    internal bool TryMoveItems(System.Collections.Generic.ICollection<IShape> a)
    {
        System.Collections.Generic.List<IShape> list = new System.Collections.Generic.List<IShape>();
        PointF pointPair1Min = new PointF(float.MaxValue, float.MaxValue);
        PointF pointPair1Max = new PointF(float.MinValue, float.MinValue);
        using (Graphics g = Host.CreateGraphics())
        {
            foreach (IShape obj in a)
            {
                if (Host.jgo(obj) == false)
                {
                    obj.Drag(g, Host, ref pointPair1Min, ref pointPair1Max);
                    list.Add(obj);
                }
            }
        }
        if ((pointPair1Min.X <= pointPair1Max.X) && (pointPair1Min.Y <= pointPair1Max.Y))
        {
            if (Host.jgj() == true)
            {
                Host.crt(new FilteredItemBatch(list, true, Host.jfw(), false, false));
            }
            else
            {
                Host.crt(new FilteredItemBatch(list, true, new PointF((pointPair1Min.X + pointPair1Max.X) / 2F, (pointPair1Min.Y + pointPair1Max.Y) / 2F), false, false));
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Submits the shapes that jgo does not exclude as an ItemBatch at Host.jfw(), with no bounds
    /// pass. For an empty input, or when every shape is excluded, it returns false and submits
    /// nothing.
    /// </summary>
    internal bool TryAddItems(System.Collections.Generic.ICollection<IShape> a)
    {
        System.Collections.Generic.List<IShape> list = new System.Collections.Generic.List<IShape>();
        foreach (IShape obj in a)
        {
            if (Host.jgo(obj) == true)
            {
                continue;
            }
            list.Add(obj);
        }
        if (list.Count > 0)
        {
            Host.crt(new ItemBatch(list, true, Host.jfw(), false, false));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mouse-move handler. During a placement it only requests a redraw, so the preview follows the
    /// pointer. Otherwise it stretches the rubber band, but only when the layout is not None and
    /// crv(selectionRect) is true.
    /// </summary>
    private void TrackDrag(object sender, MouseEventArgs e)
    {
        if (Host.cre != EditorHost.CursorMode.Normal)
        {
            Host.cru(EditorHost.ActionKind.Redraw);
            return;
        }
        if ((Host.GetProject().Layout == Project.PaperLayout.None) || (Host.crv(selectionRect) == false))
        {
            return;
        }
        // Point 0 is the anchor and point 2 the pointer in document coordinates, while points 1
        // and 3 complete the axis-aligned rectangle. Anchor (0,0) and pointer (4,3) give (0,0),
        // (0,3), (4,3) and (4,0).
        PointF pointPair1Max = selectionRect.GetBasePath()[0];
        PointF pointS = Host.GetDocument().ViewPointToDocument(e.Location);
        selectionRect.GetBasePath()[2] = pointS;
        selectionRect.GetBasePath()[1] = new PointF(pointPair1Max.X, pointS.Y);
        selectionRect.GetBasePath()[3] = new PointF(pointS.X, pointPair1Max.Y);
        Host.cru(EditorHost.ActionKind.Redraw);
    }

    /// <summary>
    /// Right-button handler. An active rubber band is finished instead of showing the menu. The
    /// Line layout selects by crossing through DragItems, the Rectangle layout selects by
    /// containment through SelectInRectangle, and other layouts return without a prompt. The menu
    /// itself appears only in Normal mode and when jgl() is false.
    /// </summary>
    private void ShowContextMenu(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Right)
        {
            return;
        }
        if (Host.crv(selectionRect))
        {
            PointF pointPair1Max = Host.GetDocument().ViewPointToDocument(e.Location);
            if (Host.GetProject().Layout == Project.PaperLayout.Line)
            {
                DragItems(e.Location, pointPair1Max, true);
            }
            else if (Host.GetProject().Layout == Project.PaperLayout.Rectangle)
            {
                SelectInRectangle(e.Location, pointPair1Max, true);
            }
            else
            {
                return;
            }
            Host.StatusBar.ShowMessage("反転軸を指定してください。");
            return;
        }
        if ((Host.cre != EditorHost.CursorMode.Normal) || Host.jgl())
        {
            return;
        }
        inputLocked = false;
        // The five items are added again, in a fixed order, each time the menu is shown.
        contextMenu.Items.Clear();
        contextMenu.Items.Add(transformItem);
        contextMenu.Items.Add(rotateItem);
        contextMenu.Items.Add(moveItem);
        contextMenu.Items.Add(deleteItem);
        contextMenu.Items.Add(selectAllItem);
        selectAllItem.Enabled = EditorHost.jft();
        contextMenu.Show(Host.PointToScreen(e.Location));
        Host.jga();
    }

    /// <summary>
    /// Handles panel commands. When the mode is Normal or a rotation holds the lock, Confirm resets
    /// the tool. Duplicate submits an ItemBatch of Host.jfx() at Host.jfw() unless jgl() is true,
    /// then resets. Rotate starts a locked placement. During an unlocked placement only Confirm and
    /// Update act, and both redraw the preview. Any other command is ignored.
    /// </summary>
    private void HandleCommand(object sender, SelectionEventArgs2 e)
    {
        if (inputLocked == true || Host.cre == EditorHost.CursorMode.Normal)
        {
            switch (e.Info)
            {
                case SelectionEventArgs2.ItemInfo.Confirm:
                    FinishOperation(true);
                    break;
                case SelectionEventArgs2.ItemInfo.Duplicate:
                    if (Host.jgl() == false)
                    {
                        Host.crt(new ItemBatch(Host.jfx(), true, Host.jfw(), false, false));
                    }
                    FinishOperation(true);
                    break;
                case SelectionEventArgs2.ItemInfo.Rotate:
                    if (Host.jgl() == false)
                    {
                        // Setting both the lock and Placing mode keeps later Confirm commands in
                        // the first branch. Confirm therefore ends the rotation through
                        // FinishOperation instead of redrawing.
                        inputLocked = true;
                        Host.cre = EditorHost.CursorMode.Placing;
                        Host.csh();
                        Host.csl();
                        Host.cru(Host.jfw());
                        Host.cru(EditorHost.ActionKind.Redraw);
                        Host.StatusBar.ShowMessage("角度を確定後「Enter」で終了します。");
                        Host.jga();
                    }
                    break;
            }
        }
        else
        {
            switch (e.Info)
            {
                case SelectionEventArgs2.ItemInfo.Confirm:
                case SelectionEventArgs2.ItemInfo.Update:
                    RedrawItems();
                    break;
            }
        }
    }

    /// <summary>
    /// Marks the command handled while a placement or rotation is in progress. It does the same
    /// while a rubber band is active in any layout other than None. Otherwise e is left untouched.
    /// </summary>
    private void QueryCanCopy(object sender, CommandEventArgs e)
    {
        if ((Host.cre != EditorHost.CursorMode.Normal) || (inputLocked == true))
        {
            e.Handled = true;
            return;
        }
        if ((Host.GetProject().Layout != Project.PaperLayout.None) && (Host.crv(selectionRect) == true))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// During a placement or rotation it resets the tool instead. With an active rubber band it
    /// calls cry on the band and redraws. In both cases e is marked handled.
    /// </summary>
    private void ExecuteCopy(object sender, CommandEventArgs e)
    {
        if ((Host.cre != EditorHost.CursorMode.Normal) || (inputLocked == true))
        {
            FinishOperation(true);
            e.Handled = true;
            return;
        }
        if ((Host.GetProject().Layout != Project.PaperLayout.None) && (Host.crv(selectionRect) == true))
        {
            Host.cry(selectionRect);
            Host.cru(EditorHost.ActionKind.Redraw);
            e.Handled = true;
        }
    }

    /// <summary>
    /// Uses the same conditions as QueryCanCopy but sets Cancelled instead of Handled.
    /// </summary>
    private void QueryCanPaste(object sender, CommandEventArgs e)
    {
        if ((Host.cre != EditorHost.CursorMode.Normal) || (inputLocked == true))
        {
            e.Cancelled = true;
            return;
        }
        if ((Host.GetProject().Layout != Project.PaperLayout.None) && (Host.crv(selectionRect) == true))
        {
            e.Cancelled = true;
        }
    }

    /// <summary>
    /// Same conditions and effect as QueryCanCopy.
    /// </summary>
    private void QueryCanDelete(object sender, CommandEventArgs e)
    {
        if ((Host.cre != EditorHost.CursorMode.Normal) || (inputLocked == true))
        {
            e.Handled = true;
            return;
        }
        if ((Host.GetProject().Layout != Project.PaperLayout.None) && (Host.crv(selectionRect) == true))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Ends the tool session. It cancels any placement through EndDrag, then calls jge and csl,
    /// clears the preview, redraws and empties the status bar.
    /// </summary>
    private void EndSession(object sender, EventArgs e)
    {
        EndDrag(true, new PointF());
        Host.jge();
        Host.csl();
        Host.ClearPreview();
        Host.cru(EditorHost.ActionKind.Redraw);
        Host.jga();
        Host.StatusBar.ShowMessage(string.Empty);
    }

    /// <summary>
    /// Cancels a pending preview, then clears the lock and the mode. The prompt and the redraw
    /// happen only when an item is selected. The prompt text depends on the layout and on the
    /// panel's checked state.
    /// </summary>
    private void FinishOperation(bool redraw)
    {
        // EndDrag runs before the lock is cleared. After a rotation it therefore returns at once,
        // and the assignments below are what set the mode back to Normal.
        EndDrag(true, new PointF());
        inputLocked = false;
        Host.cre = EditorHost.CursorMode.Normal;
        Host.csl();
        if (IsItemSelected() == true)
        {
            // jgk receives Host.jfw() only when jgl() is false, but the panel and prompt are
            // restored either way.
            if (Host.jgl() == false)
            {
                Host.jgk(Host.jfw());
            }
            Host.cqi.SetContent(Host.cqm);
            switch (Host.GetProject().Layout)
            {
                case Project.PaperLayout.Line:
                case Project.PaperLayout.Rectangle:
                    if (Host.cqm.GetCheckedState() == true)
                    {
                        Host.StatusBar.ShowMessage("反転対象を複数選択後Enterしてください。");
                    }
                    else
                    {
                        Host.StatusBar.ShowMessage("反転軸を指定してください。");
                    }
                    break;
                default:
                    if (Host.cqm.GetCheckedState() == true)
                    {
                        Host.StatusBar.ShowMessage("反転を実行する平面内でドラッグしてください。");
                    }
                    else
                    {
                        Host.StatusBar.ShowMessage("反転対象を選択してください。");
                    }
                    break;
            }
            if (redraw == true)
            {
                Host.cru(EditorHost.ActionKind.Redraw);
            }
            Host.jga();
        }
    }

    /// <summary>
    /// Picks the first shape under the click. With the cqm panel checked, it searches Host.jfx()
    /// and submits a one-shape ItemBatch at Host.jfw(). Otherwise it searches the item sequence,
    /// skips shapes for which jgo is true, and submits a FilteredItemBatch at Host.jfw() or at
    /// pointS. Both loops stop at the first hit, so sequence order decides between overlapping
    /// shapes.
    /// </summary>
    private void HitTestItems(DragMonitor a, PointF pointS)
    {
        // The hit tolerance grows with the document's fit scale: a fit scale of 2 gives 10.
        float tolerance = 5F * Host.GetDocument().GetFitScale();
        using (Graphics g = Host.CreateGraphics())
        {
            if (Host.cqm.GetCheckedState() == true)
            {
                foreach (IShape obj in Host.jfx())
                {
                    if (obj.HitTest(g, Host, a.GetMouseArgs().Location, pointS, tolerance) == true)
                    {
                        Host.crt(new ItemBatch(new IShape[] { obj }, true, Host.jfw(), false, false));
                        break;
                    }
                }
            }
            else
            {
                foreach (IShape obj in Host.GetItemSequence().GetShapes(true))
                {
                    if ((Host.jgo(obj) == false) && (obj.HitTest(g, Host, a.GetMouseArgs().Location, pointS, tolerance) == true))
                    {
                        if (Host.jgj() == true)
                        {
                            Host.crt(new FilteredItemBatch(new IShape[] { obj }, true, Host.jfw(), false, false));
                        }
                        else
                        {
                            Host.crt(new FilteredItemBatch(new IShape[] { obj }, true, pointS, false, false));
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects shapes crossed by the line from the rubber-band anchor to the click. The line is
    /// described twice, in view and in document coordinates, each time as a vertical half-extent, a
    /// horizontal half-extent and a midpoint. An anchor view point of (10,10) and a click at
    /// (30,50) give (0,-20), (10,0) and (20,30). Both callers pass force true, which limits
    /// candidates to shapes with the Secondary kind bit.
    /// </summary>
    private void DragItems(Point a, PointF pointS, bool force)
    // a:C#モニタの「gml.PointToClient(C#MouseEventArgsクラスの変数.Location)」 pointS:クリック位置のModelX,Y
    {
        Host.cry(selectionRect);
        PointF pointPair1Max = selectionRect.GetBasePath()[0];
        Point ptC1 = Host.GetDocument().ToRoundedViewPoint(pointPair1Max);
        Vector2 be3_p0 = new Vector2(0F, (ptC1.Y - a.Y) / 2F);
        Vector2 be3_p1 = new Vector2((a.X - ptC1.X) / 2F, 0F);
        PointF tp1y = new PointF((ptC1.X + a.X) / 2F, (ptC1.Y + a.Y) / 2F);
        PointF pointPair2Max = selectionRect.GetBasePath()[0];
        Vector2 be3_p2 = new Vector2(0F, (pointPair2Max.Y - pointS.Y) / 2F);
        Vector2 be3_p3 = new Vector2((pointS.X - pointPair2Max.X) / 2F, 0F);
        PointF tp2y = new PointF((pointPair2Max.X + pointS.X) / 2F, (pointPair2Max.Y + pointS.Y) / 2F);
        using (Graphics g = Host.CreateGraphics())
        {
            if (Host.cqm.GetCheckedState() == true)
            {
                System.Collections.Generic.List<IShape> result = new System.Collections.Generic.List<IShape>();
                foreach (IShape obj in Host.jfx())
                {
                    if ((force == true) && ((obj.GetKind() & ShapeKind.Secondary) == 0))
                    {
                        continue;
                    }
                    if (obj.Intersects(g, Host, be3_p0, be3_p1, tp1y, be3_p2, be3_p3, tp2y) == true)
                    {
                        result.Add(obj);
                    }
                }
                // In checked mode the batch goes to Host.jfw(), and the prompt is shown even when
                // no shape was crossed.
                if (result.Count > 0)
                {
                    Host.crt(new ItemBatch(result, true, Host.jfw(), false, false));
                }
                Host.StatusBar.ShowMessage("反転対象を複数選択後Enterしてください。");
            }
            else
            {
                System.Collections.Generic.List<IShape> result = new System.Collections.Generic.List<IShape>();
                foreach (IShape obj in Host.GetItemSequence().GetShapes(false))
                {
                    if ((force == true) && ((obj.GetKind() & ShapeKind.Secondary) == 0))
                    {
                        continue;
                    }
                    if (Host.jgo(obj) == true)
                    {
                        continue;
                    }
                    if (obj.Intersects(g, Host, be3_p0, be3_p1, tp1y, be3_p2, be3_p3, tp2y) == true)
                    {
                        result.Add(obj);
                    }
                }
                // In unchecked mode the batch is placed at tp2y, the document midpoint of the
                // line, unless jgj() is true.
                if (result.Count > 0)
                {
                    if (Host.jgj() == true)
                    {
                        Host.crt(new FilteredItemBatch(result, true, Host.jfw(), false, false));
                    }
                    else
                    {
                        Host.crt(new FilteredItemBatch(result, true, tp2y, false, false));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects shapes inside the rectangle spanned by the rubber-band anchor and the click, tested
    /// through IsInside in both view and document coordinates. Each corner pair is first ordered
    /// per axis, so widths and heights are never negative. An anchor at (50,10) and a click at
    /// (20,40) give a rectangle at (20,10) that is 30 by 30.
    /// </summary>
    private void SelectInRectangle(Point a, PointF pointS, bool force)
    {
        Host.cry(selectionRect);
        PointF pointPair1Max = selectionRect.GetBasePath()[0];
        PointF pointPair2Max = pointS;
        Point ptC1 = Host.GetDocument().ToRoundedViewPoint(pointPair1Max);
        Point ptC2 = a;
        if (ptC1.X > ptC2.X)
        {
            int wk = ptC1.X;
            ptC1.X = ptC2.X;
            ptC2.X = wk;
        }
        if (ptC1.Y > ptC2.Y)
        {
            int wk = ptC1.Y;
            ptC1.Y = ptC2.Y;
            ptC2.Y = wk;
        }
        if (pointPair1Max.X > pointPair2Max.X)
        {
            float wk = pointPair1Max.X;
            pointPair1Max.X = pointPair2Max.X;
            pointPair2Max.X = wk;
        }
        if (pointPair1Max.Y > pointPair2Max.Y)
        {
            float wk = pointPair1Max.Y;
            pointPair1Max.Y = pointPair2Max.Y;
            pointPair2Max.Y = wk;
        }
        Rectangle rc1 = new Rectangle(ptC1.X, ptC1.Y, (ptC2.X - ptC1.X), (ptC2.Y - ptC1.Y));
        RectangleF rc2 = new RectangleF(pointPair1Max.X, pointPair1Max.Y, (pointPair2Max.X - pointPair1Max.X), (pointPair2Max.Y - pointPair1Max.Y));
        using (Graphics g = Host.CreateGraphics())
        {
            if (Host.cqm.GetCheckedState() == true)
            {
                System.Collections.Generic.List<IShape> powerSelectedList = new System.Collections.Generic.List<IShape>();
                foreach (IShape obj in Host.jfx())
                {
                    if ((force == true) && ((obj.GetKind() & ShapeKind.Secondary) == 0))
                    {
                        continue;
                    }
                    if (obj.IsInside(g, Host, rc1, rc2) == true)
                    {
                        powerSelectedList.Add(obj);
                    }
                }
                if (powerSelectedList.Count > 0)
                {
                    Host.crt(new ItemBatch(powerSelectedList, true, Host.jfw(), false, false));
                }
            }
            else
            {
                System.Collections.Generic.List<IShape> mouseDownSelectedList = new System.Collections.Generic.List<IShape>();
                foreach (IShape obj in Host.GetItemSequence().GetShapes(false))
                {
                    if ((force == true) && ((obj.GetKind() & ShapeKind.Secondary) == 0))
                    {
                        continue;
                    }
                    if (Host.jgo(obj) == true)
                    {
                        continue;
                    }
                    if (obj.IsInside(g, Host, rc1, rc2) == true)
                    {
                        mouseDownSelectedList.Add(obj);
                    }
                }
                if (mouseDownSelectedList.Count > 0)
                {
                    if (Host.jgj() == true)
                    {
                        Host.crt(new FilteredItemBatch(mouseDownSelectedList, true, Host.jfw(), false, false));
                    }
                    else
                    {
                        // The batch point is the center of the ordered document rectangle: (20,10)
                        // to (50,40) gives (35,25).
                        PointF tp = new PointF((pointPair1Max.X + pointPair2Max.X) / 2F, (pointPair1Max.Y + pointPair2Max.Y) / 2F);
                        Host.crt(new FilteredItemBatch(mouseDownSelectedList, true, tp, false, false));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lazy iterator over the steps of InteractionStepper.
    /// </summary>
    private System.Collections.Generic.IEnumerable<IEventHub> EnumerateItems()
    {
        {
            // Because this is an iterator, nothing runs and no stepper is created until crt starts
            // enumerating. The stepper is created with -2 and with this tool as owner.
            foreach (IEventHub be in new InteractionStepper(-2) { owner = this })
            {
                yield return be;
            }
        }
    }

    /// <summary>
    /// Redraws everything only when the menu closes without an item click. After a click, any
    /// updating is left to that item's handler.
    /// </summary>
    private void OnMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
        {
            Host.cru(EditorHost.ActionKind.RedrawAll);
            Host.jga();
        }
    }

    /// <summary>
    /// Runs on disposal. The null checks and resets mean a second call does nothing.
    /// </summary>
    private void ReleaseResources(object sender, EventArgs e)
    {
        if (selectionRect != null)
        {
            ((ISelectable)selectionRect).Release();
            selectionRect = null;
        }
        if (viewTransform != null)
        {
            viewTransform.Dispose();
            viewTransform = null;
        }
    }
}
