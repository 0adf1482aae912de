/*
 * Provides editor menu commands, buttons bound to host members, a print-area drag tool and a
 * check-box button that mirrors an owner item. Most ListEntry actions check whether a host member
 * is attached or enabled, then raise a SelectionEventArgs2 through crt or request a redraw through
 * cru. DragController hands the host an endless sequence that yields one DragMonitor. Its mouse
 * handlers move the PrintPageController's area: a press records a start point, a move sets an
 * offset, and a release folds the offset into the position. ToggleButtonControl picks an image, an
 * image-list entry or text for its box, and follows the owner's selection and enabled events, with
 * isResetValue keeping its own updates from activating the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// Binds the base check-box control to host.coq; the false argument makes it non-modeless, so it
/// follows the owner's state.
/// </summary>
internal class ResolverA : CheckBoxControlBase
{
	public ResolverA(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, ResolveView(host), caption, font, img)
	{
	}

	/// <summary>
	/// Static because it is evaluated as a base-constructor argument, before the instance exists.
	/// </summary>
	public static ItemBase ResolveView(EditorHost host)
	{
		return host.coq;
	}
}

internal sealed class ConfirmExitAction : ListEntry
{
	public ConfirmExitAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// Called unconditionally, so it happens even when the sequence check below cancels.
		ItemBase.DisposeSelected(this.owner);
		// Only Compleate reaches the code after the switch; Cancel returns silently, while
		// IG_File, Version and any other value show a message box and return.
		switch (this.owner.GetItemSequence().akl(true, true))
		{
			case ActionKind.Compleate:
				break;
			case ActionKind.Cancel:
				return;
			case ActionKind.IG_File:
				MessageBox.Show("IG_Fileが存在しません。", "図面展開",
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			case ActionKind.Version:
			default:
				MessageBox.Show("バージョンが違います。", "図面展開",
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
		}
		// When jqw() is false the host's csd runs instead of a plain redraw.
		if (!AccessCheck.jqw())
		{
			this.owner.csd();
		}
		else
		{
			this.owner.cru(EditorHost.ActionKind.redraw);
		}
	}
}

internal sealed class SyncStateAction : ListEntry
{
	public SyncStateAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// cqm is tried before cqn, and at most one singleLayer event is raised even if both
		// qualify.
		if (this.owner.cqm.IsAttached() && this.owner.cqm.IsEnabledFor(SelectionEventArgs2.ItemInfo.singleLayer))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.singleLayer));
		}
		else if (this.owner.cqn.IsAttached() && this.owner.cqn.IsEnabledFor(SelectionEventArgs2.ItemInfo.singleLayer))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.singleLayer));
		}
	}

	/// <summary>
	/// An attached cqm decides the result alone; cqn is consulted only when cqm is not attached.
	/// </summary>
	internal override bool GetEnabled()
	{
		if (this.owner.cqm.IsAttached())
		{
			return this.owner.cqm.IsEnabledFor(SelectionEventArgs2.ItemInfo.singleLayer);
		}
		if (this.owner.cqn.IsAttached())
		{
			return this.owner.cqn.IsEnabledFor(SelectionEventArgs2.ItemInfo.singleLayer);
		}
		return false;
	}

	/// <summary>
	/// Ignores the value; the enabled state is recomputed from the host on every GetEnabled call.
	/// </summary>
	internal override void SetEnabled(bool value)
	{
	}
}

internal sealed class ShowDialogAction : ListEntry
{
	public ShowDialogAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// The modal dialog blocks until closed; the redraw then runs before the using block
		// disposes the form.
		ItemBase.DisposeSelected(this.owner);
		AccessCheck.hii();

		using (OptionsForm2 form = new OptionsForm2(this.owner))
		{
			form.ShowDialog();
			this.owner.cru(EditorHost.ActionKind.redraw);
		}
	}
}

/// <summary>
/// Binds the base image button to the command entry host.coo, non-modeless.
/// </summary>
internal class ResolverB : ImageButtonControl
{
	public ResolverB(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, ResolveCommand(host), caption, font, img)
	{
	}

	public static ListEntry ResolveCommand(EditorHost host)
	{
		return host.coo;
	}
}

/// <summary>
/// Binds the base check-box control to host.cpj, non-modeless.
/// </summary>
internal class ResolverC : CheckBoxControlBase
{
	public ResolverC(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, ResolveHostView(host), caption, font, img)
	{
	}

	public static ItemBase ResolveHostView(EditorHost host)
	{
		return host.cpj;
	}
}

internal sealed partial class DragController : ItemBase
{
	private delegate List<IShape> ShapeListSource();


	/// <summary>
	/// Holds the print area's committed position and its in-progress drag offset; GetBounds reports
	/// its print area.
	/// </summary>
	public PrintPageController Tracker;

	/// <summary>
	/// True from a left press until release or cancel; moved is true from a completed drag until
	/// the next ResetDrag. ApplyCancelFlags reads both.
	/// </summary>
	private bool dragging;

	private bool moved;

	/// <summary>
	/// Stored in document coordinates so that move deltas are computed in the same space as the
	/// tracker.
	/// </summary>
	private PointF dragStart;
	
	public DragController(EditorHost c) : base(c, "GSFillingPointRotatePropertyDialog", -1)
	{
		this.Tracker = new PrintPageController(c);
	}
	
	public RectangleF GetBounds()
	{
		return this.Tracker.GetPrintArea();
	}

	/// <summary>
	/// Returns to idle: clears both flags, restores the normal cursor, clears crr and passes the
	/// committed position to jgk.
	/// </summary>
	private void ResetDrag()
	{
		this.dragging = false;
		this.moved = false;
		this.Host.cre = EditorHost.CursorMode.Normal; 
		this.Host.crr = false;
		this.Host.csi();
		this.Host.jgk(this.Tracker.GetPosition());
	}

	protected override void Apply()
	{
		// Content is set and the print area refreshed before the step sequence is handed to crt.
		this.Host.cqi.SetContent(this.Host.cqr);
		this.Tracker.UpdatePrintArea();
		this.Host.crt(this.BuildSteps());
	}

	/// <summary>
	/// The tool's step, repeated while it is active: the print area is dragged through the option
	/// strip's events, and undo and redo are answered by the handlers below.
	/// </summary>
	private IEnumerable<IEventHub> BuildSteps()
	{
		// Because this is an iterator, ResetDrag and the handler wiring run only when enumeration
		// begins, not when BuildSteps is called.
		this.ResetDrag();
		DragMonitor monitor = new DragMonitor(this);
		monitor.AddMouseDown(new MouseEventHandler(this.HandleMouseDown));
		monitor.AddMouseMove(new MouseEventHandler(this.HandleMouseMove));
		monitor.AddMouseUp(new MouseEventHandler(this.HandleMouseUp));
		monitor.AddKeyInput(new EventHandler<SelectionEventArgs2>(this.HandleStateChange));
		monitor.AddBeforeUndo(new EventHandler<CommandEventArgs>(this.ApplyCancelFlags));
		monitor.AddBeforeRedo(new EventHandler<CommandEventArgs>(this.CancelOnPaint));
		monitor.AddBeforeCut(new EventHandler<CommandEventArgs>(DragController.MarkUnhandled));
		monitor.AddBeforePaste(new EventHandler<CommandEventArgs>(DragController.MarkHandled));
		monitor.AddDeselect(new EventHandler(this.HandleReleased));
		// Never ends on its own and yields the same monitor each time; whoever enumerates decides
		// when to stop.
		while (true)
		{
			yield return monitor;
		}
	}
	
	/// <summary>
	/// Receives key-input events from the monitor and also synthetic calls from the mouse handlers.
	/// </summary>
	private void HandleStateChange(object a, SelectionEventArgs2 e)
	{
		switch (e.Info)
		{
			case SelectionEventArgs2.ItemInfo.stoped:
				this.ResetDrag();
				this.Tracker.UpdatePrintArea();
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			// ResetDrag runs first so moved is cleared; dragging is set only afterwards.
			case SelectionEventArgs2.ItemInfo.started:
				this.ResetDrag();
				this.dragging = true;
				this.Host.cre = EditorHost.CursorMode.Drag;
				this.Host.csh();
				this.Host.csl();
				this.Host.cru(this.Host.jfw());
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			// Leaves moved true so a following undo is consumed by ApplyCancelFlags; the system
			// cursor jumps to the screen point of jfw().
			case SelectionEventArgs2.ItemInfo.completed:
				this.dragging = false;
				this.moved = true;
				this.Host.cre = EditorHost.CursorMode.Drag;   
				this.Host.crr = true;
				this.Host.cru(this.Host.jfw());
				Cursor.Position = this.Host.PointToScreen(this.Host.GetDocument().ToRoundedViewPoint(this.Host.jfw()));
				this.Host.csh();
				this.Host.cru(EditorHost.ActionKind.angleReset);
				return;
			// Zeroes both position and offset, returning the area to the origin, then resets and
			// redraws.
			case SelectionEventArgs2.ItemInfo.nowFontTurn:
				this.Tracker.SetPosition(new PointF(0f, 0f));
				this.Tracker.SetOffset(new PointF(0f, 0f));
				this.ResetDrag();
				this.Tracker.UpdatePrintArea();
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			// Only resets the drag state and prints through the tracker; nothing here redraws.
			case SelectionEventArgs2.ItemInfo.nowFontAdapt:
				this.ResetDrag();
				this.Tracker.Print();
				return;
			default:
				return;
		}
	}
	
	/// <summary>
	/// A left press starts dragging the print area; the right button puts it back where the drag
	/// started.
	/// </summary>
	private void HandleMouseDown(object a, MouseEventArgs e)
	{
		// Left must be the only button; the right-button test below is a bit-mask check, so it
		// also matches combined presses.
		if (e.Button == MouseButtons.Left)
		{
			this.dragStart = this.Host.GetDocument().ViewPointToDocument(e.Location);
			this.HandleStateChange(a, new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.started));
		}
		else if ((e.Button & MouseButtons.Right) == MouseButtons.Right && this.dragging)
		{
			// Zeroing the offset before stopping puts the area back at its committed position.
			this.Tracker.SetOffset(new PointF(0f, 0f));
			this.HandleStateChange(a, new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.stoped));
		}
	}

	/// <summary>
	/// While dragging, the area's centre (position − offset) follows the pointer.
	/// </summary>
	private void HandleMouseMove(object a, MouseEventArgs e)
	{
		// Moves with no active drag are ignored.
		if (!this.dragging)
		{
			return;
		}
		PointF point = this.Host.GetDocument().ViewPointToDocument(e.Location);
		// Offset is start minus pointer; start (10,10) and pointer (14,7) give offset (-4,3), so
		// the shown centre becomes position + (4,-3), moving with the pointer.
		this.Tracker.SetOffset(new PointF(this.dragStart.X - point.X, this.dragStart.Y - point.Y));
		this.Tracker.UpdatePrintArea();
		this.Host.jgk(new PointF(this.Tracker.GetPosition().X - this.Tracker.GetOffset().X, this.Tracker.GetPosition().Y - this.Tracker.GetOffset().Y));
		this.Host.cru(EditorHost.ActionKind.redraw);
	}

	/// <summary>
	/// Releasing the left button keeps the area where it was dragged to.
	/// </summary>
	private void HandleMouseUp(object a, MouseEventArgs e)
	{
		// A release of any other button, or with no drag active, changes nothing.
		if (e.Button != MouseButtons.Left || !this.dragging)
		{
			return;
		}
		PointF offset = this.Tracker.GetOffset();
		// Commits the drag: position (5,5) with offset (-4,3) becomes (9,2), and the offset is
		// zeroed so the shown point does not jump.
		this.Tracker.SetPosition(new PointF(this.Tracker.GetPosition().X - offset.X, this.Tracker.GetPosition().Y - offset.Y));
		this.Tracker.SetOffset(new PointF(0f, 0f));
		this.Host.jgk(this.Tracker.GetPosition());
		this.HandleStateChange(a, new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.completed));
	}

	/// <summary>
	/// During or after a drag the undo is consumed as handled; otherwise it is cancelled.
	/// </summary>
	private void ApplyCancelFlags(object a, CommandEventArgs he)
	{
		if (this.moved || this.dragging)
		{
			he.Handled = true;
			return;
		}
		he.Cancelled = true;
	}
	
	/// <summary>
	/// A redo clears the drag state and is always handled.
	/// </summary>
	private void CancelOnPaint(object a, CommandEventArgs he)
	{
		this.ResetDrag();
		he.Handled = true;
	}

	/// <summary>
	/// Cut is always cancelled and paste always handled; both ignore tool state, so they are
	/// static.
	/// </summary>
	private static void MarkUnhandled(object a, CommandEventArgs he)
	{
		he.Cancelled = true;
	}

	private static void MarkHandled(object a, CommandEventArgs he)
	{
		he.Handled = true;
	}
	
	/// <summary>
	/// When the tool is deselected, csg runs and crt receives lastOther.
	/// </summary>
	private void HandleReleased(object a, EventArgs e)
	{
		this.Host.csg();
		this.Host.crt(EditorHost.iu.lastOther);
	}
}

internal sealed class ApplyStateAction : ListEntry
{
	public ApplyStateAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// Only cqn is consulted; GetEnabled applies the same test so the command is enabled
		// exactly when Execute would raise forcedDraw.
		if (this.owner.cqn.IsAttached() && this.owner.cqn.IsEnabledFor(SelectionEventArgs2.ItemInfo.forcedDraw))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.forcedDraw));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqn.IsAttached() && this.owner.cqn.IsEnabledFor(SelectionEventArgs2.ItemInfo.forcedDraw);
	}

	internal override void SetEnabled(bool value)
	{
	}
}

internal sealed class SetAwaitingAction : ListEntry
{
	public SetAwaitingAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// Raises nowFontAdapt, the value HandleStateChange above answers by printing, only while
		// cqr is attached.
		if (this.owner.cqr.IsAttached())
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.nowFontAdapt));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqr.IsAttached();
	}

	internal override void SetEnabled(bool value)
	{
	}
}

internal abstract partial class ToggleButtonControl : UserControl, IImageButton
{
	private System.ComponentModel.IContainer components;
	
	private CheckBox checkBox1;
	
	private ToolTip toolTip1;

	/// <summary>
	/// A single Font shared by every instance and used whenever ApplyContent receives a null font.
	/// </summary>
	private static Font defaultFont = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));

	protected ContainerItemBase owner;
	
	/// <summary>
	/// When true the box neither reflects nor changes the owner's state, and no owner events are
	/// subscribed.
	/// </summary>
	private bool isModeless;

	private ButtonImageKind captionType;

	/// <summary>
	/// Enables the hover tooltip; false only when the box text already is the owner's name.
	/// </summary>
	private bool isCaptionText;

	/// <summary>
	/// Set while code assigns Checked so that CheckedChanged does not treat it as a user click.
	/// </summary>
	private bool isResetValue;
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The placeholder text is replaced by ApplyContent, and the final ApplySize resizes both
	/// control and box to 54x42, overriding the 46x36 set above.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.checkBox1 = new System.Windows.Forms.CheckBox();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.SuspendLayout();
		this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
		this.checkBox1.Location = new System.Drawing.Point(0, 0);
		this.checkBox1.Name = "checkBox1";
		this.checkBox1.Size = new System.Drawing.Size(46, 36);
		this.checkBox1.TabIndex = 1;
		this.checkBox1.Text = "あああ";
		this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.checkBox1.UseVisualStyleBackColor = true;
		this.checkBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
		this.checkBox1.MouseEnter += new System.EventHandler(this.Check_MouseEnter);
		this.checkBox1.MouseLeave += new System.EventHandler(this.Check_MouseLeave);
		this.toolTip1.AutoPopDelay = 5000;
		this.toolTip1.InitialDelay = 0;
		this.toolTip1.ReshowDelay = 100;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.checkBox1);
		this.Name = "支点の設定";
		this.ApplySize(new System.Drawing.Size(54, 42));
		this.ResumeLayout(false);
	}

	public string Caption
	{
		get
		{
			return this.owner.GetName();
		}
	}
	
	public bool IsImageFunction
	{
		get
		{
			// True when the owner's index lies within its image list; index 2 with three images is
			// true, -1 is false.
			return 0 <= this.owner.GetIndex() && this.owner.GetIndex() < this.owner.GetImageList().Images.Count;
		}
	}
	
	public ButtonImageKind CaptionType
	{
		get
		{
			return this.captionType;
		}
	}

	public Size GetCheckBoxSize()
	{
		return this.checkBox1.Size;
	}
	
	public void ApplySize(Size a)
	{
		this.Size = a;
		this.checkBox1.Size = a;
	}

	Size IImageButton.GetSize()
	{
		return this.GetCheckBoxSize();
	}

	void IImageButton.SetItemSize(Size value)
	{
		this.ApplySize(value);
	}

	Point IImageButton.GetLocation()
	{
		return this.Location;
	}

	void IImageButton.SetItemLocation(Point value)
	{
		this.Location = value;
	}

	string IImageButton.GetCaption()
	{
		return this.Caption;
	}

	ButtonImageKind IImageButton.GetImageKind()
	{
		return this.CaptionType;
	}

	bool IImageButton.CanUseDefault()
	{
		return this.IsImageFunction;
	}

	void IImageButton.SetContent(string caption, Font font, Image img)
	{
		this.ApplyContent(caption, font, img);
	}

	/// <summary>
	/// Priority is an explicit image, then an image-list entry, then text.
	/// </summary>
	public void ApplyContent(string caption, Font font, Image img)
	{
		this.checkBox1.AutoSize = false;
		if (font == null)
		{
			this.checkBox1.Font = ToggleButtonControl.defaultFont;
		}
		else
		{
			this.checkBox1.Font = font;
		}
		if (img != null)
		{
			this.isCaptionText = true;
			this.checkBox1.FlatStyle = FlatStyle.Standard;
			this.checkBox1.Text = string.Empty;
			this.checkBox1.ImageList = null;
			this.checkBox1.Image = img;
			this.captionType = ButtonImageKind.Image;
		}
		else
		{
			int index = -1;
			if (string.IsNullOrEmpty(caption))
			{
				// The image list is used only when no caption was given, so a caption always wins
				// over the owner's index.
				if (0 <= this.owner.GetIndex() && this.owner.GetIndex() < this.owner.GetImageList().Images.Count)
				{
					index = this.owner.GetIndex();
				}
			}

			if (index < 0)
			{
				if (string.IsNullOrEmpty(caption))
				{
					this.isCaptionText = false;
					caption = this.owner.GetName();
				}
				else
				{
					this.isCaptionText = true;
				}
				this.checkBox1.ImageList = null;
				this.checkBox1.Image = null;
				this.checkBox1.Text = caption;
				this.captionType = ButtonImageKind.Text;
			}
			else
			{
				this.isCaptionText = true;
				this.checkBox1.FlatStyle = FlatStyle.Standard;
				this.checkBox1.Text = string.Empty;
				this.checkBox1.Image = null;
				this.checkBox1.ImageList = this.owner.GetImageList();
				this.checkBox1.ImageIndex = index;
				this.captionType = ButtonImageKind.ImageList;
			}
		}

		// Modeless boxes skip this, so they keep whatever check state they had.
		if (!this.isModeless)
		{
			try
			{
				this.isResetValue = true;
				this.checkBox1.Checked = this.owner.IsItemSelected();
				this.checkBox1.Enabled = this.owner.IsEnabled();
			}
			finally
			{
				this.isResetValue = false;
			}
		}
	}

	/// <summary>
	/// A click toggles the owner's selection; the box then shows the owner's state.
	/// </summary>
	private void CheckBox1_CheckedChanged(object sender, EventArgs e)
	{
		if (this.isResetValue || this.isModeless)
		{
			return;
		}
		// After activation the box re-reads the owner's selection, so a refused activation snaps
		// the box back.
		this.owner.TryActivate();
		this.Factor_EnabledChanged(sender, e);
	}

	/// <summary>
	/// Follows the owner's selection.
	/// </summary>
	private void Factor_EnabledChanged(object sender, EventArgs e)
	{
		try
		{
			this.isResetValue = true;
			this.checkBox1.Checked = this.owner.IsItemSelected();
		}
		finally
		{
			this.isResetValue = false;
		}
	}

	private void Check_EnabledChanged(object sender, EventArgs e)
	{
		this.checkBox1.Enabled = this.owner.IsEnabled();
	}

	private void Check_MouseLeave(object sender, EventArgs e)
	{
		if (this.isCaptionText)
		{
			this.toolTip1.Active = false;
		}
	}

	private void Check_MouseEnter(object sender, EventArgs e)
	{
		if (this.isCaptionText)
		{
			this.toolTip1.Active = true;
			this.toolTip1.Show(this.owner.GetName(), this.checkBox1);
		}
	}

	/// <summary>
	/// Undoes the subscriptions the constructor adds for non-modeless instances.
	/// </summary>
	private void EventDisposed(object sender, EventArgs e)
	{
		this.owner.RemoveSelectionChanged(new EventHandler<EventArgs>(this.Factor_EnabledChanged));
		this.owner.RemoveEnabledChanged(new EventHandler<EventArgs>(this.Check_EnabledChanged));
	}

	/// <summary>
	/// Builds the child controls; the public constructor chains here so checkBox1 exists before
	/// ApplyContent runs.
	/// </summary>
	private ToggleButtonControl()
	{
		this.InitializeComponent();
	}

	public ToggleButtonControl(bool isModeless, ContainerItemBase config, string caption, Font font, Image img) : this()
	{
		this.owner = config;
		this.isModeless = isModeless;

		this.ApplyContent(caption, font, img);
		if (this.isModeless)
		{
			// This assignment is not guarded, but CheckBox1_CheckedChanged returns early for
			// modeless boxes.
			this.checkBox1.Checked = false;
		}
		else
		{
			this.owner.AddSelectionChanged(new EventHandler<EventArgs>(this.Factor_EnabledChanged));
			this.owner.AddEnabledChanged(new EventHandler<EventArgs>(this.Check_EnabledChanged));
			this.Disposed += this.EventDisposed;
		}
	}
}

internal sealed class ResetStateAction : ListEntry
{
	public ResetStateAction(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		// Raises nowFontTurn, which HandleStateChange answers by moving the area back to the
		// origin, only while cqr is attached.
		if (this.owner.cqr.IsAttached())
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.nowFontTurn));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqr.IsAttached();
	}

	internal override void SetEnabled(bool value)
	{
	}
}
