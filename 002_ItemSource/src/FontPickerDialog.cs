/*
 * Modal dialog that edits one CellDefinition and applies it to a set of TextLabel shapes.
 * InitLocalControls copies the definition's values into the controls, and ok_Click copies them
 * back into both the definition and the project object from MyApplication.GetProject(), then
 * issues an ApplyFontCommand through crt. A list of PageEntry objects, built from
 * StyleConfig.CellStyles without entry 0, is bound to the owner-drawn line-spacing combo box. The
 * StyleConfig FlagsChanged subscription keeps that list and the background brush current, and
 * Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FontPickerDialog : Form
{
    #region コンストラクタ

    /// <summary>
    /// Builds the controls only; the fields stay null and InitLocalControls is not run, so this
    /// form is not populated.
    /// </summary>
    public FontPickerDialog()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Keeps the caller's collection reference as is. The fields must be set before
    /// InitLocalControls, which reads both MyApplication and myTextInfo.
    /// </summary>
    public FontPickerDialog(EditorHost app, ICollection<TextLabel> selectedShapes, CellDefinition textInfo) : this()
    {
        this.MyApplication = app;
        this.SelectedShapes = selectedShapes;
        this.myTextInfo = textInfo;

        InitLocalControls();
    }

    /// <summary>
    /// Copies only the TextLabel items and silently drops other shapes. The list is sized to the
    /// full input count, so it may have spare capacity.
    /// </summary>
    public FontPickerDialog(EditorHost app, ICollection<IShape> selectedShapes, CellDefinition textInfo) : this()
    {
        this.MyApplication = app;
        this.SelectedShapes = new List<TextLabel>(selectedShapes.Count);
        foreach (IShape v2 in selectedShapes)
        {
            TextLabel s = v2 as TextLabel;
            if (s != null)
            {
                this.SelectedShapes.Add(s);
            }
        }
        this.myTextInfo = textInfo;

        InitLocalControls();
    }

    #endregion コンストラクタ

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        // Removes the handler added in InitLocalControls; otherwise the style config would keep
        // referencing and calling this form after disposal.
        if (disposing && this.MyApplication != null) { this.MyApplication.GetStyleConfig().FlagsChanged -= this.ModelChanged; }
        if (disposing && this.components != null) { this.components.Dispose(); }

        base.Dispose(disposing);
    }

    #endregion Dispose

    /******************************
     * デザイナ
     ******************************/
    #region デザイナ

    // 必要なデザイナ変数です。
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button cancel;
    private System.Windows.Forms.Button ok;
    private System.Windows.Forms.Panel alignment;
    private System.Windows.Forms.Label label_cur_h;
    private System.Windows.Forms.Label label_cur_w;
    private System.Windows.Forms.Label label_std_h;
    private System.Windows.Forms.Label label_std_w;
    private System.Windows.Forms.TableLayoutPanel dock_pad_layout;
    private System.Windows.Forms.RadioButton rb_dock_br;
    private System.Windows.Forms.RadioButton rb_dock_tl;
    private System.Windows.Forms.RadioButton rb_dock_bc;
    private System.Windows.Forms.RadioButton rb_dock_tc;
    private System.Windows.Forms.RadioButton rb_dock_bl;
    private System.Windows.Forms.RadioButton rb_dock_tr;
    private System.Windows.Forms.RadioButton rb_dock_mr;
    private System.Windows.Forms.RadioButton rb_dock_ml;
    private System.Windows.Forms.RadioButton rb_dock_mc;
    private System.Windows.Forms.NumericUpDown cur_height;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown cur_width;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.NumericUpDown num_cur_lineSpacing;
    private System.Windows.Forms.NumericUpDown num_cur_marginBottom;
    private System.Windows.Forms.NumericUpDown num_cur_marginRight;
    private System.Windows.Forms.NumericUpDown num_cur_marginTop;
    private System.Windows.Forms.ComboBox cb_cur_font;
    private System.Windows.Forms.Button btn_reset_auto_size;
    private WheelForwardingComboBox cb_cur_lineSpacingStyle;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.CheckBox chk_cur_underline;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.ComboBox cb_cur_charset;
    private System.Windows.Forms.CheckBox chk_cur_fixed_width;
    private System.Windows.Forms.Label label10;

    /// <summary>
    /// Set by the populating constructors; null when the parameterless constructor is used.
    /// </summary>
    private EditorHost MyApplication;
    /// <summary>
    /// Passed unchanged to ApplyFontCommand in ok_Click.
    /// </summary>
    private ICollection<TextLabel> SelectedShapes;
    /// <summary>
    /// Edited in place by ok_Click, so the caller's object sees the new values even before
    /// DialogResult is read.
    /// </summary>
    private CellDefinition myTextInfo;

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.cancel = new System.Windows.Forms.Button();
        this.ok = new System.Windows.Forms.Button();
        this.alignment = new System.Windows.Forms.Panel();
        this.label_cur_h = new System.Windows.Forms.Label();
        this.label_cur_w = new System.Windows.Forms.Label();
        this.label_std_h = new System.Windows.Forms.Label();
        this.label_std_w = new System.Windows.Forms.Label();
        this.dock_pad_layout = new System.Windows.Forms.TableLayoutPanel();
        this.rb_dock_br = new System.Windows.Forms.RadioButton();
        this.rb_dock_tl = new System.Windows.Forms.RadioButton();
        this.rb_dock_bc = new System.Windows.Forms.RadioButton();
        this.rb_dock_tc = new System.Windows.Forms.RadioButton();
        this.rb_dock_bl = new System.Windows.Forms.RadioButton();
        this.rb_dock_tr = new System.Windows.Forms.RadioButton();
        this.rb_dock_mr = new System.Windows.Forms.RadioButton();
        this.rb_dock_ml = new System.Windows.Forms.RadioButton();
        this.rb_dock_mc = new System.Windows.Forms.RadioButton();
        this.cur_height = new System.Windows.Forms.NumericUpDown();
        this.label5 = new System.Windows.Forms.Label();
        this.cur_width = new System.Windows.Forms.NumericUpDown();
        this.label7 = new System.Windows.Forms.Label();
        this.num_cur_lineSpacing = new System.Windows.Forms.NumericUpDown();
        this.num_cur_marginBottom = new System.Windows.Forms.NumericUpDown();
        this.num_cur_marginRight = new System.Windows.Forms.NumericUpDown();
        this.num_cur_marginTop = new System.Windows.Forms.NumericUpDown();
        this.cb_cur_font = new System.Windows.Forms.ComboBox();
        this.btn_reset_auto_size = new System.Windows.Forms.Button();
        this.cb_cur_lineSpacingStyle = new WheelForwardingComboBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.chk_cur_underline = new System.Windows.Forms.CheckBox();
        this.label9 = new System.Windows.Forms.Label();
        this.cb_cur_charset = new System.Windows.Forms.ComboBox();
        this.chk_cur_fixed_width = new System.Windows.Forms.CheckBox();
        this.label10 = new System.Windows.Forms.Label();
        this.alignment.SuspendLayout();
        this.dock_pad_layout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cur_height)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cur_width)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_lineSpacing)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginBottom)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginRight)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginTop)).BeginInit();
        this.SuspendLayout();
        // 
        // cancel
        // 
        this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cancel.Location = new System.Drawing.Point(563, 12);
        this.cancel.Name = "cancel";
        this.cancel.Size = new System.Drawing.Size(75, 23);
        this.cancel.TabIndex = 19;
        this.cancel.Text = "取消(&C)";
        this.cancel.UseVisualStyleBackColor = true;
        this.cancel.Click += new System.EventHandler(this.cancel_Click);
        // 
        // ok
        // 
        this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ok.Location = new System.Drawing.Point(653, 12);
        this.ok.Name = "ok";
        this.ok.Size = new System.Drawing.Size(75, 23);
        this.ok.TabIndex = 18;
        this.ok.Text = "OK(&O)";
        this.ok.UseVisualStyleBackColor = true;
        this.ok.Click += new System.EventHandler(this.ok_Click);
        // 
        // alignment
        // 
        this.alignment.Controls.Add(this.label_cur_h);
        this.alignment.Controls.Add(this.label_cur_w);
        this.alignment.Controls.Add(this.label_std_h);
        this.alignment.Controls.Add(this.label_std_w);
        this.alignment.Controls.Add(this.dock_pad_layout);
        this.alignment.Controls.Add(this.cur_height);
        this.alignment.Controls.Add(this.label5);
        this.alignment.Controls.Add(this.cur_width);
        this.alignment.Controls.Add(this.label7);
        this.alignment.Location = new System.Drawing.Point(377, 59);
        this.alignment.Name = "alignment";
        this.alignment.Size = new System.Drawing.Size(354, 133);
        this.alignment.TabIndex = 128;
        // 
        // label_cur_h
        // 
        this.label_cur_h.AutoSize = true;
        this.label_cur_h.Location = new System.Drawing.Point(268, 137);
        this.label_cur_h.Name = "label_cur_h";
        this.label_cur_h.Size = new System.Drawing.Size(23, 12);
        this.label_cur_h.TabIndex = 129;
        this.label_cur_h.Text = "0.0";
        this.label_cur_h.Visible = false;
        // 
        // label_cur_w
        // 
        this.label_cur_w.AutoSize = true;
        this.label_cur_w.Location = new System.Drawing.Point(190, 137);
        this.label_cur_w.Name = "label_cur_w";
        this.label_cur_w.Size = new System.Drawing.Size(12, 12);
        this.label_cur_w.TabIndex = 128;
        this.label_cur_w.Text = "x";
        this.label_cur_w.Visible = false;
        // 
        // label_std_h
        // 
        this.label_std_h.AutoSize = true;
        this.label_std_h.Location = new System.Drawing.Point(268, 162);
        this.label_std_h.Name = "label_std_h";
        this.label_std_h.Size = new System.Drawing.Size(23, 12);
        this.label_std_h.TabIndex = 127;
        this.label_std_h.Text = "0.0";
        this.label_std_h.Visible = false;
        // 
        // label_std_w
        // 
        this.label_std_w.AutoSize = true;
        this.label_std_w.Location = new System.Drawing.Point(190, 162);
        this.label_std_w.Name = "label_std_w";
        this.label_std_w.Size = new System.Drawing.Size(12, 12);
        this.label_std_w.TabIndex = 126;
        this.label_std_w.Text = "x";
        this.label_std_w.Visible = false;
        // 
        // dock_pad_layout
        // 
        this.dock_pad_layout.ColumnCount = 3;
        this.dock_pad_layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
        this.dock_pad_layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
        this.dock_pad_layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
        this.dock_pad_layout.Controls.Add(this.rb_dock_br, 2, 2);
        this.dock_pad_layout.Controls.Add(this.rb_dock_tl, 0, 0);
        this.dock_pad_layout.Controls.Add(this.rb_dock_bc, 1, 2);
        this.dock_pad_layout.Controls.Add(this.rb_dock_tc, 1, 0);
        this.dock_pad_layout.Controls.Add(this.rb_dock_bl, 0, 2);
        this.dock_pad_layout.Controls.Add(this.rb_dock_tr, 2, 0);
        this.dock_pad_layout.Controls.Add(this.rb_dock_mr, 2, 1);
        this.dock_pad_layout.Controls.Add(this.rb_dock_ml, 0, 1);
        this.dock_pad_layout.Controls.Add(this.rb_dock_mc, 1, 1);
        this.dock_pad_layout.Location = new System.Drawing.Point(148, 19);
        this.dock_pad_layout.Name = "dock_pad_layout";
        this.dock_pad_layout.RowCount = 3;
        this.dock_pad_layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
        this.dock_pad_layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
        this.dock_pad_layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
        this.dock_pad_layout.Size = new System.Drawing.Size(192, 100);
        this.dock_pad_layout.TabIndex = 121;
        // 
        // rb_dock_br
        // 
        this.rb_dock_br.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_br.Location = new System.Drawing.Point(129, 69);
        this.rb_dock_br.Name = "rb_dock_br";
        this.rb_dock_br.Size = new System.Drawing.Size(53, 28);
        this.rb_dock_br.TabIndex = 8;
        this.rb_dock_br.Text = "右下";
        this.rb_dock_br.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_br.UseVisualStyleBackColor = true;
        // 
        // rb_dock_tl
        // 
        this.rb_dock_tl.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_tl.Location = new System.Drawing.Point(3, 3);
        this.rb_dock_tl.Name = "rb_dock_tl";
        this.rb_dock_tl.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_tl.TabIndex = 1;
        this.rb_dock_tl.Text = "上左";
        this.rb_dock_tl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_tl.UseVisualStyleBackColor = true;
        // 
        // rb_dock_bc
        // 
        this.rb_dock_bc.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_bc.Location = new System.Drawing.Point(66, 69);
        this.rb_dock_bc.Name = "rb_dock_bc";
        this.rb_dock_bc.Size = new System.Drawing.Size(53, 28);
        this.rb_dock_bc.TabIndex = 7;
        this.rb_dock_bc.Text = "下";
        this.rb_dock_bc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_bc.UseVisualStyleBackColor = true;
        // 
        // rb_dock_tc
        // 
        this.rb_dock_tc.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_tc.Checked = true;
        this.rb_dock_tc.Location = new System.Drawing.Point(66, 3);
        this.rb_dock_tc.Name = "rb_dock_tc";
        this.rb_dock_tc.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_tc.TabIndex = 2;
        this.rb_dock_tc.TabStop = true;
        this.rb_dock_tc.Text = "上";
        this.rb_dock_tc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_tc.UseVisualStyleBackColor = true;
        // 
        // rb_dock_bl
        // 
        this.rb_dock_bl.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_bl.Location = new System.Drawing.Point(3, 69);
        this.rb_dock_bl.Name = "rb_dock_bl";
        this.rb_dock_bl.Size = new System.Drawing.Size(53, 28);
        this.rb_dock_bl.TabIndex = 6;
        this.rb_dock_bl.Text = "左下";
        this.rb_dock_bl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_bl.UseVisualStyleBackColor = true;
        // 
        // rb_dock_tr
        // 
        this.rb_dock_tr.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_tr.Location = new System.Drawing.Point(129, 3);
        this.rb_dock_tr.Name = "rb_dock_tr";
        this.rb_dock_tr.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_tr.TabIndex = 3;
        this.rb_dock_tr.Text = "右上";
        this.rb_dock_tr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_tr.UseVisualStyleBackColor = true;
        // 
        // rb_dock_mr
        // 
        this.rb_dock_mr.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_mr.Location = new System.Drawing.Point(129, 36);
        this.rb_dock_mr.Name = "rb_dock_mr";
        this.rb_dock_mr.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_mr.TabIndex = 5;
        this.rb_dock_mr.Text = "右";
        this.rb_dock_mr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_mr.UseVisualStyleBackColor = true;
        // 
        // rb_dock_ml
        // 
        this.rb_dock_ml.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_ml.Location = new System.Drawing.Point(3, 36);
        this.rb_dock_ml.Name = "rb_dock_ml";
        this.rb_dock_ml.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_ml.TabIndex = 3;
        this.rb_dock_ml.Text = "左";
        this.rb_dock_ml.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_ml.UseVisualStyleBackColor = true;
        // 
        // rb_dock_mc
        // 
        this.rb_dock_mc.Appearance = System.Windows.Forms.Appearance.Button;
        this.rb_dock_mc.Location = new System.Drawing.Point(66, 36);
        this.rb_dock_mc.Name = "rb_dock_mc";
        this.rb_dock_mc.Size = new System.Drawing.Size(53, 27);
        this.rb_dock_mc.TabIndex = 4;
        this.rb_dock_mc.Text = "中央";
        this.rb_dock_mc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_dock_mc.UseVisualStyleBackColor = true;
        // 
        // cur_height
        // 
        this.cur_height.Location = new System.Drawing.Point(208, 155);
        this.cur_height.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
        this.cur_height.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
        this.cur_height.Name = "cur_height";
        this.cur_height.Size = new System.Drawing.Size(59, 19);
        this.cur_height.TabIndex = 125;
        this.cur_height.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.cur_height.Value = new decimal(new int[] {
            999999,
            0,
            0,
            0});
        this.cur_height.Visible = false;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(41, 67);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(89, 12);
        this.label5.TabIndex = 119;
        this.label5.Text = "文字寄せ (&A):";
        // 
        // cur_width
        // 
        this.cur_width.Location = new System.Drawing.Point(208, 130);
        this.cur_width.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
        this.cur_width.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
        this.cur_width.Name = "cur_width";
        this.cur_width.Size = new System.Drawing.Size(59, 19);
        this.cur_width.TabIndex = 124;
        this.cur_width.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.cur_width.Value = new decimal(new int[] {
            999999,
            0,
            0,
            0});
        this.cur_width.Visible = false;
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(18, 146);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(149, 12);
        this.label7.TabIndex = 122;
        this.label7.Text = "文字寸法 [現在値／標準値]";
        this.label7.Visible = false;
        // 
        // num_cur_lineSpacing
        // 
        this.num_cur_lineSpacing.DecimalPlaces = 2;
        this.num_cur_lineSpacing.Location = new System.Drawing.Point(57, 176);
        this.num_cur_lineSpacing.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            131072});
        this.num_cur_lineSpacing.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147352576});
        this.num_cur_lineSpacing.Name = "num_cur_lineSpacing";
        this.num_cur_lineSpacing.Size = new System.Drawing.Size(71, 19);
        this.num_cur_lineSpacing.TabIndex = 146;
        this.num_cur_lineSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_cur_lineSpacing.Value = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
        // 
        // num_cur_marginBottom
        // 
        this.num_cur_marginBottom.DecimalPlaces = 1;
        this.num_cur_marginBottom.Location = new System.Drawing.Point(227, 137);
        this.num_cur_marginBottom.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
        this.num_cur_marginBottom.Name = "num_cur_marginBottom";
        this.num_cur_marginBottom.Size = new System.Drawing.Size(50, 19);
        this.num_cur_marginBottom.TabIndex = 145;
        this.num_cur_marginBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_cur_marginBottom.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
        // 
        // num_cur_marginRight
        // 
        this.num_cur_marginRight.DecimalPlaces = 1;
        this.num_cur_marginRight.Location = new System.Drawing.Point(136, 137);
        this.num_cur_marginRight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
        this.num_cur_marginRight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.num_cur_marginRight.Name = "num_cur_marginRight";
        this.num_cur_marginRight.Size = new System.Drawing.Size(50, 19);
        this.num_cur_marginRight.TabIndex = 144;
        this.num_cur_marginRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_cur_marginRight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
        // 
        // num_cur_marginTop
        // 
        this.num_cur_marginTop.DecimalPlaces = 1;
        this.num_cur_marginTop.Location = new System.Drawing.Point(57, 138);
        this.num_cur_marginTop.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
        this.num_cur_marginTop.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.num_cur_marginTop.Name = "num_cur_marginTop";
        this.num_cur_marginTop.Size = new System.Drawing.Size(50, 19);
        this.num_cur_marginTop.TabIndex = 143;
        this.num_cur_marginTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_cur_marginTop.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
        // 
        // cb_cur_font
        // 
        this.cb_cur_font.FormattingEnabled = true;
        this.cb_cur_font.Location = new System.Drawing.Point(89, 59);
        this.cb_cur_font.Name = "cb_cur_font";
        this.cb_cur_font.Size = new System.Drawing.Size(282, 20);
        this.cb_cur_font.TabIndex = 142;
        // 
        // btn_reset_auto_size
        // 
        this.btn_reset_auto_size.Location = new System.Drawing.Point(188, 210);
        this.btn_reset_auto_size.Name = "btn_reset_auto_size";
        this.btn_reset_auto_size.Size = new System.Drawing.Size(69, 23);
        this.btn_reset_auto_size.TabIndex = 141;
        this.btn_reset_auto_size.Text = "標準に戻す";
        this.btn_reset_auto_size.UseVisualStyleBackColor = true;
        // 
        // cb_cur_lineSpacingStyle
        // 
        this.cb_cur_lineSpacingStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.cb_cur_lineSpacingStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_cur_lineSpacingStyle.FormattingEnabled = true;
        this.cb_cur_lineSpacingStyle.IntegralHeight = false;
        this.cb_cur_lineSpacingStyle.Location = new System.Drawing.Point(58, 211);
        this.cb_cur_lineSpacingStyle.MaxDropDownItems = 30;
        this.cb_cur_lineSpacingStyle.Name = "cb_cur_lineSpacingStyle";
        this.cb_cur_lineSpacingStyle.Size = new System.Drawing.Size(129, 20);
        this.cb_cur_lineSpacingStyle.TabIndex = 140;
        this.cb_cur_lineSpacingStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.WithStyleList_DrawItem);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(16, 215);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(41, 12);
        this.label1.TabIndex = 139;
        this.label1.Text = "行送り";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Enabled = false;
        this.label2.Location = new System.Drawing.Point(129, 180);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(17, 12);
        this.label2.TabIndex = 138;
        this.label2.Text = "mm";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Enabled = false;
        this.label3.Location = new System.Drawing.Point(27, 180);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(29, 12);
        this.label3.TabIndex = 137;
        this.label3.Text = "余白";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Enabled = false;
        this.label4.Location = new System.Drawing.Point(39, 141);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(17, 12);
        this.label4.TabIndex = 134;
        this.label4.Text = "上:";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Enabled = false;
        this.label6.Location = new System.Drawing.Point(118, 141);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(17, 12);
        this.label6.TabIndex = 135;
        this.label6.Text = "右:";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Enabled = false;
        this.label8.Location = new System.Drawing.Point(197, 141);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(29, 12);
        this.label8.TabIndex = 136;
        this.label8.Text = "下:";
        // 
        // chk_cur_underline
        // 
        this.chk_cur_underline.AutoSize = true;
        this.chk_cur_underline.Location = new System.Drawing.Point(323, 101);
        this.chk_cur_underline.Name = "chk_cur_underline";
        this.chk_cur_underline.Size = new System.Drawing.Size(48, 16);
        this.chk_cur_underline.TabIndex = 133;
        this.chk_cur_underline.Text = "下線";
        this.chk_cur_underline.UseVisualStyleBackColor = true;
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(33, 100);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(50, 12);
        this.label9.TabIndex = 132;
        this.label9.Text = "文字列体";
        // 
        // cb_cur_charset
        // 
        this.cb_cur_charset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_cur_charset.FormattingEnabled = true;
        this.cb_cur_charset.Location = new System.Drawing.Point(89, 97);
        this.cb_cur_charset.Name = "cb_cur_charset";
        this.cb_cur_charset.Size = new System.Drawing.Size(158, 20);
        this.cb_cur_charset.TabIndex = 130;
        // 
        // chk_cur_fixed_width
        // 
        this.chk_cur_fixed_width.AutoSize = true;
        this.chk_cur_fixed_width.Location = new System.Drawing.Point(259, 101);
        this.chk_cur_fixed_width.Name = "chk_cur_fixed_width";
        this.chk_cur_fixed_width.Size = new System.Drawing.Size(48, 16);
        this.chk_cur_fixed_width.TabIndex = 131;
        this.chk_cur_fixed_width.Text = "等幅";
        this.chk_cur_fixed_width.UseVisualStyleBackColor = true;
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(23, 64);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(65, 12);
        this.label10.TabIndex = 129;
        this.label10.Text = "フォント名 (&F):";
        // 
        // Text_dialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(743, 255);
        this.Controls.Add(this.num_cur_lineSpacing);
        this.Controls.Add(this.num_cur_marginBottom);
        this.Controls.Add(this.num_cur_marginRight);
        this.Controls.Add(this.num_cur_marginTop);
        this.Controls.Add(this.cb_cur_font);
        this.Controls.Add(this.btn_reset_auto_size);
        this.Controls.Add(this.cb_cur_lineSpacingStyle);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.label8);
        this.Controls.Add(this.chk_cur_underline);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.cb_cur_charset);
        this.Controls.Add(this.chk_cur_fixed_width);
        this.Controls.Add(this.label10);
        this.Controls.Add(this.alignment);
        this.Controls.Add(this.cancel);
        this.Controls.Add(this.ok);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = "Text_dialog";
        this.Text = "文字スタイルの編集";
        this.alignment.ResumeLayout(false);
        this.alignment.PerformLayout();
        this.dock_pad_layout.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.cur_height)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cur_width)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_lineSpacing)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginBottom)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginRight)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_cur_marginTop)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Fills every control from myTextInfo and the application, subscribes ModelChanged, and hides
    /// the alignment panel when IsVisible is true. It must run once, after the fields are assigned.
    /// </summary>
    private void InitLocalControls()
    {
        // 文字スタイル
        this.cb_cur_font.Items.Clear();
        // Used as a set so each label text appears once, in the order first met across all items.
        // For texts "A", "B", "A" the combo gets A, B.
        System.Collections.Generic.Dictionary<string, bool> dicTextStyleName = new System.Collections.Generic.Dictionary<string, bool>();
        foreach (IShape v in this.MyApplication.GetItemSequence().GetItems(ItemFilter.All))
        {
            var shape = v as TextLabel;
            if (shape == null) { continue; }

            if (!dicTextStyleName.ContainsKey(shape.GetText()))
            {
                dicTextStyleName.Add(shape.GetText(), true);
                this.cb_cur_font.Items.Add(shape.GetText());
            }
        }
        // The combo is an editable drop-down, so Name is shown even when it matches no listed
        // text.
        this.cb_cur_font.Text = this.myTextInfo.Name;

        // インストールされているフォント名をComboBox1に追加する
        this.cb_cur_charset.Items.Clear();
        using (var g = this.CreateGraphics())
        {
            // Only families that support the Regular style are offered; each is wrapped in
            // FontChoice so the combo shows the family name.
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();

            System.Drawing.FontFamily[] ff = fonts.Families;
            this.cb_cur_charset.Items.Clear();
            foreach (System.Drawing.FontFamily f in ff)
            {
                //フォントが標準(Regular)スタイルを持っているか調べる
                if (f.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                {
                    //ComboBox1に追加
                    this.cb_cur_charset.Items.Add(new FontChoice(f));
                }
            }
        }

        // 凡例を再構成
        this.RebuildPageList();
        // モデルが変更されたのも検知
        this.MyApplication.GetStyleConfig().FlagsChanged += this.ModelChanged;

        // 選択されているスタイルを現在値で表示
        int n = -1, i = 0;
        // An exact match on myTextInfo.Text wins and stops the loop. Without one, the last family
        // matching the fixed default name is kept; failing both, index 0 is used. For families [P,
        // default, Q]: Text "Q" gives 2, Text "Z" gives 1.
        foreach (FontChoice v in this.cb_cur_charset.Items)
        {
            if (string.Compare(v.family.Name, this.myTextInfo.Text) == 0)
            {
                n = i;
                break;
            }
            // 最初のを入れてお
            if (string.Compare(v.family.Name, "ＭＳ Ｐゴシック") == 0)
            {
                n = i;
            }
            i++;
        }
        if (n < 0) { n = 0; }
        // Assumes at least one family was listed; with an empty list index 0 is out of range.
        this.cb_cur_charset.SelectedIndex = n;

        // The fixed-width box mirrors IsFixed and the underline box mirrors IsReadOnly; ok_Click
        // writes them back the same way.
        this.chk_cur_fixed_width.Checked = this.myTextInfo.IsFixed;
        this.chk_cur_underline.Checked = this.myTextInfo.IsReadOnly;

        // These two boxes accept 0.1 to 999.9, so widths or heights under 0.1 become 1. A value
        // above 999.9 would make the assignment throw.
        this.num_cur_marginTop.Value = (decimal)(this.myTextInfo.Size.Width < 0.1 ? (float)1 : this.myTextInfo.Size.Width);
        this.num_cur_marginRight.Value = (decimal)(this.myTextInfo.Size.Height < 0.1 ? (float)1 : this.myTextInfo.Size.Height);

        // The bottom box allows 0 to 999.9 and the spacing box -999.99 to 999.99; Left and Top are
        // assigned without clamping.
        this.num_cur_marginBottom.Value = (decimal)this.myTextInfo.Left;
        this.num_cur_lineSpacing.Value = (decimal)this.myTextInfo.Top;

        // 改行プルダウン
        if (this.myTextInfo.TabIndex >= 1 && this.myTextInfo.TabIndex <= this.withStyleList.Count)
        {
            // TabIndex is 1-based into withStyleList. TabIndex 3 selects index 2; 0 or a value
            // past the end falls back to the first entry, or to no change when the list is empty.
            this.cb_cur_lineSpacingStyle.SelectedIndex = this.myTextInfo.TabIndex - 1;
        }
        else if (this.withStyleList.Count > 0)
        {
            this.cb_cur_lineSpacingStyle.SelectedIndex = 0;
        }

        // 幅に合わせて文字列を配置 対応
        if (!this.myTextInfo.IsVisible)
        {
            // 文字の配置
            this.alignment.Visible = true;

            // Each button is checked only when it equals Alignment, so a value outside the nine
            // positions leaves all nine unchecked.
            this.rb_dock_tl.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.TopLeft);
            this.rb_dock_ml.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.MiddleLeft);
            this.rb_dock_bl.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.BottomLeft);

            this.rb_dock_tc.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.TopCenter);
            this.rb_dock_mc.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.MiddleCenter);
            this.rb_dock_bc.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.BottomCenter);

            this.rb_dock_tr.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.TopRight);
            this.rb_dock_mr.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.MiddleRight);
            this.rb_dock_br.Checked = (this.myTextInfo.Alignment == System.Drawing.ContentAlignment.BottomRight);
        }
        else
        {
            // 文字の配置
            this.Width = this.alignment.Left + 10;
            // Narrows the form so it ends just past the left edge of the hidden alignment panel.
            this.alignment.Visible = false;
        }
    }

    #endregion デザイナ

    /******************************
     * イベントハンドラ
     ******************************/
    #region イベントハンドラ

    #region イベントハンドラ本体

    // 色の見本のブラシ
    private SolidBrush backgroundBrush = null;

    // 表示されている色見本のイベントハンドラ
    private void ModelChanged(StyleConfig.StyleFlags e)
    {
        // The BackgroundColor case takes priority and returns, so a CellStyles flag in the same
        // notification is covered only by that rebuild.
        if ((e & StyleConfig.StyleFlags.BackgroundColor) == StyleConfig.StyleFlags.BackgroundColor)
        {
            if (this.backgroundBrush != null)
            {
                // Only RGB is compared, so an alpha-only change keeps the old brush.
                if (this.backgroundBrush.Color.R != this.MyApplication.GetStyleConfig().BackgroundColor.R
                    || this.backgroundBrush.Color.G != this.MyApplication.GetStyleConfig().BackgroundColor.G
                    || this.backgroundBrush.Color.B != this.MyApplication.GetStyleConfig().BackgroundColor.B)
                {
                    this.backgroundBrush.Dispose();
                    this.backgroundBrush = null;
                }
            }
            if (this.backgroundBrush == null)
            {
                this.backgroundBrush = new SolidBrush(this.MyApplication.GetStyleConfig().BackgroundColor);
            }
            // and update
            this.RebuildPageList();
            return;
        }
        else if ((e & StyleConfig.StyleFlags.CellStyles) == StyleConfig.StyleFlags.CellStyles)
        {
            // Skips the rebuild while an entry at index 1 or higher is selected; index 0 or no
            // selection rebuilds the list.
            if (1 <= this.cb_cur_lineSpacingStyle.SelectedIndex && this.cb_cur_lineSpacingStyle.SelectedIndex <= this.withStyleList.Count)
            {
                return;
            }
            this.RebuildPageList();
        }
    }

    #region 対応表関係

    /// <summary>
    /// Entry i wraps CellStyles[i + 1], skipping style 0. With 5 styles the list gets 4 entries,
    /// the first being CellStyles[1]; with 0 or 1 style it stays empty. Clearing first means every
    /// cached renderer is dropped.
    /// </summary>
    public void RebuildPageList()
    {
        this.withStyleList.Clear();
        if (this.withStyleList.Capacity < this.MyApplication.GetStyleConfig().CellStyles.Count - 1)
        {
            this.withStyleList.Capacity = this.MyApplication.GetStyleConfig().CellStyles.Count - 1;
        }
        while (this.withStyleList.Count < this.MyApplication.GetStyleConfig().CellStyles.Count - 1)
        {
            this.withStyleList.Add(
                    new PageEntry(this.MyApplication.GetStyleConfig().CellStyles[this.withStyleList.Count + 1]));
        }

        // 対応表表示ドロップダウンに反映
        this.cb_cur_lineSpacingStyle.DataSource = null;
        // Setting null first forces the combo to rebind, because the same list instance is
        // reassigned after its contents change.
        this.cb_cur_lineSpacingStyle.DataSource = this.withStyleList;
    }

    /// <summary>
    /// Pairs a cell style with a brush that is created lazily in WithStyleList_DrawItem.
    /// </summary>
    private sealed class PageEntry
    {
        public StyleConfig.CellStyle2 page;
        public CachedColorBrush renderer;
        public PageEntry(StyleConfig.CellStyle2 e)
        {
            this.page = e;
            this.renderer = null;
        }
    };

    #endregion 対応表関係

    #endregion イベントハンドラ本体

    #region WithStyleList

    /***********************
     *　有効のリストDataSource
     **********************/

    private System.Collections.Generic.List<PageEntry> withStyleList
        = new System.Collections.Generic.List<PageEntry>();

    #endregion WithStyleList

    // 終了するイベントハンドラ (結果OK)
    private void ok_Click(object sender, System.EventArgs e)
    {
        // An empty name shows an error and keeps the dialog open without changing anything.
        if (string.IsNullOrEmpty(this.cb_cur_font.Text))
        {
            MessageBox.Show("文字スタイル名を入力してください。",
                    "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        this.myTextInfo.Name = this.cb_cur_font.Text;
        FontChoice curFF;
        if (0 <= this.cb_cur_charset.SelectedIndex
            && this.cb_cur_charset.SelectedIndex < this.cb_cur_charset.Items.Count)
        {
            // Every item was added as a FontChoice, so the cast yields the selected family; the
            // name goes to both the definition and the project.
            curFF = this.cb_cur_charset.Items[this.cb_cur_charset.SelectedIndex] as FontChoice;
            this.myTextInfo.Text = curFF.family.Name;

            this.MyApplication.GetProject().CellLabel = curFF.family.Name;
        }
        // Each value is written to myTextInfo and mirrored to a project property. Top box →
        // Size.Width, right box → Size.Height, bottom box → Left → CellSpacingY, spacing box → Top
        // → CellSpacingX.
        this.myTextInfo.IsFixed = this.chk_cur_fixed_width.Checked;
        this.MyApplication.GetProject().ShowCellBorders = this.myTextInfo.IsFixed;
        this.myTextInfo.IsReadOnly = this.chk_cur_underline.Checked;
        this.MyApplication.GetProject().ShowCellNumbers = this.myTextInfo.IsReadOnly;

        this.myTextInfo.Size = new System.Drawing.SizeF((float)this.num_cur_marginTop.Value, (float)this.num_cur_marginRight.Value);
        this.MyApplication.GetProject().CellSize = this.myTextInfo.Size;
        this.myTextInfo.Left = (float)this.num_cur_marginBottom.Value;
        this.MyApplication.GetProject().CellSpacingY = this.myTextInfo.Left;
        this.myTextInfo.Top = (float)this.num_cur_lineSpacing.Value;
        this.MyApplication.GetProject().CellSpacingX = this.myTextInfo.Top;

        // IsMultiline is used as a changed-alignment marker; it becomes true only when a different
        // position is chosen below.
        this.myTextInfo.IsMultiline = false;		// 後で必要に応じてon
        if (!this.myTextInfo.IsVisible)
        {
            var _alignment = this.myTextInfo.Alignment;
            // If no button is checked, the existing Alignment is kept.
            if (this.rb_dock_tl.Checked) _alignment = System.Drawing.ContentAlignment.TopLeft;
            else if (this.rb_dock_ml.Checked) _alignment = System.Drawing.ContentAlignment.MiddleLeft;
            else if (this.rb_dock_bl.Checked) _alignment = System.Drawing.ContentAlignment.BottomLeft;

            else if (this.rb_dock_tc.Checked) _alignment = System.Drawing.ContentAlignment.TopCenter;
            else if (this.rb_dock_mc.Checked) _alignment = System.Drawing.ContentAlignment.MiddleCenter;
            else if (this.rb_dock_bc.Checked) _alignment = System.Drawing.ContentAlignment.BottomCenter;

            else if (this.rb_dock_tr.Checked) _alignment = System.Drawing.ContentAlignment.TopRight;
            else if (this.rb_dock_mr.Checked) _alignment = System.Drawing.ContentAlignment.MiddleRight;
            else if (this.rb_dock_br.Checked) _alignment = System.Drawing.ContentAlignment.BottomRight;

            if (this.myTextInfo.Alignment != _alignment)
            {
                this.myTextInfo.Alignment = _alignment;
                this.myTextInfo.IsMultiline = true;
            }

            // An unchanged alignment sets IsVisible to true, so the next time this dialog opens
            // the alignment panel is hidden; a changed alignment keeps it false.
            this.myTextInfo.IsVisible = !this.myTextInfo.IsMultiline;
        }

        // Converts back to the 1-based value read in InitLocalControls; no selection (-1) stores
        // 0.
        this.myTextInfo.TabIndex = this.cb_cur_lineSpacingStyle.SelectedIndex + 1;
        this.MyApplication.GetProject().CellCount = this.myTextInfo.TabIndex;

        // The CellStyles flag is added before the command is issued and RaiseChanged is called.
        this.MyApplication.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.CellStyles);

        this.MyApplication.crt(new ApplyFontCommand(this.MyApplication, this.SelectedShapes, this.myTextInfo, false, false));
        this.MyApplication.GetStyleConfig().RaiseChanged();

        // Setting DialogResult closes the modal dialog with OK.
        this.DialogResult = DialogResult.OK;
    }

    // 終了するイベントハンドラ (結果Cancel)
    private void cancel_Click(object sender, System.EventArgs e)
    {
        // Nothing is written back; myTextInfo keeps its original values.
        this.DialogResult = DialogResult.Cancel;
    }

    // 要項プルダウンに見本を添えたやつ
    private void WithStyleList_DrawItem(object sender, DrawItemEventArgs e)
    {
        // The brush is created here if ModelChanged has not already created it. Selected rows use
        // the system highlight; the others use the configured background color.
        int n = e.Index;
        // 背景
        if (this.backgroundBrush == null)
        {
            this.backgroundBrush = new SolidBrush(this.MyApplication.GetStyleConfig().BackgroundColor);
        }
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            e.DrawBackground();
        }
        else
        {
            e.Graphics.FillRectangle(this.backgroundBrush, e.Bounds);
        }

        // Index is -1 when there is no item to draw; only the background is painted.
        if (n < 0) return;

        PageEntry ws = withStyleList[n];

        // The label is 1-based, matching the TabIndex stored by ok_Click: entry 0 draws "1:".
        string str = $"{(n + 1)}:";
        if (ws.renderer == null)
        {
            // The renderer is created once per entry; later draws only update its tint, so
            // FillColor changes show without a rebuild.
            ws.renderer = new CachedColorBrush(ws.page.FillColor);
        }
        else
        {
            ws.renderer.TintColor = ws.page.FillColor;
        }
        e.Graphics.DrawString(str, this.Font, ws.renderer.GetBrush(), e.Bounds);
    }

    #endregion イベントハンドラ

    #region フォント解析用の部品

    /// <summary>
    /// Wraps a font family so the combo displays its name. Lookups compare family.Name directly.
    /// </summary>
    private sealed class FontChoice
    {
        public System.Drawing.FontFamily family;
        public FontChoice(System.Drawing.FontFamily f)
        {
            this.family = f;
        }
        public override string ToString()
        {
            return this.family.Name;
        }
    }

    #endregion フォント解析用の部品
}
