using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using MsoLib;

internal class ResolverA : CheckBoxControlBase
{
	public static ItemBase ResolveView(EditorHost host)
	{
		return host.coq;
	}
}

internal sealed class ConfirmExitAction : ListEntry
{
	protected override void Execute()
	{
		ItemBase.DisposeSelected(this.owner);
		// Only Compleate goes on to the refresh below. Cancel returns without a message.
		switch (this.owner.__nd6b5d523260e7184915dbd85().akl(true, true))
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
			// Any result not listed here is reported as a version mismatch with an error icon.
			default:
				MessageBox.Show("バージョンが違います。", "図面展開",
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
		}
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
	protected override void Execute()
	{
		// cqm is tried first, and both sources post the same singleLayer event.
		if (this.owner.cqm.__n4684bae880b639ca8476b60d() && this.owner.cqm.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.singleLayer))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.singleLayer));
		}
		else if (this.owner.cqn.__n4684bae880b639ca8476b60d() && this.owner.cqn.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.singleLayer))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.singleLayer));
		}
	}

	internal override bool GetEnabled()
	{
		// Once cqm passes its first check, cqm alone decides the result and cqn is never
		// consulted.
		if (this.owner.cqm.__n4684bae880b639ca8476b60d())
		{
			return this.owner.cqm.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.singleLayer);
		}
		if (this.owner.cqn.__n4684bae880b639ca8476b60d())
		{
			return this.owner.cqn.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.singleLayer);
		}
		return false;
	}

	/// <summary>
	/// The enabled state comes only from GetEnabled, so setting it has no effect.
	/// </summary>
	internal override void SetEnabled(bool value)
	{
	}
}

internal sealed class ShowDialogAction : ListEntry
{
	protected override void Execute()
	{
		ItemBase.DisposeSelected(this.owner);
		AccessCheck.hii();

		// The redraw runs for any dialog result, before the form is disposed.
		using (OptionsForm2 form = new OptionsForm2(this.owner))
		{
			form.ShowDialog();
			this.owner.cru(EditorHost.ActionKind.redraw);
		}
	}
}

internal class ResolverB : ImageButtonControl
{
	public static ListEntry ResolveCommand(EditorHost host)
	{
		return host.coo;
	}
}

internal class ResolverC : CheckBoxControlBase
{
	public static ItemBase ResolveHostView(EditorHost host)
	{
		return host.cpj;
	}
}

internal sealed partial class DragController : ItemBase
{
	private delegate List<IShape> ShapeListSource();


	public PrintPageController Tracker;

	private bool dragging;

	private bool moved;
	
	public DragController(EditorHost c) : base(c, "GSFillingPointRotatePropertyDialog", -1)
	{
		this.Tracker = new PrintPageController(c);
	}
	
	public RectangleF GetBounds()
	{
		return this.Tracker.GetPrintArea();
	}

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
		this.Host.cqi.SetContent(this.Host.cqr);
		this.Host.crt(this.BuildSteps());
	}
	
	private void HandleStateChange(object a, SelectionEventArgs2 e)
	{
		switch (e.Info)
		{
			case SelectionEventArgs2.ItemInfo.stoped:
				this.ResetDrag();
				this.Tracker.UpdatePrintArea();
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			case SelectionEventArgs2.ItemInfo.started:
				// ResetDrag sets the cursor mode back to Normal, so the Drag mode and the dragging
				// flag must be set after it, never before.
				this.ResetDrag();
				this.dragging = true;
				this.Host.cre = EditorHost.CursorMode.Drag;
				this.Host.csh();
				this.Host.csl();
				this.Host.cru(this.Host.jfw());
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			case SelectionEventArgs2.ItemInfo.completed:
				this.dragging = false;
				this.moved = true;
				// The Drag cursor mode is kept after the drag completes, and moved stays true
				// until the next reset.
				this.Host.cre = EditorHost.CursorMode.Drag;   
				this.Host.crr = true;
				this.Host.cru(this.Host.jfw());
				// jfw is mapped through jnq to client coordinates and then through PointToScreen,
				// because Cursor.Position takes screen coordinates.
				Cursor.Position = this.Host.PointToScreen(this.Host.__nd6b5d523260e7184915dbd85().jnq(this.Host.jfw()));
				this.Host.csh();
				this.Host.cru(EditorHost.ActionKind.angleReset);
				return;
			// Position and offset are zeroed before ResetDrag so that jgk reports the origin, and
			// UpdatePrintArea then recomputes the area from zero.
			case SelectionEventArgs2.ItemInfo.nowFontTurn:
				this.Tracker.SetPosition(new PointF(0f, 0f));
				this.Tracker.SetOffset(new PointF(0f, 0f));
				this.ResetDrag();
				this.Tracker.UpdatePrintArea();
				this.Host.cru(EditorHost.ActionKind.redraw);
				return;
			// The area is printed without a redraw.
			case SelectionEventArgs2.ItemInfo.nowFontAdapt:
				this.ResetDrag();
				this.Tracker.Print();
				return;
			default:
				return;
		}
	}
	
	private void ApplyCancelFlags(object a, CommandEventArgs he)
	{
		// While a drag is in progress or has completed without a reset, commands are marked
		// handled. Otherwise they are cancelled.
		if (this.moved || this.dragging)
		{
			he.Handled = true;
			return;
		}
		he.Cancelled = true;
	}
	
	private void CancelOnPaint(object a, CommandEventArgs he)
	{
		this.ResetDrag();
		he.Handled = true;
	}

	private static void MarkUnhandled(object a, CommandEventArgs he)
	{
		he.Cancelled = true;
	}

	private static void MarkHandled(object a, CommandEventArgs he)
	{
		he.Handled = true;
	}
	
	private void HandleReleased(object a, EventArgs e)
	{
		this.Host.csg();
		this.Host.crt(EditorHost.iu.lastOther);
	}
}

internal sealed class ApplyStateAction : ListEntry
{
	protected override void Execute()
	{
		if (this.owner.cqn.__n4684bae880b639ca8476b60d() && this.owner.cqn.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.forcedDraw))
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.forcedDraw));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqn.__n4684bae880b639ca8476b60d() && this.owner.cqn.__n4684bae880b639ca8476b60d(SelectionEventArgs2.ItemInfo.forcedDraw);
	}

	internal override void SetEnabled(bool value)
	{
	}
}

internal sealed class SetAwaitingAction : ListEntry
{
	protected override void Execute()
	{
		if (this.owner.cqr.__n4684bae880b639ca8476b60d())
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.nowFontAdapt));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqr.__n4684bae880b639ca8476b60d();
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
	/// One font shared by every instance, used when ApplyContent receives a null font.
	/// </summary>
	private static Font defaultFont = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));

	protected ContainerItemBase owner;
	
	private bool isModeless;

	private ButtonImageKind captionType;

	private bool isCaptionText;

	private bool isResetValue;
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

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
			// The owner index must lie in [0, Count) of its image list.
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
	
	/// <summary>
	/// The control and its check box are kept the same size.
	/// </summary>
	public void ApplySize(Size a)
	{
		this.Size = a;
		this.checkBox1.Size = a;
	}

	Size IImageButton.__n731dface0629d1fe90860177()
	{
		return this.GetCheckBoxSize();
	}

	void IImageButton.__nce8076d6cb32a5ac94c655e9(Size value)
	{
		this.ApplySize(value);
	}

	Point IImageButton.__nfd564636bc6275f245d87ff1()
	{
		return this.Location;
	}

	void IImageButton.__nce8076d6cb32a5ac94c655e9(Point value)
	{
		this.Location = value;
	}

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
		// Content priority is the given image, then the owner's image list entry, then text. The
		// list entry is used only when the caption is empty and the index is in range: with 3
		// images, index 3 falls back to text.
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
				if (0 <= this.owner.GetIndex() && this.owner.GetIndex() < this.owner.GetImageList().Images.Count)
				{
					index = this.owner.GetIndex();
				}
			}

			if (index < 0)
			{
				if (string.IsNullOrEmpty(caption))
				{
					// Tooltips stay off when the owner's name is already shown as the text, since
					// they would repeat it.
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
				this.captionType = ButtonImageKind.Guide;
			}
		}

		// Modeless buttons are never synced to the owner's selection or enabled state.
		if (!this.isModeless)
		{
			try
			{
				// isResetValue is raised only while Checked is synced from the owner, and finally
				// clears it even if the owner throws.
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

	private void EventDisposed(object sender, EventArgs e)
	{
		this.owner.RemoveSelectionChanged(new EventHandler<EventArgs>(this.Factor_EnabledChanged));
		this.owner.RemoveEnabledChanged(new EventHandler<EventArgs>(this.Check_EnabledChanged));
	}

	public ToggleButtonControl(bool isModeless, ContainerItemBase config, string caption, Font font, Image img) : this()
	{
		this.owner = config;
		this.isModeless = isModeless;

		this.ApplyContent(caption, font, img);
		// Only non-modeless buttons subscribe to owner events, and they unsubscribe on Disposed.
		if (this.isModeless)
		{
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
	protected override void Execute()
	{
		if (this.owner.cqr.__n4684bae880b639ca8476b60d())
		{
			this.owner.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.nowFontTurn));
		}
	}

	internal override bool GetEnabled()
	{
		return this.owner.cqr.__n4684bae880b639ca8476b60d();
	}

	internal override void SetEnabled(bool value)
	{
	}
}
