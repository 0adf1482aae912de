/*
 * Keeps a text label tracking the pointer on the document and, through a right-click menu, lets
 * the user move, rotate, restyle, locate or re-apply the project's style to an existing label.
 * Behaviour is driven by currentMode: 0 and 5 move the hover label with the mouse, 1 drags the
 * picked label, 2 turns it by the cursor angle, and 5 also highlights labels whose style matches
 * the project settings. selectedItem holds the right-clicked label with an AddRef; ResetSelection,
 * ClearAll, OnDeleteClicked, OnFinishedEdit and a new right-click release it and set it to null.
 * hoverItem is whichever label follows the pointer, and SetHoverItem swaps it, building a fresh
 * preview label when given null. Notifications arrive in HandleInput, which turns the active tool
 * kind into a mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 文字ラベルの配置・編集ツール
/// </summary>
sealed partial class DragSelectionTool : ItemBase
{
    // 右クリック・コンテキストメニュー関連
    ContextMenuStrip contextMenu;
    /// <summary>
    /// Each item is wired in the constructor to the handler of the same stem: resetMenuItem starts
    /// a move, rotateMenuItem a rotation, deleteMenuItem opens the font dialog, locateMenuItem
    /// shows the label's owner, editMenuItem applies the project style.
    /// </summary>
    ToolStripMenuItem rotateMenuItem;
    ToolStripMenuItem resetMenuItem;
    ToolStripMenuItem deleteMenuItem;
    ToolStripMenuItem locateMenuItem;
    ToolStripMenuItem editMenuItem;

    /// <summary>
    /// 右クリックで選択された文字ラベル
    /// </summary>
    TextLabel selectedItem;

    /// <summary>
    /// マウスに追従する文字ラベル
    /// </summary>
    TextLabel hoverItem;

    /// <summary>
    /// 配置前のプレビュー用文字ラベル
    /// </summary>
    TextLabel pendingItem;

    /// <summary>
    /// 状態
    /// </summary>
    ToolMode currentMode;

    /// <summary>
    /// Taken from Host.cqs; Apply hands it to Host.cqi, and the move and rotate handlers tell it
    /// that label placement has begun.
    /// </summary>
    am stateController;

    /// <summary>
    /// Ctrlキー押下中フラグ
    /// </summary>
    bool ctrlHeld;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="host">メインウィンドウ</param>
    public DragSelectionTool(EditorHost host) : base(host, StringResourceLoader.LookupString(-622458281), 5)
    {
        stateController = Host.cqs;

        contextMenu = new ContextMenuStrip();
        // OnMenuClosed clears the preview only when the menu closes without an item being clicked,
        // since the clicked handler does its own cleanup.
        contextMenu.Closed += OnMenuClosed;

        rotateMenuItem = new ToolStripMenuItem();
        rotateMenuItem.Text = StringResourceLoader.LookupString(-622426507);
        rotateMenuItem.Click += OnRotateClicked;

        resetMenuItem = new ToolStripMenuItem();
        resetMenuItem.Text = StringResourceLoader.LookupString(-622426556);
        resetMenuItem.Click += OnResetClicked;

        deleteMenuItem = new ToolStripMenuItem();
        deleteMenuItem.Text = StringResourceLoader.LookupString(-622426361);
        deleteMenuItem.Click += OnDeleteClicked;

        locateMenuItem = new ToolStripMenuItem();
        locateMenuItem.Text = StringResourceLoader.LookupString(-622458156);
        locateMenuItem.Click += OnLocateClicked;

        editMenuItem = new ToolStripMenuItem();
        editMenuItem.Text = StringResourceLoader.LookupString(-622430841);
        editMenuItem.Click += OnEditClicked;

        // OnFinishedEdit releases hoverItem and selectedItem and clears snap state and the
        // preview.
        AddDisposed(OnFinishedEdit);
    }

    /// <summary>
    /// 回転の開始
    /// </summary>
    void OnRotateClicked(object sender, EventArgs e)
    {
        if (selectedItem == null) { return; }

        // Bounds2 1 marks the label as being edited; ResetSelection and ClearAll put it back to 0.
        selectedItem.SetMode((Bounds2)1);
        Host.ClearPreview();

        Project project = Host.GetProject();
        PointF location;
        bool found = selectedItem.TryGetLocation(out location);
        // The angle runs from the label's location to the cursor. When TryGetLocation fails it is
        // turned half a circle and kept below 360, e.g. 270 becomes 450 and then 90.
        float angle = Host.GetDocument().GetAngleDegrees(location, Host.PointToClient(Cursor.Position), project.IsGrayscale);
        if (!found)
        {
            angle += 180f;
            if (angle >= 360f) { angle -= 360f; }
        }

        selectedItem.SetEditing(false);
        selectedItem.SetEditing(true);
        selectedItem.SetSpacing(angle);
        selectedItem.SetFontStyleSource((HandleMode)0);
        // The picked label becomes the hover label with select false, so it gets no extra Release;
        // any preview label is released here.
        SetHoverItem(selectedItem, false);
        // Mode 2 makes HandleMouseMove recompute the angle on each move.
        currentMode = (ToolMode)2;

        Host.cru((EditorHost.ActionKind)1);
        Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426339));
        // Passes true here, where OnResetClicked passes false, and other tools stay disabled until
        // ResetSelection re-enables them while IsItemSelected() holds.
        stateController.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.LabelPlacement, true);
        Host.Tools.SetToolsEnabled(false);
        Host.jga();
    }

    /// <summary>
    /// 移動の開始
    /// </summary>
    void OnResetClicked(object sender, EventArgs e)
    {
        if (selectedItem == null) { return; }

        selectedItem.SetMode((Bounds2)1);
        Host.ClearPreview();
        selectedItem.SetEditing(false);
        selectedItem.SetEditing(true);
        selectedItem.SetFontStyleSource((HandleMode)0);
        SetHoverItem(selectedItem, false);
        currentMode = (ToolMode)1;

        // Seeds the hover position from the label's own offset, snapping it when snapping is on.
        ApplyPointer(selectedItem.GetOffset(), Host.IsSnapEnabled());
        // Puts the system cursor onto the label, converted from document to rounded view and then
        // screen coordinates, so the drag starts where the label is.
        Cursor.Position = Host.PointToScreen(Host.GetDocument().ToRoundedViewPoint(selectedItem.GetLocation()));

        Host.cru((EditorHost.ActionKind)1);
        stateController.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.LabelPlacement, false);
        Host.Tools.SetToolsEnabled(false);
        Host.jga();
        Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426280));
    }

    /// <summary>
    /// 書式設定画面を開く
    /// </summary>
    void OnDeleteClicked(object sender, EventArgs e)
    {
        if (selectedItem == null) { return; }

        // The definition is built from the label's own attributes, unlike OnEditClicked, which
        // takes them from the project settings.
        CellDefinition definition = new CellDefinition(selectedItem.GetText(), selectedItem.FirstIndex(), selectedItem.fontName
            , selectedItem.IsItalic(), selectedItem.IsBold(), selectedItem.GetSize(), selectedItem.GetBorderWidth()
            , selectedItem.GetRotation(), true, selectedItem.GetAlignment());
        definition.IsVisible = false;

        using (FontPickerDialog dialog = new FontPickerDialog(Host, (ICollection<TextLabel>)new TextLabel[] { selectedItem }, definition))
        {
            // Only OK passes the label's text on to stateController.RememberText. Cancel passes nothing.
            if (dialog.ShowDialog() == DialogResult.OK)
            { stateController.RememberText(selectedItem.GetText()); }
        }

        // The label is released whether the dialog ended in OK or Cancel.
        if (selectedItem != null)
        {
            ((ISelectable)selectedItem).Release();
            selectedItem = null;
        }

        ResetSelection(false);
        Host.cru((EditorHost.ActionKind)3);
    }

    /// <summary>
    /// 一覧上の位置を表示する
    /// </summary>
    void OnLocateClicked(object sender, EventArgs e)
    {
        if (selectedItem == null) { return; }

        selectedItem.Bind(Host);
        // Makes the label's owner the active value in Host.cqy and expands its parent so that the
        // owner can be seen.
        Host.cqy.SetActiveValue(((ISelectable)selectedItem).GetOwner());
        ((ISelectable)selectedItem).GetOwner().Parent.Expand();
        stateController.__n4684bae880b639ca8476b60d();
        ResetSelection(false);
    }

    /// <summary>
    /// 現在の設定を文字ラベルに適用する
    /// </summary>
    void OnEditClicked(object sender, EventArgs e)
    {
        if (selectedItem == null) { return; }

        Project project = Host.GetProject();
        // Keeps the label's text and rotation but takes every other attribute from the project and
        // forces BottomLeft alignment. HandleInput's highlight test compares the same pairs of
        // fields.
        CellDefinition definition = new CellDefinition(selectedItem.GetText(), project.CellCount, project.CellLabel
            , project.ShowCellBorders, project.ShowCellNumbers, project.CellSize, project.CellSpacingY
            , selectedItem.GetRotation(), false, ContentAlignment.BottomLeft);

        // The change goes to Host.crt as an ApplyFontCommand.
        Host.crt((IRenderSink)new ApplyFontCommand(Host, new TextLabel[] { selectedItem }, definition, false, false));
        ResetSelection(false);
    }

    /// <summary>
    /// ツールの開始
    /// </summary>
    protected override void Apply()
    {
        // stateController must be set before the items are passed on, since it feeds HandleInput.
        Host.cqi.SetContent(stateController);
        Host.crt(EnumerateItems());
    }

    /// <summary>
    /// マウスに追従する文字ラベルを引数の位置に移動する
    /// </summary>
    /// <param name="point">位置</param>
    /// <param name="snap">吸着するか</param>
    void ApplyPointer(PointF point, bool snap)
    {
        // 吸着する場合は吸着位置を検索する
        if (snap)
        {
            // TrySnap may move point through ref; SnapState.Location is updated only on a
            // successful snap.
            Host.IsSnapped = Host.TrySnap(ref point, (ICollection<PointF>)null);
            if (Host.IsSnapped) { Host.SnapState.Location = point; }
        }

        // With no hover label only the snap state changes.
        if (hoverItem != null) { hoverItem.SetOffset(point); }
    }

    /// <summary>
    /// 選択状態を解除して初期状態に戻す
    /// </summary>
    /// <param name="refresh">再描画するか</param>
    void ResetSelection(bool refresh)
    {
        // Mode 0 first, then SetHoverItem(null, …) builds a new preview label at the cursor.
        currentMode = (ToolMode)0;
        SetHoverItem(null, false);
        Host.ClearPreview();
        Host.ClearHighlights();
        Host.Tools.SetActiveTool((ToolController.ActiveToolKind)0);

        if (selectedItem != null)
        {
            // The edit mode is turned off and the label hidden before the reference taken in
            // HandleRightClick is released.
            selectedItem.SetMode((Bounds2)0);
            selectedItem.SetEditing(false);
            selectedItem.SetVisible(false);
            ((ISelectable)selectedItem).Release();
            selectedItem = null;
        }

        // Redraw, the placement notification and re-enabling tools happen only while
        // IsItemSelected() holds.
        if (IsItemSelected())
        {
            if (refresh) { Host.cru((EditorHost.ActionKind)3); }
            stateController.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.LabelPlacement, false);
            Host.Tools.SetToolsEnabled(true);
            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426537));
        }
    }

    /// <summary>
    /// マウスに追従する文字ラベルを設定する(nullならプレビューを作成する)
    /// </summary>
    void SetHoverItem(TextLabel label, bool select)
    {
        // The outgoing hover label leaves edit mode; when it is the preview label, that label is
        // also released just below.
        if (hoverItem != null)
        {
            hoverItem.SetMode((Bounds2)0);
            hoverItem.SetEditing(false);
        }

        if (pendingItem != null)
        {
            ((ISelectable)pendingItem).Release();
            pendingItem = null;
        }

        hoverItem = label;
        Host.IsSnapped = false;
        Host.csl();

        if (label == null)
        {
            Project project = Host.GetProject();
            PointF point = Host.GetDocument().ViewPointToDocument(Host.PointToClient(Cursor.Position));
            // The preview takes its text from stateController.jcj() and its style from the project
            // settings, and is placed at the cursor in document coordinates.
            pendingItem = new TextLabel(stateController.jcj(), project.CellLabel, project.ShowCellBorders, project.ShowCellNumbers
                , point, ContentAlignment.BottomLeft, project.CellSize, project.CellSpacingY, project.CellSpacingX, project.CellCount);
            pendingItem.SetEditing(true);
            hoverItem = pendingItem;
            // Forced false so the fresh preview is not released right after being created.
            select = false;
        }

        Host.crx((IShape)hoverItem);

        // With select true the new hover label gets one Release after being handed to Host.crx.
        if (select) { ((ISelectable)hoverItem).Release(); }
    }

    /// <summary>
    /// マウス移動
    /// </summary>
    void HandleMouseMove(object sender, MouseEventArgs e)
    {
        Project project = Host.GetProject();

        switch (currentMode)
        {
            // Modes 0 and 5 move the hover label with the mouse; a stale snap flag is cleared when
            // snapping is off, so no snap marker stays behind.
            case (ToolMode)0:
            case (ToolMode)5:
                {
                    PointF point = Host.GetDocument().ViewPointToDocument(e.Location);
                    if (!Host.IsSnapEnabled())
                    {
                        if (Host.IsSnapped) { Host.IsSnapped = false; }
                    }
                    ApplyPointer(point, Host.IsSnapEnabled());
                    Host.cru((EditorHost.ActionKind)1);
                    return;
                }

            case (ToolMode)1:
                {
                    // Mode 1 needs a label to drag; without one the move is ignored.
                    if (hoverItem == null) { return; }

                    PointF point = Host.GetDocument().ViewPointToDocument(e.Location);
                    if (!Host.IsSnapEnabled() && Host.IsSnapped) { Host.IsSnapped = false; }
                    ApplyPointer(point, Host.IsSnapEnabled());
                    Host.cru((EditorHost.ActionKind)1);
                    return;
                }

            case (ToolMode)2:
                {
                    if (hoverItem != null)
                    {
                        PointF location;
                        bool found = hoverItem.TryGetLocation(out location);
                        // Same angle rule as OnRotateClicked, but measured to the event location
                        // rather than the cursor.
                        float angle = Host.GetDocument().GetAngleDegrees(location, e.Location, project.IsGrayscale);
                        if (!found)
                        {
                            angle += 180f;
                            if (angle >= 360f) { angle -= 360f; }
                        }
                        hoverItem.SetSpacing(angle);
                        Host.cru((EditorHost.ActionKind)1);
                    }
                    return;
                }

            // Modes 3 and 4 ignore mouse movement.
            default:
                return;
        }
    }

    /// <summary>
    /// 右クリック
    /// </summary>
    void HandleRightClick(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Right) { return; }

        DragMonitor monitor = sender as DragMonitor;

        // While crv() is true, a right-click never opens the menu. It only resumes the monitor
        // after a successful snap in modes 0, 1 or 5.
        if (Host.IsSnapEnabled())
        {
            if (currentMode == (ToolMode)0 || currentMode == (ToolMode)1 || currentMode == (ToolMode)5)
            {
                if (Host.IsSnapped) { monitor.Resume(); }
            }
            return;
        }

        // Only mode 0 looks for a label to open the menu on.
        if (currentMode != (ToolMode)0) { return; }

        Project project = Host.GetProject();
        // Hit tolerance is 5 times the fit scale, e.g. 10 at a scale of 2.
        float tolerance = 5f * Host.GetDocument().GetFitScale();
        PointF point = Host.GetDocument().ViewPointToDocument(e.Location);

        using (Graphics graphics = Host.CreateGraphics())
        {
            foreach (IShape shape in Host.GetItemSequence().GetItems((ItemFilter)3))
            {
                TextLabel label = shape as TextLabel;
                // The first TextLabel hit, in the order GetItems returns them, wins.
                if (label != null && shape.HitTest(graphics, Host, monitor.GetMouseArgs().Location, point, tolerance))
                {
                    Host.csl();
                    Host.ClearPreview();

                    // The previous selection is hidden and released before the new label gets its
                    // AddRef, keeping references balanced.
                    if (selectedItem != null)
                    {
                        selectedItem.SetVisible(false);
                        ((ISelectable)selectedItem).Release();
                        selectedItem = null;
                    }

                    selectedItem = label;
                    ((ISelectable)selectedItem).AddRef();
                    Host.crt((IShape)selectedItem, false);

                    // コンテキストメニューを表示する
                    contextMenu.Items.Clear();
                    contextMenu.Items.Add(resetMenuItem);
                    contextMenu.Items.Add(rotateMenuItem);
                    contextMenu.Items.Add(deleteMenuItem);
                    locateMenuItem.Enabled = true;
                    contextMenu.Items.Add(locateMenuItem);
                    editMenuItem.Enabled = true;
                    contextMenu.Items.Add(editMenuItem);
                    Host.cru((EditorHost.ActionKind)3);
                    contextMenu.Show(Cursor.Position);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// キー押下(Ctrlで吸着)
    /// </summary>
    void HandleKeyDown(object sender, KeyEventArgs e)
    {
        // ctrlHeld makes only the first KeyDown of a held Ctrl act, so key repeat does not snap
        // again. Snapping is forced here even when IsSnapEnabled() is false.
        if (!ctrlHeld && e.KeyCode == Keys.ControlKey)
        {
            if (currentMode == (ToolMode)0 || currentMode == (ToolMode)5 || currentMode == (ToolMode)1)
            {
                PointF point = Host.GetDocument().ViewPointToDocument(Host.PointToClient(Cursor.Position));
                ApplyPointer(point, true);
                Host.cru((EditorHost.ActionKind)1);
            }
            ctrlHeld = true;
        }
    }

    /// <summary>
    /// キー解放
    /// </summary>
    void HandleKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.ControlKey)
        {
            // Releasing Ctrl drops the snap marker and redraws only when a snap was active.
            if (Host.IsSnapped)
            {
                Host.IsSnapped = false;
                Host.cru((EditorHost.ActionKind)1);
            }
            ctrlHeld = false;
        }
    }

    /// <summary>
    /// 状態変更の通知
    /// </summary>
    void HandleInput(object sender, SelectionEventArgs2 e)
    {
        // Mode 2 (rotating) ignores these notifications entirely.
        switch (currentMode)
        {
            case (ToolMode)0:
            case (ToolMode)1:
            case (ToolMode)3:
            case (ToolMode)4:
            case (ToolMode)5:
                break;
            default:
                return;
        }

        Project project = Host.GetProject();

        // A Refresh with no hover label leaves the highlight mode 5 and returns to mode 0.
        if (hoverItem == null && e.Info == SelectionEventArgs2.ItemInfo.Refresh && currentMode == (ToolMode)5)
        {
            Host.Tools.SetActiveTool((ToolController.ActiveToolKind)0);
            Host.ClearHighlights();
            currentMode = (ToolMode)0;
            Host.cru((EditorHost.ActionKind)3);
        }
        else if (e.Info == SelectionEventArgs2.ItemInfo.ToolChanged)
        {
            // Tool kinds 0 to 3 map to modes 0, 3, 4 and 5; any other kind falls back to 0.
            ToolMode mode = (ToolMode)0;
            switch (Host.Tools.GetActiveTool())
            {
                case (ToolController.ActiveToolKind)0:
                    mode = (ToolMode)0;
                    break;
                case (ToolController.ActiveToolKind)1:
                    mode = (ToolMode)3;
                    break;
                case (ToolController.ActiveToolKind)2:
                    mode = (ToolMode)4;
                    break;
                case (ToolController.ActiveToolKind)3:
                    mode = (ToolMode)5;
                    break;
            }

            // An unchanged mode returns at once and also skips the hover handling below.
            if (currentMode == mode) { return; }

            // Leaving mode 5 removes its highlights.
            if (currentMode == (ToolMode)5)
            {
                Host.ClearHighlights();
                Host.cru((EditorHost.ActionKind)3);
            }

            currentMode = mode;

            // 現在の設定と同じ書式の文字ラベルを強調する
            if (currentMode == (ToolMode)5)
            {
                foreach (IShape shape in Host.GetItemSequence().GetItems((ItemFilter)1))
                {
                    TextLabel label = shape as TextLabel;
                    // Floats are compared as decimals, which keep at most seven significant
                    // digits, so values differing only beyond that count as equal.
                    if (label != null && label.FirstIndex() == project.CellCount && label.fontName == project.CellLabel
                        && label.IsItalic() == project.ShowCellBorders && label.IsBold() == project.ShowCellNumbers
                        && (decimal)label.GetSize().Width == (decimal)project.CellSize.Width
                        && (decimal)label.GetSize().Height == (decimal)project.CellSize.Height
                        && (decimal)label.GetBorderWidth() == (decimal)project.CellSpacingY)
                    {
                        Host.AddHighlight(shape);
                    }
                }
            }
        }

        if (hoverItem != null)
        {
            // Info 1, Refresh and LabelPlacement end mode 5 and, in mode 0, rebuild the preview
            // before moving it under the cursor.
            if (e.Info == (SelectionEventArgs2.ItemInfo)1 || e.Info == SelectionEventArgs2.ItemInfo.Refresh || e.Info == SelectionEventArgs2.ItemInfo.LabelPlacement)
            {
                if (currentMode == (ToolMode)5)
                {
                    Host.Tools.SetActiveTool((ToolController.ActiveToolKind)0);
                    Host.ClearHighlights();
                    currentMode = (ToolMode)0;
                    Host.cru((EditorHost.ActionKind)3);
                }

                if (currentMode == (ToolMode)0) { SetHoverItem(null, true); }

                PointF point = Host.GetDocument().ViewPointToDocument(Host.PointToClient(Cursor.Position));
                ApplyPointer(point, Host.IsSnapEnabled());
                Host.cru((EditorHost.ActionKind)1);
            }
        }
    }

    void UpdateCheckedState(object sender, CommandEventArgs e)
    {
        // Handled is true in every mode other than 0.
        e.Handled = !(currentMode == (ToolMode)0);
    }

    void ClearOnRequest(object sender, CommandEventArgs e)
    {
        // Outside mode 0 the request resets the selection with a redraw and is marked handled; in
        // mode 0 it is left alone.
        if (currentMode != (ToolMode)0)
        {
            ResetSelection(true);
            e.Handled = true;
        }
    }

    void UpdateVisibility(object sender, CommandEventArgs e)
    {
        // Cancelled is true in every mode other than 0.
        e.Cancelled = !(currentMode == (ToolMode)0);
    }

    void MarkActive(object sender, CommandEventArgs e)
    {
        // Marks the command handled only while a mode other than 0 is active.
        if (currentMode != (ToolMode)0) { e.Handled = true; }
    }

    /// <summary>
    /// すべての状態を解除する
    /// </summary>
    void ClearAll(object sender, EventArgs e)
    {
        // Unlike ResetSelection this leaves currentMode and hoverItem as they are, disables tools
        // and blanks the status bar.
        Host.csl();
        Host.ClearPreview();
        Host.ClearHighlights();
        Host.Tools.SetActiveTool((ToolController.ActiveToolKind)0);

        if (selectedItem != null)
        {
            selectedItem.SetMode((Bounds2)0);
            selectedItem.SetEditing(false);
            selectedItem.SetVisible(false);
            ((ISelectable)selectedItem).Release();
            selectedItem = null;
        }

        if (pendingItem != null)
        {
            ((ISelectable)pendingItem).Release();
            pendingItem = null;
        }

        Host.Tools.SetToolsEnabled(false);
        Host.StatusBar.ShowMessage(string.Empty);
    }

    /// <summary>
    /// コンテキストメニューが閉じられた
    /// </summary>
    void OnMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        // After an item click the chosen handler does the cleanup, so only other close reasons
        // clear the preview and redraw.
        if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
        {
            Host.ClearPreview();
            Host.cru((EditorHost.ActionKind)3);
        }
    }

    /// <summary>
    /// ツールの終了
    /// </summary>
    void OnFinishedEdit(object sender, EventArgs e)
    {
        // hoverItem is released even when it is the preview label.
        if (hoverItem != null)
        {
            ((ISelectable)hoverItem).Release();
            hoverItem = null;
        }

        Host.IsSnapped = false;
        Host.csl();
        Host.ClearPreview();

        if (selectedItem != null)
        {
            selectedItem.SetVisible(false);
            ((ISelectable)selectedItem).Release();
            selectedItem = null;
        }
    }

    /// <summary>
    /// What a click does: place a label, move or rotate the picked one, or one of the three
    /// sub-modes (locate in the tree, apply the current style, highlight the same style).
    /// </summary>
    private enum ToolMode
    {
        Place = 0,
        Move = 1,
        Rotate = 2,
        /// <summary>
        /// Modes 3 and 4 come from tool kinds 1 and 2 in HandleInput; HandleMouseMove ignores them.
        /// </summary>
        Locate = 3,
        ResetStyle = 4,
        /// <summary>
        /// Entered from tool kind 3; matching labels stay highlighted until the mode changes.
        /// </summary>
        Resume = 5,
    }
}
