/*
 * Drives one editing session as an iterator. It first settles the snap state from the current
 * cursor position, then wires the tool's mouse, key and command handlers to a single DragMonitor
 * and enables the tools. After that it loops forever, yielding the monitor so the caller can wait
 * for the next event. On each resume it maps the mouse location into document coordinates and acts
 * on the fields mode, tempPoint, hoverPoint and selectedPoint: it commits a created point, moves,
 * anchors or rotates a point, selects a label, or aligns a handle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// ポイント編集ツールのうちの、マウス・キー入力に対する処理を表します。
/// </summary>
internal sealed partial class PointEditorTool : ItemBase {
  /// <summary>
  /// 入力イベントごとの処理を行い、イベントの待機先を列挙します。
  /// </summary>
  private IEnumerable<IEventHub> CreateEnumerator() {
    this.ResetEditing(false);
    // Cleared here so that only the snap branch below sets it, and only when snapping is on at
    // start.
    this.ctrlPressed=false;

    // While Ctrl is held (snapping), the initial cursor position is snapped so that the snap flag
    // is correct before the first event.
    if (this.Host.IsSnapEnabled()) {
      // The cursor's screen position is turned into client coordinates and then into document
      // coordinates.
      var pt=this.Host.GetDocument().ViewPointToDocument(this.Host.PointToClient(Cursor.Position));
      // TrySnap adjusts pt by reference; a stale snapped flag is cleared when no snap target is
      // found.
      if (this.Host.TrySnap(ref pt, null)) {
        this.Host.SnapState.Location=pt;
        this.Host.IsSnapped=true;
      } else if (this.Host.IsSnapped) {
        this.Host.IsSnapped=false;
      }
      this.ctrlPressed=true;
    }

    // Handlers are registered before the first yield, so every event from then on reaches this
    // tool.
    var eventTask=new DragMonitor(this);
    eventTask.AddMouseMove(new MouseEventHandler(this.OnMouseMove));
    eventTask.AddMouseUp(new MouseEventHandler(this.ShowContextMenu));
    eventTask.AddKeyDown(new KeyEventHandler(this.OnKeyDown));
    eventTask.AddKeyUp(new KeyEventHandler(this.OnKeyUp));
    eventTask.AddKeyInput(new System.EventHandler<SelectionEventArgs2>(this.OnToolCommand));
    eventTask.AddBeforeUndo(new System.EventHandler<CommandEventArgs>(this.OnEnableCheck));
    eventTask.AddBeforeRedo(new System.EventHandler<CommandEventArgs>(this.OnToggleCheck));
    eventTask.AddBeforeCut(new System.EventHandler<CommandEventArgs>(this.OnEditableCheck));
    eventTask.AddBeforePaste(new System.EventHandler<CommandEventArgs>(this.OnActiveCheck));
    eventTask.AddDeselect(new System.EventHandler(this.OnClearClicked));

    this.Host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
    this.Host.Tools.SetToolsEnabled(true);
    this.Host.cru(EditorHost.ActionKind.Active);

    while (true) {
      // Control returns here only after the monitor has an event to report.
      yield return eventTask;

      var point=this.Host.GetDocument().ViewPointToDocument(eventTask.GetMouseArgs().Location);

      switch (this.mode) {
      case EditMode.Create:
      case EditMode.CreatePending:
        // A pending create first ends its preview and becomes Create, then follows the same commit
        // path.
        if (this.mode==EditMode.CreatePending) {
          this.Host.EndPreview();
          this.Host.cru(EditorHost.ActionKind.Idle);
          this.mode=EditMode.Create;
        }
        if (this.tempPoint==null) {
          this.ResetEditing(true);
        } else if (!this.Host.IsSnapEnabled() || this.Host.IsSnapped) {
          if (!this.ValidateCount()) {
            this.ResetEditing(true);
          } else {
            // Commit order: mark the sequence modified, commit and clear the point's mode, record
            // it, drop the reference, advance the item number, refresh, then reset without
            // discarding.
            this.Host.GetItemSequence().MarkModified();
            ((ISelectable)this.tempPoint).Commit();
            this.tempPoint.SetMode(Bounds2.None);
            this.Host.crt(new RecordView(this.tempPoint, this.Host.cqy.GetActiveValue()));
            this.tempPoint=null;
            this.Host.GetItemSequence().NextItemNumber++;
            this.Host.cqy.Refresh();
            this.ResetEditing(false);
          }
        }
        break;

      case EditMode.Move:
        if (this.hoverPoint==null || this.selectedPoint==null) {
          this.ResetEditing(true);
        } else if (!this.Host.IsSnapEnabled() || this.Host.IsSnapped) {
          // Moves the selected point to the hover point's target position in absolute terms.
          this.Host.crt(new PointMoveAction(this.Host, this.selectedPoint, PointMoveAction.MoveKind.Absolute, true, this.hoverPoint.TargetPosition(), null));
          this.ResetEditing(true);
        }
        break;

      case EditMode.Anchor:
        // The finally block resets editing even if building or recording the action throws.
        try {
          if (this.selectedPoint!=null && this.hoverPoint!=null) {
            this.Host.crt(new PointAnchor(this.selectedPoint, this.hoverPoint.GetSecondaryPosition()));
          }
        } finally {
          this.ResetEditing(true);
        }
        break;

      case EditMode.Rotate:
        try {
          if (this.selectedPoint!=null && this.hoverPoint!=null) {
            PointF textPoint;
            bool forward=this.hoverPoint.TryGetTextPoint(out textPoint);
            float angle=this.Host.GetDocument().GetAngleDegrees(textPoint, eventTask.GetMouseArgs().Location, this.Host.GetProject().IsGrayscale);
            // A backward text point turns the angle around, wrapped below 360: 270 becomes 450,
            // then 90.
            if (!forward) {
              angle+=180f;
              if (angle>=360f) {
                angle-=360f;
              }
            }
            this.hoverPoint.SetSecondaryAngle(angle);
            this.selectedPoint.SetVisible(false);
            this.Host.crt(new ScalarTween(this.selectedPoint, this.hoverPoint.GetSecondaryAngle()));
          }
        } finally {
          this.ResetEditing(true);
        }
        break;

      case EditMode.Select: {
          // A 5-unit hit radius scaled by the fit scale, so a scale of 2 gives 10.
          float tolerance=5f*this.Host.GetDocument().GetFitScale();
          using (Graphics graphics=this.Host.CreateGraphics()) {
            foreach (IShape shape in this.Host.GetItemSequence().GetItems(ItemFilter.Visible)) {
              // Only labels are tested, and the first visible hit is bound and selected, after
              // which the search stops.
              if (shape.GetKind()==ShapeKind.Label && shape.HitTest(graphics, this.Host, eventTask.GetMouseArgs().Location, point, tolerance)) {
                shape.Bind(this.Host);
                this.Host.cqy.SetActiveValue(shape.GetOwner());
                shape.GetOwner().Parent.Expand();
                this.undoCommand.RefreshView();
                break;
              }
            }
          }
          this.ResetEditing(true);
          break;
        }

      case EditMode.Align: {
          float tolerance=5f*this.Host.GetDocument().GetFitScale();
          using (Graphics graphics=this.Host.CreateGraphics()) {
            // Only PointHandle items are tested here, and this case does not reset editing, so the
            // mode stays as it was.
            foreach (IShape shape in this.Host.GetItemSequence().GetSecondaryItems(ItemFilter.Visible)) {
              PointHandle handle=shape as PointHandle;
              if (handle!=null && shape.HitTest(graphics, this.Host, eventTask.GetMouseArgs().Location, point, tolerance)) {
                ViewSettings settings=this.Host.GetStyleConfig().layout;
                // The handle is aligned bottom-left along the layout's secondary path.
                AlignmentOption option=new AlignmentOption(settings.SecondaryPath, false, ContentAlignment.BottomLeft);
                this.Host.crt(new AlternateApplyAction(this.Host, new PointHandle[] { handle }, option, false, false));
                break;
              }
            }
          }
          break;
        }
      }
    }
  }
}
