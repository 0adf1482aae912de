/*
 * Drives one mouse session as an endless sequence. The first step opens a session on the host,
 * wires the tool's handlers to a new DragMonitor and yields it. Each later step maps the monitor's
 * mouse location into document coordinates, picks one action for that point and yields the same
 * monitor again. The sequence never ends by itself, so the consumer decides when to stop pulling,
 * and Dispose has nothing to release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class InteractionTool : ItemBase
{
	private sealed partial class InteractionStepper : IEnumerable<IEventHub>, IEnumerator<IEventHub>, IEnumerable, IEnumerator, IDisposable
	{
		private IEventHub current;

		private int state;

		private int initialThreadId;

		public InteractionTool owner;

		/// <summary>
		/// The monitor is created on the first step and reused by every later one, so every yielded
		/// value is this one object.
		/// </summary>
		private DragMonitor monitor;

		private PointF point;

		[DebuggerHidden]
		public InteractionStepper(int initialState)
		{
			state = initialState;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		IEventHub IEnumerator<IEventHub>.Current
		{
			get { return current; }
		}

		object IEnumerator.Current
		{
			get { return current; }
		}

		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// The first enumeration on the creating thread uses this stepper; any other gets a fresh
		/// one for the same tool.
		/// </summary>
		IEnumerator<IEventHub> IEnumerable<IEventHub>.GetEnumerator()
		{
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				return this;
			}
			InteractionStepper stepper = new InteractionStepper(0);
			stepper.owner = owner;
			return stepper;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<IEventHub>)this).GetEnumerator();
		}

		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
			// This case covers -1 and any unclaimed state, so a stepper not yet taken through
			// GetEnumerator, or one whose step threw, returns false.
			default:
				return false;
			case 0:
				state = -1;
				owner.Host.BeginSession();
				monitor = new DragMonitor(owner);
				// Mouse move, mouse up, key input, the four command hooks and deselect each route
				// to a method of the owning tool, which then handles those events between steps.
				monitor.AddMouseMove(new MouseEventHandler(owner.TrackDrag));
				monitor.AddMouseUp(new MouseEventHandler(owner.ShowContextMenu));
				monitor.AddKeyInput(new EventHandler<SelectionEventArgs2>(owner.HandleCommand));
				monitor.AddBeforeUndo(new EventHandler<CommandEventArgs>(owner.QueryCanCopy));
				monitor.AddBeforeRedo(new EventHandler<CommandEventArgs>(owner.ExecuteCopy));
				monitor.AddBeforeCut(new EventHandler<CommandEventArgs>(owner.QueryCanPaste));
				monitor.AddBeforePaste(new EventHandler<CommandEventArgs>(owner.QueryCanDelete));
				monitor.AddDeselect(new EventHandler(owner.EndSession));
				owner.FinishOperation(true);
				current = monitor;
				state = 1;
				return true;
			// States 1 and 2 resume identically; both lead to the per-step handling below.
			case 1:
				state = -1;
				break;
			case 2:
				state = -1;
				break;
			}
			// The monitor's location is converted from view to document coordinates; DragItems and
			// SelectInRectangle also receive the raw location.
			point = owner.Host.GetDocument().ViewPointToDocument(monitor.GetMouseArgs().Location);
			// The branches are tested in order and only the first match runs: locked input, then a
			// nonzero cre, then a horizontal or vertical layout, otherwise a hit test.
			if (owner.inputLocked)
			{
				owner.Host.crt(new PointRange(owner.Host.jfw(), point));
				owner.FinishOperation(true);
			}
			else if (owner.Host.cre != 0)
			{
				owner.EndDrag(false, point);
				owner.FinishOperation(true);
			}
			else if (owner.Host.GetProject().Layout == Project.PaperLayout.Horizontal || owner.Host.GetProject().Layout == Project.PaperLayout.Vertical)
			{
				if (owner.Host.crv(owner.selectionRect))
				{
					if (owner.Host.GetProject().Layout == Project.PaperLayout.Horizontal)
					{
						owner.DragItems(monitor.GetMouseArgs().Location, point, false);
					}
					else
					{
						owner.SelectInRectangle(monitor.GetMouseArgs().Location, point, false);
					}
					owner.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622427593));
				}
				else
				{
					if (owner.selectionRect == null)
					{
						// The selection shape is created once, on first need, as a four-point path
						// and kept on the tool for later steps.
						owner.selectionRect = new PathShape(Color.Empty, new PointF[4], true);
					}
					// All four points start at the same document point, giving a shape of zero
					// size.
					owner.selectionRect.GetBasePath()[0] = point;
					owner.selectionRect.GetBasePath()[1] = point;
					owner.selectionRect.GetBasePath()[2] = point;
					owner.selectionRect.GetBasePath()[3] = point;
					owner.Host.crx(owner.selectionRect);
					owner.Host.cru(EditorHost.ActionKind.Select);
					owner.Host.jga();
					if (owner.Host.cqm.GetCheckedState())
					{
						owner.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622427536));
					}
					else
					{
						owner.Host.StatusBar.ShowMessage(StringResourceLoader.LookupString(-622427493));
					}
				}
			}
			else
			{
				owner.HitTestItems(monitor, point);
			}
			current = monitor;
			// Every step ends at state 2, so the next MoveNext runs this block again.
			state = 2;
			return true;
		}
	}
}
