/*
 * Runs an editor drag interaction as an iterator that yields the same DragMonitor each time it
 * pauses. Setup switches the cursor to a cross, redraws and registers a drag action. Each later
 * resume builds one item batch from the current mouse position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
internal sealed partial class MapViewLoader : ItemBase {
    private System.Collections.Generic.IEnumerable<IEventHub> RunSequence() {
        {
                transformMode = Host.jfu();
    Host.cre = EditorHost.CursorMode.Cross;
                DrawItems();
                Host.cru(EditorHost.ActionKind.Drag);
                {
    var monitor = new DragMonitor(this);
                    monitor.AddKeyInput(new System.EventHandler<SelectionEventArgs2>(OnStateChanged));
                    monitor.AddMouseMove(new System.Windows.Forms.MouseEventHandler(OnClick));
                    monitor.AddDeselect(new System.EventHandler(OnReset));
                    // The first yield hands the monitor to the caller with its handlers attached
                    // before any drag state exists.
                    yield return (monitor);
                    // The loop never ends, so the interaction lasts until the caller stops
                    // enumerating.
                    while (true) {
                        var state = new DragState();
                        state.Owner = this;
                        Host.GetItemSequence().MarkModified();
                        // The mouse location is in view coordinates, so it is converted to
                        // document coordinates before it becomes the start point.
                        var point = Host.GetDocument().ViewPointToDocument(monitor.GetMouseArgs().Location);
                        state.Start = new System.Drawing.PointF(point.X, point.Y);
                        state.End = new System.Drawing.PointF(0, 0);
                        {
    var factory = new ItemListFactory(state.gob);
                            var items = factory();
                            // An empty list skips the batch and the cell refresh, but Host.csc
                            // still runs.
                            if (items.Count > 0) {
                                Host.GetItemSequence().MarkModified();
                                Host.crt((IRenderSink)new RecordBatch(items, Host.cqy.GetActiveValue(), true));
                                settings.RefreshCellValues(true);
                            }
                        }
                        Host.csc();
                        yield return (monitor);
                    }
                }
            }
    }
}
