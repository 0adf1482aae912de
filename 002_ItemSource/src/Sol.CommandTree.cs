/*
 * Defines undoable editor operations that attach shapes to tree items or toggle a tree item state,
 * along with a fixed-layout MultiRow row template and an image button tied to host state. Each
 * operation takes references on the shapes and nodes it holds with AddRef and returns them in
 * Dispose with Release. Release(host) applies the change, Undo(host) reverses it, and each ends
 * with host.cru so the tree view, and for single-shape adds also the canvas, is refreshed. After
 * Dispose the fields are null, so Undo and Release no longer touch any shape or node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

/// <summary>
/// 図形をツリー項目へ追加する操作を表すクラスです。
/// </summary>
internal sealed class RecordView : IDisposable, IRenderSink
{
    private IShape shape;
    private FilterableTreeNode node;

    /// <summary>
    /// 図形をツリー項目へ追加する操作インスタンスを生成します。
    /// </summary>
    /// <param name="shape">対象の図形。</param>
    /// <param name="node">追加先のツリー項目。</param>
    public RecordView(IShape shape, FilterableTreeNode node)
    {
        // shape is dereferenced at once and must not be null; node may be null. The shape leaves
        // editing, mode and opacity state before this operation holds it.
        this.shape = shape;
        this.shape.SetEditing(false);
        this.shape.SetMode(Bounds2.None);
        this.shape.SetOpacity(null);
        this.shape.AddRef();
        this.node = node;
        if (this.node != null)
            this.node.AddRef();
    }
    /// <summary>
    /// 操作で使用したリソースを解放します。
    /// </summary>
    public void Dispose()
    {
        // Each field is released once and then cleared, so a second Dispose does nothing.
        if (shape != null)
        {
            shape.Release();
            shape = null;
        }
        if (node != null)
        {
            node.Release();
            node = null;
        }
    }
    /// <summary>
    /// Operations of this kind are never merged with neighbouring ones.
    /// </summary>
    public bool GetMergeable() { return false; }
    /// <summary>
    /// Passes the shape to host.jgp, detaches it from node when node is present, then refreshes the
    /// tree view; unlike Release, this still runs when node is null.
    /// </summary>
    public void Undo(EditorHost host)
    {
        if (shape != null)
        {
            host.jgp(shape);
            if (node != null)
                node.RemoveShape(shape);
            host.cru(EditorHost.ActionKind.TreeView);
        }
    }
    public void Release(EditorHost host)
    {
        if (shape != null && node != null)
        {
            // A group triggers a full tree view refresh; any other shape goes through host.crt
            // with true.
            node.AddShape(shape, true);
            if (shape.GetKind() == ShapeKind.Group)
                host.cru(EditorHost.ActionKind.TreeView);
            else
                host.crt(shape, true);
            // Expands node itself and every ancestor so the added item is visible.
            for (TreeNode item = node; item != null; item = item.Parent)
                item.Expand();
            host.cru(EditorHost.ActionKind.Canvas);
        }
    }
    public void Commit()
    {
    }
}

[ToolboxItem(true)]
internal sealed class RecordRowTemplate : Template
{
    private IContainer components;
    private ButtonCell buttonCell1;
    private ButtonCell buttonCell2;
    private ButtonCell buttonCell3;
    private ButtonCell buttonCell4;
    private ButtonCell buttonCell5;
    private LabelCell labelCell1;
    private LabelCell labelCell2;
    private RadioGroupCell radioGroupCell1;
    private CheckBoxCell checkBoxCell1;
    private SelectableComboBoxCell comboBoxCell1;
    private NumericUpDownCell numericUpDownCell1;
    private LabelCell labelCell3;
    private LabelCell labelCell4;
    private LabelCell labelCell5;

    public RecordRowTemplate()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Places fourteen cells in a 50-pixel-high row. The rightmost cell, labelCell4, starts at 941
    /// and is 5 wide, which matches the template Width of 946. numericUpDownCell1 starts at 100, is
    /// limited to 1–10000 and shows two decimals.
    /// </summary>
    private void InitializeComponent()
    {
        CellStyle cellStyle1 = new CellStyle();
        Border border1 = new Border();
        CellStyle cellStyle2 = new CellStyle();
        CellStyle cellStyle3 = new CellStyle();
        ThreeDBorder threeDBorder1 = new ThreeDBorder();
        this.buttonCell1 = new ButtonCell();
        this.buttonCell2 = new ButtonCell();
        this.buttonCell3 = new ButtonCell();
        this.buttonCell4 = new ButtonCell();
        this.buttonCell5 = new ButtonCell();
        this.labelCell1 = new LabelCell();
        this.labelCell2 = new LabelCell();
        this.radioGroupCell1 = new RadioGroupCell();
        this.checkBoxCell1 = new CheckBoxCell();
        this.comboBoxCell1 = new SelectableComboBoxCell();
        this.numericUpDownCell1 = new NumericUpDownCell();
        this.labelCell3 = new LabelCell();
        this.labelCell4 = new LabelCell();
        this.labelCell5 = new LabelCell();
        // 
        // Row
        // 
        this.Row.BackColor = SystemColors.Control;
        this.Row.Cells.Add(this.buttonCell1);
        this.Row.Cells.Add(this.buttonCell2);
        this.Row.Cells.Add(this.buttonCell3);
        this.Row.Cells.Add(this.buttonCell4);
        this.Row.Cells.Add(this.buttonCell5);
        this.Row.Cells.Add(this.labelCell1);
        this.Row.Cells.Add(this.labelCell2);
        this.Row.Cells.Add(this.radioGroupCell1);
        this.Row.Cells.Add(this.checkBoxCell1);
        this.Row.Cells.Add(this.comboBoxCell1);
        this.Row.Cells.Add(this.numericUpDownCell1);
        this.Row.Cells.Add(this.labelCell3);
        this.Row.Cells.Add(this.labelCell4);
        this.Row.Cells.Add(this.labelCell5);
        cellStyle1.Border = border1;
        this.Row.DefaultCellStyle = cellStyle1;
        this.Row.Height = 50;
        // 
        // buttonCell1
        // 
        this.buttonCell1.Location = new Point(0, 12);
        this.buttonCell1.Name = StringResourceLoader.LookupString(-622447243);
        this.buttonCell1.TabIndex = 0;
        this.buttonCell1.Value = StringResourceLoader.LookupString(-622458165);
        // 
        // buttonCell2
        // 
        this.buttonCell2.Location = new Point(84, 5);
        this.buttonCell2.Name = StringResourceLoader.LookupString(-622447286);
        this.buttonCell2.TabIndex = 1;
        this.buttonCell2.Value = StringResourceLoader.LookupString(-622443036);
        // 
        // buttonCell3
        // 
        this.buttonCell3.Location = new Point(172, 5);
        this.buttonCell3.Name = StringResourceLoader.LookupString(-622443190);
        this.buttonCell3.TabIndex = 2;
        this.buttonCell3.Value = StringResourceLoader.LookupString(-622443017);
        // 
        // buttonCell4
        // 
        this.buttonCell4.Location = new Point(115, 26);
        this.buttonCell4.Name = StringResourceLoader.LookupString(-622443095);
        this.buttonCell4.Size = new Size(104, 21);
        this.buttonCell4.TabIndex = 3;
        this.buttonCell4.Value = StringResourceLoader.LookupString(-622443066);
        // 
        // buttonCell5
        // 
        this.buttonCell5.Location = new Point(257, 12);
        this.buttonCell5.Name = StringResourceLoader.LookupString(-622447191);
        this.buttonCell5.TabIndex = 4;
        this.buttonCell5.Value = StringResourceLoader.LookupString(-622443043);
        // 
        // labelCell1
        // 
        this.labelCell1.Location = new Point(349, 5);
        this.labelCell1.Name = StringResourceLoader.LookupString(-622447224);
        this.labelCell1.Size = new Size(193, 21);
        this.labelCell1.TabIndex = 5;
        this.labelCell1.Value = StringResourceLoader.LookupString(-622443472);
        // 
        // labelCell2
        // 
        this.labelCell2.Location = new Point(349, 26);
        this.labelCell2.Name = StringResourceLoader.LookupString(-622447576);
        this.labelCell2.Size = new Size(193, 21);
        this.labelCell2.TabIndex = 6;
        this.labelCell2.Value = StringResourceLoader.LookupString(-622443518);
        // 
        // radioGroupCell1
        // 
        this.radioGroupCell1.Items.Add(StringResourceLoader.LookupString(-622443497));
        this.radioGroupCell1.Items.Add(StringResourceLoader.LookupString(-622443422));
        this.radioGroupCell1.Location = new Point(542, 5);
        this.radioGroupCell1.Name = StringResourceLoader.LookupString(-622447135);
        this.radioGroupCell1.Size = new Size(62, 42);
        this.radioGroupCell1.TabIndex = 7;
        // 
        // checkBoxCell1
        // 
        this.checkBoxCell1.Location = new Point(604, 12);
        this.checkBoxCell1.Name = StringResourceLoader.LookupString(-622447112);
        this.checkBoxCell1.Size = new Size(76, 21);
        this.checkBoxCell1.TabIndex = 8;
        this.checkBoxCell1.Text = StringResourceLoader.LookupString(-622443407);
        // 
        // comboBoxCell1
        // 
        this.comboBoxCell1.Location = new Point(719, 12);
        this.comboBoxCell1.MaxDropDownItems = 30;
        this.comboBoxCell1.Name = StringResourceLoader.LookupString(-622447596);
        this.comboBoxCell1.SetSelectedIndex(0);
        this.comboBoxCell1.Size = new Size(134, 21);
        cellStyle2.BackColor = Color.White;
        cellStyle2.SelectionBackColor = Color.White;
        cellStyle2.SelectionForeColor = Color.Black;
        this.comboBoxCell1.Style = cellStyle2;
        this.comboBoxCell1.TabIndex = 9;
        // 
        // numericUpDownCell1
        // 
        this.numericUpDownCell1.DecimalPlaces = 2;
        this.numericUpDownCell1.Location = new Point(853, 12);
        this.numericUpDownCell1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.numericUpDownCell1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericUpDownCell1.Name = StringResourceLoader.LookupString(-622443149);
        this.numericUpDownCell1.Size = new Size(70, 21);
        cellStyle3.BackColor = Color.White;
        threeDBorder1.ThreeDEffect = ThreeDEffect.Lowered;
        cellStyle3.Border = threeDBorder1;
        cellStyle3.SelectionBackColor = Color.White;
        cellStyle3.SelectionForeColor = Color.Black;
        cellStyle3.TextAlign = MultiRowContentAlignment.MiddleRight;
        this.numericUpDownCell1.Style = cellStyle3;
        this.numericUpDownCell1.TabIndex = 10;
        this.numericUpDownCell1.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // labelCell3
        // 
        this.labelCell3.Location = new Point(923, 12);
        this.labelCell3.Name = StringResourceLoader.LookupString(-622446050);
        this.labelCell3.Size = new Size(18, 21);
        this.labelCell3.TabIndex = 11;
        this.labelCell3.Value = StringResourceLoader.LookupString(-622443456);
        // 
        // labelCell4
        // 
        this.labelCell4.Location = new Point(941, 12);
        this.labelCell4.Name = StringResourceLoader.LookupString(-622445927);
        this.labelCell4.Size = new Size(5, 21);
        this.labelCell4.TabIndex = 12;
        // 
        // labelCell5
        // 
        this.labelCell5.Location = new Point(690, 12);
        this.labelCell5.Name = StringResourceLoader.LookupString(-622447147);
        this.labelCell5.Size = new Size(29, 21);
        this.labelCell5.TabIndex = 13;
        this.labelCell5.Value = StringResourceLoader.LookupString(-622443445);
        // 
        // RecordRowTemplate
        // 
        this.Width = 946;
    }
}

internal class StateAccessor : ImageButtonControl
{
    public StateAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
        : base(false, GetState(host), caption, font, img)
    {
    }

    /// <summary>
    /// Static so the base constructor call can use it before the instance exists; it returns
    /// host.cpo.
    /// </summary>
    public static ListEntry GetState(EditorHost host)
    {
        return host.cpo;
    }
}

/// <summary>
/// ツリー項目の状態を切り替える操作を表すクラスです。
/// </summary>
internal sealed class TreeItemSelection : IDisposable, IRenderSink
{
    private IElementContainer parent;
    private bool include;
    /// <summary>
    /// Nodes whose state is toggled. In the all mode this stays null until the first Release fills
    /// it from parent, and later Release and Undo calls reuse that list.
    /// </summary>
    private List<FilterableTreeNode> nodes;
    /// <summary>
    /// Marked node that lost its state in Release and had the active value cleared; Undo makes it
    /// the active value again.
    /// </summary>
    private FilterableTreeNode node;

    /// <summary>
    /// ツリー項目の状態を切り替える操作インスタンスを生成します。
    /// </summary>
    /// <param name="all">配下の項目すべてを対象とする場合は <b>true</b>、指定した項目だけを対象とする場合は <b>false</b>。</param>
    /// <param name="parent">対象の要素コンテナ。</param>
    /// <param name="include">項目に設定する状態。</param>
    public TreeItemSelection(bool all, IElementContainer parent, bool include)
    {
        if (all)
        {
            this.parent = parent;
            this.parent.AddRef();
            this.include = include;
            this.nodes = null;
        }
        else
        {
            FilterableTreeNode node = parent as FilterableTreeNode;
            // A single node is recorded only when its IsBusy value differs from include.
            // Otherwise, or when parent is not a FilterableTreeNode, both fields stay null, and
            // Release and Undo only notify the tree view.
            if (node != null && node.IsBusy() != include)
            {
                this.parent = null;
                this.include = include;
                this.nodes = new List<FilterableTreeNode>();
                this.nodes.Add(node);
                node.AddRef();
            }
            else
            {
                this.parent = null;
                this.nodes = null;
            }
        }
        this.node = null;
    }
    /// <summary>
    /// 操作で使用したリソースを解放します。
    /// </summary>
    public void Dispose()
    {
        if (parent != null)
        {
            parent.Release();
            parent = null;
        }
        if (nodes != null)
        {
            foreach (FilterableTreeNode node in nodes)
                node.Release();
            nodes = null;
        }
        if (this.node != null)
        {
            this.node.Release();
            this.node = null;
        }
    }
    public bool GetMergeable() { return false; }
    public void Undo(EditorHost host)
    {
        // Sets each recorded node to the opposite of include. In the all mode before any Release,
        // nodes is null, so nothing changes.
        TreeNode last = null;
        if (nodes != null)
        {
            foreach (FilterableTreeNode node in nodes)
            {
                node.SetBusy(!include);
                last = node;
            }
        }
        if (this.node != null)
            host.cqy.SetActiveValue(this.node);
        if (last != null)
            last.TreeView.Refresh();
        host.cru(EditorHost.ActionKind.TreeView);
    }
    public void Release(EditorHost host)
    {
        TreeNode last = null;
        if (nodes != null)
        {
            // The node remembered by a previous Release is released first, so repeated calls keep
            // at most one extra reference.
            if (this.node != null)
            {
                this.node.Release();
                this.node = null;
            }
            foreach (FilterableTreeNode node in nodes)
            {
                node.SetBusy(include);
                last = node;
                // A marked node is remembered only when clearing the state (include false). If
                // several are marked, the last one wins, and only that one gets AddRef after the
                // loop.
                if (include)
                    continue;
                if (node.IsMarked())
                    this.node = node;
            }
            if (this.node != null)
            {
                this.node.AddRef();
                host.cqy.SetActiveValue((FilterableTreeNode)null);
            }
        }
        else if (parent != null)
        {
            if (this.node != null)
            {
                this.node.Release();
                this.node = null;
            }
            nodes = new List<FilterableTreeNode>();
            // Populate fills the list from parent using include. Because nodes is now non-null,
            // later calls take the branch above instead of populating again.
            parent.Populate(include, nodes);
            foreach (FilterableTreeNode node in nodes)
            {
                node.SetBusy(include);
                last = node;
                if (!include && node.IsMarked())
                    this.node = node;
            }
            if (this.node != null)
            {
                this.node.AddRef();
                host.cqy.SetActiveValue((FilterableTreeNode)null);
            }
        }
        // The tree view of the last node touched is refreshed once, not per node.
        if (last != null)
            last.TreeView.Refresh();
        host.cru(EditorHost.ActionKind.TreeView);
    }
    public void Commit()
    {
    }
}

/// <summary>
/// 複数の図形をツリー項目へ追加する操作を表すクラスです。
/// </summary>
internal sealed class RecordBatch : IDisposable, IRenderSink
{
    private IShape[] shapes;
    private FilterableTreeNode node;

    /// <summary>
    /// 複数の図形をツリー項目へ追加する操作インスタンスを生成します。
    /// </summary>
    /// <param name="shapes">対象の図形。</param>
    /// <param name="node">追加先のツリー項目。</param>
    /// <param name="owned">図形の参照を引き継ぐ場合は <b>true</b>、引き継がない場合は <b>false</b>。</param>
    public RecordBatch(ICollection<IShape> shapes, FilterableTreeNode node, bool owned)
    {
        this.node = node;
        if (this.node != null)
            this.node.AddRef();
        // One slot per input shape: accepted shapes fill the front and the rest stay null. For
        // example, three shapes with the middle one rejected by ItemFilter2.Accepts give [first,
        // third, null].
        this.shapes = new IShape[shapes.Count];
        int count = 0;
        foreach (IShape shape in shapes)
        {
            shape.SetEditing(false);
            shape.SetMode(Bounds2.None);
            shape.SetOpacity(null);
            if (ItemFilter2.Accepts(shape))
            {
                this.shapes[count++] = shape;
                // With owned true the caller's reference is taken over and rejected shapes are
                // released here; with owned false each kept shape gets its own AddRef.
                if (!owned)
                    shape.AddRef();
            }
            else if (owned)
            {
                shape.Release();
            }
        }
        for (; count < this.shapes.Length; count++)
            this.shapes[count] = null;
    }
    /// <summary>
    /// 操作で使用したリソースを解放します。
    /// </summary>
    public void Dispose()
    {
        if (shapes != null)
        {
            for (int i = 0; i < shapes.Length; i++)
            {
                if (shapes[i] != null)
                {
                    shapes[i].Release();
                    shapes[i] = null;
                }
            }
            shapes = null;
        }
        if (node != null)
        {
            node.Release();
            node = null;
        }
    }
    public bool GetMergeable() { return false; }
    /// <summary>
    /// Does nothing when node is null, so shapes given with a null node are only held and later
    /// released.
    /// </summary>
    public void Undo(EditorHost host)
    {
        if (shapes != null && node != null)
        {
            foreach (IShape shape in shapes)
            {
                if (shape != null)
                    node.RemoveShape(shape);
            }
            host.cru(EditorHost.ActionKind.TreeView);
        }
    }
    public void Release(EditorHost host)
    {
        if (shapes != null && node != null)
        {
            foreach (IShape shape in shapes)
            {
                if (shape != null)
                    node.AddShape(shape, true);
            }
            // Starts from node.Parent, so the target node itself is not expanded, unlike
            // RecordView, which also expands node.
            for (TreeNode item = node.Parent; item != null; item = item.Parent)
                item.Expand();
            host.cru(EditorHost.ActionKind.TreeView);
        }
    }
    public void Commit()
    {
    }
}
