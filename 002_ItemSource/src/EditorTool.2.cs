/*
 * Runs the tool's drag interaction as a coroutine. DragRoutine builds a DragMonitor with mouse and
 * command handlers, then yields it over and over. Each time the caller resumes it, it converts the
 * mouse point to document coordinates and acts on dragState. BeginPlace and BeginScale set up a
 * preview shape on the host and move dragState to Placing or Scaling. Placing, Moving, the four
 * resize handles and Scaling turn that point into a new offset and scale for selectedElement and
 * pass the result to Host.crt. The phases share the fields selectedElement, selectionPolygon,
 * selectionBounds, overlay and dragState, so a begin phase has to run before its matching
 * finishing phase.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

internal sealed partial class EditorTool : ItemBase
{
    /// <summary>
    /// The same DragMonitor is handed back at every yield. The code after the yield runs only when
    /// the caller advances the enumerator, so one pass of the loop handles one resumption. The loop
    /// has no exit of its own and ends only when the caller stops enumerating.
    /// </summary>
    private IEnumerable<IEventHub> DragRoutine()
    {
        // The context holds the owner, the monitor and the last document location; the monitor's
        // mouse handlers frc and frd are methods of this same object.
        DragContext context;
        context = new DragContext();
        context.Owner = this;
        context.Shape = new DragMonitor(this);

        context.Shape.AddMouseMove(new MouseEventHandler(context.frc));
        context.Shape.AddMouseUp(new MouseEventHandler(context.frd));

        // The selection is reset once with false before any event is handled; every later reset
        // passes true.
        this.ResetSelection(false);
        // Tool methods are attached to the monitor's key input, its before-undo, redo, cut and
        // paste commands, and its deselect event.
        context.Shape.AddKeyInput(new EventHandler<SelectionEventArgs2>(this.OnLoadImageRequested));
        context.Shape.AddBeforeUndo(new EventHandler<CommandEventArgs>(this.UpdateSaveEnabled));
        context.Shape.AddBeforeRedo(new EventHandler<CommandEventArgs>(this.OnToolClick));
        context.Shape.AddBeforeCut(new EventHandler<CommandEventArgs>(this.UpdateDeleteEnabled));
        context.Shape.AddBeforePaste(new EventHandler<CommandEventArgs>(this.UpdateLoadEnabled));
        context.Shape.AddDeselect(new EventHandler(this.OnDeactivate));

        while (true)
        {
            yield return context.Shape;

            // The location is recomputed from the monitor's mouse arguments on every resumption,
            // so each case below works in document coordinates.
            context.Location = this.Host.GetDocument().ViewPointToDocument(context.Shape.GetMouseArgs().Location);

            switch (this.dragState)
            {
                case EditorTool.DragPhase.BeginPlace:
                    {
                        #region ドラッグ開始

                        // With no element there is nothing to place, so the drag is dropped and
                        // dragState is not advanced here.
                        if (this.selectedElement == null)
                        {
                            this.ResetSelection(true);
                        }
                        else
                        {
                            this.selectedElement.Offset = context.Location;
                            this.Host.csl();

                            if (this.selectionPolygon == null)
                            {
                                // The four-point polygon is created once and reused by later
                                // drags.
                                this.selectionPolygon = new PathShape(System.Drawing.Color.Empty, new System.Drawing.PointF[4], true);
                            }

                            // The element's bounds are stored before any corner is moved.
                            this.selectionBounds = this.selectedElement.GetImageBounds();
                            #region 矩形をセット

                            // All four corners collapse onto the press point, giving a zero-size
                            // rectangle, before DragHandle(1, ...) is applied at the same point.
                            this.selectionPolygon.GetBasePath()[0] = context.Location;

                            this.selectionPolygon.GetBasePath()[1] = context.Location;

                            this.selectionPolygon.GetBasePath()[2] = context.Location;

                            this.selectionPolygon.GetBasePath()[3] = context.Location;

                            this.DragHandle(1, context.Location);

                            // The cursor jumps to corner 1 after DragHandle has run, going from
                            // document point to rounded view point to screen point.
                            Cursor.Position = this.Host.PointToScreen(this.Host.GetDocument().ToRoundedViewPoint(this.selectionPolygon.GetBasePath()[1]));

                            this.Host.crx(this.selectionPolygon);
                            this.Host.cru(EditorHost.ActionKind.Polygon);

                            // The next resumption lands in Placing, which finishes this rectangle.
                            this.dragState = EditorTool.DragPhase.Placing;

                            #endregion
                        }

                        #endregion

                        break;
                    }
                case EditorTool.DragPhase.Placing:
                    {

                        #region ドラッグ終了

                        // Because of the finally block, the early break for a missing polygon or
                        // element still resets the selection.
                        try
                        {
                            if (this.selectionPolygon == null || this.selectedElement == null)
                            {
                                break;
                            }

                            this.DragHandle(1, context.Location);

                            // DragHandle must run first, because the offset comes from corner 0
                            // and the scale from the width corner 1.X − corner 0.X. For example,
                            // corners at x = 20 and x = 70 give a scale of 50.
                            this.selectedElement.Offset = this.selectionPolygon.GetBasePath()[0];

                            this.selectedElement.Scale = this.selectionPolygon.GetBasePath()[1].X - this.selectionPolygon.GetBasePath()[0].X;

                            this.Host.GetItemSequence().MarkModified();

                            // The sequence is marked modified before a RecordView of the element
                            // and Host.cqy.GetActiveValue() is passed to the host.
                            this.Host.crt(new RecordView(this.selectedElement, this.Host.cqy.GetActiveValue()));

                        }
                        finally
                        {
                            this.ResetSelection(true);
                        }

                        #endregion

                        break;
                    }

                case EditorTool.DragPhase.Moving:
                    {
                        #region 移動終了

                        try
                        {
                            if (this.selectedElement == null)
                            {
                                break;
                            }

                            // The new offset moves the element by the gap between Host.jfw() and
                            // the release point. An offset of (10,10), jfw (5,5) and a release at
                            // (8,9) give (13,14). The scale is kept unchanged.
                            System.Drawing.PointF position = this.selectedElement.Offset;
                            position.X -= this.Host.jfw().X;
                            position.Y -= this.Host.jfw().Y;

                            position.X += context.Location.X;
                            position.Y += context.Location.Y;

                            this.Host.crt(new TransformTween(this.selectedElement, position, this.selectedElement.Scale, true));

                            // The field is cleared before the finally block calls ResetSelection.
                            this.selectedElement = null;
                        }
                        finally
                        {
                            this.ResetSelection(true);
                        }

                        #endregion

                        break;
                    }

                // The four handle phases share one block. The inner switch passes DragHandle the
                // corner index that matches the phase number, whatever the order in which the
                // cases are listed.
                case EditorTool.DragPhase.ResizeHandle0:
                case EditorTool.DragPhase.ResizeHandle1:
                case EditorTool.DragPhase.ResizeHandle3:
                case EditorTool.DragPhase.ResizeHandle2:
                    {
                        #region ドラッグ終了

                        try
                        {
                            if (this.selectionPolygon == null || this.selectedElement == null)
                            {
                                break;
                            }

                            switch (this.dragState)
                            {
                                case EditorTool.DragPhase.ResizeHandle0:
                                    {
                                        this.DragHandle(0, context.Location);

                                        break;
                                    }

                                case EditorTool.DragPhase.ResizeHandle1:
                                    {
                                        this.DragHandle(1, context.Location);

                                        break;
                                    }

                                case EditorTool.DragPhase.ResizeHandle3:
                                    {
                                        this.DragHandle(3, context.Location);

                                        break;
                                    }

                                case EditorTool.DragPhase.ResizeHandle2:
                                    {
                                        this.DragHandle(2, context.Location);

                                        break;
                                    }
                            }

                            // The offset and width are taken as in Placing, but the result is
                            // passed as a TransformTween instead of being written straight onto
                            // the element.
                            this.Host.crt(new TransformTween(this.selectedElement, this.selectionPolygon.GetBasePath()[0], this.selectionPolygon.GetBasePath()[1].X - this.selectionPolygon.GetBasePath()[0].X, true));

                            this.selectedElement = null;


                        }
                        finally
                        {
                            this.ResetSelection(true);
                        }

                        #endregion

                        break;
                    }

                case EditorTool.DragPhase.BeginScale:
                    {
                        #region ドラッグ開始

                        if (this.selectedElement == null)
                        {
                            this.ResetSelection(true);
                        }
                        else
                        {
                            this.Host.csl();

                            // The line overlay is created once. Later drags reuse it by setting
                            // both endpoints to the press point, so it starts with zero length.
                            if (this.overlay == null)
                            {
                                this.overlay = new LineShape(Color.Empty, context.Location, context.Location);
                            }
                            else
                            {
                                this.overlay.SetStartPoint(context.Location);
                                this.overlay.SetEndPoint(context.Location);
                            }

                            this.Host.crx(this.overlay);
                            this.Host.cru(EditorHost.ActionKind.Line);

                            // The next resumption lands in Scaling, which reads the drag length.
                            this.dragState = EditorTool.DragPhase.Scaling;
                        }

                        #endregion

                        break;
                    }

                case EditorTool.DragPhase.Scaling:
                    {
                        #region ドラッグ距離から倍率を指定

                        // ダイアログを開きます
                        if (this.overlay == null || this.selectedElement == null || ((ISelectable)this.selectedElement).GetOwner() == null)
                        {
                            this.ResetSelection(true);
                        }
                        else
                        {
                            // This is the straight-line drag length: a start at (0,0) and a
                            // release at (3,4) give 9 + 16 = 25, whose square root is 5.
                            float dx = this.overlay.GetStartPoint().X - context.Location.X;

                            float distance = (dx * (this.overlay.GetStartPoint().X - context.Location.X)) + (
                                (this.overlay.GetStartPoint().Y - context.Location.Y) * (this.overlay.GetStartPoint().Y - context.Location.Y));

                            distance = (float)Math.Sqrt(distance);

                            // The distance is divided by the layer aspect ratio and rounded half up through
                            // truncation, which holds because distance is never negative. 5 / 2 =
                            // 2.5 gives 3.
                            int count = (int)((distance / ((ISelectable)this.selectedElement).GetOwner().GetAspectRatio()) + 0.5f);

                            // A count of 0 would make the ratio below divide by zero, so no dialog
                            // is opened.
                            if (count == 0)
                            {
                                break;
                            }

                            // The dialog opens at the mouse's screen point, pre-filled with the
                            // measured count.
                            using (var dialog = new ValueDialog(this.Host, this.Host.PointToScreen(context.Shape.GetMouseArgs().Location), count))
                            {
                                if (dialog.ShowDialog(this.Host) == DialogResult.OK)
                                {
                                    // The entered value over the measured count gives the factor:
                                    // a count of 5 and an entry of 10 give 2.
                                    var ratio = ((float)dialog.SelectedValue / (float)count);


                                    var size = this.selectedElement.Scale * ratio;

                                    #region 中心点の移動処理

                                    var bounds = this.selectedElement.GetImageBounds();

                                    // The element is scaled about its centre. Bounds spanning
                                    // 0..100 by 0..50 have centre (50,25), and a factor of 2 moves
                                    // the top-left corner to (−50,−25).
                                    PointF center = new PointF((bounds.Left + bounds.Right) / 2f, (bounds.Top + bounds.Bottom) / 2f);

                                    PointF origin = new PointF(center.X + ((bounds.X - center.X) * ratio), center.Y + ((bounds.Y - center.Y) * ratio));

                                    #endregion

                                    this.Host.crt(new TransformTween(this.selectedElement, origin, size, true));

                                    this.selectedElement = null;
                                }
                            }

                            // The selection is reset whether the dialog was accepted or cancelled.
                            this.ResetSelection(true);
                        }

                        #endregion

                        break;
                    }

            }
        }
    }
}
