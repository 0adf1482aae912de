/*
 * Provides a dialog for editing the name and width/height of a tree node and its siblings. The
 * constructor collects the FilterableTreeNode children of the current node's parent (or of the
 * first folder when no node is given) into siblingNodes. It shows them as one grid row each, and
 * as PageSlot tiles in a scrolled panel beside the grid. Edits to the name box, the size spinners,
 * cbSrt or grid cells only enable applyButton, which serves as the dirty flag. SaveChanges turns
 * changed rows into ItemLayout entries and appends them to undoEntries. suppressEvents and
 * suppressScroll stop the handlers from reacting while the code sets values itself. On close, als
 * is restored, and only if something was saved are the entries handed to host.RecordCommand with
 * an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// フォルダ/部材プロパティ
/// </summary>
internal sealed partial class SheetEditorForm2 : Form
{
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Grid with one row per sibling: column 0 is the name, 1 a flag read as an integer (non-zero
    /// means sizes are set), 2 the width and 4 the height. Column 3 is never written here.
    /// </summary>
    private GrapeCity.Win.ElTabelleSheet.Sheet tableSheet1;
    private System.Windows.Forms.Panel flowPanel1;
    private System.Windows.Forms.VScrollBar tileScrollBar;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox hfName;
    private System.Windows.Forms.Label sizeLabel;
    private System.Windows.Forms.NumericUpDown heightUpDown;
    private System.Windows.Forms.CheckBox cbApplyChildren;
    private System.Windows.Forms.GroupBox optionGroupBox;
    private System.Windows.Forms.RadioButton rbLeft;
    private System.Windows.Forms.RadioButton rbRight;
    private System.Windows.Forms.NumericUpDown widthUpDown;
    private System.Windows.Forms.Label crossLabel;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button applyButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.CheckBox cbSrt;

    /// <summary>画面の親</summary>
    EditorHost host;
    /// <summary>画面起動時の設定値</summary>
    int savedCalcMode;
    /// <summary>列数（フォルダー/部材をタイルで表示する時の単位）</summary>
    int columnCount = 2;
    /// <summary>タイル表</summary>
    List<PageSlot> tiles = new List<PageSlot>();
    /// <summary>編集対象の親要素</summary>
    BoundNode currentNode;
    /// <summary>同階層の部材一覧</summary>
    List<BoundNode> siblingNodes = new List<BoundNode>();
    /// <summary>undo/redo情報</summary>
    EntryCollection undoEntries;
    /// <summary>イベント処理メソッド内での重複呼出回避用</summary>
    bool suppressScroll;
    /// <summary>プログラムから値を設定している間はイベントを無視する</summary>
    bool suppressEvents;

    /// <summary>空のフォルダ/部材プロパティ</summary>
    public SheetEditorForm2()
    {
        this.InitializeComponent();
    }

    /// <summary>フォルダ/部材プロパティ</summary> 
    /// <param name="host">CADの親</param>
    /// <param name="current">カレント部材</param>
    public SheetEditorForm2(EditorHost host, FilterableTreeNode current) : this()
    {
        // The call chains through this(), so every control already exists before any of them is
        // touched below.
        this.host = host;

        // これから自動計算始まるので
        this.savedCalcMode = this.host.GetProject().als;
        // The old als value is kept so that OnFormClosed can put it back. While the dialog is
        // open, als is held at 0.
        this.host.GetProject().als = 0;

        // 初期化処理
        this.tiles.Clear();
        this.siblingNodes.Clear();

        // 検索文字列をハイライト表示
        this.tableSheet1.HighlightEditText = true;

        TreeNode np;

        // カレント部材と同層にする
        if (current == null)
        {
            // With no current node, sibling rows come from the first folder's children. No row
            // equals null, so sels stays 0 and the view starts at the top.
            np = this.host.cqy.GetFirstFolder();
        }
        else
        {
            np = current.Parent;
        }

        // 自部材を含む左右並び情報作成
        int sels = 0;
        // sli counts only FilterableTreeNode children, so sels is an index into siblingNodes and
        // the grid rows, not into np.Nodes.
        int sli = 0;
        foreach (TreeNode st in np.Nodes)
        {
            FilterableTreeNode sk = st as FilterableTreeNode;
            if (sk != null)
            {
                this.siblingNodes.Add(new BoundNode(sk));
                if (sk == current)
                {
                    sels = sli;
                }
                sli++;
            }
        }

        // 自部材の左右並びの行数を設定
        try
        {
            // The scroll bar starts at the tile row holding the current node. With columnCount 2
            // and the node at index 5, Value is 2 and Maximum is 3. LayoutTiles later clamps both
            // to the range that actually fits the panel.
            this.suppressScroll = true;
            this.tileScrollBar.Enabled = true;
            this.tileScrollBar.Minimum = 0;
            this.tileScrollBar.Maximum = sels / this.columnCount + 1;
            this.tileScrollBar.Value = sels / this.columnCount;
        }
        finally
        {
            this.suppressScroll = false;
        }

        // 子要素への反映フラグを設定から反映
        cbApplyChildren.Checked = this.host.GetProject().alu;

        // 左右両方/片側 を設定から反映
        rbLeft.Checked = this.host.GetProject().alv;
        // Both buttons follow alv, so exactly one starts checked. SaveChanges writes alv back from
        // rbLeft.
        rbRight.Checked = !this.host.GetProject().alv;

        try
        {
            this.suppressEvents = true;
            // Node is null when np is not a FilterableTreeNode. Every later branch treats that
            // case as the folder and uses the drawing's Title, DefaultWidth and DefaultHeight in place of node
            // values.
            this.currentNode = new BoundNode(np as FilterableTreeNode);
            if (this.currentNode.Node == null)
            {
                // フォルダが選択された時

                // ラベルを部材表示にする
                nameLabel.Text = "部材";
                // This Title is also the value SaveChanges compares hfName with to decide whether
                // the folder name was edited.
                hfName.Text = this.host.GetItemSequence().Title;

                // 部材の幅と高さは設定から
                this.widthUpDown.Value = (decimal)this.host.GetItemSequence().DefaultWidth;
                // NumericUpDown throws ArgumentOutOfRangeException for values outside its
                // Minimum..Maximum, here 1 to 99999999. These sizes must fall in that range.
                this.heightUpDown.Value = (decimal)this.host.GetItemSequence().DefaultHeight;
            }
            else
            {
                // 部材が選択された時

                // 部材の表示名と幅と高さ初期化（親フォルダと同じ）
                hfName.Text = this.currentNode.Node.GetName();
                this.widthUpDown.Value = (decimal)this.currentNode.Node.Width;
                this.heightUpDown.Value = (decimal)this.currentNode.Node.Height;
            }

            // 間柱配置チェックは初期は未チェック
            cbSrt.Checked = false;
            // MaxRows is set before the loop so that row i exists for every sibling written below.
            this.tableSheet1.MaxRows = this.siblingNodes.Count;

            // グリッドに選択左右並び部材を反映（一番最初はカーソルは、カレント部材単体をセット）
            for (int i = 0; i < this.siblingNodes.Count; i++)
            {
                FilterableTreeNode si = this.siblingNodes[i].Node;
                if (si == current)
                {
                    // 編集しやすいようにカレントセル設定
                    this.tableSheet1.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(0, i);
                }
                this.tableSheet1[0, i].Text = si.GetName();
                // Every flag starts at 0, so SaveChanges skips a row unless its name is edited or
                // its flag is later set.
                this.tableSheet1[1, i].Value = 0;
                this.tableSheet1[2, i].Value = si.Width;
                this.tableSheet1[4, i].Value = si.Height;
            }

            // 変更がないので確定不可
            this.applyButton.Enabled = false;
        }
        finally
        {
            this.suppressEvents = false;
        }

        // タイル一覧表示（グリッドと対応させる）
        this.LayoutTiles();
    }

    /// <summary>
    /// 利用しているアンマネージ リソースを解放し、マネージ リソースを破棄します。 
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and places every control and wires the handlers: the Scroll event goes to
    /// OnTileScroll, the panel's Resize to OnTilePanelResize, and the buttons to OnCancelClick, cyb
    /// and cyc. FormClosing goes to cxw and FormClosed to OnFormClosed. Control names and texts
    /// come from StringResourceLoader.LookupString, and the grid's data from the form resources.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetEditorForm2));
        this.tableSheet1 = new GrapeCity.Win.ElTabelleSheet.Sheet();
        this.flowPanel1 = new System.Windows.Forms.Panel();
        this.tileScrollBar = new System.Windows.Forms.VScrollBar();
        this.nameLabel = new System.Windows.Forms.Label();
        this.hfName = new System.Windows.Forms.TextBox();
        this.sizeLabel = new System.Windows.Forms.Label();
        this.heightUpDown = new System.Windows.Forms.NumericUpDown();
        this.cbApplyChildren = new System.Windows.Forms.CheckBox();
        this.optionGroupBox = new System.Windows.Forms.GroupBox();
        this.rbLeft = new System.Windows.Forms.RadioButton();
        this.rbRight = new System.Windows.Forms.RadioButton();
        this.widthUpDown = new System.Windows.Forms.NumericUpDown();
        this.crossLabel = new System.Windows.Forms.Label();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.cbSrt = new System.Windows.Forms.CheckBox();
        this.okButton = new System.Windows.Forms.Button();
        this.applyButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.tableSheet1)).BeginInit();
        this.flowPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.heightUpDown)).BeginInit();
        this.optionGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableSheet1
        // 
        this.tableSheet1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tableSheet1.Data = (GrapeCity.Win.ElTabelleSheet.SheetData)resources.GetObject(StringResourceLoader.LookupString(-622449458));
        this.tableSheet1.Location = new System.Drawing.Point(3, 63);
        this.tableSheet1.Name = StringResourceLoader.LookupString(-622449888);
        this.tableSheet1.Size = new System.Drawing.Size(390, 371);
        this.tableSheet1.TabIndex = 0;
        this.tableSheet1.CellNotify += new GrapeCity.Win.ElTabelleSheet.CellNotifyEventHandler(this.OnSheetCellNotify);
        this.tableSheet1.EnteredCell += new System.EventHandler(this.OnSheetEnteredCell);
        this.tableSheet1.ValueChanged += new GrapeCity.Win.ElTabelleSheet.ValueChangedEventHandler(this.OnSheetValueChanged);
        // 
        // flowPanel1
        // 
        this.flowPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.flowPanel1.Controls.Add(this.tileScrollBar);
        this.flowPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.flowPanel1.Location = new System.Drawing.Point(0, 0);
        this.flowPanel1.Name = StringResourceLoader.LookupString(-622437933);
        this.flowPanel1.Size = new System.Drawing.Size(446, 516);
        this.flowPanel1.TabIndex = 1;
        this.flowPanel1.Resize += new System.EventHandler(this.OnTilePanelResize);
        // 
        // tileScrollBar
        // 
        this.tileScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
        this.tileScrollBar.LargeChange = 1;
        this.tileScrollBar.Location = new System.Drawing.Point(426, 0);
        this.tileScrollBar.Name = StringResourceLoader.LookupString(-622437922);
        this.tileScrollBar.Size = new System.Drawing.Size(16, 512);
        this.tileScrollBar.TabIndex = 0;
        this.tileScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnTileScroll);
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new System.Drawing.Point(10, 17);
        this.nameLabel.Name = StringResourceLoader.LookupString(-622438352);
        this.nameLabel.Size = new System.Drawing.Size(68, 12);
        this.nameLabel.TabIndex = 2;
        this.nameLabel.Text = StringResourceLoader.LookupString(-622438385);
        // 
        // hfName
        // 
        this.hfName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.hfName.Location = new System.Drawing.Point(84, 14);
        this.hfName.Name = StringResourceLoader.LookupString(-622438304);
        this.hfName.Size = new System.Drawing.Size(309, 19);
        this.hfName.TabIndex = 3;
        this.hfName.TextChanged += new System.EventHandler(this.OnNameTextChanged);
        // 
        // sizeLabel
        // 
        this.sizeLabel.AutoSize = true;
        this.sizeLabel.Location = new System.Drawing.Point(25, 41);
        this.sizeLabel.Name = StringResourceLoader.LookupString(-622438275);
        this.sizeLabel.Size = new System.Drawing.Size(53, 12);
        this.sizeLabel.TabIndex = 4;
        this.sizeLabel.Text = StringResourceLoader.LookupString(-622438316);
        // 
        // heightUpDown
        // 
        this.heightUpDown.Location = new System.Drawing.Point(178, 38);
        this.heightUpDown.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
        this.heightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.heightUpDown.Name = StringResourceLoader.LookupString(-622438235);
        this.heightUpDown.Size = new System.Drawing.Size(75, 19);
        this.heightUpDown.TabIndex = 5;
        this.heightUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.heightUpDown.Value = new decimal(new int[] { 99999999, 0, 0, 0 });
        this.heightUpDown.ValueChanged += new System.EventHandler(this.OnHeightValueChanged);
        this.heightUpDown.Enter += new System.EventHandler(this.OnHeightEnter);
        // 
        // cbApplyChildren
        // 
        this.cbApplyChildren.AutoSize = true;
        this.cbApplyChildren.Location = new System.Drawing.Point(18, 22);
        this.cbApplyChildren.Name = StringResourceLoader.LookupString(-622438269);
        this.cbApplyChildren.Size = new System.Drawing.Size(141, 17);
        this.cbApplyChildren.TabIndex = 6;
        this.cbApplyChildren.Text = StringResourceLoader.LookupString(-622438172);
        this.cbApplyChildren.UseVisualStyleBackColor = true;
        // 
        // optionGroupBox
        // 
        this.optionGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.optionGroupBox.Controls.Add(this.rbLeft);
        this.optionGroupBox.Controls.Add(this.rbRight);
        this.optionGroupBox.Controls.Add(this.cbApplyChildren);
        this.optionGroupBox.Location = new System.Drawing.Point(12, 440);
        this.optionGroupBox.Name = StringResourceLoader.LookupString(-622443968);
        this.optionGroupBox.Size = new System.Drawing.Size(182, 71);
        this.optionGroupBox.TabIndex = 7;
        this.optionGroupBox.TabStop = false;
        this.optionGroupBox.Text = StringResourceLoader.LookupString(-622438205);
        // 
        // rbLeft
        // 
        this.rbLeft.AutoSize = true;
        this.rbLeft.Location = new System.Drawing.Point(95, 49);
        this.rbLeft.Name = StringResourceLoader.LookupString(-622438182);
        this.rbLeft.Size = new System.Drawing.Size(77, 17);
        this.rbLeft.TabIndex = 8;
        this.rbLeft.TabStop = true;
        this.rbLeft.Text = StringResourceLoader.LookupString(-622438603);
        this.rbLeft.UseVisualStyleBackColor = true;
        // 
        // rbRight
        // 
        this.rbRight.AutoSize = true;
        this.rbRight.Location = new System.Drawing.Point(18, 49);
        this.rbRight.Name = StringResourceLoader.LookupString(-622438654);
        this.rbRight.Size = new System.Drawing.Size(77, 17);
        this.rbRight.TabIndex = 7;
        this.rbRight.TabStop = true;
        this.rbRight.Text = StringResourceLoader.LookupString(-622438627);
        this.rbRight.UseVisualStyleBackColor = true;
        // 
        // widthUpDown
        // 
        this.widthUpDown.Location = new System.Drawing.Point(84, 38);
        this.widthUpDown.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
        this.widthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.widthUpDown.Name = StringResourceLoader.LookupString(-622438550);
        this.widthUpDown.Size = new System.Drawing.Size(75, 19);
        this.widthUpDown.TabIndex = 8;
        this.widthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.widthUpDown.Value = new decimal(new int[] { 99999999, 0, 0, 0 });
        this.widthUpDown.ValueChanged += new System.EventHandler(this.OnWidthValueChanged);
        this.widthUpDown.Enter += new System.EventHandler(this.OnWidthEnter);
        // 
        // crossLabel
        // 
        this.crossLabel.AutoSize = true;
        this.crossLabel.Location = new System.Drawing.Point(163, 40);
        this.crossLabel.Name = StringResourceLoader.LookupString(-622437532);
        this.crossLabel.Size = new System.Drawing.Size(11, 12);
        this.crossLabel.TabIndex = 9;
        this.crossLabel.Text = StringResourceLoader.LookupString(-622438586);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        this.splitContainer1.Location = new System.Drawing.Point(0, 30);
        this.splitContainer1.Name = StringResourceLoader.LookupString(-622438578);
        this.splitContainer1.Panel1.Controls.Add(this.cbSrt);
        this.splitContainer1.Panel1.Controls.Add(this.optionGroupBox);
        this.splitContainer1.Panel1.Controls.Add(this.tableSheet1);
        this.splitContainer1.Panel1.Controls.Add(this.crossLabel);
        this.splitContainer1.Panel1.Controls.Add(this.nameLabel);
        this.splitContainer1.Panel1.Controls.Add(this.widthUpDown);
        this.splitContainer1.Panel1.Controls.Add(this.hfName);
        this.splitContainer1.Panel1.Controls.Add(this.sizeLabel);
        this.splitContainer1.Panel1.Controls.Add(this.heightUpDown);
        this.splitContainer1.Panel1MinSize = 400;
        this.splitContainer1.Panel2.Controls.Add(this.flowPanel1);
        this.splitContainer1.Size = new System.Drawing.Size(854, 520);
        this.splitContainer1.SplitterDistance = 400;
        this.splitContainer1.TabIndex = 10;
        // 
        // cbSrt
        // 
        this.cbSrt.AutoSize = true;
        this.cbSrt.Location = new System.Drawing.Point(259, 40);
        this.cbSrt.Name = StringResourceLoader.LookupString(-622438492);
        this.cbSrt.Size = new System.Drawing.Size(102, 17);
        this.cbSrt.TabIndex = 10;
        this.cbSrt.Text = StringResourceLoader.LookupString(-622438525);
        this.cbSrt.UseVisualStyleBackColor = true;
        this.cbSrt.CheckedChanged += new System.EventHandler(this.OnSizeOverrideCheckedChanged);
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(320, 3);
        this.okButton.Name = StringResourceLoader.LookupString(-622450485);
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 11;
        this.okButton.Text = StringResourceLoader.LookupString(-622444562);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.cyb);
        // 
        // applyButton
        // 
        this.applyButton.Location = new System.Drawing.Point(239, 3);
        this.applyButton.Name = StringResourceLoader.LookupString(-622445107);
        this.applyButton.Size = new System.Drawing.Size(75, 23);
        this.applyButton.TabIndex = 12;
        this.applyButton.Text = StringResourceLoader.LookupString(-622445534);
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Click += new System.EventHandler(this.cyc);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(158, 3);
        this.cancelButton.Name = StringResourceLoader.LookupString(-622450457);
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 13;
        this.cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // SheetEditorForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(854, 552);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.applyButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.splitContainer1);
        this.Name = StringResourceLoader.LookupString(-622438508);
        this.Text = StringResourceLoader.LookupString(-622438424);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.cxw);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
        ((System.ComponentModel.ISupportInitialize)(this.tableSheet1)).EndInit();
        this.flowPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.heightUpDown)).EndInit();
        this.optionGroupBox.ResumeLayout(false);
        this.optionGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).EndInit();
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel1.PerformLayout();
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// タイル表示領域のサイズ変更時
    /// </summary>
    private void OnTilePanelResize(object sender, System.EventArgs e)
    {
        // タイルを再配置
        LayoutTiles();
    }

    /// <summary>
    /// タイル一覧を表示します
    /// </summary>
    private void LayoutTiles()
    {
        // 選択要素が無がなければ、タイル表示は無い
        if (this.siblingNodes.Count == 0)
        {
            // With no siblings the bar is disabled and the panel keeps whatever it already held.
            this.tileScrollBar.Enabled = false;
            this.tileScrollBar.Minimum = 0;
            this.tileScrollBar.Maximum = 0;
            return;
        }
        // タイルがない
        if (this.tiles.Count == 0)
        {
            // The placeholder exists only so tiles[0] can be measured. The loop below reuses it as
            // the first tile, so it is never shown empty.
            this.tiles.Add(new PageSlot(this.host, 0, null));
        }

        // タイル表の列数に合わせてタイルサイズを決める
        int itw = (this.flowPanel1.Width - this.tileScrollBar.Width - 3) / this.columnCount - 3;
        // Height is measured from the first tile at that width, and every tile gets the same size.
        int ith = this.tiles[0].CalculateHeight(itw);
        // 選択行
        GrapeCity.Win.ElTabelleSheet.Position sl = this.tableSheet1.ActivePosition;
        // The active grid row is compared with nin - 1 below to pick the highlighted tile.
        int s = sl.Row;

        // タイル一列の高さに対して、ペインにタイル表示できる行数が大体分かる
        int r = (this.flowPanel1.Height - 3) / (ith + 3);
        // ペイン行数からスクロールマックス算定
        int m = (this.siblingNodes.Count + this.columnCount - 1) / this.columnCount - r;
        // スクロールをカレント値で初期化します
        int i = this.tileScrollBar.Value;
        // m is the last scroll row that still fills the pane, and a partial last row counts as a
        // row. With 9 items, 2 columns and r 3, m = 5 - 3 = 2, so a saved Value of 3 is
        // pulled back to 2.
        try
        {
            // Set so OnTileScroll ignores any Scroll raised while the range and value change.
            this.suppressScroll = true;
            // 全ての部材がペインに収まる場合
            if (m <= 0)
            {	// もう表示できるので、バーは使えない
                // Everything fits, so the view is forced back to row 0 whatever Value held before.
                i = 0;
                this.tileScrollBar.Enabled = false;
                this.tileScrollBar.Minimum = 0;
                this.tileScrollBar.Maximum = 0;
            }
            else
            {
                this.tileScrollBar.Enabled = true;
                if (i > m)
                {
                    i = m;
                }
                this.tileScrollBar.Minimum = 0;
                this.tileScrollBar.Maximum = m;
            }
            // Value is written after Maximum, so it always stays inside the new range.
            this.tileScrollBar.Value = i;
        }
        finally
        {
            this.suppressScroll = false;
        }
        // 部材一覧初期位置
        int x = 3; int y = 3;

        // これからPanel1に設定する子項目を作成するのでペイン初期化
        this.flowPanel1.Controls.Clear();
        // Controls.Clear also removes the scroll bar, so it is added back first. Tile objects stay
        // in the tiles list for reuse.
        this.flowPanel1.Controls.Add(this.tileScrollBar);

        // ペインに部材を並べるが、ペインの高さを見ながら部材の行数を判定する
        bool l = true;

        // スクロールバーで位置の飛びを補正した部材の番号算定
        int nin = i * this.columnCount + 1;

        // 新規作成した数
        int nnn = 0;

        // Rows are laid out until the next one would start at or below the panel height, or the
        // siblings run out. nin is 1-based, so with Value 2 and 2 columns the first tile shows the
        // fifth sibling (index 4).
        while (l)
        {
            if (y < this.flowPanel1.Height)
            {
                // x位置を左から設定
                x = 3;
                for (int j = 0; j < this.columnCount; j++)
                {
                    if (nin > this.siblingNodes.Count)
                    {
                        // 配置完了なので、この列は終わり
                        l = false;
                        // Leaving l false also skips the y step below, which ends the outer loop.
                        break;
                    }
                    // 列に設定する部材
                    FilterableTreeNode s2 = this.siblingNodes[nin - 1].Node;

                    PageSlot kl;
                    // Tiles are reused in placement order through nnn. Tiles left over from an
                    // earlier, taller layout stay in the list but are not put back in the panel.
                    if (nnn < this.tiles.Count)
                    {	// 作成済み
                        kl = this.tiles[nnn];
                        kl.SetNumber(nin);
                        kl.SetItem(s2);
                    }
                    else
                    {	// 新規作成
                        kl = new PageSlot(this.host, nin, s2);
                        this.tiles.Add(kl);
                    }
                    nnn++;
                    kl.Size = new System.Drawing.Size(itw, ith);
                    kl.Location = new System.Drawing.Point(x, y);
                    kl.SetHighlighted(s == (nin - 1)); // 選択時は背景色変更
                    nin++;
                    this.flowPanel1.Controls.Add(kl);
                    x += itw + 3;
                }
                // 高さ位置の再設定
                if (l == true)
                {
                    // The row step uses tiles[0].Height, which the loop has just set to ith.
                    y += this.tiles[0].Height + 3;
                }
            }
            else
            {
                    // ペイン端いっぱいなので、終わり
                    l = false;
            }
        }
    }

    /// <summary>
    /// スクロールバー操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnTileScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {	// プロパティを開くタイミングで回りくどく呼び出されるが無視する
        if (this.suppressScroll)
        {
            return;
        }
        // プログラムから設定した場合はデータ変更しない
        if (e.OldValue == e.NewValue)
        {
            return;
        }
        // タイル一覧を移動させる
        this.ScrollTiles(e.NewValue);
    }

    /// <summary>
    /// タイル一覧移動
    /// </summary>
    /// <param name="si">新しい位置</param>
    private void ScrollTiles(int si)
    {	// 部材なし
        // Repeats the placement half of LayoutTiles from scroll row si, but leaves the bar's range
        // and value alone, since the caller has already set them.
        if (this.siblingNodes.Count == 0)
        {
            return;
        }

        // 何かの間違いで0行分の要素を作ろうとしたら準備する
        if (this.tiles.Count == 0)
        {
            this.tiles.Add(new PageSlot(this.host, 0, null));
        }

        // This is the same width formula as LayoutTiles and OnSheetEnteredCell. Changing only one
        // makes tiles change size between a scroll and a relayout.
        int itw = (this.flowPanel1.Width - this.tileScrollBar.Width - 3) / this.columnCount - 3;
        // タイル高
        int ith = this.tiles[0].CalculateHeight(itw);
        // 選択行
        GrapeCity.Win.ElTabelleSheet.Position sl = this.tableSheet1.ActivePosition;
        int s = sl.Row;

        int x = 3; int y = 3;

        this.flowPanel1.Controls.Clear();
        this.flowPanel1.Controls.Add(this.tileScrollBar);

        bool l = true;

        // スクロールバーで位置の飛びを補正
        int nin = si * this.columnCount + 1;
        int nnn = 0;
        // With si 3 and columnCount 2, placement starts at nin 7, the seventh sibling.
        while (l)
        {
            if (y < this.flowPanel1.Height)
            {
                x = 3;
                for (int j = 0; j < this.columnCount; j++)
                {
                    if (nin > this.siblingNodes.Count)
                    {
                        l = false; // 列変え終わり
                        break;
                    }
                    FilterableTreeNode s2 = this.siblingNodes[nin - 1].Node;

                    PageSlot kl;
                    if (nnn < this.tiles.Count)
                    {   // 作成済み
                        kl = this.tiles[nnn];
                        kl.SetNumber(nin);
                        kl.SetItem(s2);
                    }
                    else
                    {   // 新規作成
                        kl = new PageSlot(this.host, nin, s2);
                        this.tiles.Add(kl);
                    }
                    nnn++;
                    kl.Size = new System.Drawing.Size(itw, ith);
                    kl.Location = new System.Drawing.Point(x, y);
                    kl.SetHighlighted(s == (nin - 1)); // 選択時は背景色変更
                    nin++;
                    this.flowPanel1.Controls.Add(kl);
                    x += itw + 3;
                }
                if (l == true)
                {
                    y += this.tiles[0].Height + 3;
                }
            }
            else
            {	// 行変え終わり
                l = false;
            }
        }
    }

    /// <summary>
    /// 名称変更時
    /// </summary>
    private void OnNameTextChanged(object sender, System.EventArgs e)
    {
        // プログラムから変更した場合はデータ変更しない
        if (this.suppressEvents)
        {
            return;
        }
        // 変更が発生したら確定ボタンを有効にする
        this.applyButton.Enabled = true;
    }

    /// <summary>
    /// 幅を変更した時
    /// </summary>
    private void OnWidthValueChanged(object sender, System.EventArgs e)
    {
        int h, s;

        if (this.suppressEvents)
        {
            return;
        }
        // 変更が発生したら確定ボタンを有効にする
        this.applyButton.Enabled = true;
        // If cbSrt was unchecked, setting it raises OnSizeOverrideCheckedChanged first, because
        // suppressEvents is still false here. With cbApplyChildren on, that handler does the same
        // grid fill before this one does.
        this.cbSrt.Checked = true;
        // 一括間柱の幅と高さに値を設定します
        if (cbApplyChildren.Checked)
        {
            try
            {
                // Every row gets both spinner values and a flag of 1. suppressEvents keeps
                // OnSheetValueChanged from reacting to each cell write.
                this.suppressEvents = true;
                h = (int)this.widthUpDown.Value;
                s = (int)this.heightUpDown.Value;

                for (int i = 0; i < this.siblingNodes.Count; i++)
                {
                    this.tableSheet1[2, i].Value = h;
                    this.tableSheet1[4, i].Value = s;
                    this.tableSheet1[1, i].Value = 1;
                }
            }
            finally
            {
                this.suppressEvents = false;
            }
        }
    }

    /// <summary>
    /// 高さを変更した時
    /// </summary>
    private void OnHeightValueChanged(object sender, System.EventArgs e)
    {
        int h, s;

        if (this.suppressEvents)
        {
            return;
        }
        // 変更が発生したら確定ボタンを有効にする
        this.applyButton.Enabled = true;
        // This mirrors OnWidthValueChanged. Both read the two spinners, so a change to either
        // fills width and height together.
        this.cbSrt.Checked = true;
        // 一括間柱の幅と高さに値を設定します
        if (cbApplyChildren.Checked)
        {
            try
            {
                this.suppressEvents = true;
                h = (int)widthUpDown.Value;
                s = (int)heightUpDown.Value;

                for (int i = 0; i < this.siblingNodes.Count; i++)
                {
                    this.tableSheet1[2, i].Value = h;
                    this.tableSheet1[4, i].Value = s;
                    this.tableSheet1[1, i].Value = 1;
                }
            }
            finally
            {
                this.suppressEvents = false;
            }
        }
    }

    /// <summary>
    /// 間柱チェック変更時
    /// </summary>
    private void OnSizeOverrideCheckedChanged(object sender, System.EventArgs e)
    {
        int h, s;

        if (this.suppressEvents)
        {
            return;
        }
        // マスの値も設定する
        if (cbSrt.Checked)
        {
            // 変更が発生したら確定ボタンを有効にする
            this.applyButton.Enabled = true;
            // With cbApplyChildren off, only applyButton changes, and the grid rows keep what the
            // user typed.
            if (cbApplyChildren.Checked)
            {
                try
                {
                    this.suppressEvents = true;
                    h = (int)widthUpDown.Value;
                    s = (int)heightUpDown.Value;

                    for (int i = 0; i < this.siblingNodes.Count; i++)
                    {
                        this.tableSheet1[2, i].Value = h;
                        this.tableSheet1[4, i].Value = s;
                        this.tableSheet1[1, i].Value = 1;
                    }
                }
                finally
                {
                    this.suppressEvents = false;
                }
            }
        }
        else
        {
            // 再表示用に自部材で初期化（値変更で再びチェックされないようにする）
            try
            {
                // On unchecking, only the spinners go back. Grid rows already flagged 1 keep their
                // flag and sizes.
                this.suppressEvents = true;
                if (this.currentNode.Node == null)
                {
                    this.widthUpDown.Value = (decimal)this.host.GetItemSequence().DefaultWidth;
                    this.heightUpDown.Value = (decimal)this.host.GetItemSequence().DefaultHeight;
                }
                else
                {
                    this.widthUpDown.Value = (decimal)(this.currentNode.Node.Width);
                    this.heightUpDown.Value = (decimal)(this.currentNode.Node.Height);
                }
            }
            finally
            {
                this.suppressEvents = false;
            }
        }
    }

    /// <summary>
    /// グリッドのセルを変更した時の間柱チェック制御
    /// </summary>
    private void OnSheetValueChanged(object sender, GrapeCity.Win.ElTabelleSheet.ValueChangedEventArgs e)
    {
        if (this.suppressEvents)
        {
            return;
        }
        // 変更が発生したら確定ボタンを有効にする
        this.applyButton.Enabled = true;

        try
        {
            // Raised before writing column 1, so this handler is not re-entered by its own write.
            this.suppressEvents = true;
            // 幅列(2)高さ列(4)を変更したら間柱にする
            if ((e.Position.Column == 2) || (e.Position.Column == 4))
            {
                // A column 0 edit only enables applyButton. SaveChanges finds it by comparing the
                // cell text with GetName.
                this.tableSheet1[1, e.Position.Row].Value = 1;
            }
        }
        finally
        {
            this.suppressEvents = false;
        }
    }

    /// <summary>
    /// グリッドのセル変更時
    /// </summary>
    private void OnSheetCellNotify(object sender, GrapeCity.Win.ElTabelleSheet.CellNotifyEventArgs e)
    {
        int s;

        if (this.suppressEvents)
        {
            return;
        }

        try
        {
            // The flag is raised before the column check, and the finally clears it on that early
            // return too.
            this.suppressEvents = true;
            // 間柱列以外は無視
            if (e.Position.Column != 1)
            {
                return;
            }
            // 間柱が0なら、部材寸法を再設定する

            object sho = this.tableSheet1.ActiveCell.Value;
            s = 0;
            if (sho != null)
            {
                if (!int.TryParse(sho.ToString(), out s))
                {
                    s = 0;
                }
            }
            if (s == 0)
            {
                // Clearing the flag puts the row's node size back, so SaveChanges then writes that
                // row as a name change only, or not at all.
                FilterableTreeNode h = this.siblingNodes[e.Position.Row].Node;
                this.tableSheet1[2, e.Position.Row].Value = h.Width;
                this.tableSheet1[4, e.Position.Row].Value = h.Height;
            }
        }
        finally
        {
            this.suppressEvents = false;
        }
    }

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    private void OnCancelClick(object sender, System.EventArgs e)
    {
        // 確定ボタンを無効にする
        this.applyButton.Enabled = false;
        // ダイアログクローズ
        this.Close();
    }

    /// <summary>
    /// OKボタン: pending edits are confirmed, then the dialog closes.
    /// </summary>
    private void cyb(object sender, System.EventArgs e)
    {
        // applyButton doubles as the dirty flag. SaveChanges clears it, so the Close that follows
        // passes straight through cxw without a prompt.
        if (this.applyButton.Enabled)
        {
            this.SaveChanges();
        }
        this.Close();
    }

    /// <summary>
    /// 確定ボタン
    /// </summary>
    private void cyc(object sender, System.EventArgs e)
    {
        // Saves without closing. Each click passes a further list to undoEntries.AddEntries, and
        // all of them are recorded together when the form closes.
        this.SaveChanges();
    }

    /// <summary>
    /// Unconfirmed edits: Yes confirms them, No drops them, Cancel keeps the dialog open.
    /// </summary>
    private void cxw(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        // Runs for every way of closing. OnCancelClick and a save both clear applyButton first, so
        // only unsaved edits lead to the prompt.
        if (!this.applyButton.Enabled)
        {
            return;
        }
        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(StringResourceLoader.LookupString(-622454641),
                StringResourceLoader.LookupString(-622454594),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
        if (result == System.Windows.Forms.DialogResult.Cancel)
        {
            // A cancelled close keeps the form open, so FormClosed does not run and als stays 0.
            e.Cancel = true;
            return;
        }
        if (result == System.Windows.Forms.DialogResult.Yes)
        {
            this.SaveChanges();
        }
    }

    /// <summary>
    /// 変更内容を確定して undo/redo 情報に追加する
    /// </summary>
    private void SaveChanges()
    {
        // The options are stored first, so the alv and alu read later in this method are the
        // values shown in the dialog.
        this.host.GetProject().alu = cbApplyChildren.Checked;
        this.host.GetProject().alv = rbLeft.Checked;

        // Capacity covers one entry per row plus one for the current node. AddChildLayouts can
        // grow the list past that.
        System.Collections.Generic.List<ItemLayout> im = new System.Collections.Generic.List<ItemLayout>(this.siblingNodes.Count + 1);
        // s is compared with the name shown at open (Title for a folder, GetName for a node). A
        // differing name or a checked cbSrt writes the current node's entry.
        string s = hfName.Text;


        // 名称変更または間柱指定なら、処理対象がフォルダか部材かに応じて自部材変更を確定
        if ((s != (this.currentNode.Node == null ? this.host.GetItemSequence().Title : this.currentNode.Node.GetName())) || cbSrt.Checked)
        {
            // Spinner values are cut to int before use.
            int ss = (int)widthUpDown.Value;
            int sli = (int)heightUpDown.Value;

            // 自部材がフォルダ変更　もしくは 部材変更
            if (this.currentNode.Node == null)
            {   // フォルダは名称だけ変更
                // For a folder without cbSrt, the defaults go in as both old and new sizes, so
                // only the name changes.
                if (cbSrt.Checked == false)
                {   // 間柱指定してない場合は、部材の幅と高さは親から
                    ss = this.host.GetItemSequence().DefaultWidth;
                    sli = this.host.GetItemSequence().DefaultHeight;
                }
                // doc階層の変更
                im.Add(new ItemLayout(this.host.GetItemSequence().DefaultWidth, this.host.GetItemSequence().DefaultHeight, ss, sli, this.host.GetItemSequence().Title, s));
            }
            else
            {   // 幅と高さの変更
                if (cbSrt.Checked)
                {   // 間柱指定してる場合は、幅と高さを反映
                    // With cbSrt on, the sized overload is used and alv is passed along. Otherwise
                    // the name-only overload is used.
                    im.Add(new ItemLayout(this.currentNode.Node, ss, sli, s, this.host.GetProject().alv));
                }
                else
                {
                    im.Add(new ItemLayout(this.currentNode.Node, s));
                }
            }
        }
        // 左右並び要素に関する変更
        for (int i = 0; i < this.siblingNodes.Count; i++)
        {
            FilterableTreeNode sh = this.siblingNodes[i].Node;

            // The cell text may be an edited name. The row is written only if it differs from
            // GetName or its flag is non-zero.
            string sle = this.tableSheet1[0, i].Text;

            // 間柱チェック列
            object nul = this.tableSheet1[1, i].Value;
            // A missing or non-integer flag counts as 0, the same rule OnSheetCellNotify uses.
            int nuw = 0;
            if (nul != null)
            {
                if (!int.TryParse(nul.ToString(), out nuw))
                {
                    nuw = 0;
                }
            }

            // 名称変更または間柱設定された行を書き換え
            if ((sh.GetName() != sle) || (nuw != 0))
            {
                if (nuw != 0)
                {   // 間柱設定

                    int sno = 0;
                    int snp = 0;
                    nul = this.tableSheet1[2, i].Value;
                    if (nul != null)
                    {
                        if (!int.TryParse(nul.ToString(), out sno))
                        {
                            sno = 0;
                        }
                    }
                    // Height is parsed only when the width is non-zero, so a blank or zero width
                    // leaves snp at 0. For example, width 0 and height 300 gives a name-only
                    // entry, or no entry if the name is unchanged.
                    if (sno != 0)
                    {
                        nul = this.tableSheet1[4, i].Value;
                        if (nul != null)
                        {
                            if (!int.TryParse(nul.ToString(), out snp))
                            {
                                snp = 0;
                            }
                        }
                    }

                    if (snp != 0)
                    {
                        im.Add(new ItemLayout(sh, sno, snp, sle, this.host.GetProject().alv));
                        // フォルダ内に子供をそろえる
                        if (this.host.GetProject().alu == true)
                        {
                            // With alu on, every FilterableTreeNode at any depth below this row
                            // whose size differs gets its own entry with the same width and
                            // height.
                            this.AddChildLayouts(sh, sno, snp, im);
                        }
                    }
                    else
                    {   // 間柱に設定しているけど寸法が書いていない＝部材名だけ書き換え
                        if (sh.GetName() != sle)
                        {
                            im.Add(new ItemLayout(sh, sle));
                        }
                    }
                }
                else
                {
                    im.Add(new ItemLayout(sh, sle));
                }
            }
        }
        // undoEntries is created only on the first non-empty save, so OnFormClosed can treat null
        // as nothing saved.
        if (im.Count > 0)
        {
            if (this.undoEntries == null)
            {
                this.undoEntries = new EntryCollection();
            }
            this.undoEntries.AddEntries(this.host, im);
        }
        // 間柱チェックを解除
        cbSrt.Checked = false;
        // Resetting the flags stops the next apply from resending the same sizes. Unchecking cbSrt
        // above runs its handler, which resets the spinners. applyButton is disabled only after
        // these writes, so no handler they trigger can leave it enabled.
        for (int i = 0; i < this.siblingNodes.Count; i++)
        {
            this.tableSheet1[1, i].Value = 0;
        }

        // 自分の状態までもどして終わり
        this.applyButton.Enabled = false;
    }

    /// <summary>
    /// 子供再帰計算をする
    /// </summary>
    private void AddChildLayouts(FilterableTreeNode parent, int alfn, int alfw, System.Collections.Generic.List<ItemLayout> im)
    {
        // Walks the subtree depth first. The parent itself is not added, and children with an
        // equal size get no entry but are still descended into.
        FilterableTreeNode child;
        foreach (TreeNode item in parent.Nodes)
        {
            child = item as FilterableTreeNode;
            if (child != null)
            {
                // 寸法が異なる子要素に幅と高さをコピーする
                if ((alfn != child.Width) || (alfw != child.Height))
                {
                    im.Add(new ItemLayout(child, alfn, alfw, child.GetName(), this.host.GetProject().alv));
                }
                AddChildLayouts(child, alfn, alfw, im);
            }
        }
    }

    /// <summary>
    /// ダイアログを閉じた時
    /// </summary>
    private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
        // host is null only when the parameterless constructor was used.
        if (this.host != null)
        {
            // 自動計算モードを元に戻す
            this.host.GetProject().als = this.savedCalcMode;	// 前回計算モード
        }

        // undo/redo情報がないならもともと編集してないことにする
        if (this.undoEntries == null)
        {
            // 確認をしないで閉じた事にする
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // The result is Cancel whenever nothing was saved, even after OK, because cyb saves
            // only while applyButton is enabled.
            return;
        }

        // Recorded once on close, holding every save made while the dialog was open.
        this.host.RecordCommand(this.undoEntries);
        this.DialogResult = System.Windows.Forms.DialogResult.OK;

        // 変更を反映して再描画する
        this.host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.fim);
        // The flag is added before RaiseChanged so listeners see it when they redraw.
        this.host.GetStyleConfig().RaiseChanged();
    }

    /// <summary>
    /// 行選択
    /// </summary>
    private void OnSheetEnteredCell(object sender, System.EventArgs e)
    {	// 部材なし
        // When the active row is already visible, only the highlights change; a full redraw
        // happens only when it has scrolled out of view.
        if (this.siblingNodes.Count == 0)
        {
            return;
        }

        // 何かの間違いで0行分の要素を作ろうとしたら準備する
        if (this.tiles.Count == 0)
        {
            this.tiles.Add(new PageSlot(this.host, 0, null));
        }

        int itw = (this.flowPanel1.Width - this.tileScrollBar.Width - 3) / this.columnCount - 3;
        // タイル高
        int ith = this.tiles[0].CalculateHeight(itw);
        // 選択行
        GrapeCity.Win.ElTabelleSheet.Position sl = this.tableSheet1.ActivePosition;
        int s = sl.Row;

        // タイル一列の高さに対して、ペインにタイル表示できる行数が大体分かる
        int r = (this.flowPanel1.Height - 3) / (ith + 3);

        // 編集中の行が見えるように。表示範囲外なら、画面を大きく移動させる
        int top = this.tileScrollBar.Value;
        // Visible sibling indexes run from top*columnCount to (top + r)*columnCount - 1. With top
        // 1, r 3 and 2 columns, rows 2 to 7 are shown; entering row 9 moves top to 4, capped at
        // Maximum.
        if (s < top * this.columnCount || (top + r) * this.columnCount <= s)
        {
            top = s / this.columnCount;
            if (top > this.tileScrollBar.Maximum)
            {
                top = this.tileScrollBar.Maximum;
            }
            this.tileScrollBar.Value = top;
            // The tiles are redrawn here from the new top.
            this.ScrollTiles(top);
            return;
        }

        // Tile i shows sibling top*columnCount + i, matching the order in which ScrollTiles and
        // LayoutTiles placed them.
        for (int i = 0; i < this.tiles.Count; i++)
        {
            if (s == top * this.columnCount + i)
            {
                this.tiles[i].SetHighlighted(true);
            }
            else
            {
                this.tiles[i].SetHighlighted(false);
            }
        }
    }

    /// <summary>
    /// 高さ入力欄にフォーカスが入った時
    /// </summary>
    private void OnHeightEnter(object sender, System.EventArgs e)
    {
        ControlRefreshTimer sad = new ControlRefreshTimer(this.heightUpDown);
    }

    /// <summary>
    /// 幅入力欄にフォーカスが入った時
    /// </summary>
    private void OnWidthEnter(object sender, System.EventArgs e)
    {
        ControlRefreshTimer sad = new ControlRefreshTimer(this.widthUpDown);
    }

    /// <summary>
    /// グリッド行に対応する部材
    /// </summary>
    private sealed class BoundNode
    {
        /// <summary>対応する部材</summary>
        public FilterableTreeNode Node;
        /// <summary>初期化</summary>
        public BoundNode(FilterableTreeNode item)
        {
            this.Node = item;
        }
    }
}
