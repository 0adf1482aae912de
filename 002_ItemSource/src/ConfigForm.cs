/*
 * Edits the project's toolbar groups (pages) and the items on each. The constructor fills three
 * views: a catalog sheet of available text items, a checked list of groups, and an item sheet for
 * the selected group. It also docks a live preview strip in one side panel of the tool strip
 * container. Every edit goes into ToolbarGroup objects and a private copy of the project images,
 * and reaches the project only when ApplyChanges builds new pages and saves them. isUpdating stops
 * selection handlers from re-entering, isLayouting stops dock and resize handlers from reacting to
 * changes made in code, and SetDirty tracks unsaved work for the Apply button and the close
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using GrapeCity.Win.ElTabelleSheet;
using GrapeCity.Win.ElTabelleSheet.Editors;



internal sealed partial class ConfigForm : Form
{

    private System.ComponentModel.IContainer components=null;
    private ToolStripContainer toolStripContainer;
    private Button applyButton;
    private Button closeButton;
    private Sheet itemSheet;
    private Button removeItemButton;
    private Button addItemButton;
    private Sheet catalogSheet;
    private Button renameButton;
    private Button newButton;
    private Label masterLabel;
    private CheckedListBox groupListBox;
    private ToolStrip toolStrip;
    private Button editButton;
    /// <summary>
    /// Smaller font handed to some of the catalog TextItems; the family name comes from the string
    /// resources and the last argument is a fixed GDI character set.
    /// </summary>
    private Font labelFont = new Font(StringResourceLoader.LookupString(-622430585), 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));

    /// <summary>
    /// isLayouting stays set while the designer code runs, so dock and resize handlers wired during
    /// it return early.
    /// </summary>
    public ConfigForm()
    {
        try
        {
            this.isLayouting = true;

            this.InitializeComponent();

            // Designed width of the content panel, kept as the target width when a preview strip
            // docked on a side takes horizontal space.
            this.contentWidth = toolStripContainer.ContentPanel.Width;

            // Fixes the form width at its designed value and leaves the height free between 30 and
            // 2000, so the user can only resize vertically.
            this.MaximumSize = new Size(this.Width, 2000);
            this.MinimumSize = new Size(this.Width, 30);
        }
        finally
        {
            this.isLayouting = false;
        }
    }
    /// <summary>
    /// Chains to the parameterless constructor so every control exists before the catalog, image
    /// copy and group list are filled.
    /// </summary>
    public ConfigForm(EditorHost editorHost):this()
    {
        this.host = editorHost;

        // Each SheetRow becomes one catalog row, in this order; a row built without a TextItem is
        // a heading, and some entries pass labelFont.
        List<SheetRow> rows = new List<SheetRow>();
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430173)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429518), new Project.TextItem(StringResourceLoader.LookupString(-622429518), StringResourceLoader.LookupString(-622430479), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429565), new Project.TextItem(StringResourceLoader.LookupString(-622429565), StringResourceLoader.LookupString(-622429565), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429556), new Project.TextItem(StringResourceLoader.LookupString(-622429556), StringResourceLoader.LookupString(-622430526), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429537), new Project.TextItem(StringResourceLoader.LookupString(-622429537), StringResourceLoader.LookupString(-622430511), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622437650), new Project.TextItem(StringResourceLoader.LookupString(-622429452), StringResourceLoader.LookupString(-622430940), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458165), new Project.TextItem(StringResourceLoader.LookupString(-622458165))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429483), new Project.TextItem(StringResourceLoader.LookupString(-622429483), StringResourceLoader.LookupString(-622429483), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430917), new Project.TextItem(StringResourceLoader.LookupString(-622454054), StringResourceLoader.LookupString(-622430958), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430160)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430863), new Project.TextItem(StringResourceLoader.LookupString(-622458600))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622435049), new Project.TextItem(StringResourceLoader.LookupString(-622458523), StringResourceLoader.LookupString(-622435049), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458263), new Project.TextItem(StringResourceLoader.LookupString(-622458263))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622450680), new Project.TextItem(StringResourceLoader.LookupString(-622450680))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458193), new Project.TextItem(StringResourceLoader.LookupString(-622458193))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458221), new Project.TextItem(StringResourceLoader.LookupString(-622458221))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458212), new Project.TextItem(StringResourceLoader.LookupString(-622458212))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429908), new Project.TextItem(StringResourceLoader.LookupString(-622429908), StringResourceLoader.LookupString(-622430850), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429949), new Project.TextItem(StringResourceLoader.LookupString(-622429949), StringResourceLoader.LookupString(-622430883), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430802), new Project.TextItem(StringResourceLoader.LookupString(-622458156), StringResourceLoader.LookupString(-622458587), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430841), new Project.TextItem(StringResourceLoader.LookupString(-622458570), StringResourceLoader.LookupString(-622458617), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430820), new Project.TextItem(StringResourceLoader.LookupString(-622429936), StringResourceLoader.LookupString(-622430727), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622440005)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458135), new Project.TextItem(StringResourceLoader.LookupString(-622458135), StringResourceLoader.LookupString(-622458122), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622434443), new Project.TextItem(StringResourceLoader.LookupString(-622429855))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430774), new Project.TextItem(StringResourceLoader.LookupString(-622458346), StringResourceLoader.LookupString(-622458346), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622431199), new Project.TextItem(StringResourceLoader.LookupString(-622429840), StringResourceLoader.LookupString(-622429840), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622430147)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458254), new Project.TextItem(StringResourceLoader.LookupString(-622458254))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458241), new Project.TextItem(StringResourceLoader.LookupString(-622458241))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458294), new Project.TextItem(StringResourceLoader.LookupString(-622458294))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458281), new Project.TextItem(StringResourceLoader.LookupString(-622458281))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458206), new Project.TextItem(StringResourceLoader.LookupString(-622458206))));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429111)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622436163), new Project.TextItem(StringResourceLoader.LookupString(-622436163), StringResourceLoader.LookupString(-622431176), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622436681), new Project.TextItem(StringResourceLoader.LookupString(-622436681), StringResourceLoader.LookupString(-622431219), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622429881), new Project.TextItem(StringResourceLoader.LookupString(-622429881), StringResourceLoader.LookupString(-622429881), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622434023), new Project.TextItem(StringResourceLoader.LookupString(-622455004), StringResourceLoader.LookupString(-622431126), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622454987), new Project.TextItem(StringResourceLoader.LookupString(-622454987), StringResourceLoader.LookupString(-622431159), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622431142), new Project.TextItem(StringResourceLoader.LookupString(-622429790), StringResourceLoader.LookupString(-622431142), null, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622431055), new Project.TextItem(StringResourceLoader.LookupString(-622429771), StringResourceLoader.LookupString(-622431055), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622431098), new Project.TextItem(StringResourceLoader.LookupString(-622429818), StringResourceLoader.LookupString(-622431098), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622431007), new Project.TextItem(StringResourceLoader.LookupString(-622429795), StringResourceLoader.LookupString(-622431007), this.labelFont, -1)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458236)));
        rows.Add(new SheetRow(StringResourceLoader.LookupString(-622458236), new Project.TextItem(StringResourceLoader.LookupString(-622458236))));

        // One sheet row per SheetRow, so row index i always matches rows[i].
        this.catalogSheet.CrossCursor = Cursors.Arrow;
        this.catalogSheet.MaxRows = rows.Count;
        for (int i = 0; i < rows.Count; i++)
        {
            // Heading rows span both columns and cannot be activated, so they stand apart from the
            // selectable entries.
            if (rows[i].Item == null)
            {
                Range range = new Range(0, i, 1, i, RangeStyle.Row);
                this.catalogSheet.CellRange = range;
                this.catalogSheet.CellCanActivate = false;
                this.catalogSheet.Merge(range);
                this.catalogSheet[0, i].Text = rows[i].Caption;
            }
            else
            {
                // Entry rows leave column 0 blank and show the caption in column 1.
                Range range = new Range(0, i, 1, i, RangeStyle.Row);
                this.catalogSheet.CellRange = range;
                this.catalogSheet.CellCanActivate = true;
                this.catalogSheet[0, i].Text = string.Empty;
                this.catalogSheet[1, i].Text = rows[i].Caption;
            }            
            // The row Tag keeps the SheetRow so OnAddItemClick can get the TextItem back from the
            // active catalog row.
            this.catalogSheet.Rows[i].Tag = rows[i];
        }

        // isUpdating keeps OnGroupSelectedIndexChanged from rebuilding the view when SelectedIndex
        // is set below; ShowSelectedGroup is called explicitly instead.
        this.itemSheet.CrossCursor = Cursors.Arrow;
        try
        {
            this.isUpdating = true;

            // Private image dictionary with the same keys as the project's images, shared by every
            // ToolbarGroup, the watermark dialog and SaveContents. Edits here leave the project
            // untouched until Apply.
            this.images = new Dictionary<int, Project.PageImage>();

            string workFolder = Project.GetWorkFolderPath();

            foreach (System.Collections.Generic.KeyValuePair<int, Project.PageImage> pair in this.host.GetProject().Images)
            {
                // A new PageImage reuses SourcePath and Picture, and its Data bytes are read again
                // from the work folder.
                Project.PageImage image = new Project.PageImage();

                image.SourcePath = pair.Value.SourcePath;
                image.Picture = pair.Value.Picture;

                // SourcePath is combined with the work folder. If the file cannot be opened or
                // read, the empty catch leaves that image out of the dictionary.
                try
                {
                    using (FileStream fs = new FileStream(Path.Combine(workFolder, image.SourcePath), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // Buffer sized to the whole file; the length is cast to int for Read.
                        image.Data = new byte[fs.Length];
                        fs.Read(image.Data, 0, (int)fs.Length);
                        fs.Close();
                        fs.Dispose();
                    }

                    this.images.Add(pair.Key, image);
                }
                catch { }
            }


            // Removes the placeholder string the designer adds, so the list holds only
            // ToolbarGroup objects.
            this.groupListBox.Items.Clear();
            foreach (Project.Page page in this.host.GetProject().Pages)
            {
                // One ToolbarGroup per project page, in page order; it is checked when its anchor
                // lacks the HIDDEN flag. SetItemChecked fires ItemCheck, which marks the form
                // dirty; the finally block clears that.
                ToolbarGroup group = new ToolbarGroup(this.host, page, this.images);

                this.groupListBox.Items.Add(group);
                this.groupListBox.SetItemChecked(this.groupListBox.Items.Count - 1, (group.anchor & Project.ViewAnchor.HIDDEN) == 0);
            }


            // With no pages, all four panels are emptied, which also drops the designer's strip,
            // and the item sheet is cleared. currentGroup stays null, so rename and delete are
            // disabled.
            if(this.groupListBox.Items.Count==0)
            {
                toolStripContainer.TopToolStripPanel.Controls.Clear();
                toolStripContainer.LeftToolStripPanel.Controls.Clear();
                toolStripContainer.RightToolStripPanel.Controls.Clear();
                toolStripContainer.BottomToolStripPanel.Controls.Clear();

                this.itemSheet.MaxRows = 0;

                this.renameButton.Enabled = false;
                this.editButton.Enabled = false;
            }
            else
            {
                // The first group is selected and shown directly, because the selection handler is
                // muted by isUpdating.
                this.groupListBox.SelectedIndex = 0;
                this.ShowSelectedGroup();

                this.renameButton.Enabled = true;
                this.editButton.Enabled = true;
            }
        }
        finally
        {
            // Resets the dirty state after loading, so the ItemCheck events raised while filling
            // the list do not count as edits.
            this.SetDirty(false);
            this.isUpdating = false;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components is only disposed when it was created.
        if (disposing && this.components != null) this.components.Dispose();
        base.Dispose(disposing);
    }


    /// <summary>
    /// Creates the controls, wires the handlers and loads both sheets' layouts from resources. It
    /// also adds a placeholder list item and a toolStrip to the left panel, which the constructor
    /// later clears.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));

        this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        this.editButton = new System.Windows.Forms.Button();
        this.applyButton = new System.Windows.Forms.Button();
        this.closeButton = new System.Windows.Forms.Button();
        this.itemSheet = new Sheet();
        this.removeItemButton = new System.Windows.Forms.Button();
        this.addItemButton = new System.Windows.Forms.Button();
        this.catalogSheet = new Sheet();
        this.renameButton = new System.Windows.Forms.Button();
        this.newButton = new System.Windows.Forms.Button();
        this.masterLabel = new System.Windows.Forms.Label();
        this.groupListBox = new System.Windows.Forms.CheckedListBox();
        this.toolStrip = new System.Windows.Forms.ToolStrip();

        this.toolStripContainer.ContentPanel.SuspendLayout();
        this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
        this.toolStripContainer.SuspendLayout();

        ((System.ComponentModel.ISupportInitialize)(this.itemSheet)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.catalogSheet)).BeginInit();

        this.SuspendLayout();


        this.toolStripContainer.BottomToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnBottomPanelControlAdded);
        this.toolStripContainer.ContentPanel.Controls.Add(this.editButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.applyButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.closeButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.itemSheet);
        this.toolStripContainer.ContentPanel.Controls.Add(this.removeItemButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.addItemButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.catalogSheet);
        this.toolStripContainer.ContentPanel.Controls.Add(this.renameButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.newButton);
        this.toolStripContainer.ContentPanel.Controls.Add(this.masterLabel);
        this.toolStripContainer.ContentPanel.Controls.Add(this.groupListBox);
        this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(972, 477);
        this.toolStripContainer.ContentPanel.Resize += new System.EventHandler(this.OnContentPanelResize);
        this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStrip);
        this.toolStripContainer.LeftToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnLeftPanelControlAdded);
        this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
        this.toolStripContainer.Name = StringResourceLoader.LookupString(-622430982);
        this.toolStripContainer.RightToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnRightPanelControlAdded);
        this.toolStripContainer.Size = new System.Drawing.Size(998, 502);
        this.toolStripContainer.TabIndex = 0;
        this.toolStripContainer.Text = StringResourceLoader.LookupString(-622430982);
        this.toolStripContainer.TopToolStripPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnTopPanelControlAdded);


        this.editButton.Location = new System.Drawing.Point(204, 101);
        this.editButton.Name = StringResourceLoader.LookupString(-622454489);
        this.editButton.Size = new System.Drawing.Size(75, 23);
        this.editButton.TabIndex = 11;
        this.editButton.Text = StringResourceLoader.LookupString(-622454468);
        this.editButton.UseVisualStyleBackColor = true;
        this.editButton.Click += new System.EventHandler(this.OnEditButtonClick);

        this.applyButton.Location = new System.Drawing.Point(793, 9);
        this.applyButton.Name = StringResourceLoader.LookupString(-622445107);
        this.applyButton.Size = new System.Drawing.Size(75, 23);
        this.applyButton.TabIndex = 10;
        this.applyButton.Text = StringResourceLoader.LookupString(-622445534);
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Click += new System.EventHandler(this.OnApplyClick);

        this.closeButton.Location = new System.Drawing.Point(874, 9);
        this.closeButton.Name = StringResourceLoader.LookupString(-622454075);
        this.closeButton.Size = new System.Drawing.Size(75, 23);
        this.closeButton.TabIndex = 9;
        this.closeButton.Text = StringResourceLoader.LookupString(-622454054);
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.OnCloseClick);


        this.itemSheet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.itemSheet.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject(StringResourceLoader.LookupString(-622433772))));
        this.itemSheet.Location = new System.Drawing.Point(630, 42);
        this.itemSheet.Name = StringResourceLoader.LookupString(-622433690);
        this.itemSheet.Size = new System.Drawing.Size(319, 423);
        this.itemSheet.TabIndex = 8;
        this.itemSheet.CellNotify += new GrapeCity.Win.ElTabelleSheet.CellNotifyEventHandler(this.OnItemSheetCellNotify);

        this.removeItemButton.Location = new System.Drawing.Point(559, 228);
        this.removeItemButton.Name = StringResourceLoader.LookupString(-622431020);
        this.removeItemButton.Size = new System.Drawing.Size(53, 23);
        this.removeItemButton.TabIndex = 7;
        this.removeItemButton.Text = StringResourceLoader.LookupString(-622431441);
        this.removeItemButton.UseVisualStyleBackColor = true;
        this.removeItemButton.Click += new System.EventHandler(this.OnRemoveItemClick);

        this.addItemButton.Location = new System.Drawing.Point(559, 182);
        this.addItemButton.Name = StringResourceLoader.LookupString(-622431434);
        this.addItemButton.Size = new System.Drawing.Size(53, 23);
        this.addItemButton.TabIndex = 6;
        this.addItemButton.Text = StringResourceLoader.LookupString(-622431471);
        this.addItemButton.UseVisualStyleBackColor = true;
        this.addItemButton.Click += new System.EventHandler(this.OnAddItemClick);

        this.catalogSheet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.catalogSheet.Data = ((GrapeCity.Win.ElTabelleSheet.SheetData)(resources.GetObject(StringResourceLoader.LookupString(-622449458))));
        this.catalogSheet.Location = new System.Drawing.Point(323, 42);
        this.catalogSheet.Name = StringResourceLoader.LookupString(-622449888);
        this.catalogSheet.Size = new System.Drawing.Size(212, 423);
        this.catalogSheet.TabIndex = 5;

        this.renameButton.Location = new System.Drawing.Point(204, 59);
        this.renameButton.Name = StringResourceLoader.LookupString(-622431464);
        this.renameButton.Size = new System.Drawing.Size(75, 23);
        this.renameButton.TabIndex = 4;
        this.renameButton.Text = StringResourceLoader.LookupString(-622439511);
        this.renameButton.UseVisualStyleBackColor = true;
        this.renameButton.Click += new System.EventHandler(this.OnRenameClick);

        this.newButton.Location = new System.Drawing.Point(204, 30);
        this.newButton.Name = StringResourceLoader.LookupString(-622431369);
        this.newButton.Size = new System.Drawing.Size(75, 23);
        this.newButton.TabIndex = 3;
        this.newButton.Text = StringResourceLoader.LookupString(-622429518);
        this.newButton.UseVisualStyleBackColor = true;
        this.newButton.Click += new System.EventHandler(this.OnNewClick);

        this.masterLabel.AutoSize = true;
        this.masterLabel.Location = new System.Drawing.Point(10, 9);
        this.masterLabel.Name = StringResourceLoader.LookupString(-622454091);
        this.masterLabel.Size = new System.Drawing.Size(86, 12);
        this.masterLabel.TabIndex = 2;
        this.masterLabel.Text = StringResourceLoader.LookupString(-622431408);

        this.groupListBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.groupListBox.FormattingEnabled = true;
        this.groupListBox.HorizontalScrollbar = true;
        this.groupListBox.IntegralHeight = false;
        this.groupListBox.Items.AddRange(new object[] { StringResourceLoader.LookupString(-622458346) });
        this.groupListBox.Location = new System.Drawing.Point(12, 30);
        this.groupListBox.Name = StringResourceLoader.LookupString(-622454519);
        this.groupListBox.Size = new System.Drawing.Size(186, 435);
        this.groupListBox.TabIndex = 1;
        this.groupListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnGroupItemCheck);
        this.groupListBox.SelectedIndexChanged += new System.EventHandler(this.OnGroupSelectedIndexChanged);
        this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
        this.toolStrip.Location = new System.Drawing.Point(0, 3);
        this.toolStrip.Name = StringResourceLoader.LookupString(-622431319);
        this.toolStrip.Size = new System.Drawing.Size(26, 111);
        this.toolStrip.TabIndex = 0;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(998, 502);
        this.Controls.Add(this.toolStripContainer);
        this.MaximizeBox = false;
        this.Name = StringResourceLoader.LookupString(-622431304);
        this.Text = StringResourceLoader.LookupString(-622430774);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);


        this.toolStripContainer.ContentPanel.ResumeLayout(false);
        this.toolStripContainer.ContentPanel.PerformLayout();
        this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
        this.toolStripContainer.LeftToolStripPanel.PerformLayout();
        this.toolStripContainer.ResumeLayout(false);
        this.toolStripContainer.PerformLayout();

        ((System.ComponentModel.ISupportInitialize)(this.itemSheet)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.catalogSheet)).EndInit();

        this.ResumeLayout(false);
    }


    // ///////////////////////////////////////////////////////////////////////////////////////////


    private sealed partial class SheetRow
    {
        /// <summary>
        /// Caption is the text shown in the catalog; a null Item marks a heading row.
        /// </summary>
        public string Caption;
        public Project.TextItem Item;

        public SheetRow(string caption, Project.TextItem item)
        {
            this.Caption=caption;
            this.Item = item;
        }
        /// <summary>
        /// A heading row.
        /// </summary>
        public SheetRow(string caption) : this(caption, null)
        {
        }
    }


    /// <summary>
    /// Editor that owns the project and the menu generator; it is read-only after construction.
    /// </summary>
    private readonly EditorHost host;
    /// <summary>
    /// Image copy built in the constructor; entries whose file could not be read are absent.
    /// </summary>
    private Dictionary<int, Project.PageImage> images;
    /// <summary>
    /// Content panel width captured after InitializeComponent; the form width is recomputed from
    /// it.
    /// </summary>
    private int contentWidth;
    /// <summary>
    /// True while code changes docking or size, so ControlAdded and Resize handlers ignore those
    /// changes.
    /// </summary>
    private bool isLayouting;
    /// <summary>
    /// Unsaved-changes flag, set only through SetDirty and read by OnFormClosing.
    /// </summary>
    private bool isModified;
    /// <summary>
    /// Group shown in the item sheet and preview strip; null when nothing valid is selected.
    /// ShowSelectedGroup and ApplyChanges write the docking side back into it.
    /// </summary>
    private ToolbarGroup currentGroup = null;
    /// <summary>
    /// Guards against the list box's SelectedIndexChanged while code changes the selection.
    /// </summary>
    private bool isUpdating = false;


    /// <summary>
    /// Keeps isModified and the Apply button's Enabled state in step.
    /// </summary>
    private void SetDirty(bool modified)
    {
        this.isModified = modified;

        this.applyButton.Enabled = modified;
    }
    private void OnApplyClick(object sender, EventArgs e)
    {
        this.ApplyChanges();
    }
    private void OnCloseClick(object sender, EventArgs e)
    {
        this.Close();
    }
    /// <summary>
    /// Only unsaved changes prompt. Cancel keeps the form open, Yes saves and then closes, and No
    /// closes without saving. The Close button also goes through here.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {        
        if (this.isModified)
        {
            DialogResult result = MessageBox.Show(StringResourceLoader.LookupString(-622444830), StringResourceLoader.LookupString(-622444803), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            if (result == DialogResult.Yes)
            {
                this.ApplyChanges();
            }
        }
    }


    /// <summary>
    /// Reads the docking side of the current preview strip back from whichever panel holds it,
    /// checking top, left, right and bottom in that order; the first non-empty panel wins. Only a
    /// changed side resets position to Page.Unbounded. The new anchor drops HIDDEN, but visibility
    /// is rebuilt from the checkbox below. For example, LEFT|HIDDEN with the strip in the top panel
    /// becomes TOP, and later TOP|HIDDEN if unchecked. ShowSelectedGroup repeats this block, so
    /// changes must go to both.
    /// </summary>
    private void ApplyChanges()
    {
        if (this.currentGroup != null)
        {
            if (toolStripContainer.TopToolStripPanel.Controls.Count>0)
            {
                if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.TOP)
                {
                    this.currentGroup.position = Project.Page.Unbounded;
                    this.currentGroup.anchor = Project.ViewAnchor.TOP;
                }
            }
            else if (toolStripContainer.LeftToolStripPanel.Controls.Count > 0)
            {
                if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.LEFT)
                {
                    this.currentGroup.position = Project.Page.Unbounded;
                    this.currentGroup.anchor = Project.ViewAnchor.LEFT;
                }
            }
            else if (toolStripContainer.RightToolStripPanel.Controls.Count > 0)
            {
                if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.RIGHT)
                {
                    this.currentGroup.position = Project.Page.Unbounded;
                    this.currentGroup.anchor = Project.ViewAnchor.RIGHT;
                }
            }
            else if (toolStripContainer.BottomToolStripPanel.Controls.Count > 0)
            {
                if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.BOTTOM)
                {
                    this.currentGroup.position = Project.Page.Unbounded;
                    this.currentGroup.anchor = Project.ViewAnchor.BOTTOM;
                }
            }
        }


        // Builds a fresh page list in list box order; index follows every entry so GetItemChecked
        // reads the matching checkbox, even past a non-group entry.
        List<Project.Page> pages = new List<Project.Page>();

        int index = -1;
        foreach (object entry in this.groupListBox.Items)
        {
            index++;

            ToolbarGroup group = entry as ToolbarGroup;
            if (group != null)
            {
                // Keeps the group's name and uniqueId on the new Page.
                Project.Page page = new Project.Page(group.name, group.uniqueId);

                page.Position = group.position;
                // The checkbox alone decides HIDDEN, whatever flag the group's anchor carries.
                if (this.groupListBox.GetItemChecked(index))
                {
                    page.PageMode = group.anchor & ~Project.ViewAnchor.HIDDEN;
                }
                else
                {
                    page.PageMode = group.anchor | Project.ViewAnchor.HIDDEN;
                }

                // Each entry's source is added as a Clone, in the order the item sheet shows.
                foreach (ToolbarGroup.ToolbarGroupItem item in group.GetEntries())
                {
                    page.Texts.Add(item.source.Clone());
                }

                pages.Add(page);
            }
        }

        // Saves the rebuilt pages together with the form's image copy; groups removed from the
        // list are simply absent from pages.
        this.host.GetProject().SaveContents(true, pages, this.images);


        // Rebuilds the host's live tool strips so they match the saved pages.
        this.host.MenuGenerator.RefreshToolStrips();

        this.SetDirty(false);
    }
    /// <summary>
    /// Replaces the preview and item sheet with the selected group. Before the panels are cleared,
    /// the outgoing currentGroup gets its docking side from the panel holding its strip; without
    /// that, a drag made before switching groups would be lost. isLayouting keeps the Clear and
    /// Join calls and the resize from marking the form dirty.
    /// </summary>
    private void ShowSelectedGroup()
    {
        try
        {
            this.isLayouting = true;

            if (this.currentGroup != null)
            {
                if (toolStripContainer.TopToolStripPanel.Controls.Count>0)
                {
                    if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.TOP)
                    {
                        this.currentGroup.position = Project.Page.Unbounded;
                        this.currentGroup.anchor = Project.ViewAnchor.TOP;
                    }
                }
                else if (toolStripContainer.LeftToolStripPanel.Controls.Count > 0)
                {
                    if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.LEFT)
                    {
                        this.currentGroup.position = Project.Page.Unbounded;
                        this.currentGroup.anchor = Project.ViewAnchor.LEFT;
                    }
                }
                else if (toolStripContainer.RightToolStripPanel.Controls.Count > 0)
                {
                    if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.RIGHT)
                    {
                        this.currentGroup.position = Project.Page.Unbounded;
                        this.currentGroup.anchor = Project.ViewAnchor.RIGHT;
                    }
                }
                else if (toolStripContainer.BottomToolStripPanel.Controls.Count > 0)
                {
                    if ((this.currentGroup.anchor & ~Project.ViewAnchor.HIDDEN) != Project.ViewAnchor.BOTTOM)
                    {
                        this.currentGroup.position = Project.Page.Unbounded;
                        this.currentGroup.anchor = Project.ViewAnchor.BOTTOM;
                    }
                }
            }

            // Clears all four panels so only the new group's strip remains.
            toolStripContainer.TopToolStripPanel.Controls.Clear();
            toolStripContainer.LeftToolStripPanel.Controls.Clear();
            toolStripContainer.RightToolStripPanel.Controls.Clear();
            toolStripContainer.BottomToolStripPanel.Controls.Clear();

            // An out-of-range selection, such as -1 after the last group is deleted, empties the
            // item sheet and clears currentGroup.
            int selected = this.groupListBox.SelectedIndex;
            if (selected < 0 || this.groupListBox.Items.Count <= selected)
            {
                this.itemSheet.MaxRows = 0;

                this.currentGroup = null;
                return;
            }

            ToolbarGroup group = this.groupListBox.Items[selected] as ToolbarGroup;
            if (group == null)
            {
                this.itemSheet.MaxRows = 0;

                this.currentGroup = null;
                return;
            }

            
            // Set data
            System.Collections.Generic.List<ToolbarGroup.ToolbarGroupItem> entries = group.GetEntries();

            // Row i's Tag holds entry i, the same order SwapItems and RemoveItem use. MaxRows is
            // set first so UpdateItemRow can tell which row is last.
            this.itemSheet.MaxRows = entries.Count;
            for(int row=0; row<entries.Count; row++)
            {
                this.itemSheet.Rows[row].Tag = entries[row];
                this.UpdateItemRow(row, false);
            }


            // Any side other than TOP, BOTTOM or RIGHT, including no side bits at all, goes to the
            // left panel.
            Project.ViewAnchor side = group.anchor & ~Project.ViewAnchor.HIDDEN;
            if (side == Project.ViewAnchor.TOP)
            {
                toolStripContainer.TopToolStripPanel.Join(group.BuildStrip());
            }
            else if (side == Project.ViewAnchor.BOTTOM)
            {
                toolStripContainer.BottomToolStripPanel.Join(group.BuildStrip());
            }
            else if (side == Project.ViewAnchor.RIGHT)
            {
                toolStripContainer.RightToolStripPanel.Join(group.BuildStrip());
            }
            else
            {
                toolStripContainer.LeftToolStripPanel.Join(group.BuildStrip());
            }

            this.currentGroup = group;


            // The size limits are cleared first so Size can change the width. The new width keeps
            // the content panel at contentWidth. If the designed 972-pixel panel shrinks to 946 in
            // a 998-wide form because a strip now sits on the left, width = 972 - 946 + 998 =
            // 1024.
            this.MaximumSize = new Size(0, 0);
            this.MinimumSize = new Size(0, 0);

            int width = this.contentWidth - toolStripContainer.ContentPanel.Width + this.Width;
            this.Size = new Size(width, this.Height);

            this.MaximumSize = new Size(width, 2000);
            this.MinimumSize = new Size(width, 30);
        }
        finally
        {
            // Runs on every exit, including the early returns, so Remove is enabled only when the
            // sheet has rows.
            this.removeItemButton.Enabled = this.itemSheet.MaxRows > 0;

            this.isLayouting = false;
        }
    }


    /// <summary>
    /// Columns 0 and 1 are the move-up and move-down buttons, column 2 shows the item text and
    /// column 3 opens the item editor. With three rows, row 0 has no up button and row 2 has no
    /// down button, so call this after MaxRows is final. resize sets the row height to 22.
    /// </summary>
    private void UpdateItemRow(int row, bool resize)
    {
        ToolbarGroup.ToolbarGroupItem item=this.itemSheet.Rows[row].Tag as ToolbarGroup.ToolbarGroupItem;

        this.itemSheet[0, row].Enabled = row > 0;
        this.itemSheet[1, row].Enabled = row < this.itemSheet.MaxRows-1;

        if (resize)
        {
            this.itemSheet.Rows[row].Height = 22;
        }


        if (item != null)
        {
            this.itemSheet[2, row].Text = item.ToString();
            // Only items with a handler can be edited through the column-3 button.
            this.itemSheet[3, row].Enabled = (item.handler != null);

            return;
        }


        // A row whose Tag is not a ToolbarGroupItem is shown blank with editing disabled.
        this.itemSheet[2, row].Text = string.Empty;
        this.itemSheet[3, row].Enabled = false;
    }

	   
    /// <summary>
    /// Appends a new page with the entered name and selects it. isUpdating mutes the selection
    /// handler, so ShowSelectedGroup runs once; it still sees the previous currentGroup and saves
    /// that group's docking side before switching.
    /// </summary>
    private void OnNewClick(object sender, EventArgs e)
    {
        using (NameInputDialog dialog = new NameInputDialog(StringResourceLoader.LookupString(-622431338), string.Empty))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.isUpdating = true;

                    Project.Page page = new Project.Page(dialog.EnteredName);
                    ToolbarGroup group = new ToolbarGroup(this.host, page, this.images);

                    group.isDirty = true;

                    this.groupListBox.Items.Add(group);
                    this.groupListBox.SelectedIndex = this.groupListBox.Items.Count - 1;
                    this.groupListBox.SetItemChecked(this.groupListBox.Items.Count - 1, (group.anchor & Project.ViewAnchor.HIDDEN) == 0);

                    this.ShowSelectedGroup();

                    this.renameButton.Enabled = true;
                    this.editButton.Enabled = true;

                    this.SetDirty(true);
                }
                finally
                {
                    this.isUpdating = false;
                }
            }
        }
    }
    /// <summary>
    /// Renames the current group in place. Refresh makes the list box redraw the entry with its new
    /// name.
    /// </summary>
    private void OnRenameClick(object sender, EventArgs e)
    {
        if (this.currentGroup == null)
        {
            return;
        }

        using (NameInputDialog dialog = new NameInputDialog(StringResourceLoader.LookupString(-622439511), this.currentGroup.name))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.isUpdating = true;

                    this.currentGroup.name = dialog.EnteredName;

                    this.currentGroup.isDirty = true;

                    this.SetDirty(true);
                    this.groupListBox.Refresh();
                }
                finally
                {
                    this.isUpdating = false;
                }
            }
        }
    }
    /// <summary>
    /// Ignores selection changes made in code. Choosing the group already shown does nothing, so
    /// its strip is not rebuilt and a pending dock drag is kept.
    /// </summary>
    private void OnGroupSelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.isUpdating)
        {
            return;
        }

        try
        {
            this.isUpdating = true;

            int selected = this.groupListBox.SelectedIndex;
            if (0 <= selected && selected < this.groupListBox.Items.Count)
            {
                ToolbarGroup group = this.groupListBox.Items[selected] as ToolbarGroup;
                if (this.currentGroup == group)
                {
                    return;
                }
            }

            this.ShowSelectedGroup();
        }
        finally
        {
            this.isUpdating = false;
        }
    }


    /// <summary>
    /// Acts only on clicks on enabled button cells. CellPosition is moved to the notified cell
    /// first, because CellEditor and CellEnabled read the current cell.
    /// </summary>
    private void OnItemSheetCellNotify(object sender, CellNotifyEventArgs e)
    {
        if (this.currentGroup == null)
        {
            return;
        }

        // Cell editing
        this.itemSheet.CellPosition = e.Position;
        if (this.itemSheet.CellEditor is ButtonEditor && e.Name == CellNotifyEvents.Click)
        {
            if (this.itemSheet.CellEnabled)
            {
                Position position = e.Position;

                switch (position.Column)
                {
                // Move up. Clicking row 2 swaps the Tags of rows 1 and 2, redraws both and calls
                // SwapItems(1, 2), so sheet row i and group entry i stay matched.
                case 0:
                    {
                        if (0 < position.Row && position.Row < this.itemSheet.MaxRows)
                        {
                            ToolbarGroup.ToolbarGroupItem lower = this.itemSheet.Rows[position.Row].Tag as ToolbarGroup.ToolbarGroupItem;
                            ToolbarGroup.ToolbarGroupItem upper = this.itemSheet.Rows[position.Row - 1].Tag as ToolbarGroup.ToolbarGroupItem;

                            this.itemSheet.Rows[position.Row - 1].Tag = lower;
                            this.itemSheet.Rows[position.Row].Tag = upper;

                            this.UpdateItemRow(position.Row - 1, false);
                            this.UpdateItemRow(position.Row, false);

                            this.currentGroup.SwapItems(position.Row - 1, position.Row);

                            this.SetDirty(true);
                        }
                        break;
                    }
                // Move down, the mirror of column 0: row r trades places with row r + 1 in both
                // the sheet and the group.
                case 1:
                    {
                        if (position.Row < this.itemSheet.MaxRows - 1)
                        {
                            ToolbarGroup.ToolbarGroupItem upper = this.itemSheet.Rows[position.Row].Tag as ToolbarGroup.ToolbarGroupItem;
                            ToolbarGroup.ToolbarGroupItem lower = this.itemSheet.Rows[position.Row + 1].Tag as ToolbarGroup.ToolbarGroupItem;
                                
                            this.itemSheet.Rows[position.Row].Tag = lower;
                            this.itemSheet.Rows[position.Row + 1].Tag = upper;

                            this.UpdateItemRow(position.Row, false);
                            this.UpdateItemRow(position.Row + 1, false);

                            this.currentGroup.SwapItems(position.Row, position.Row + 1);

                            this.SetDirty(true);
                        }
                        break;
                    }
                // Edits the item in a watermark dialog. On OK the item gets the dialog's result
                // and the group rebuilds that entry with the shared images.
                case 3:
                    {
                        ToolbarGroup.ToolbarGroupItem item = this.itemSheet.Rows[position.Row].Tag as ToolbarGroup.ToolbarGroupItem;
                        if (item != null)
                        {
                            if (item.handler != null)
                            {
                                using (WatermarkForm dialog = new WatermarkForm(this.host, item.source, this.images))
                                {
                                    if (dialog.ShowDialog() == DialogResult.OK)
                                    {
                                        item.source = dialog.CurrentWatermark;

                                        this.currentGroup.RefreshItem(position.Row, this.host, this.images);

                                        this.SetDirty(true);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Adds the active catalog row's TextItem to the current group. When AddItem returns null,
    /// nothing in the form changes.
    /// </summary>
    private void OnAddItemClick(object sender, EventArgs e)
    {
        if (this.currentGroup == null)
        {
            return;
        }

        int row = this.catalogSheet.ActivePosition.Row;
        if (row < 0)
        {
            return;
        }

        SheetRow catalogRow = this.catalogSheet.Rows[row].Tag as SheetRow;
        if (catalogRow == null)
        {
            return;
        }

        ToolbarGroup.ToolbarGroupItem item = this.currentGroup.AddItem(this.host, this.images, catalogRow.Item);
        if (item == null)
        {
            return;
        }


        this.SetDirty(true);

        // MaxRows grows before the new row is drawn, so UpdateItemRow sees the new row as last and
        // disables its down button.
        this.itemSheet.MaxRows += 1;

        this.removeItemButton.Enabled = true;

        this.itemSheet.Rows[this.itemSheet.MaxRows - 1].Tag = item;
        this.UpdateItemRow(this.itemSheet.MaxRows - 1, false);

        // The previous last row is redrawn because it now has a row below it and its down button
        // must turn on.
        if (this.itemSheet.MaxRows >= 2)
        {
            this.UpdateItemRow(this.itemSheet.MaxRows - 2, true);
        }
    }
    /// <summary>
    /// Removes the item sheet's active row, but only when the group accepts the removal, so sheet
    /// and group stay aligned.
    /// </summary>
    private void OnRemoveItemClick(object sender, EventArgs e)
    {
        if (this.currentGroup == null)
        {
            return;
        }


        int row = this.itemSheet.ActivePosition.Row;
        if (row < 0)
        {
            return;
        }


        if (this.currentGroup.RemoveItem(row))
        {
            this.SetDirty(true);


            // Refresh
            this.itemSheet.RemoveRow(row, false);
            // Removing a middle row changes no neighbour's buttons. Only the new first row (up
            // disabled) or new last row (down disabled) needs a redraw. With four rows, removing
            // row 3 leaves three, so row 2 is redrawn.
            if (this.itemSheet.MaxRows > 0)
            {
                if(row==0)
                {
                    this.UpdateItemRow(0, true);
                }
                else if (row >= this.itemSheet.MaxRows)
                {
                    this.UpdateItemRow(row-1, true);
                }
            }
            else
            {
                this.removeItemButton.Enabled = false;
            }
        }
    }


    /// <summary>
    /// Deletes the selected group; the next one (or the previous, at the end) is shown.
    /// </summary>
    private void OnEditButtonClick(object sender, EventArgs e)
    {
        // Does nothing unless a group is shown and the selection is valid.
        int selected = this.groupListBox.SelectedIndex;
        if (this.currentGroup == null || selected < 0 || this.groupListBox.Items.Count <= selected)
        {
            return;
        }

        try
        {
            this.isUpdating = true;

            this.groupListBox.Items.RemoveAt(selected);
            // currentGroup is cleared before ShowSelectedGroup, so the removed group's docking
            // side is not written back into it.
            this.currentGroup = null;
            if (this.groupListBox.Items.Count > 0)
            {
                // Selects the same index, which now holds the next group, or the last group when
                // the removed one was at the end. An empty list keeps index -1 and the view is
                // emptied.
                this.groupListBox.SelectedIndex = Math.Min(selected, this.groupListBox.Items.Count - 1);
            }

            this.ShowSelectedGroup();

            // Rename and delete stay enabled only if some group is still shown.
            this.renameButton.Enabled = this.currentGroup != null;
            this.editButton.Enabled = this.currentGroup != null;

            this.SetDirty(true);
        }
        finally
        {
            this.isUpdating = false;
        }
    }
    /// <summary>
    /// A strip dragged to another side changes the content panel's width; the form is refitted so
    /// the panel keeps its designed width, as ShowSelectedGroup does.
    /// </summary>
    private void OnContentPanelResize(object sender, EventArgs e)
    {
        // Setting Size below resizes the content panel again; isLayouting stops that nested call
        // from recursing.
        if (this.isLayouting)
        {
            return;
        }

        int width = this.contentWidth - toolStripContainer.ContentPanel.Width + this.Width;
        // No correction is needed when the panel already has its designed width.
        if (width == this.Width)
        {
            return;
        }

        try
        {
            this.isLayouting = true;

            this.MaximumSize = new Size(0, 0);
            this.MinimumSize = new Size(0, 0);
            this.Size = new Size(width, this.Height);
            this.MaximumSize = new Size(width, 2000);
            this.MinimumSize = new Size(width, 30);
        }
        finally
        {
            this.isLayouting = false;
        }
    }
    /// <summary>
    /// The user docked the preview strip on another side; ApplyChanges reads the side back from
    /// the panel that holds it.
    /// </summary>
    private void OnTopPanelControlAdded(object sender, ControlEventArgs e) { this.OnPanelControlAdded(); }
    private void OnLeftPanelControlAdded(object sender, ControlEventArgs e) { this.OnPanelControlAdded(); }
    private void OnRightPanelControlAdded(object sender, ControlEventArgs e) { this.OnPanelControlAdded(); }
    private void OnBottomPanelControlAdded(object sender, ControlEventArgs e) { this.OnPanelControlAdded(); }
    /// <summary>
    /// Join calls made in code run under isLayouting, so only a strip the user docks on a new side
    /// marks the form dirty.
    /// </summary>
    private void OnPanelControlAdded()
    {
        if (!this.isLayouting && this.currentGroup != null)
        {
            this.SetDirty(true);
        }
    }


    /// <summary>
    /// Any checkbox change marks the form dirty, even during loading, which the constructor then
    /// resets. ApplyChanges reads the checkbox states later, when the pages are built.
    /// </summary>
    private void OnGroupItemCheck(object sender, ItemCheckEventArgs e)
    {
        this.SetDirty(true);
    }
}
