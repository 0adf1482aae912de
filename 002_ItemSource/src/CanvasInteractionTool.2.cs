/*
 * Implements a canvas editing tool as an iterator, where one method drives the whole interaction.
 * Interact first records the snapped cursor state and registers the tool's handlers on one
 * DragMonitor. It then repeatedly yields that monitor. Each time it is resumed, it converts the
 * monitor's mouse location to document coordinates and acts on the current phase. The phases share
 * the fields phase, dragState, selectedShape and snapPoints, so a click in one phase sets up the
 * state that the next click consumes. For example, an idle click builds a temporary line or
 * polyline, and a later click turns it into a real shape passed to Host.crt. The other phases each
 * end after one click: they adjust a leader, pick or add an element, create an item on a line, set
 * an arc radius, or move a shape.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 操作のためのクラス
/// </summary>
internal partial class CanvasInteractionTool : ItemBase
{
    /// <summary>
    /// マウスボタンの上昇、下降、クリック、ダブルクリック、ドラッグ、
    /// キーボードキーの上昇、下降
    /// からの呼び出し。
    /// </summary>
    IEnumerable<IEventHub> Interact() {
        // point first holds the snapped cursor position taken before the loop, and later holds
        // each resumption's clicked document point.
        PointF point;
        // controlHeld becomes true whenever snapping is enabled at start, whether or not a snap
        // target is found.
        controlHeld = false;
        if (Host.IsSnapEnabled()) {
            // Cursor.Position is in screen coordinates, so it is converted to the host's client
            // area and then to document space.
            point = Host.GetDocument().ViewPointToDocument(Host.PointToClient(Cursor.Position));
            // TrySnap may move point through the ref argument. A fast redraw is requested only
            // when a snap is found or an earlier snap is cleared, so a miss with no earlier snap
            // redraws nothing.
            if (Host.TrySnap(ref point, null)) {
                Host.SnapState.Location = point;
                Host.IsSnapped = true;
                Host.cru(EditorHost.ActionKind.高速再描画);
            } else if (Host.IsSnapped) {
                Host.IsSnapped = false;
                Host.cru(EditorHost.ActionKind.高速再描画);
            }
            controlHeld = true;
        }

        // The single monitor is yielded on every loop pass, so all handlers must be registered
        // before the first yield.
        DragMonitor monitor = new DragMonitor(this);
        monitor.AddMouseMove(HandleMouseMove);
        monitor.AddMouseUp(ShowContextMenu);
        monitor.AddKeyDown(HandleControlKeyDown);
        monitor.AddKeyUp(HandleControlKeyUp);
        monitor.AddKeyInput(HandleKeyInput);
        monitor.AddBeforeUndo(OnBeforeUndo);
        monitor.AddBeforeRedo(OnBeforeRedo);
        monitor.AddBeforeCut(OnBeforeCut);
        monitor.AddBeforePaste(OnBeforePaste);
        monitor.AddDeselect(HandleDeselect);
        // Cursor drawing stays off until the polyline phase turns it back on after a vertex is
        // added.
        currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.描画目的, false);
        Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
        Host.Tools.SetToolsEnabled(true);
        // EndEdit(false) is called here and after the angled-line, radius and move commits.
        // EndEdit(true) is called on abort paths and after the other one-click phases.
        EndEdit(false);

        // The loop never ends by itself, so the iterator runs until its caller stops enumerating.
        while (true) {
            yield return monitor;
            // All phases use this document point, while hit tests and the leader angle also use
            // the raw view location from the monitor.
            point = Host.GetDocument().ViewPointToDocument(monitor.GetMouseArgs().Location);
            switch (phase) {
                case EditPhase.点_機能なし:
                case EditPhase.未操作:
                    #region
                    // The highlight clearing runs only on the move from 未操作 to 点_機能なし, so later
                    // clicks in 点_機能なし skip it.
                    if (phase == EditPhase.未操作) {
                        //フォントエレメントの解除
                        Host.ClearHighlights();
                        Host.cru(EditorHost.ActionKind.描画);
                        phase = EditPhase.点_機能なし;
                    }
                    // With SnapToGrid on, a failed ValidateCount ends the edit instead of starting
                    // a shape.
                    if (Host.GetProject().SnapToGrid && !ValidateCount()) {
                        EndEdit(true);
                    } else {
                        if (Host.IsSnapEnabled()) {
                            // When snapping is on but nothing is snapped, the click is ignored and
                            // the phase is kept, so the user can click again.
                            if (!Host.TrySnap(ref point, null)) break;
                            Host.SnapState.Location = point;
                            Host.IsSnapped = true;
                        } else Host.IsSnapped = false;

                        // isLineMode chooses between a multi-click polyline and a single straight
                        // line.
                        if (isLineMode) {
                            // The temporary shapes are reused across edits. Each is reset to two
                            // identical points at the click, which gives a zero-length first
                            // segment.
                            if (dragState.tempPolyline == null) {
                                dragState.tempPolyline = new PathShape(Color.Empty, new PointF[] { point, point }, false);
                            } else {
                                dragState.tempPolyline.SetEditing(false);
                                dragState.tempPolyline.GetBasePath().Clear();
                                dragState.tempPolyline.GetBasePath().Add(point);
                                dragState.tempPolyline.GetBasePath().Add(point);
                            }
                            SetSelectedShape(dragState.tempPolyline, false);

                            phase = EditPhase.線分_点指定;
                            // Both segmentIndex and pointIndex are 1 and otherIndex is 0, matching
                            // the two starting vertices. Each later polyline click raises all
                            // three by one, so after one click they are 2, 2 and 1.
                            dragState.segmentIndex = 1;
                            dragState.pointIndex = dragState.segmentIndex;
                            dragState.otherIndex = 0;
                            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426858));
                        } else {
                            if (dragState.tempLine == null) {
                                dragState.tempLine = new LineShape(Color.Empty, point, point);
                            } else {
                                dragState.tempLine.SetEditing(false);
                                dragState.tempLine.SetStartPoint(point);
                                dragState.tempLine.SetEndPoint(point);
                            }
                            SetSelectedShape(dragState.tempLine, false);

                            phase = EditPhase.角度付き線分_点指定;
                            // The value -2 marks the angled-line edit, and the next click aborts
                            // unless segmentIndex still equals it.
                            dragState.segmentIndex = -2;
                            Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622426807));
                        }
                        Host.cru(EditorHost.ActionKind.高速再描画);
                        currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.描画目的, false);
                        // The tools stay disabled while a shape is being placed.
                        Host.Tools.SetToolsEnabled(false);
                    }
                    #endregion
                    break;
                case EditPhase.角度付き線分_点指定:
                    #region
                    if (dragState.tempLine == null || dragState.segmentIndex != -2) {
                        EndEdit(true); break;
                    }
                    // When snapping is on, a click without a current snap is ignored rather than
                    // aborting the edit.
                    if (Host.IsSnapEnabled() && !Host.IsSnapped) break;
                    // If SnapPoint cannot adjust the point, the whole edit is cancelled.
                    if (!SnapPoint(ref point, Host.IsSnapEnabled())) {
                        EndEdit(true); break;
                    }
                    if (Host.GetProject().SnapToGrid) {
                        if (!ValidateCount()) {
                            EndEdit(true); break;
                        }
                        StyleConfig project = Host.GetStyleConfig();
                        ViewSettings.PathSelection primaryPath = Host.GetStyleConfig().layout.PrimaryPath;
                        // The post-increment uses the current number and advances the sequence, so
                        // if NextItemNumber is 7 the arrow gets 7 and the sequence moves to 8.
                        int itemNumber = Host.GetItemSequence().NextItemNumber++;
                        ArrowLine son = new ArrowLine(
                            project,
                            primaryPath,
                            itemNumber,
                            dragState.tempLine.GetMovedStart(),
                            dragState.tempLine.GetMovedEnd()
                            );
                        // The preview is cleared before the sequence is marked modified and the
                        // new shape, wrapped with the active value, is passed on.
                        SetSelectedShape(null, false);
                        Host.GetItemSequence().MarkModified();
                        Host.crt(new RecordView(son, Host.cqy.GetActiveValue()));
                        ((ISelectable)son).Release();
                    } else {
                        // Without the grid, a LineShape2 is built from the same moved endpoints
                        // plus the project's across and down copy counts.
                        LineShape2 group = new LineShape2(
                            dragState.tempLine.GetMovedStart(),
                            dragState.tempLine.GetMovedEnd(),
                            Host.GetProject().CopiesAcross,
                            Host.GetProject().CopiesDown
                            );
                        SetSelectedShape(null, false);
                        Host.GetItemSequence().MarkModified();
                        Host.crt(new RecordView(group, Host.cqy.GetActiveValue()));
                        ((ISelectable)group).Release();
                    }
                    currentCursor.Invalidate(true);
                    // A single click completes the angled line, so the edit ends right after the
                    // commit.
                    EndEdit(false);
                    #endregion
                    break;
                case EditPhase.線分_点指定:
                    #region
                    // A missing polyline or an index below 1 means the edit was not started by the
                    // idle phase, so it is cancelled.
                    if (dragState.tempPolyline == null || dragState.segmentIndex < 1) {
                        EndEdit(true); break;
                    }
                    if (Host.IsSnapEnabled() && !Host.IsSnapped) break;
                    if (!SnapPoint(ref point, Host.IsSnapEnabled())) {
                        EndEdit(true); break;
                    }
                    PointF addedPoint = point;

                    // The polyline phase has no exit of its own: each click appends a vertex and
                    // leaves phase unchanged.
                    dragState.tempPolyline.GetEditPath().Add(addedPoint);
                    // Once the path has at least four points, snapPoints holds only the point
                    // three places before the last one, so with 5 points that is index 1. The list
                    // is cleared and reused rather than reallocated.
                    if (dragState.tempPolyline.GetEditPath().Count >= 4) {
                        if (snapPoints == null) {
                            snapPoints = new List<PointF>();
                        } else {
                            snapPoints.Clear();
                        }
                        snapPoints.Add(dragState.tempPolyline.GetEditPath()[dragState.tempPolyline.GetEditPath().Count - 4]);
                    }
                    dragState.segmentIndex++;
                    dragState.pointIndex = dragState.segmentIndex;
                    dragState.otherIndex++;

                    // SnapPoint runs again on the copy after the indices advance, and its result
                    // is not checked here.
                    SnapPoint(ref addedPoint, Host.IsSnapEnabled());
                    Host.cru(EditorHost.ActionKind.高速再描画);
                    currentCursor.Invalidate(true);
                    // Cursor drawing, turned off when the edit started, is turned back on once a
                    // vertex has been added.
                    currentCursor.SetEnabledFor(SelectionEventArgs2.ItemInfo.描画目的, true);
                    #endregion
                    break;
                case EditPhase.引出し線回転:
                    #region
                    // The finally block ends the edit even when the active shape is not an
                    // AnnotationLabel or the command throws, so this phase takes exactly one
                    // click.
                    try {
                        AnnotationLabel rotatedLabel = dragState.activeShape as AnnotationLabel;
                        if (rotatedLabel != null) {
                            Host.crt(new PointAnchor(rotatedLabel, point));
                        }
                    }
                    finally {
                        EndEdit(true);
                    }
                    #endregion
                    break;
                case EditPhase.引出し線長さ変更:
                    #region
                    try {
                        AnnotationLabel resizedLabel = dragState.activeShape as AnnotationLabel;
                        if (resizedLabel != null) {
                            PointF textPoint;
                            // When TryGetTextPoint returns false, the angle is flipped by 180 and
                            // wrapped below 360. For example, 250 becomes 430 and then 70.
                            bool forward = resizedLabel.TryGetTextPoint(out textPoint);
                            // The angle runs from the label's text point to the raw view location,
                            // not the converted document point.
                            float angle = Host.GetDocument()
                                .GetAngleDegrees(textPoint, monitor.GetMouseArgs().Location, Host.GetProject().IsGrayscale);
                            if (!forward) {
                                angle = angle + 180;
                                if (angle >= 360) {
                                    angle = angle - 360;
                                }
                            }
                            Host.crt(new ScalarTween(resizedLabel, angle));
                        }
                    }
                    finally {
                        EndEdit(true);
                    }
                    #endregion
                    break;
                case EditPhase.要素選択:
                    #region
                    float threshold;
                    // The hit tolerance is 5 scaled by the fit scale, so a fit scale of 2 gives
                    // 10.
                    threshold = 5 * Host.GetDocument().GetFitScale();
                    using (Graphics g = Host.CreateGraphics()) {
                        // Only point or line kinds are tested, and the first hit wins: it is
                        // bound, made the active value, and its parent is expanded. The break
                        // leaves only the foreach, and the edit ends whether or not anything was
                        // hit.
                        foreach (IShape shape in Host.GetItemSequence().GetShapes(true)) {
                            if ((shape.GetKind() & ShapeKind.点) == ShapeKind.点
                                || (shape.GetKind() & ShapeKind.線) == ShapeKind.線) {
                                if (shape.HitTest(g, Host, monitor.GetMouseArgs().Location, point, threshold)) {
                                    shape.Bind(Host);
                                    Host.cqy.SetActiveValue(shape.GetOwner());
                                    shape.GetOwner().Parent.Expand();
                                    if (null != currentCursor) {
                                        currentCursor.Invalidate(true);
                                        currentCursor.Refresh();
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    EndEdit(true);
                    #endregion
                    break;
                case EditPhase.フォントエレメント:
                    #region
                    float fontElementThreshold = 5 * Host.GetDocument().GetFitScale();
                    int count;
                    // The count is taken once before the loop. If counting fails, the 30-element
                    // limit is not checked.
                    bool countSucceeded = TryCountItems(out count);
                    using (Graphics g = Host.CreateGraphics()) {
                        foreach (IShape shape in Host.GetItemSequence().GetShapes(true)) {
                            if ((shape.GetKind() & ShapeKind.点) == ShapeKind.点
                                || (shape.GetKind() & ShapeKind.線) == ShapeKind.線) {
                                if (shape.HitTest(g, Host, monitor.GetMouseArgs().Location, point, fontElementThreshold)) {
                                    LayoutOptions fontOptions;
                                    if (Host.GetProject().SnapToGrid) {
                                        // In grid mode, only shapes not generated from text count
                                        // against the limit. At 30 or more, a message is shown and
                                        // nothing is added.
                                        if (countSucceeded && (shape.GetKind() & ShapeKind.テキストからの生成要素) == 0) {
                                            if (30 <= count) {
                                                string message = string.Format(StringResourceLoader.LookupString(-622444931), 30);
                                                MessageBox.Show(message, StringResourceLoader.LookupString(-622444922), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                // This break leaves the foreach. The phase never
                                                // calls EndEdit, so it stays active and later clicks
                                                // can add more elements.
                                                break;
                                            }
                                            count++;
                                        }
                                        ViewSettings fontLayout = Host.GetStyleConfig().layout;
                                        // Grid mode uses the primary path with bottom-left
                                        // alignment, while the other mode uses the project's copy
                                        // counts.
                                        fontOptions = new LayoutOptions(false, false, fontLayout.PrimaryPath, false, ContentAlignment.BottomLeft);
                                    } else {
                                        fontOptions = new LayoutOptions(false, false, Host.GetProject().CopiesAcross, Host.GetProject().CopiesDown);
                                    }
                                    Host.crt(new AddShapeCommand(Host, new IShape[] { shape }, fontOptions, false, false));
                                    break;
                                } // if
                            } // if
                        } //foreach
                    } //using
                    #endregion
                    break;
                case EditPhase.アイテム作成:
                    #region
                    // A new item needs both the selected shape and the temporary line, and the
                    // line's moved end becomes the position for the on-line creation.
                    if (selectedShape == null || dragState.tempLine == null) {
                        EndEdit(true); break;
                    }
                    if (Host.IsSnapEnabled() && !Host.IsSnapped) break;
                    Project createProject = Host.GetProject();
                    ViewSettings createLayout;
                    AnnotationLabel createLabel;
                    LayoutOptions createOptions;
                    // With the grid, a selected AnnotationLabel keeps its own alignment and other
                    // shapes default to bottom-left. The move phase chooses its options the same
                    // way.
                    if (createProject.SnapToGrid) {
                        createLayout = Host.GetStyleConfig().layout;
                        createLabel = selectedShape as AnnotationLabel;
                        if (createLabel != null) {
                            createOptions = new LayoutOptions(true, false, createLayout.PrimaryPath, true, createLabel.Alignment);
                        } else {
                            createOptions = new LayoutOptions(true, false, createLayout.PrimaryPath, false, ContentAlignment.BottomLeft);
                        }
                    } else {
                        createOptions = new LayoutOptions(true, false, createProject.CopiesAcross, createProject.CopiesDown);
                    }
                    PointF endPoint = dragState.tempLine.GetMovedEnd();
                    // The shape's mode is reset and editing is turned off before it is handed to
                    // the creation command at pointIndex.
                    selectedShape.SetMode(default(Bounds2));
                    selectedShape.SetEditing(false);
                    Host.crt(new ShapeCreation(Host, selectedShape, ShapeCreation.Operation.線上, dragState.pointIndex, endPoint, 0, createOptions));
                    EndEdit(true);
                    #endregion
                    break;
                case EditPhase.回転:
                    #region
                    // A PolylineShape2 supplies its control points and a PolylineShape its
                    // selected points. Any other shape makes the click do nothing and leaves the
                    // phase unchanged.
                    PolylineShape2 curve = dragState.activeShape as PolylineShape2;
                    PolylineShape polyline = dragState.activeShape as PolylineShape;
                    PointCollection points;
                    if (curve != null) {
                        points = curve.GetControlPoints();
                    } else if (polyline != null) {
                        points = polyline.GetSelectedPoints();
                    } else {
                        break;
                    }
                    // If no segment exists at pointIndex, nothing is committed and the phase stays
                    // as it is.
                    PointCollection.SegmentData segment = points.GetOrCreateSegment(dragState.pointIndex);
                    if (segment != null) {
                        // As in the preview: a radius of 0 fits the arc through the click,
                        // otherwise the radius is scaled to units. A failed set keeps the
                        // previous radius.
                        if (Host.RadiusControl.GetSelectedValue() == 0) {
                            if (segment.FitThrough(dragState.pointInfo, point)) {
                                dragState.handleLength = segment.GetRadius();
                            }
                        } else {
                            // The selected value is converted to units, so a selection of 3 with a
                            // unit scale of 2.5 asks for radius 7.5.
                            float radius = Host.RadiusControl.GetSelectedValue() * Host.GetUnitScale();
                            if (segment.TrySetRadius(dragState.pointInfo, radius)) {
                                dragState.handleLength = segment.GetRadius();
                            }
                        }
                        // The rotate command gets no point and no layout options, only the segment
                        // index and the stored handle length.
                        Host.crt(new ShapeCreation(
                            Host,
                            dragState.activeShape,
                            ShapeCreation.Operation.回転,
                            dragState.pointIndex,
                            default(PointF),
                            dragState.handleLength,
                            null
                            ));
                        // Keeps the used radius at the front of the radius strip's recent values.
                        Host.RadiusControl.CommitSelection(true);
                        EndEdit(false);
                    }
                    #endregion
                    break;
                case EditPhase.移動:
                    #region
                    // A move needs a selected shape, but the command itself acts on
                    // dragState.activeShape at segmentIndex.
                    if (selectedShape == null) {
                        EndEdit(true); break;
                    }
                    Project moveProject = Host.GetProject();
                    ViewSettings moveLayout;
                    AnnotationLabel moveLabel;
                    LayoutOptions moveOptions;
                    if (moveProject.SnapToGrid) {
                        moveLayout = Host.GetStyleConfig().layout;
                        moveLabel = selectedShape as AnnotationLabel;
                        if (moveLabel != null) {
                            moveOptions = new LayoutOptions(true, false, moveLayout.PrimaryPath, true, moveLabel.Alignment);
                        } else {
                            moveOptions = new LayoutOptions(true, false, moveLayout.PrimaryPath, false, ContentAlignment.BottomLeft);
                        }
                    } else {
                        moveOptions = new LayoutOptions(true, false, moveProject.CopiesAcross, moveProject.CopiesDown);
                    }
                    // The clicked point is passed through ConstrainToAngle before it becomes the
                    // move target.
                    PointF target = ConstrainToAngle(point);
                    Host.crt(new ShapeCreation(Host, dragState.activeShape, ShapeCreation.Operation.移動, dragState.segmentIndex, target, 0, moveOptions));
                    // After a move, the angle settings are flagged as changed.
                    Host.AngleSettings.SetChanged(true);
                    EndEdit(false);
                    #endregion
                    break;
            } //switch
        }//while
    }
}
