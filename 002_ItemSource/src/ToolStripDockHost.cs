/*
 * Hosts one IDisplayState content to the right of a 10-pixel grip and lets the user drag the
 * owning tool strip between a top and a bottom ToolStripPanel. SetContent swaps the shown content,
 * SetWidth and SetHeight resize the host and ask the content to relayout, and TryHandleItem and
 * HandleItem forward items to the content. A left press in the grip starts a drag, mouse moves
 * either rejoin the owner strip into a panel or draw a dashed frame, and release ends the drag.
 * SetOwner, SetTopPanel and SetBottomPanel must be called before a drag, since the move handler
 * dereferences them unchecked.
 */
using System;
using System.Collections.Generic;
using DateTime = System.DateTime;
using Exception = System.Exception;
using System.Windows.Forms;
using System.Drawing;


internal sealed partial class ToolStripDockHost : UserControl
{
	#nullable enable annotations
	private global::System.ComponentModel.IContainer? components = null;
	#nullable restore annotations

	private PictureBox gripPictureBox;

	public ImageList GripImages;

	private EditorHost editorHost;

	/// <summary>
	/// Its Owner is the tool strip that dragging moves between panels.
	/// </summary>
	private AutoSizeHost ownerHost;

	private IDisplayState content;

	private bool dragging = false;

	/// <summary>
	/// Screen rectangle last drawn with a reversible frame; Width 0 means none is on screen, and
	/// redrawing the same rectangle erases it.
	/// </summary>
	private Rectangle dragFrame;

	private ToolStripPanel topPanel;

	private ToolStripPanel bottomPanel;

	/// <summary>
	/// Created on first use by MoveOwnerInto and reused for later sorts.
	/// </summary>
	private static Comparison<Control> locationComparison;

	private ToolStripDockHost()
	{
		InitializeComponent();
	}

	public ToolStripDockHost(EditorHost editorHost)
		: this()
	{
		this.editorHost = editorHost;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components!.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(ToolStripDockHost));
		gripPictureBox = new System.Windows.Forms.PictureBox();
		GripImages = new System.Windows.Forms.ImageList(components);
		((global::System.ComponentModel.ISupportInitialize)gripPictureBox).BeginInit();
		SuspendLayout();
		gripPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
		gripPictureBox.Enabled = false;
		gripPictureBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("test_mode1.Image")));
		gripPictureBox.Location = new System.Drawing.Point(0, 0);
		gripPictureBox.Name = "ch_ts_icon";
		gripPictureBox.Size = new System.Drawing.Size(10, 47);
		gripPictureBox.TabIndex = 0;
		gripPictureBox.TabStop = false;
		GripImages.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(componentResourceManager.GetObject("ch_ts_icon.ImageStream")));
		GripImages.TransparentColor = global::System.Drawing.Color.Fuchsia;
		GripImages.Images.SetKeyName(0, "");
		GripImages.Images.SetKeyName(1, "");
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(gripPictureBox);
		Name = "ch_ts_icon";
		base.Size = new System.Drawing.Size(1516, 50);
		MouseDown += new System.Windows.Forms.MouseEventHandler(OnGripMouseDown);
		MouseLeave += new global::System.EventHandler(OnGripMouseLeave);
		MouseMove += new System.Windows.Forms.MouseEventHandler(OnGripMouseMove);
		MouseUp += new System.Windows.Forms.MouseEventHandler(OnGripMouseUp);
		((global::System.ComponentModel.ISupportInitialize)gripPictureBox).EndInit();
		ResumeLayout(false);
	}

	internal void SetOwner(AutoSizeHost toolbarPanel)
	{
		ownerHost = toolbarPanel;
	}

	public void SetWidth(int width)
	{
		base.Width = width;
		if (content != null)
		{
			content.Relayout();
		}
	}

	public void SetHeight(int height)
	{
		base.Height = height;
		if (content != null)
		{
			content.Relayout();
		}
	}

	/// <summary>
	/// The outgoing content gets Activate before being replaced; content that is not a UserControl
	/// is stored but never added or presented.
	/// </summary>
	public void SetContent(IDisplayState container)
	{
		if (content == container)
		{
			return;
		}
		if (content != null)
		{
			content.Activate();
		}
		content = container;
		// Clearing drops the old content, so the grip is re-added first and the new content fills
		// the area right of its 10 pixels.
		Controls.Clear();
		Controls.Add(gripPictureBox);
		System.Windows.Forms.UserControl? userControl = container as System.Windows.Forms.UserControl;
		if (userControl != null)
		{
			userControl!.Location = new System.Drawing.Point(10, 0);
			userControl!.Size = new System.Drawing.Size(base.Width - 10, base.Height);
			Controls.Add(userControl);
			container.Present();
		}
	}

	public bool TryHandleItem(SelectionEventArgs2.ItemInfo item)
	{
		if (content == null)
		{
			return false;
		}
		return content.IsEnabledFor(item);
	}

	public void HandleItem(SelectionEventArgs2.ItemInfo item, bool useLayout)
	{
		if (content == null)
		{
			return;
		}
		content.SetEnabledFor(item, useLayout);
	}

	public ToolStripPanel GetTopPanel()
	{
		return topPanel;
	}

	public void SetTopPanel(ToolStripPanel panel)
	{
		topPanel = panel;
	}

	public ToolStripPanel GetBottomPanel()
	{
		return bottomPanel;
	}

	public void SetBottomPanel(ToolStripPanel panel)
	{
		bottomPanel = panel;
	}

	private void OnGripMouseMove(object sender, MouseEventArgs e)
	{
		// Each move first erases the frame drawn by the previous move.
		if (dragging)
		{
			if (dragFrame.Width != 0)
			{
				ControlPaint.DrawReversibleFrame(dragFrame, Color.LightGray, FrameStyle.Dashed);
			}
			dragFrame.Width = 0;
			// Panel that currently holds the owner strip, used to ignore the owner's own bottom
			// edge as a drop point.
			ToolStripPanel toolStripPanel = ownerHost.Owner.Parent as ToolStripPanel;
			Control control = sender as Control;
			Point point = control.PointToScreen(e.Location);
			bool flag = false;
			Point point2 = GetTopPanel().PointToClient(point);
			// Accepts the pointer within 2 pixels above or below the panel; for a 50-pixel panel,
			// client Y from -2 to 52.
			if (-2 <= point2.Y && point2.Y <= GetTopPanel().Height + 2 && 0 <= point2.X && point2.X <= GetTopPanel().Width)
			{
				foreach (Control item in GetTopPanel().Controls)
				{
					Control control3 = item;
					// Matches the pointer within 2 pixels of another strip's top edge; in the
					// owner's own panel, a pointer near the owner's bottom is skipped.
					if (!control3.Equals(ownerHost.Owner) && control3.Top - 2 <= point2.Y && point2.Y <= control3.Top + 2 && (!GetTopPanel().Equals(toolStripPanel) || ownerHost.Owner.Bottom - 2 > point2.Y || point2.Y > ownerHost.Owner.Bottom + 2))
					{
						MoveOwnerInto(GetTopPanel(), control3);
						flag = true;
						break;
					}
				}
				// With no strip matched, a pointer near the panel's bottom edge appends the owner
				// below all strips.
				if (!flag && GetTopPanel().Height - 2 <= point2.Y && (!GetTopPanel().Equals(toolStripPanel) || ownerHost.Owner.Bottom + 2 < point2.Y))
				{
					MoveOwnerInto(GetTopPanel(), null);
					flag = true;
				}
			}
			point2 = GetBottomPanel().PointToClient(point);
			if (-2 <= point2.Y && point2.Y <= GetBottomPanel().Height + 2 && 0 <= point2.X && point2.X <= GetBottomPanel().Width)
			{
				foreach (Control control4 in GetBottomPanel().Controls)
				{
					if (!control4.Equals(ownerHost.Owner) && control4.Top - 2 <= point2.Y && point2.Y <= control4.Top + 2 && (!GetBottomPanel().Equals(toolStripPanel) || ownerHost.Owner.Bottom - 2 > point2.Y || point2.Y > ownerHost.Owner.Bottom + 2))
					{
						MoveOwnerInto(GetBottomPanel(), control4);
						flag = true;
						break;
					}
				}
				if (!flag && GetBottomPanel().Height - 2 <= point2.Y && (!GetBottomPanel().Equals(toolStripPanel) || ownerHost.Owner.Bottom + 2 < point2.Y))
				{
					MoveOwnerInto(GetBottomPanel(), null);
					flag = true;
				}
			}
			if (flag)
			{
				// After a join the cursor jumps vertically to the owner's new middle, keeping the
				// pointer over the strip.
				Point point3 = ownerHost.Owner.PointToScreen(new Point(0, ownerHost.Owner.Height / 2));
				Point position = Cursor.Position;
				Cursor.Position = new Point(position.X, point3.Y);
			}
			else
			{
				Point point4 = ownerHost.Owner.PointToScreen(new Point(e.X, e.Y));
				Rectangle rectangle = ownerHost.Owner.RectangleToScreen(new Rectangle(e.X - 5, e.Y - ownerHost.Owner.Height / 2, ownerHost.Owner.Width, ownerHost.Owner.Height));
				Rectangle rectangle2 = GetTopPanel().RectangleToScreen(new Rectangle(0, 0, GetTopPanel().Width, GetTopPanel().Height));
				// The frame is only drawn when the pointer lies outside both panels; it has the
				// owner's size, starts 5 pixels left of the pointer and is centred on it
				// vertically.
				if (point4.X < rectangle2.Left || point4.X > rectangle2.Right || point4.Y < rectangle2.Top || point4.Y > rectangle2.Bottom)
				{
					rectangle2 = GetBottomPanel().RectangleToScreen(new Rectangle(0, 0, GetBottomPanel().Width, GetBottomPanel().Height));
					if (point4.X < rectangle2.Left || point4.X > rectangle2.Right || point4.Y < rectangle2.Top || point4.Y > rectangle2.Bottom)
					{
						dragFrame = rectangle;
						ControlPaint.DrawReversibleFrame(dragFrame, Color.LightGray, FrameStyle.Dashed);
					}
				}
			}
		}
		else if (GetTopPanel() != null && GetBottomPanel() != null)
		{
			// Outside a drag, the move cursor shows only over the 10-pixel grip, and only once
			// both panels are set.
			if (e.X <= 10)
			{
				Cursor = Cursors.SizeAll;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Rebuilds the panel: the other controls are taken out, their rows are closed up, and they are
	/// rejoined with the owner inserted at the target's row or appended below.
	/// </summary>
	private void MoveOwnerInto(ToolStripPanel panel, Control target)
	{
		List<Control> list = new List<Control>();
		foreach (Control item in panel.Controls)
		{
			Control control = item;
			if (!ownerHost.Owner.Equals(control))
			{
				list.Add(control);
			}
		}
		panel.Controls.Clear();
		if (list.Count == 0)
		{
			panel.Join(ownerHost.Owner, 0, 0);
			return;
		}
		list.Sort(locationComparison ?? (locationComparison = new Comparison<Control>(CompareByLocation)));
		int num = 0;
		int num2 = 0;
		foreach (Control item2 in list)
		{
			// Removes vertical gaps: strips at Y 0 and Y 40, each 25 high, end at Y 0 and 25, and
			// anything after shifts up by 15.
			item2.Location = new Point(item2.Location.X, item2.Location.Y - num);
			if (num2 < item2.Location.Y)
			{
				num += item2.Location.Y - num2;
				item2.Location = new Point(item2.Location.X, num2);
			}
			if (num2 < item2.Bottom)
			{
				num2 = item2.Bottom;
			}
		}
		bool flag = false;
		num2 = 0;
		foreach (Control item3 in list)
		{
			// The first strip on the target's row triggers the insertion; it and all later strips
			// move down by the owner's height.
			if (!flag && target != null && item3.Location.Y == target.Location.Y)
			{
				panel.Join(ownerHost.Owner, 0, target.Location.Y);
				flag = true;
			}
			if (flag)
			{
				panel.Join(item3 as ToolStrip, item3.Location.X, item3.Location.Y + ownerHost.Owner.Height);
				continue;
			}
			if (num2 < item3.Bottom)
			{
				num2 = item3.Bottom;
			}
			panel.Join(item3 as ToolStrip, item3.Location.X, item3.Location.Y);
		}
		// When target is null or its row was not found, the owner goes below the lowest strip.
		if (!flag)
		{
			panel.Join(ownerHost.Owner, 0, num2);
		}
	}

	private void OnGripMouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left && e.X <= 10)
		{
			Cursor = Cursors.SizeAll;
			dragging = true;
			dragFrame.Width = 0;
		}
	}

	private void OnGripMouseUp(object sender, MouseEventArgs e)
	{
		// The mask test also accepts a release with other buttons held alongside the left.
		if (dragging && (e.Button & MouseButtons.Left) == MouseButtons.Left)
		{
			dragging = false;
			if (dragFrame.Width != 0)
			{
				ControlPaint.DrawReversibleFrame(dragFrame, Color.LightGray, FrameStyle.Dashed);
			}
		}
	}

	private void OnGripMouseLeave(object sender, EventArgs e)
	{
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Orders controls row by row, top to bottom, then left to right.
	/// </summary>
	private static int CompareByLocation(Control a, Control b)
	{
		if (a.Location.Y != b.Location.Y)
		{
			return a.Location.Y - b.Location.Y;
		}
		return a.Location.X - b.Location.X;
	}
}
