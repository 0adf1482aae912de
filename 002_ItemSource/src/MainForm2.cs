using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Pattern list: shows every pen style of a StyleConfig as a dashed sample with its line-type
/// code, and every cell style with its colours and line-width code. It also holds the two code
/// tables the style editors offer: egf, the line-width codes stored in CellStyle2.Level, and
/// egg, the line-type codes stored in PenStyle.Order; both are written out with the drawing.
/// </summary>
internal sealed class MainForm2 : Form
{
    /// <summary>
    /// One line-width code (CellStyle2.Level); shown as its number.
    /// </summary>
    internal sealed class ToolEntry
    {
        public readonly int eix;

        public ToolEntry(int code)
        {
            eix = code;
        }

        public override string ToString()
        {
            return eix.ToString();
        }
    }

    /// <summary>
    /// One line-type code (PenStyle.Order); shown as its number.
    /// </summary>
    internal sealed class MenuEntry
    {
        public readonly int eit;

        public MenuEntry(int code)
        {
            eit = code;
        }

        public override string ToString()
        {
            return eit.ToString();
        }
    }

    /// <summary>
    /// Codes 1 to 9; 1 is the default of a new style.
    /// </summary>
    public static readonly List<ToolEntry> egf = new List<ToolEntry>();

    public static readonly List<MenuEntry> egg = new List<MenuEntry>();

    static MainForm2()
    {
        for (int code = 1; code <= 9; code++)
        {
            egf.Add(new ToolEntry(code));
            egg.Add(new MenuEntry(code));
        }
    }

    private IContainer components = null;
    private ListBox penList;
    private ListBox cellList;
    private Button closeButton;
    private readonly StyleConfig settings;

    public MainForm2()
    {
        InitializeComponent();
    }

    public MainForm2(StyleConfig config) : this()
    {
        settings = config;
        // Entry 0 of each list is never offered by the editors, so it is left out here too.
        for (int i = 1; i < settings.PenStyles.Count; i++)
        {
            penList.Items.Add(settings.PenStyles[i]);
        }
        for (int i = 1; i < settings.CellStyles.Count; i++)
        {
            cellList.Items.Add(settings.CellStyles[i]);
        }
    }

    /// <summary>
    /// Number, a 3-pixel dashed sample on white, and the line-type code at the right.
    /// </summary>
    private void OnPenListDrawItem(object sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (e.Index < 0)
        {
            return;
        }
        StyleConfig.PenStyle style = (StyleConfig.PenStyle)penList.Items[e.Index];
        string number = string.Format(StringResourceLoader.LookupString(-622454554), e.Index + 1);
        string code = style.Order.ToString();
        Size numberSize = TextRenderer.MeasureText(e.Graphics, number, Font);
        Size codeSize = TextRenderer.MeasureText(e.Graphics, code, Font);
        TextRenderer.DrawText(e.Graphics, number, Font, new Point(e.Bounds.Left + 2, e.Bounds.Top + 2), e.ForeColor);
        TextRenderer.DrawText(e.Graphics, code, Font, new Point(e.Bounds.Right - codeSize.Width - 2, e.Bounds.Top + 2), e.ForeColor);
        Rectangle sample = new Rectangle(e.Bounds.Left + numberSize.Width + 4, e.Bounds.Top + 2, e.Bounds.Width - numberSize.Width - codeSize.Width - 10, e.Bounds.Height - 4);
        if (sample.Width <= 6)
        {
            return;
        }
        e.Graphics.FillRectangle(Brushes.White, sample);
        using (Pen pen = new Pen(Color.Black, 3f))
        {
            pen.DashCap = DashCap.Flat;
            if (style.dashPattern != null && style.dashPattern.Length > 0)
            {
                // GDI+ dash lengths are multiples of the pen width.
                float[] pattern = new float[style.dashPattern.Length];
                for (int j = 0; j < pattern.Length; j++)
                {
                    pattern[j] = Math.Max(style.dashPattern[j], 0.1f) / 3f;
                }
                pen.DashPattern = pattern;
            }
            int y = sample.Top + sample.Height / 2;
            e.Graphics.DrawLine(pen, sample.Left + 3, y, sample.Right - 3, y);
        }
    }

    /// <summary>
    /// Number, fill and stroke swatches, and the line-width code at the right.
    /// </summary>
    private void OnCellListDrawItem(object sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (e.Index < 0)
        {
            return;
        }
        StyleConfig.CellStyle2 style = (StyleConfig.CellStyle2)cellList.Items[e.Index];
        string number = string.Format(StringResourceLoader.LookupString(-622454554), e.Index + 1);
        string code = style.Level.ToString();
        Size numberSize = TextRenderer.MeasureText(e.Graphics, number, Font);
        Size codeSize = TextRenderer.MeasureText(e.Graphics, code, Font);
        TextRenderer.DrawText(e.Graphics, number, Font, new Point(e.Bounds.Left + 2, e.Bounds.Top + 2), e.ForeColor);
        TextRenderer.DrawText(e.Graphics, code, Font, new Point(e.Bounds.Right - codeSize.Width - 2, e.Bounds.Top + 2), e.ForeColor);
        int side = e.Bounds.Height - 4;
        Rectangle fill = new Rectangle(e.Bounds.Left + numberSize.Width + 4, e.Bounds.Top + 2, side * 2, side);
        Rectangle stroke = new Rectangle(fill.Right + 4, fill.Top, side * 2, side);
        using (SolidBrush brush = new SolidBrush(style.FillColor))
        {
            e.Graphics.FillRectangle(brush, fill);
        }
        using (SolidBrush brush = new SolidBrush(style.StrokeColor))
        {
            e.Graphics.FillRectangle(brush, stroke);
        }
        e.Graphics.DrawRectangle(SystemPens.ControlDark, fill);
        e.Graphics.DrawRectangle(SystemPens.ControlDark, stroke);
    }

    private void OnCloseClick(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.penList = new System.Windows.Forms.ListBox();
        this.cellList = new System.Windows.Forms.ListBox();
        this.closeButton = new System.Windows.Forms.Button();
        this.SuspendLayout();

        this.penList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.penList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.penList.IntegralHeight = false;
        this.penList.ItemHeight = 20;
        this.penList.Location = new System.Drawing.Point(12, 12);
        this.penList.Size = new System.Drawing.Size(260, 300);
        this.penList.TabIndex = 0;
        this.penList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnPenListDrawItem);

        this.cellList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.cellList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.cellList.IntegralHeight = false;
        this.cellList.ItemHeight = 20;
        this.cellList.Location = new System.Drawing.Point(284, 12);
        this.cellList.Size = new System.Drawing.Size(180, 300);
        this.cellList.TabIndex = 1;
        this.cellList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnCellListDrawItem);

        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(389, 324);
        this.closeButton.Size = new System.Drawing.Size(75, 23);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = StringResourceLoader.LookupString(-622454054);
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.OnCloseClick);

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new System.Drawing.Size(476, 359);
        this.Controls.Add(this.penList);
        this.Controls.Add(this.cellList);
        this.Controls.Add(this.closeButton);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringResourceLoader.LookupString(-622433620);
        this.ResumeLayout(false);
    }
}
