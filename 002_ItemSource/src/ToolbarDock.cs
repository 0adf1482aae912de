/*
 * A bar placed inside a toolbar that sits in one of two ToolStripPanels, showing a title, a
 * paper-size label and a scale label. The two labels refresh when the host's style flags change,
 * and clicking either one opens a dialog. A left press within the 10-pixel grip starts a drag;
 * MouseMove then rejoins the owning toolbar, owner.Owner, into the top or bottom panel at a row
 * edge, or draws a dashed frame elsewhere. SetOwner, SetTopPanel and SetBottomPanel must be called
 * first, since those handlers dereference the owner and both panels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ToolbarDock : UserControl
{
    /// <summary>
    /// Builds only the child controls and leaves host null, so label updates and clicks need the
    /// public constructor.
    /// </summary>
    private ToolbarDock()
    {
        InitializeComponent();
    }

    public ToolbarDock(EditorHost host) : this()
    {
        this.host = host;
        this.host.GetStyleConfig().FlagsChanged += this.OnFlagsChanged;
        // The style is loaded before the dock exists, so the labels start from it here.
        this.OnFlagsChanged(StyleConfig.StyleFlags.All);
    }

    public string GetTitleText()
    {
        return this.titleLabel.Text;
    }

    public void SetTitleText(string text)
    {
        this.titleLabel.Text = text;
    }

    /// <summary>
    /// Each block runs for All or for its own flag. The view size is compared with five landscape
    /// paper sizes, and a size that matches none is shown through a format string filled with its
    /// width and height.
    /// </summary>
    private void OnFlagsChanged(StyleConfig.StyleFlags flags)
    {
        if ((flags & StyleConfig.StyleFlags.All) == StyleConfig.StyleFlags.All || (flags & StyleConfig.StyleFlags.PaperSize) == StyleConfig.StyleFlags.PaperSize)
        {
            Size size = this.host.GetDocument().GetViewSize();
            if (size == PaperSizeDialog.PaperA0Landscape)
            {
                this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622434643);
            }
            else if (size == PaperSizeDialog.PaperA1Landscape)
            {
                this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622434634);
            }
            else if (size == PaperSizeDialog.PaperA2Landscape)
            {
                this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622434685);
            }
            else if (size == PaperSizeDialog.PaperA3Landscape)
            {
                this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622434676);
            }
            else if (size == PaperSizeDialog.PaperA4Landscape)
            {
                this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622434663);
            }
            else
            {
                this.paperSizeLabel.Text = string.Format(StringResourceLoader.LookupString(-622430311), size.Width, size.Height);
            }
        }
        if ((flags & StyleConfig.StyleFlags.All) == StyleConfig.StyleFlags.All || (flags & StyleConfig.StyleFlags.Scale) == StyleConfig.StyleFlags.Scale)
        {
            // Step and Threshold are read from the style config on each change, so the label
            // always shows the current values.
            this.scaleLabel.Text = string.Format(StringResourceLoader.LookupString(-622430233), this.host.GetStyleConfig().Step, this.host.GetStyleConfig().Threshold);
        }
    }

    internal void SetOwner(ResizableControlHost owner)
    {
        this.owner = owner;
    }

    public void SetWidth(int width)
    {
        this.Width = width;
    }

    public ToolStripPanel GetTopPanel()
    {
        return this.topPanel;
    }

    public void SetTopPanel(ToolStripPanel topPanel)
    {
        this.topPanel = topPanel;
    }

    public ToolStripPanel GetBottomPanel()
    {
        return this.bottomPanel;
    }

    public void SetBottomPanel(ToolStripPanel bottomPanel)
    {
        this.bottomPanel = bottomPanel;
    }

    /// <summary>
    /// The snap tolerance is 2 pixels throughout. Inside a panel, a cursor near the top edge of
    /// another toolbar joins the owner before that toolbar, and a cursor near the panel's bottom
    /// edge joins it at the end. The owner.Owner.Bottom tests skip a rejoin when the owner is
    /// already in that panel and the cursor sits at its own lower edge.
    /// </summary>
    private void Dock_MouseMove(object sender, MouseEventArgs e)
    {
        if (this.dragging)
        {
            // DrawReversibleFrame inverts screen pixels, so drawing the same rectangle again
            // erases it. A Width of 0 means no frame is on screen.
            if (this.dragFrame.Width != 0)
            {
                ControlPaint.DrawReversibleFrame(this.dragFrame, Color.LightGray, FrameStyle.Dashed);
            }
            this.dragFrame.Width = 0;
            ToolStripPanel toolStripPanel = this.owner.Owner.Parent as ToolStripPanel;
            Control control = sender as Control;
            Point point = control.PointToScreen(e.Location);
            bool flag = false;
            Point point2 = this.GetTopPanel().PointToClient(point);
            if (-2 <= point2.Y && point2.Y <= this.GetTopPanel().Height + 2 && 0 <= point2.X && point2.X <= this.GetTopPanel().Width)
            {
                foreach (Control control2 in this.GetTopPanel().Controls)
                {
                    if (!control2.Equals(this.owner.Owner) && control2.Top - 2 <= point2.Y && point2.Y <= control2.Top + 2)
                    {
                        if (!this.GetTopPanel().Equals(toolStripPanel) || this.owner.Owner.Bottom - 2 > point2.Y || point2.Y > this.owner.Owner.Bottom + 2)
                        {
                            this.JoinPanel(this.GetTopPanel(), control2);
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag && this.GetTopPanel().Height - 2 <= point2.Y && (!this.GetTopPanel().Equals(toolStripPanel) || this.owner.Owner.Bottom + 2 < point2.Y))
                {
                    this.JoinPanel(this.GetTopPanel(), null);
                    flag = true;
                }
            }
            point2 = this.GetBottomPanel().PointToClient(point);
            if (-2 <= point2.Y && point2.Y <= this.GetBottomPanel().Height + 2 && 0 <= point2.X && point2.X <= this.GetBottomPanel().Width)
            {
                foreach (Control control3 in this.GetBottomPanel().Controls)
                {
                    if (!control3.Equals(this.owner.Owner) && control3.Top - 2 <= point2.Y && point2.Y <= control3.Top + 2)
                    {
                        if (!this.GetBottomPanel().Equals(toolStripPanel) || this.owner.Owner.Bottom - 2 > point2.Y || point2.Y > this.owner.Owner.Bottom + 2)
                        {
                            this.JoinPanel(this.GetBottomPanel(), control3);
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag && this.GetBottomPanel().Height - 2 <= point2.Y && (!this.GetBottomPanel().Equals(toolStripPanel) || this.owner.Owner.Bottom + 2 < point2.Y))
                {
                    this.JoinPanel(this.GetBottomPanel(), null);
                    flag = true;
                }
            }
            // After a join, the pointer moves vertically to the middle of the moved toolbar and
            // keeps its X position.
            if (flag)
            {
                Point point3 = this.owner.Owner.PointToScreen(new Point(0, this.owner.Owner.Height / 2));
                Point position = Cursor.Position;
                Cursor.Position = new Point(position.X, point3.Y);
            }
            else
            {
                // When nothing joins, the frame is the toolbar's size, starts 5 pixels left of the
                // cursor and is centered on it vertically. It is drawn only while the cursor is
                // outside both panels' screen rectangles.
                point2 = this.owner.Owner.PointToScreen(new Point(e.X, e.Y));
                Rectangle rectangle = this.owner.Owner.RectangleToScreen(new Rectangle(e.X - 5, e.Y - this.owner.Owner.Height / 2, this.owner.Owner.Width, this.owner.Owner.Height));
                Rectangle rectangle2 = this.GetTopPanel().RectangleToScreen(new Rectangle(0, 0, this.GetTopPanel().Width, this.GetTopPanel().Height));
                if (point2.X < rectangle2.Left || point2.X > rectangle2.Right || point2.Y < rectangle2.Top || point2.Y > rectangle2.Bottom)
                {
                    rectangle2 = this.GetBottomPanel().RectangleToScreen(new Rectangle(0, 0, this.GetBottomPanel().Width, this.GetBottomPanel().Height));
                    if (point2.X < rectangle2.Left || point2.X > rectangle2.Right || point2.Y < rectangle2.Top || point2.Y > rectangle2.Bottom)
                    {
                        this.dragFrame = rectangle;
                        ControlPaint.DrawReversibleFrame(this.dragFrame, Color.LightGray, FrameStyle.Dashed);
                    }
                }
            }
        }
        else if (this.GetTopPanel() != null && this.GetBottomPanel() != null)
        {
            if (e.X <= 10)
            {
                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Rebuilds the panel's rows. It removes every toolbar, closes the vertical gaps among the
    /// others, then rejoins them with the owner placed either at target's row or at the bottom. If
    /// there are no other toolbars, the owner alone goes to (0, 0).
    /// </summary>
    private void JoinPanel(ToolStripPanel panel, Control target)
    {
        int num = 0;
        int num2 = 0;
        System.Collections.Generic.List<Control> list = new System.Collections.Generic.List<Control>();
        foreach (Control control in panel.Controls)
        {
            if (!this.owner.Owner.Equals(control))
            {
                list.Add(control);
            }
        }
        panel.Controls.Clear();
        if (list.Count == 0)
        {
            panel.Join(this.owner.Owner, 0, 0);
            return;
        }
        if (ToolbarDock.locationComparison == null)
        {
            ToolbarDock.locationComparison = new Comparison<Control>(ToolbarDock.CompareLocation);
        }
        // Controls are sorted top to bottom, then left to right, so each control's shift depends
        // only on the controls above it. num is the total gap removed so far, and num2 is the
        // lowest bottom seen. Example: rows at Y 0 (bottom 25) and Y 40 leave the second row at
        // 25, with num 15.
        list.Sort(ToolbarDock.locationComparison);
        foreach (Control control2 in list)
        {
            control2.Location = new Point(control2.Location.X, control2.Location.Y - num);
            if (num2 < control2.Location.Y)
            {
                num += control2.Location.Y - num2;
                control2.Location = new Point(control2.Location.X, num2);
            }
            if (num2 < control2.Bottom)
            {
                num2 = control2.Bottom;
            }
        }
        bool flag = false;
        num2 = 0;
        // Callers pass a toolbar from this panel, so target is in the list and its Y already
        // reflects the compaction. The owner takes target's row, and that control and every later
        // one move down by the owner's height. With a null target, the owner joins below the
        // lowest bottom.
        foreach (Control control3 in list)
        {
            if (!flag && target != null && control3.Location.Y == target.Location.Y)
            {
                panel.Join(this.owner.Owner, 0, target.Location.Y);
                flag = true;
            }
            if (flag)
            {
                panel.Join(control3 as ToolStrip, control3.Location.X, control3.Location.Y + this.owner.Owner.Height);
            }
            else
            {
                if (num2 < control3.Bottom)
                {
                    num2 = control3.Bottom;
                }
                panel.Join(control3 as ToolStrip, control3.Location.X, control3.Location.Y);
            }
        }
        if (!flag)
        {
            panel.Join(this.owner.Owner, 0, num2);
        }
    }

    /// <summary>
    /// A drag starts only for the left button inside the grip, and there is no frame yet to erase.
    /// </summary>
    private void Dock_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.X <= 10)
        {
            this.Cursor = Cursors.SizeAll;
            this.dragging = true;
            this.dragFrame.Width = 0;
        }
    }

    /// <summary>
    /// Ends the drag and erases the last frame. Any join has already happened during MouseMove.
    /// </summary>
    private void Dock_MouseUp(object sender, MouseEventArgs e)
    {
        if (this.dragging && (e.Button & MouseButtons.Left) == MouseButtons.Left)
        {
            this.dragging = false;
            if (this.dragFrame.Width != 0)
            {
                ControlPaint.DrawReversibleFrame(this.dragFrame, Color.LightGray, FrameStyle.Dashed);
            }
        }
    }

    private void Dock_MouseLeave(object sender, EventArgs e)
    {
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// The paper-size label is right-anchored, so the title keeps its left edge at 8 and stretches
    /// to 6 pixels short of that label.
    /// </summary>
    private void Dock_Resize(object sender, EventArgs e)
    {
        this.titleLabel.Location = new Point(8, this.titleLabel.Location.Y);
        this.titleLabel.Width = this.paperSizeLabel.Left - this.titleLabel.Left - 6;
    }

    /// <summary>
    /// The dialog's anchor is the paper label's right edge at the dock's top, or at its bottom when
    /// the owner is in the top panel, and isTop tells the dialog which. Selected items are disposed
    /// through ItemBase before the dialog opens. On OK, the old and chosen sizes go to host.crt
    /// inside a ThumbnailSizer.
    /// </summary>
    private void PaperSizeLabel_Click(object sender, EventArgs e)
    {
        ToolStripPanel toolStripPanel = this.owner.Owner.Parent as ToolStripPanel;
        Point point = this.paperSizeLabel.Location;
        Point point2 = this.PointToScreen(new Point(point.X + this.paperSizeLabel.Width, 0));
        bool isTop = this.GetTopPanel().Equals(toolStripPanel);
        if (isTop)
        {
            point2.Y += this.Height;
        }
        ItemBase.DisposeSelected(this.host);
        using (PaperSizeDialog dialog = new PaperSizeDialog(point2, isTop, this.host.GetDocument().GetViewSize()))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.host.crt(new ThumbnailSizer(this.host.GetDocument().GetViewSize(), dialog.SelectedSize));
            }
        }
    }

    /// <summary>
    /// On OK, calls host.cru with ActionKind.Refresh, then refreshes the cqy tree.
    /// </summary>
    private void ScaleLabel_Click(object sender, EventArgs e)
    {
        using (SheetEditorForm2 form = new SheetEditorForm2(this.host, null))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.host.cru(EditorHost.ActionKind.Refresh);
                this.host.cqy.RefreshTree();
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a 485 by 30 dock: a 10 by 30 grip at 0,0, matching the 10-pixel drag zone, and
    /// three right-anchored labels. The mouse and resize handlers are attached to the dock itself,
    /// not to its children.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ToolbarDock));
        this.gripPictureBox = new PictureBox();
        this.titleLabel = new Label();
        this.paperSizeLabel = new Label();
        this.scaleLabel = new Label();
        ((ISupportInitialize)this.gripPictureBox).BeginInit();
        this.SuspendLayout();
        this.gripPictureBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
        this.gripPictureBox.Enabled = false;
        this.gripPictureBox.Image = (Image)componentResourceManager.GetObject(StringResourceLoader.LookupString(-622445659));
        this.gripPictureBox.Location = new Point(0, 0);
        this.gripPictureBox.Name = StringResourceLoader.LookupString(-622456860);
        this.gripPictureBox.Size = new Size(10, 30);
        this.gripPictureBox.TabIndex = 0;
        this.gripPictureBox.TabStop = false;
        this.titleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
        this.titleLabel.BorderStyle = BorderStyle.Fixed3D;
        this.titleLabel.Location = new Point(16, 6);
        this.titleLabel.Name = StringResourceLoader.LookupString(-622454091);
        this.titleLabel.Size = new Size(290, 23);
        this.titleLabel.TabIndex = 1;
        this.titleLabel.Text = StringResourceLoader.LookupString(-622454091);
        this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.paperSizeLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
        this.paperSizeLabel.BorderStyle = BorderStyle.Fixed3D;
        this.paperSizeLabel.Location = new Point(312, 6);
        this.paperSizeLabel.Name = StringResourceLoader.LookupString(-622430214);
        this.paperSizeLabel.Size = new Size(78, 23);
        this.paperSizeLabel.TabIndex = 2;
        this.paperSizeLabel.Text = StringResourceLoader.LookupString(-622430257);
        this.paperSizeLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.paperSizeLabel.Click += this.PaperSizeLabel_Click;
        this.scaleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
        this.scaleLabel.BorderStyle = BorderStyle.Fixed3D;
        this.scaleLabel.Location = new Point(396, 6);
        this.scaleLabel.Name = StringResourceLoader.LookupString(-622430241);
        this.scaleLabel.Size = new Size(78, 23);
        this.scaleLabel.TabIndex = 3;
        this.scaleLabel.Text = StringResourceLoader.LookupString(-622430676);
        this.scaleLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.scaleLabel.Click += this.ScaleLabel_Click;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.scaleLabel);
        this.Controls.Add(this.paperSizeLabel);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.gripPictureBox);
        this.Name = StringResourceLoader.LookupString(-622430713);
        this.Size = new Size(485, 30);
        this.MouseDown += this.Dock_MouseDown;
        this.MouseLeave += this.Dock_MouseLeave;
        this.MouseMove += this.Dock_MouseMove;
        this.MouseUp += this.Dock_MouseUp;
        this.Resize += this.Dock_Resize;
        ((ISupportInitialize)this.gripPictureBox).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Orders controls by Y, then by X within a row. The result is negative when left comes first.
    /// </summary>
    private static int CompareLocation(Control left, Control right)
    {
        int result;
        if (left.Location.Y == right.Location.Y)
        {
            result = left.Location.X - right.Location.X;
        }
        else
        {
            result = left.Location.Y - right.Location.Y;
        }
        return result;
    }

    private EditorHost host;

    private ResizableControlHost owner;

    /// <summary>
    /// Set by MouseDown in the grip and cleared by a left-button MouseUp.
    /// </summary>
    private bool dragging;

    private Rectangle dragFrame;

    private IContainer components;

    private PictureBox gripPictureBox;

    private Label titleLabel;

    private Label paperSizeLabel;

    private Label scaleLabel;

    private ToolStripPanel topPanel;

    private ToolStripPanel bottomPanel;

    /// <summary>
    /// Created on the first JoinPanel call and reused after that.
    /// </summary>
    private static Comparison<Control> locationComparison;
}
