/*
 * Runs a modal dialog that picks a caption and an item path for a set of point handles, filters
 * the paths by ticked subtitle columns, and can choose a content alignment. Both constructors copy
 * the tick flags from the host's style configuration and call ApplyOption, which syncs the radio
 * pad and calls RefreshLists. RefreshLists rebuilds both lists under the updating flag and ends in
 * UpdateColumns, which draws one check-box cell per enabled column. Tick changes and the options
 * and mapping dialogs write alignmentOption.Source and refresh again. OK stores everything in the
 * shared layout and hands an AlternateApplyAction to the host.
 */
using GrapeCity.Win.ElTabelleSheet;
using GrapeCity.Win.ElTabelleSheet.Editors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ColumnPickerForm : Form
{
    /// <summary>
    /// Compared with CellNotifyEventArgs.Name in SheetCellNotify; only notifications of this kind
    /// change the ticks.
    /// </summary>
    private const CellNotifyEvents CheckBoxChangedEvent = (CellNotifyEvents)11;

    /// <summary>
    /// Supplies the style configuration and item sequence, and receives the apply action when OK is
    /// pressed.
    /// </summary>
    private EditorHost editorHost;

    /// <summary>
    /// Not read until OK, where it is passed to AlternateApplyAction.
    /// </summary>
    private ICollection<PointHandle> handles;

    /// <summary>
    /// Working state shared by every handler: Source holds the caption and path being edited, and
    /// Alignment, Visible and Wrap are rewritten on OK.
    /// </summary>
    private AlignmentOption alignmentOption;

    /// <summary>
    /// Number of leading enabled subtitle columns, from 0 to 10; it bounds the loops over
    /// columnChecks and the sheet columns.
    /// </summary>
    private int columnCount;

    /// <summary>
    /// One tick per subtitle option, indexed by sheet column; only the first columnCount entries
    /// are read or written here.
    /// </summary>
    private bool[] columnChecks;

    /// <summary>
    /// True while RefreshLists runs, so the path combo and sheet handlers skip the events its own
    /// changes raise.
    /// </summary>
    private bool updating;

    private System.ComponentModel.IContainer components;

    private Panel mainPanel;

    private Button scrollRightButton;

    private Button scrollLeftButton;

    private Button optionsButton;

    private ComboBox pathComboBox;

    private CheckBox lowerCheckBox;

    private CheckBox upperCheckBox;

    private Button okButton;

    private Button cancelButton;

    private TableLayoutPanel alignmentTable;

    private RadioButton bottomRightRadio;

    private RadioButton topLeftRadio;

    private RadioButton bottomCenterRadio;

    private RadioButton topCenterRadio;

    private RadioButton bottomLeftRadio;

    private RadioButton topRightRadio;

    private RadioButton middleRightRadio;

    private RadioButton middleLeftRadio;

    private RadioButton middleCenterRadio;

    private Label alignmentLabel;

    private Panel alignmentPanel;

    private Label offsetYLabel;

    private Label offsetLabel;

    private Label offsetXUnitLabel;

    private Label offsetXLabel;

    private Label offsetYUnitLabel;

    private Sheet columnSheet;

    private NumericUpDown offsetYUpDown;

    private NumericUpDown offsetXUpDown;

    private Button mappingButton;

    private ComboBox captionComboBox;

    private Label captionLabel;

    /// <summary>
    /// Public constructors chain here so every control exists before ApplyOption touches it.
    /// </summary>
    private ColumnPickerForm()
    {
        InitializeComponent();
    }

    public ColumnPickerForm(EditorHost ilSolidApp, ICollection<PointHandle> shapes, AlignmentOption option)
    : this()
    {
        editorHost = ilSolidApp;
        handles = shapes;
        alignmentOption = option;
        // This is a copy, so ticking columns in this dialog does not change layout.subtitleOptions
        // directly.
        columnChecks = new bool[editorHost.GetStyleConfig().layout.subtitleOptions.Length];
        editorHost.GetStyleConfig().layout.subtitleOptions.CopyTo(columnChecks, 0);
        // Runs last because it reads the host, option and ticks set just above.
        ApplyOption();
    }

    public ColumnPickerForm(EditorHost ilSolidApp, ICollection<IShape> paints, AlignmentOption option)
    : this()
    {
        editorHost = ilSolidApp;
        // Only PointHandle items are kept; any other IShape is skipped, so handles may end up
        // empty.
        handles = new List<PointHandle>(paints.Count);
        foreach (IShape paint in paints)
        {
            PointHandle item = paint as PointHandle;
            if (item != null)
            {
                handles.Add(item);
            }
        }
        alignmentOption = option;
        columnChecks = new bool[editorHost.GetStyleConfig().layout.subtitleOptions.Length];
        editorHost.GetStyleConfig().layout.subtitleOptions.CopyTo(columnChecks, 0);
        ApplyOption();
    }

    /// <summary>
    /// Shows the option's alignment on the radio pad, which is hidden while the label is visible,
    /// then fills the lists.
    /// </summary>
    private void ApplyOption()
    {
        alignmentPanel.Visible = !alignmentOption.Visible;
        topLeftRadio.Checked = alignmentOption.Alignment == ContentAlignment.TopLeft;
        middleLeftRadio.Checked = alignmentOption.Alignment == ContentAlignment.MiddleLeft;
        bottomLeftRadio.Checked = alignmentOption.Alignment == ContentAlignment.BottomLeft;
        topCenterRadio.Checked = alignmentOption.Alignment == ContentAlignment.TopCenter;
        middleCenterRadio.Checked = alignmentOption.Alignment == ContentAlignment.MiddleCenter;
        bottomCenterRadio.Checked = alignmentOption.Alignment == ContentAlignment.BottomCenter;
        topRightRadio.Checked = alignmentOption.Alignment == ContentAlignment.TopRight;
        middleRightRadio.Checked = alignmentOption.Alignment == ContentAlignment.MiddleRight;
        bottomRightRadio.Checked = alignmentOption.Alignment == ContentAlignment.BottomRight;
        RefreshLists();
    }

    /// <summary>
    /// Rebuilds both combo boxes from the shared layout settings and the current selection, then
    /// redraws the cells. It may replace the selection's path and clear ticks when the current path
    /// cannot be listed. updating stays true until the finally block.
    /// </summary>
    public void RefreshLists()
    {
        try
        {
            updating = true;
            ViewSettings settings = editorHost.GetStyleConfig().layout;
            bool[] enabled = settings.subtitleHasValue;
            columnCount = 0;
            // Counts the leading run of enabled columns, stopping at the first false or at 10;
            // e.g. subtitleHasValue {true, true, false, true} gives columnCount 2.
            while (columnCount < 10 && enabled[columnCount])
            {
                columnCount++;
            }
            ViewSettings.PathSelection selection = alignmentOption.Source;
            string[] checkedNames = new string[columnCount];
            bool noneChecked = true;
            // With no Source yet, every enabled tick is cleared and noneChecked stays true, so no
            // path filtering happens below.
            if (selection == null)
            {
                for (int i = 0; i < columnCount; i++)
                {
                    columnChecks[i] = false;
                }
            }
            else
            {
                // checkedNames gets, per enabled column, null when unticked, the path element's
                // text when ticked, or an empty string when ticked past the path's end; e.g. path
                // [A, B] with ticks {true, false, true} gives {"A", null, ""}.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnChecks[i])
                    {
                        if (i < selection.GetPath().Count)
                        {
                            checkedNames[i] = selection.GetPath()[i].ToString();
                        }
                        else
                        {
                            checkedNames[i] = string.Empty;
                        }
                        noneChecked = false;
                    }
                    else
                    {
                        checkedNames[i] = null;
                    }
                }
            }
            captionComboBox.Items.Clear();
            if (selection != null)
            {
                // The selection's caption is added to the shared caption list so the combo can
                // always show it.
                settings.SubtitleCaptions.AddUnique(selection.GetCaption());
            }
            foreach (ViewSettings.Caption item in settings.SubtitleCaptions)
            {
                // With no Source, the first listed caption seeds a local selection only;
                // alignmentOption.Source is not written here.
                if (selection == null)
                {
                    selection = new ViewSettings.PathSelection(item, null);
                }
                captionComboBox.Items.Add(item);
            }
            captionComboBox.SelectedIndex = -1;
            // The empty caption is added to the combo and the shared list, and selected, only when
            // there is no Source and no listed caption.
            if (selection == null)
            {
                captionComboBox.Items.Add(ViewSettings.EmptyCaption);
                if (settings.SubtitleCaptions == null)
                {
                    settings.SubtitleCaptions = new ItemList<ViewSettings.Caption>();
                }
                settings.SubtitleCaptions.AddUnique(ViewSettings.EmptyCaption);
                captionComboBox.SelectedItem = ViewSettings.EmptyCaption;
            }
            else
            {
                // Selecting a caption raises CaptionComboSelectedIndexChanged, which is not
                // guarded by updating and writes alignmentOption.Source, creating one with no path
                // if none exists.
                captionComboBox.SelectedItem = selection.GetCaption();
            }
            pathComboBox.Items.Clear();
            foreach (ViewSettings.ItemPath path in settings.PageTable.GetPaths(settings))
            {
                // A selection lacking a path takes the first path GetPaths returns, even when that
                // path is filtered out below.
                if (selection == null)
                {
                    selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, path);
                }
                else if (selection.GetPath() == null)
                {
                    selection = new ViewSettings.PathSelection(selection.GetCaption(), path);
                }
                // Paths longer than the number of enabled columns are never listed.
                if (path.Count > columnCount)
                {
                    continue;
                }
                // With no ticks, every short enough path is listed; otherwise only paths that
                // ItemPath.Equals reports equal to checkedNames.
                if (noneChecked)
                {
                    pathComboBox.Items.Add(path);
                }
                else if (path.Equals(checkedNames))
                {
                    pathComboBox.Items.Add(path);
                }
            }
            pathComboBox.SelectedIndex = -1;
            if (selection != null)
            {
                pathComboBox.SelectedItem = selection.GetPath();
            }
            // The selected path was filtered out, so Resolve may replace the selection through its
            // out parameter. On a non-null result the ticks are cleared and the list is rebuilt
            // with only the length limit, so the resolved path can be shown; otherwise the first
            // listed item is selected.
            if (pathComboBox.SelectedIndex < 0 && selection != null && selection.GetPath() != null)
            {
                if (settings.PageTable.Resolve(settings, selection, out selection) != null)
                {
                    if (!noneChecked)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            columnChecks[j] = false;
                        }
                    }
                    pathComboBox.Items.Clear();
                    foreach (ViewSettings.ItemPath otherPath in settings.PageTable.GetPaths(settings))
                    {
                        if (otherPath.Count <= columnCount)
                        {
                            pathComboBox.Items.Add(otherPath);
                        }
                    }
                    pathComboBox.SelectedItem = selection.GetPath();
                    if (pathComboBox.SelectedIndex < 0 && pathComboBox.Items.Count > 0)
                    {
                        pathComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    pathComboBox.SelectedIndex = 0;
                }
            }
            // Runs while updating is still true, so PathComboSelectedIndexChanged does not run it
            // a second time.
            UpdateColumns();
        }
        finally
        {
            updating = false;
        }
    }

    private void CaptionComboSelectedIndexChanged(object sender, EventArgs e)
    {
        if (captionComboBox.SelectedItem is ViewSettings.Caption caption && caption != null)
        {
            ViewSettings.PathSelection val = alignmentOption.Source;
            if (val == null)
            {
                val = new ViewSettings.PathSelection(caption, null);
            }
            else if (val.GetCaption().CompareTo(caption) != 0)
            {
                val = new ViewSettings.PathSelection(caption, val.GetPath());
            }
            alignmentOption.Source = val;
        }
    }

    /// <summary>
    /// Makes alignmentOption.Source match the path combo's item, keeping its caption, then lays out
    /// the check-box row: each enabled column is labelled with the path element at that index, or
    /// empty, and ticked from columnChecks. With no selected path, all ten columns collapse to zero
    /// width and both scroll buttons are disabled.
    /// </summary>
    private void UpdateColumns()
    {
        ViewSettings.ItemPath path = pathComboBox.SelectedItem as ViewSettings.ItemPath;
        ViewSettings.PathSelection selection = alignmentOption.Source;
        if (selection == null)
        {
            selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, path);
        }
        else if (selection.GetPath() == null || selection.GetPath().CompareTo(path) != 0)
        {
            selection = new ViewSettings.PathSelection(selection.GetCaption(), path);
        }
        alignmentOption.Source = selection;
        if (path == null)
        {
            for (int i = 0; i < 10; i++)
            {
                columnSheet.Columns[i].Width = 0;
            }
            scrollLeftButton.Enabled = false;
            scrollRightButton.Enabled = false;
            return;
        }
        using (Graphics graphics = columnSheet.CreateGraphics())
        {
            for (int j = 0; j < columnCount; j++)
            {
                Cell cell = columnSheet[j, 0];
                string text = ((j < path.Count) ? path[j].ToString() : string.Empty);
                cell.Editor = new CheckBoxEditor(text);
                cell.Value = (columnChecks[j] ? 1 : 0);
                Size size = TextRenderer.MeasureText(graphics, text, columnSheet.Font);
                // Width is the row height plus the measured label, leaving room for the box; e.g.
                // row height 18 and a 40-pixel label give 58.
                columnSheet.Columns[j].Width = columnSheet.Rows[0].Height + size.Width;
            }
            // Columns past columnCount are hidden by zero width rather than removed.
            for (int k = columnCount; k < 10; k++)
            {
                columnSheet.Columns[k].Width = 0;
            }
            // Left scrolling is possible once column 0 is off the left edge; right scrolling while
            // the last enabled column is not fully visible and is not already the leftmost.
            scrollLeftButton.Enabled = columnSheet.TopLeft.Column != 0;
            scrollRightButton.Enabled = !columnSheet.InVisibleRange(new Range(columnCount - 1, 0, columnCount - 1, 0), false) && columnSheet.TopLeft.Column < columnCount - 1;
        }
    }

    private void PathComboSelectedIndexChanged(object sender, EventArgs e)
    {
        if (!updating)
        {
            UpdateColumns();
        }
    }

    /// <summary>
    /// Moves the first visible column one step left, never below 0, then recomputes both buttons
    /// with the rule UpdateColumns uses.
    /// </summary>
    private void ScrollLeftButtonClick(object sender, EventArgs e)
    {
        Position topLeft = columnSheet.TopLeft;
        if (topLeft.Column > 0)
        {
            columnSheet.TopLeft = new Position(topLeft.Column - 1, 0);
        }
        Position topLeft2 = columnSheet.TopLeft;
        scrollLeftButton.Enabled = topLeft2.Column != 0;
        scrollRightButton.Enabled = !columnSheet.InVisibleRange(new Range(columnCount - 1, 0, columnCount - 1, 0), false) && columnSheet.TopLeft.Column < columnCount - 1;
    }

    /// <summary>
    /// Moves the first visible column one step right, never past the last enabled column, then
    /// recomputes both buttons.
    /// </summary>
    private void ScrollRightButtonClick(object sender, EventArgs e)
    {
        Position topLeft = columnSheet.TopLeft;
        if (topLeft.Column < columnCount - 1)
        {
            columnSheet.TopLeft = new Position(topLeft.Column + 1, 0);
        }
        Position topLeft2 = columnSheet.TopLeft;
        scrollLeftButton.Enabled = topLeft2.Column != 0;
        scrollRightButton.Enabled = !columnSheet.InVisibleRange(new Range(columnCount - 1, 0, columnCount - 1, 0), false) && columnSheet.TopLeft.Column < columnCount - 1;
    }

    /// <summary>
    /// Turns a row-0 check-box change into a tick in columnChecks, then refilters everything
    /// through RefreshLists. The cell is made active to read its value: a value that parses to a
    /// nonzero int, such as the 1 UpdateColumns writes, ticks; null or unparsable text leaves num
    /// at 0 and unticks.
    /// </summary>
    private void SheetCellNotify(object sender, CellNotifyEventArgs e)
    {
        if (updating)
        {
            return;
        }
        Position position = e.Position;
        if (position.Row != 0 || e.Name != CheckBoxChangedEvent)
        {
            return;
        }
        if (e.Position.Column >= 0 && e.Position.Column < columnCount)
        {
            columnSheet.ActivePosition = new Position(e.Position.Column, 0);
            int num = 0;
            if (columnSheet.ActiveCell.Value != null)
            {
                int.TryParse(columnSheet.ActiveCell.Value.ToString(), out num);
            }
            if (num == 0)
            {
                columnChecks[e.Position.Column] = false;
            }
            else
            {
                columnChecks[e.Position.Column] = true;
            }
        }
        // Runs even when the column lies outside the enabled range.
        RefreshLists();
    }

    /// <summary>
    /// The options dialog gets the style config, item sequence, the local tick array and the
    /// current path; however it closes, its selectedKey becomes Source's path, keeping the caption,
    /// and the lists are rebuilt.
    /// </summary>
    private void OptionsButtonClick(object sender, EventArgs e)
    {
        using (OptionsForm form = new OptionsForm(true, editorHost.GetStyleConfig(), editorHost.GetItemSequence(), columnChecks, pathComboBox.SelectedItem as ViewSettings.ItemPath))
        {
            form.ShowDialog();
            ViewSettings.PathSelection selection = alignmentOption.Source;
            if (selection == null)
            {
                selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, form.selectedKey);
            }
            else if (selection.GetPath() == null || selection.GetPath().CompareTo(form.selectedKey) != 0)
            {
                selection = new ViewSettings.PathSelection(selection.GetCaption(), form.selectedKey);
            }
            alignmentOption.Source = selection;
            RefreshLists();
        }
    }

    /// <summary>
    /// The mapping dialog's pickedCombination is applied only when it closes with OK.
    /// </summary>
    private void MappingButtonClick(object sender, EventArgs e)
    {
        using (MappingDialog dialog = new MappingDialog(true, editorHost, columnChecks))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ViewSettings.PathSelection selection = alignmentOption.Source;
                if (selection == null)
                {
                    selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, dialog.pickedCombination);
                }
                else if (selection.GetPath() == null || selection.GetPath().CompareTo(dialog.pickedCombination) != 0)
                {
                    selection = new ViewSettings.PathSelection(selection.GetCaption(), dialog.pickedCombination);
                }
                alignmentOption.Source = selection;
                RefreshLists();
            }
        }
    }

    /// <summary>
    /// Nothing is written to the style config here, though earlier handlers may already have
    /// changed alignmentOption.Source.
    /// </summary>
    private void CancelButtonClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Syncs Source with the path combo, stores the checked alignment when the radio pad was shown,
    /// then commits the selection to the shared layout and the host.
    /// </summary>
    private void OkButtonClick(object sender, EventArgs e)
    {
        ViewSettings.ItemPath path = pathComboBox.SelectedItem as ViewSettings.ItemPath;
        ViewSettings.PathSelection selection = alignmentOption.Source;
        if (selection == null)
        {
            selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, path);
        }
        else if (selection.GetPath() == null || selection.GetPath().CompareTo(path) != 0)
        {
            selection = new ViewSettings.PathSelection(selection.GetCaption(), path);
        }
        alignmentOption.Source = selection;
        // If Source has no path, nothing is saved or applied and DialogResult is not set, so the
        // dialog stays open.
        if (alignmentOption.Source.GetPath() == null)
        {
            return;
        }
        // Wrap is cleared here and set only when the alignment changes; e.g. TopCenter with
        // MiddleLeft checked gives Alignment MiddleLeft, Wrap true, Visible false, while an
        // unchanged choice leaves Wrap false and sets Visible true.
        alignmentOption.Wrap = false;
        if (!alignmentOption.Visible)
        {
            // Starts from the current value, so if no radio is checked the alignment stays as it
            // was.
            ContentAlignment alignment = alignmentOption.Alignment;
            if (topLeftRadio.Checked)
            {
                alignment = ContentAlignment.TopLeft;
            }
            else if (middleLeftRadio.Checked)
            {
                alignment = ContentAlignment.MiddleLeft;
            }
            else if (bottomLeftRadio.Checked)
            {
                alignment = ContentAlignment.BottomLeft;
            }
            else if (topCenterRadio.Checked)
            {
                alignment = ContentAlignment.TopCenter;
            }
            else if (middleCenterRadio.Checked)
            {
                alignment = ContentAlignment.MiddleCenter;
            }
            else if (bottomCenterRadio.Checked)
            {
                alignment = ContentAlignment.BottomCenter;
            }
            else if (topRightRadio.Checked)
            {
                alignment = ContentAlignment.TopRight;
            }
            else if (middleRightRadio.Checked)
            {
                alignment = ContentAlignment.MiddleRight;
            }
            else if (bottomRightRadio.Checked)
            {
                alignment = ContentAlignment.BottomRight;
            }
            if (alignmentOption.Alignment != alignment)
            {
                alignmentOption.Alignment = alignment;
                alignmentOption.Wrap = true;
            }
            alignmentOption.Visible = !alignmentOption.Wrap;
        }
        // The selection is written into the shared layout and flagged before the action reaches
        // the host; RaiseChanged comes last.
        editorHost.GetStyleConfig().layout.SecondaryPath = alignmentOption.Source;
        editorHost.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.SecondaryPath);
        editorHost.crt(new AlternateApplyAction(editorHost, handles, alignmentOption, false, false));
        editorHost.GetStyleConfig().RaiseChanged();
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Releases the designer's component container before the base form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: creates and places the controls, and wires the caption and path combos, the
    /// sheet's CellNotify, and the scroll, options, mapping, OK and Cancel buttons. The nine radio
    /// buttons get no handlers; OkButtonClick reads them directly, and ApplyOption overwrites
    /// topCenterRadio's initial check.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ColumnPickerForm));
        mainPanel = new Panel();
        captionComboBox = new ComboBox();
        captionLabel = new Label();
        mappingButton = new Button();
        columnSheet = new Sheet();
        alignmentPanel = new Panel();
        offsetXUnitLabel = new Label();
        offsetXLabel = new Label();
        offsetYUnitLabel = new Label();
        offsetYLabel = new Label();
        alignmentTable = new TableLayoutPanel();
        bottomRightRadio = new RadioButton();
        topLeftRadio = new RadioButton();
        bottomCenterRadio = new RadioButton();
        topCenterRadio = new RadioButton();
        bottomLeftRadio = new RadioButton();
        topRightRadio = new RadioButton();
        middleRightRadio = new RadioButton();
        middleLeftRadio = new RadioButton();
        middleCenterRadio = new RadioButton();
        offsetYUpDown = new NumericUpDown();
        alignmentLabel = new Label();
        offsetXUpDown = new NumericUpDown();
        offsetLabel = new Label();
        lowerCheckBox = new CheckBox();
        upperCheckBox = new CheckBox();
        scrollRightButton = new Button();
        scrollLeftButton = new Button();
        optionsButton = new Button();
        pathComboBox = new ComboBox();
        okButton = new Button();
        cancelButton = new Button();
        mainPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)columnSheet).BeginInit();
        alignmentPanel.SuspendLayout();
        alignmentTable.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)offsetYUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)offsetXUpDown).BeginInit();
        SuspendLayout();
        mainPanel.Controls.Add(captionComboBox);
        mainPanel.Controls.Add(captionLabel);
        mainPanel.Controls.Add(mappingButton);
        mainPanel.Controls.Add(columnSheet);
        mainPanel.Controls.Add(alignmentPanel);
        mainPanel.Controls.Add(lowerCheckBox);
        mainPanel.Controls.Add(upperCheckBox);
        mainPanel.Controls.Add(scrollRightButton);
        mainPanel.Controls.Add(scrollLeftButton);
        mainPanel.Controls.Add(optionsButton);
        mainPanel.Controls.Add(pathComboBox);
        mainPanel.Location = new Point(13, 47);
        mainPanel.Name = StringResourceLoader.LookupString(-622428182);
        mainPanel.Size = new Size(620, 298);
        mainPanel.TabIndex = 15;
        captionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        captionComboBox.FormattingEnabled = true;
        captionComboBox.Location = new Point(70, 18);
        captionComboBox.Name = StringResourceLoader.LookupString(-622450907);
        captionComboBox.Size = new Size(171, 20);
        captionComboBox.TabIndex = 132;
        captionComboBox.SelectedIndexChanged += CaptionComboSelectedIndexChanged;
        captionLabel.AutoSize = true;
        captionLabel.Location = new Point(11, 21);
        captionLabel.Name = StringResourceLoader.LookupString(-622435441);
        captionLabel.Size = new Size(53, 12);
        captionLabel.TabIndex = 131;
        captionLabel.Text = StringResourceLoader.LookupString(-622451242);
        mappingButton.Location = new Point(454, 125);
        mappingButton.Name = StringResourceLoader.LookupString(-622450853);
        mappingButton.Size = new Size(64, 20);
        mappingButton.TabIndex = 129;
        mappingButton.Text = StringResourceLoader.LookupString(-622446124);
        mappingButton.UseVisualStyleBackColor = true;
        mappingButton.Click += MappingButtonClick;
        columnSheet.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        columnSheet.Data = (GrapeCity.Win.ElTabelleSheet.SheetData)componentResourceManager.GetObject(StringResourceLoader.LookupString(-622449458));
        columnSheet.Location = new Point(34, 81);
        columnSheet.Name = StringResourceLoader.LookupString(-622449888);
        columnSheet.Size = new Size(536, 22);
        columnSheet.TabIndex = 128;
        columnSheet.CellNotify += SheetCellNotify;
        alignmentPanel.Controls.Add(offsetXUnitLabel);
        alignmentPanel.Controls.Add(offsetXLabel);
        alignmentPanel.Controls.Add(offsetYUnitLabel);
        alignmentPanel.Controls.Add(offsetYLabel);
        alignmentPanel.Controls.Add(alignmentTable);
        alignmentPanel.Controls.Add(offsetYUpDown);
        alignmentPanel.Controls.Add(alignmentLabel);
        alignmentPanel.Controls.Add(offsetXUpDown);
        alignmentPanel.Controls.Add(offsetLabel);
        alignmentPanel.Location = new Point(263, 151);
        alignmentPanel.Name = StringResourceLoader.LookupString(-622428223);
        alignmentPanel.Size = new Size(354, 133);
        alignmentPanel.TabIndex = 127;
        offsetXUnitLabel.AutoSize = true;
        offsetXUnitLabel.Location = new Point(268, 137);
        offsetXUnitLabel.Name = StringResourceLoader.LookupString(-622435497);
        offsetXUnitLabel.Size = new Size(23, 12);
        offsetXUnitLabel.TabIndex = 129;
        offsetXUnitLabel.Text = StringResourceLoader.LookupString(-622448651);
        offsetXUnitLabel.Visible = false;
        offsetXLabel.AutoSize = true;
        offsetXLabel.Location = new Point(190, 137);
        offsetXLabel.Name = StringResourceLoader.LookupString(-622449620);
        offsetXLabel.Size = new Size(12, 12);
        offsetXLabel.TabIndex = 128;
        offsetXLabel.Text = StringResourceLoader.LookupString(-622428196);
        offsetXLabel.Visible = false;
        offsetYUnitLabel.AutoSize = true;
        offsetYUnitLabel.Location = new Point(268, 162);
        offsetYUnitLabel.Name = StringResourceLoader.LookupString(-622435520);
        offsetYUnitLabel.Size = new Size(23, 12);
        offsetYUnitLabel.TabIndex = 127;
        offsetYUnitLabel.Text = StringResourceLoader.LookupString(-622448651);
        offsetYUnitLabel.Visible = false;
        offsetYLabel.AutoSize = true;
        offsetYLabel.Location = new Point(190, 162);
        offsetYLabel.Name = StringResourceLoader.LookupString(-622435579);
        offsetYLabel.Size = new Size(12, 12);
        offsetYLabel.TabIndex = 126;
        offsetYLabel.Text = StringResourceLoader.LookupString(-622428636);
        offsetYLabel.Visible = false;
        alignmentTable.ColumnCount = 3;
        alignmentTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
        alignmentTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
        alignmentTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.34f));
        alignmentTable.Controls.Add(bottomRightRadio, 2, 2);
        alignmentTable.Controls.Add(topLeftRadio, 0, 0);
        alignmentTable.Controls.Add(bottomCenterRadio, 1, 2);
        alignmentTable.Controls.Add(topCenterRadio, 1, 0);
        alignmentTable.Controls.Add(bottomLeftRadio, 0, 2);
        alignmentTable.Controls.Add(topRightRadio, 2, 0);
        alignmentTable.Controls.Add(middleRightRadio, 2, 1);
        alignmentTable.Controls.Add(middleLeftRadio, 0, 1);
        alignmentTable.Controls.Add(middleCenterRadio, 1, 1);
        alignmentTable.Location = new Point(148, 19);
        alignmentTable.Name = StringResourceLoader.LookupString(-622428628);
        alignmentTable.RowCount = 3;
        alignmentTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33f));
        alignmentTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33f));
        alignmentTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.34f));
        alignmentTable.Size = new Size(192, 100);
        alignmentTable.TabIndex = 121;
        bottomRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
        bottomRightRadio.Location = new Point(129, 69);
        bottomRightRadio.Name = StringResourceLoader.LookupString(-622428657);
        bottomRightRadio.Size = new Size(53, 28);
        bottomRightRadio.TabIndex = 8;
        bottomRightRadio.Text = StringResourceLoader.LookupString(-622428574);
        bottomRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        bottomRightRadio.UseVisualStyleBackColor = true;
        topLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
        topLeftRadio.Location = new Point(3, 3);
        topLeftRadio.Name = StringResourceLoader.LookupString(-622428559);
        topLeftRadio.Size = new Size(53, 27);
        topLeftRadio.TabIndex = 1;
        topLeftRadio.Text = StringResourceLoader.LookupString(-622428604);
        topLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        topLeftRadio.UseVisualStyleBackColor = true;
        bottomCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
        bottomCenterRadio.Location = new Point(66, 69);
        bottomCenterRadio.Name = StringResourceLoader.LookupString(-622428589);
        bottomCenterRadio.Size = new Size(53, 28);
        bottomCenterRadio.TabIndex = 7;
        bottomCenterRadio.Text = StringResourceLoader.LookupString(-622428506);
        bottomCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        bottomCenterRadio.UseVisualStyleBackColor = true;
        topCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
        topCenterRadio.Checked = true;
        topCenterRadio.Location = new Point(66, 3);
        topCenterRadio.Name = StringResourceLoader.LookupString(-622428491);
        topCenterRadio.Size = new Size(53, 27);
        topCenterRadio.TabIndex = 2;
        topCenterRadio.TabStop = true;
        topCenterRadio.Text = StringResourceLoader.LookupString(-622428536);
        topCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        topCenterRadio.UseVisualStyleBackColor = true;
        bottomLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
        bottomLeftRadio.Location = new Point(3, 69);
        bottomLeftRadio.Name = StringResourceLoader.LookupString(-622428521);
        bottomLeftRadio.Size = new Size(53, 28);
        bottomLeftRadio.TabIndex = 6;
        bottomLeftRadio.Text = StringResourceLoader.LookupString(-622428438);
        bottomLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        bottomLeftRadio.UseVisualStyleBackColor = true;
        topRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
        topRightRadio.Location = new Point(129, 3);
        topRightRadio.Name = StringResourceLoader.LookupString(-622428423);
        topRightRadio.Size = new Size(53, 27);
        topRightRadio.TabIndex = 3;
        topRightRadio.Text = StringResourceLoader.LookupString(-622428468);
        topRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        topRightRadio.UseVisualStyleBackColor = true;
        middleRightRadio.Appearance = System.Windows.Forms.Appearance.Button;
        middleRightRadio.Location = new Point(129, 36);
        middleRightRadio.Name = StringResourceLoader.LookupString(-622428453);
        middleRightRadio.Size = new Size(53, 27);
        middleRightRadio.TabIndex = 5;
        middleRightRadio.Text = StringResourceLoader.LookupString(-622428882);
        middleRightRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        middleRightRadio.UseVisualStyleBackColor = true;
        middleLeftRadio.Appearance = System.Windows.Forms.Appearance.Button;
        middleLeftRadio.Location = new Point(3, 36);
        middleLeftRadio.Name = StringResourceLoader.LookupString(-622428867);
        middleLeftRadio.Size = new Size(53, 27);
        middleLeftRadio.TabIndex = 3;
        middleLeftRadio.Text = StringResourceLoader.LookupString(-622428912);
        middleLeftRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        middleLeftRadio.UseVisualStyleBackColor = true;
        middleCenterRadio.Appearance = System.Windows.Forms.Appearance.Button;
        middleCenterRadio.Location = new Point(66, 36);
        middleCenterRadio.Name = StringResourceLoader.LookupString(-622428897);
        middleCenterRadio.Size = new Size(53, 27);
        middleCenterRadio.TabIndex = 4;
        middleCenterRadio.Text = StringResourceLoader.LookupString(-622428814);
        middleCenterRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        middleCenterRadio.UseVisualStyleBackColor = true;
        offsetYUpDown.Location = new Point(208, 155);
        offsetYUpDown.Maximum = new decimal(new int[4]
        {
            999999,
            0,
            0,
            0
        });
        offsetYUpDown.Minimum = new decimal(new int[4]
        {
            999999,
            0,
            0,
            -2147483648
        });
        offsetYUpDown.Name = StringResourceLoader.LookupString(-622428863);
        offsetYUpDown.Size = new Size(59, 19);
        offsetYUpDown.TabIndex = 125;
        offsetYUpDown.TextAlign = HorizontalAlignment.Right;
        offsetYUpDown.Value = new decimal(new int[4]
        {
            999999,
            0,
            0,
            0
        });
        offsetYUpDown.Visible = false;
        alignmentLabel.AutoSize = true;
        alignmentLabel.Location = new Point(41, 67);
        alignmentLabel.Name = StringResourceLoader.LookupString(-622428764);
        alignmentLabel.Size = new Size(101, 12);
        alignmentLabel.TabIndex = 119;
        alignmentLabel.Text = StringResourceLoader.LookupString(-622428793);
        offsetXUpDown.Location = new Point(208, 130);
        offsetXUpDown.Maximum = new decimal(new int[4]
        {
            999999,
            0,
            0,
            0
        });
        offsetXUpDown.Minimum = new decimal(new int[4]
        {
            999999,
            0,
            0,
            -2147483648
        });
        offsetXUpDown.Name = StringResourceLoader.LookupString(-622428772);
        offsetXUpDown.Size = new Size(59, 19);
        offsetXUpDown.TabIndex = 124;
        offsetXUpDown.TextAlign = HorizontalAlignment.Right;
        offsetXUpDown.Value = new decimal(new int[4]
        {
            999999,
            0,
            0,
            0
        });
        offsetXUpDown.Visible = false;
        offsetLabel.AutoSize = true;
        offsetLabel.Location = new Point(18, 146);
        offsetLabel.Name = StringResourceLoader.LookupString(-622437532);
        offsetLabel.Size = new Size(161, 12);
        offsetLabel.TabIndex = 122;
        offsetLabel.Text = StringResourceLoader.LookupString(-622428733);
        offsetLabel.Visible = false;
        lowerCheckBox.AutoSize = true;
        lowerCheckBox.Location = new Point(17, 218);
        lowerCheckBox.Name = StringResourceLoader.LookupString(-622456631);
        lowerCheckBox.Size = new Size(162, 16);
        lowerCheckBox.TabIndex = 118;
        lowerCheckBox.Text = StringResourceLoader.LookupString(-622448860);
        lowerCheckBox.UseVisualStyleBackColor = true;
        upperCheckBox.AutoSize = true;
        upperCheckBox.Location = new Point(17, 174);
        upperCheckBox.Name = StringResourceLoader.LookupString(-622449363);
        upperCheckBox.Size = new Size(138, 16);
        upperCheckBox.TabIndex = 114;
        upperCheckBox.Text = StringResourceLoader.LookupString(-622449402);
        upperCheckBox.UseVisualStyleBackColor = true;
        scrollRightButton.Location = new Point(571, 81);
        scrollRightButton.Name = StringResourceLoader.LookupString(-622429148);
        scrollRightButton.Size = new Size(26, 21);
        scrollRightButton.TabIndex = 11;
        scrollRightButton.Text = StringResourceLoader.LookupString(-622429125);
        scrollRightButton.UseVisualStyleBackColor = true;
        scrollRightButton.Click += ScrollRightButtonClick;
        scrollLeftButton.Location = new Point(7, 81);
        scrollLeftButton.Name = StringResourceLoader.LookupString(-622429182);
        scrollLeftButton.Size = new Size(26, 21);
        scrollLeftButton.TabIndex = 10;
        scrollLeftButton.Text = StringResourceLoader.LookupString(-622429159);
        scrollLeftButton.UseVisualStyleBackColor = true;
        scrollLeftButton.Click += ScrollLeftButtonClick;
        optionsButton.Location = new Point(533, 125);
        optionsButton.Name = StringResourceLoader.LookupString(-622450837);
        optionsButton.Size = new Size(64, 20);
        optionsButton.TabIndex = 8;
        optionsButton.Text = StringResourceLoader.LookupString(-622446133);
        optionsButton.UseVisualStyleBackColor = true;
        optionsButton.Click += OptionsButtonClick;
        pathComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        pathComboBox.FormattingEnabled = true;
        pathComboBox.IntegralHeight = false;
        pathComboBox.Location = new Point(7, 44);
        pathComboBox.MaxDropDownItems = 30;
        pathComboBox.Name = StringResourceLoader.LookupString(-622429088);
        pathComboBox.Size = new Size(590, 20);
        pathComboBox.TabIndex = 7;
        pathComboBox.SelectedIndexChanged += PathComboSelectedIndexChanged;
        okButton.Location = new Point(557, 18);
        okButton.Name = StringResourceLoader.LookupString(-622429072);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 16;
        okButton.Text = StringResourceLoader.LookupString(-622429111);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += OkButtonClick;
        cancelButton.Location = new Point(467, 18);
        cancelButton.Name = StringResourceLoader.LookupString(-622429102);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 17;
        cancelButton.Text = StringResourceLoader.LookupString(-622450440);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += CancelButtonClick;
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(645, 351);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(mainPanel);
        FormBorderStyle = FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        Name = StringResourceLoader.LookupString(-622429007);
        Text = StringResourceLoader.LookupString(-622429048);
        mainPanel.ResumeLayout(performLayout: false);
        mainPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)columnSheet).EndInit();
        alignmentPanel.ResumeLayout(performLayout: false);
        alignmentPanel.PerformLayout();
        alignmentTable.ResumeLayout(performLayout: false);
        ((System.ComponentModel.ISupportInitialize)offsetYUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)offsetXUpDown).EndInit();
        ResumeLayout(performLayout: false);
    }
}
