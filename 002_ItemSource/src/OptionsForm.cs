/*
 * Edits one style entry and a few view switches against either the page table or the column table
 * of the layout settings, chosen by a mode flag. Init builds the title rows from caption lists,
 * places the controls by hand and shows the entry found for the selected path. Edit handlers only
 * raise modified flags, and the updating flag keeps changes made by code from counting as edits.
 * ApplyChanges writes the controls back through GetOrAdd. Child dialogs and closing offer to apply
 * pending edits first, and FormClosed stores the row checks and the selected path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using static ViewSettings;
using static StyleConfig;

internal sealed partial class OptionsForm : Form
{
    /// <summary>
    /// Upper bound used when stored decimals are put back into the spinners. NoteValueRestorer
    /// replaces anything above it with the minimum, because setting NumericUpDown.Value outside
    /// Minimum..Maximum throws.
    /// </summary>
    private const decimal MaxValue = 99.99m;
    /// <summary>
    /// Fixed by the constructor. True edits the page table and the subtitle rows; false edits the
    /// column table and the title rows. Every lookup, apply and close step branches on it.
    /// </summary>
    private readonly bool pageMode;
    private StyleConfig styleConfig;
    private ItemSequence sequence;
    /// <summary>
    /// Width in pixels of one looked-up resource string in the form font, measured once.
    /// DrawCellLineItem reserves this much, plus a margin, at the right end of each item for its
    /// trailing text.
    /// </summary>
    private int charWidth;
    /// <summary>
    /// The three row arrays are parallel and share one order: index j is the j-th title row, V5
    /// first and H1 last. The same index addresses the option and preset check arrays.
    /// </summary>
    private Label[] rowLabels;
    private ComboBox[] rowCombos;
    private CheckBox[] rowChecks;
    private int[] rowWidths;
    /// <summary>
    /// Number of leading rows whose has-value flag is set, from 0 to 10. Only these rows are laid
    /// out and read, so loops over row texts stop here, while loops over check boxes cover all ten.
    /// </summary>
    private int rowCount;
    /// <summary>
    /// Item list of the shape combo. Its order defines the combo indexes that Index and Code
    /// translate.
    /// </summary>
    public static ShapeItem[] Shapes;
    /// <summary>
    /// Owner-draw brushes for the background color and its RGB complement, created lazily. They are
    /// disposed and nulled after a child dialog returns OK, so the next draw picks up a changed
    /// background, and again when the form is disposed.
    /// </summary>
    private SolidBrush backBrush;
    private SolidBrush foreBrush;
    /// <summary>
    /// Entry last found or stored. After a child dialog it is shown again; if it does not have the
    /// mode's entry type, an entry is rebuilt from the controls instead.
    /// </summary>
    private IEntry currentEntry;
    /// <summary>
    /// Key of the entry found by the latest lookup, written through the out argument of Find or
    /// Lookup. FormClosed stores it as the selected path when no preset checks were given.
    /// </summary>
    internal ItemPath selectedKey;
    /// <summary>
    /// Optional check states from the caller. When set, they seed the row check boxes, receive the
    /// final states at close, and suppress every write to the shared settings in FormClosed.
    /// </summary>
    internal bool[] presetChecks;
    /// <summary>
    /// Set while code fills controls, so change handlers do not mistake those assignments for user
    /// edits. Every method that sets it clears it again in a finally block.
    /// </summary>
    private bool updating;
    /// <summary>
    /// Pending entry edits. EnableFrameApply keeps this flag in step with the lock on the row
    /// combos and with the revert button.
    /// </summary>
    private bool rowsModified;
    /// <summary>
    /// Pending view-option edits, raised by the controls of the note group.
    /// </summary>
    private bool formatModified;
    /// <summary>
    /// Copied to DialogResult in FormClosed. It starts as Cancel and becomes OK once anything is
    /// applied or a child dialog confirms.
    /// </summary>
    private DialogResult result;
    private IContainer components = null;
    private CheckBox checkboxH1;
    private CheckBox checkboxH2;
    private CheckBox checkboxH3;
    private CheckBox checkboxH4;
    private CheckBox checkboxH5;
    private CheckBox checkboxV1;
    private CheckBox checkboxV2;
    private CheckBox checkboxV3;
    private CheckBox checkboxV4;
    private CheckBox checkboxV5;
    private Label labelH1;
    private ComboBox comboboxH1;
    private Label labelH2;
    private ComboBox comboboxH2;
    private Label labelH3;
    private ComboBox comboboxH3;
    private Label labelH4;
    private ComboBox comboboxH4;
    private Label labelH5;
    private ComboBox comboboxH5;
    private Label labelV5;
    private ComboBox comboboxV5;
    private Label labelV4;
    private ComboBox comboboxV4;
    private Label labelV3;
    private ComboBox comboboxV3;
    private Label labelV2;
    private ComboBox comboboxV2;
    private Label labelV1;
    private ComboBox comboboxV1;
    private Button buttonReload;
    private Label labelGoHoriz;
    private Label labelLayout;
    private ComboBox comboGoHoriz;
    private ComboBox comboLayout;
    private NumericUpDown numericGap;
    private Label labelGap;
    private Label labelFirstTextChar;
    private ComboBox comboFirstTextChar;
    private ComboBox comboGuideStyle;
    private ComboBox comboFrameStyle;
    private GroupBox groupboxFrame;
    private Label labelGuideStyle;
    private Label labelFrameStyle;
    private GroupBox groupboxGuide;
    private Label labelNoteFontFamily;
    private ComboBox comboFontFamily;
    private CheckBox checkboxEntireItalic;
    private Label labelNoteFontSpace;
    private Label labelNoteFontAscent;
    private Label labelEntireGap;
    private Label labelTextStyle;
    private ComboBox comboTextStyle;
    private NumericUpDown numericEntireGap;
    private NumericUpDown numericNoteFontAscent;
    private NumericUpDown numericNoteFontSpace;
    private GroupBox groupboxNote;
    private CheckBox checkboxFrame;
    private Label labelOffset;
    private Label labelNoteStatus;
    private NumericUpDown numericOffsetX;
    private Label labelAdjacent;
    private Label labelOffsetYUnit;
    private Label labelOffsetXUnit;
    private Label labelOffsetY;
    private Label labelOffsetX;
    private NumericUpDown numericOffsetY;
    private Panel groupboxLine;
    private Button buttonCopy;
    private Button buttonPaste;
    private Label labelNoteRange;
    private CheckBox checkboxReverse;
    private CheckBox checkboxNone1;
    private Label labelRowCount;
    private NumericUpDown numericRowCount;
    private CheckBox checkboxNoteItalic;
    private Button buttonInitPaste;
    private Button buttonNoteDefault;
    private Button buttonNoteApply;
    private Button buttonCancel;
    private Panel groupboxHorzLine;
    private Label labelLeftRange;
    private NumericUpDown numericLeftGap;
    private Label labelEntireStatus;
    private ComboBox comboLeft;
    private Label labelLeft;
    private Label labelLeftGap;
    private Label labelWarning;
    /// <summary>
    /// One wrapper per cell style from index 1 on, shared as the item objects of four owner-drawn
    /// combos; each wrapper caches the pen and brush used to draw it. penRows does the same for pen
    /// styles in two combos.
    /// </summary>
    private List<PrimaryRow> cellRows = new List<PrimaryRow>();
    private List<SecondaryRow> penRows = new List<SecondaryRow>();

    /// <summary>
    /// Hides the gap spinners and their labels, so the user never sees them, then hands the whole
    /// control tree to ControlHelper.
    /// </summary>
    public OptionsForm()
    {
        InitializeComponent();
        this.numericGap.Visible = false;
        this.labelGap.Visible = false;
        this.numericEntireGap.Visible = false;
        this.labelEntireGap.Visible = false;
        ControlHelper.InitializeControls(this.Controls);
    }

    /// <summary>
    /// Stores the mode, configuration, sequence and the optional preset checks and key, builds the
    /// parallel row arrays, measures charWidth and runs a full Init. When checks are given they
    /// must hold at least ten values, because Init and FormClosed index all ten check boxes.
    /// </summary>
    public OptionsForm(bool pageMode, StyleConfig config, ItemSequence sequence, bool[] checks = null, ItemPath key = null) : this()
    {
        this.pageMode = pageMode;
        this.styleConfig = config;
        this.sequence = sequence;
        this.presetChecks = checks;
        this.selectedKey = key;
        // Labels, combos and check boxes are listed in the same order, so a single index j
        // addresses one complete row.
        this.rowLabels = new Label[]
            {
                this.labelV5,
                this.labelV4,
                this.labelV3,
                this.labelV2,
                this.labelV1,
                this.labelH5,
                this.labelH4,
                this.labelH3,
                this.labelH2,
                this.labelH1
            };
        this.rowCombos = new[]
            {
                this.comboboxV5,
                this.comboboxV4,
                this.comboboxV3,
                this.comboboxV2,
                this.comboboxV1,
                this.comboboxH5,
                this.comboboxH4,
                this.comboboxH3,
                this.comboboxH2,
                this.comboboxH1
            };
        this.rowChecks = new[]
            {
                this.checkboxV5,
                this.checkboxV4,
                this.checkboxV3,
                this.checkboxV2,
                this.checkboxV1,
                this.checkboxH5,
                this.checkboxH4,
                this.checkboxH3,
                this.checkboxH2,
                this.checkboxH1
            };
        using (Graphics graphics = CreateGraphics())
        {
            // Measured with a temporary Graphics that is disposed right after; the width is reused
            // on every owner-draw call.
            charWidth = TextRenderer.MeasureText(graphics, StringResourceLoader.LookupString(-622454394), Font).Width;
        }
        // A full Init also loads the row checks, the view options and the entry for the selected
        // path.
        Init(true);
        // Set after Init so the dialog reports Cancel unless something is later applied.
        result = DialogResult.Cancel;
        Disposed += OptionsForm_Disposed;
    }

    static OptionsForm()
    {
        // Item order of the shape combo. None at index 0 is the fallback of both Index and Code,
        // so it must stay first.
        Shapes = new ShapeItem[]
            {
                new ShapeItem(HeadShape.None),
                new ShapeItem(HeadShape.Arrow),
                new ShapeItem(HeadShape.FilledArrow),
                new ShapeItem(HeadShape.Circle),
                new ShapeItem(HeadShape.FilledCircle),
                new ShapeItem(HeadShape.Star),
                new ShapeItem(HeadShape.Cross),
                new ShapeItem(HeadShape.Plus)
            };
    }

    /// <summary>
    /// Rebuilds the form from styleConfig: item lists, title rows, manual layout and client size.
    /// With full true it also loads the row checks, the view options and the entry for the selected
    /// path. Layout stays suspended and updating stays set for the whole run. The finally block
    /// clears both modified flags, so a rebuild never leaves pending edits behind.
    /// </summary>
    private void Init(bool full)
    {
        this.SuspendLayout();
        this.updating = true;
        try
        {
            using (Graphics graphics = CreateGraphics())
            {
                // CellStyles[0] is left out of every list, so combo index k stands for style k +
                // 1; Prev/NextLayoutIndex convert between the two. Capacity is only ever raised
                // before the list is refilled.
                this.cellRows.Clear();
                if (this.cellRows.Capacity < this.styleConfig.CellStyles.Count - 1)
                {
                    this.cellRows.Capacity = this.styleConfig.CellStyles.Count - 1;
                }
                for (int j = 1; j < this.styleConfig.CellStyles.Count; j++)
                {
                    this.cellRows.Add(new PrimaryRow(this.styleConfig.CellStyles[j]));
                }

                ViewSettings s = this.styleConfig.layout;
                PrimaryRow[] layout = this.cellRows.ToArray();
                // One array fills four combos, so they all show the same wrapper objects and share
                // the pens and brushes cached on them.
                this.comboLayout.Items.Clear();
                this.comboLayout.Items.AddRange(layout);
                this.comboLeft.Items.Clear();
                this.comboLeft.Items.AddRange(layout);
                this.comboFrameStyle.Items.Clear();
                this.comboFrameStyle.Items.AddRange(layout);
                this.comboTextStyle.Items.Clear();
                this.comboTextStyle.Items.AddRange(layout);
                this.penRows.Clear();
                if (this.penRows.Capacity < this.styleConfig.PenStyles.Count - 1)
                {
                    this.penRows.Capacity = this.styleConfig.PenStyles.Count - 1;
                }
                // Pen styles skip index 0 the same way, converted by Prev/NextStyleIndex.
                for (int j = 1; j < this.styleConfig.PenStyles.Count; j++)
                {
                    this.penRows.Add(new SecondaryRow(this.styleConfig.PenStyles[j]));
                }

                SecondaryRow[] styles = this.penRows.ToArray();
                this.comboGoHoriz.Items.Clear();
                this.comboGoHoriz.Items.AddRange(styles);
                this.comboGuideStyle.Items.Clear();
                this.comboGuideStyle.Items.AddRange(styles);
                this.comboFirstTextChar.Items.Clear();
                this.comboFirstTextChar.Items.AddRange(Shapes);
                this.comboFontFamily.Items.Clear();
                // Only families that have a regular face are listed. An entry whose label names
                // any other family falls back to index 0 in IndexFontFamilyName.
                InstalledFontCollection installedFonts = new InstalledFontCollection();
                foreach (FontFamily family in installedFonts.Families)
                {
                    if (family.IsStyleAvailable(FontStyle.Regular))
                    {
                        this.comboFontFamily.Items.Add(new FontItem(family));
                    }
                }

                bool[] checks;
                string[] hwords;
                ItemList<Caption>[] items;
                // The mode chooses which flags, label texts and caption lists feed the rows; they
                // are indexed in the same row order as the row arrays.
                if (this.pageMode)
                {
                    checks = s.subtitleHasValue;
                    hwords = s.subtitleTexts;
                    items = s.subtitleCaptionLists;
                }
                else
                {
                    checks = s.titleHasValue;
                    hwords = s.titleTexts;
                    items = s.titleCaptionLists;
                }

                // Counts leading true flags, and the first false ends the count, so later rows are
                // dropped even when their flags are true. Example: flags true, true, false, true
                // give rowCount 2.
                this.rowCount = 0;
                while (this.rowCount < 10)
                {
                    if (!checks[this.rowCount])
                    {
                        break;
                    }
                    this.rowCount++;
                }

                // hMax starts at 50, so the label column is never narrower than 50 pixels. dMax
                // starts at 90 minus the combo height, is raised to the widest caption, and then
                // gets the height back as room for the drop-down button. With height 20 and a
                // widest caption of 150 the combos are 170 wide; with captions no wider than 70
                // they stay at 90.
                int hMax = 50;
                int dMax = 90;
                dMax -= this.rowCombos[0].Height;
                int[] hWidth = new int[this.rowCount];
                for (int j = 0; j < this.rowCount; j++)
                {
                    // The label width is stored per row so each label can be right-aligned against
                    // the combos.
                    this.rowLabels[j].Text = hwords[j];
                    Size size = TextRenderer.MeasureText(graphics, hwords[j].ToString(), this.rowLabels[j].Font);
                    hWidth[j] = size.Width;
                    if (hMax < size.Width)
                    {
                        hMax = size.Width;
                    }
                    this.rowCombos[j].Items.Clear();
                    foreach (Caption item in items[j])
                    {
                        size = TextRenderer.MeasureText(graphics, item.ToString(), this.rowCombos[j].Font);
                        if (dMax < size.Width)
                        {
                            dMax = size.Width;
                        }
                        this.rowCombos[j].Items.Add(item);
                    }
                }

                dMax += this.rowCombos[0].Height;
                // Every shown row gets the same combo and drop-down width, so the combos line up
                // in one column.
                this.rowWidths = new int[this.rowCount];
                for (int j = 0; j < this.rowCount; j++)
                {
                    this.rowWidths[j] = dMax;
                    this.rowCombos[j].Width = dMax;
                    this.rowCombos[j].DropDownWidth = dMax;
                }

                // Labels end at hx and are right-aligned by subtracting their own width; combos
                // start 6 pixels past hx, and each check box sits right after its combo. Rows are
                // 35 pixels apart starting at y 35, with labels 8 and check boxes 6 pixels lower
                // to center them on the combo.
                int hx = hMax + 12;
                int y = 35;
                // Removes every control, group boxes and buttons included, so only what is added
                // back below appears. Rows past rowCount, and the panel the mode does not use,
                // stay off the form.
                this.Controls.Clear();
                for (int j = 0; j < this.rowCount; j++)
                {
                    this.rowLabels[j].Location = new Point(hx - hWidth[j], y + 8);
                    this.rowCombos[j].Location = new Point(hx + 6, y);
                    this.rowChecks[j].Location = new Point(this.rowCombos[j].Location.X + dMax, y + 6);
                    this.Controls.Add(this.rowLabels[j]);
                    this.Controls.Add(this.rowCombos[j]);
                    this.Controls.Add(this.rowChecks[j]);
                    // Shown rows start unchecked here. A full Init sets them from the toggles
                    // further down, and a rebuild after a child dialog restores them from saved
                    // states.
                    this.rowChecks[j].Checked = false;
                    y += 35;
                }

                // One empty row gap is left, then the two bottom buttons are centered under the
                // row column. With dx 300 and 75-pixel buttons, lx is (300 - 36) / 2 - 75 = 57,
                // and the second button starts at 57 + 75 + 12 = 144.
                y += 35;
                // dx is the left edge of the right column: the end of the check boxes plus 20
                // pixels.
                int dx = hx + 6 + dMax + this.rowChecks[0].Width + 20;
                int lx = (dx - 36) / 2 - this.buttonReload.Width;
                this.buttonReload.Location = new Point(lx, y);
                this.Controls.Add(this.buttonReload);
                lx += this.buttonReload.Width + 12;
                this.buttonCancel.Location = new Point(lx, y);
                this.Controls.Add(this.buttonCancel);
                // The right column starts at the designer top of groupboxLine. The mode decides
                // whether the page panel or the column panel heads it.
                y = this.groupboxLine.Top;
                if (this.pageMode)
                {
                    this.groupboxHorzLine.Location = new Point(dx, y);
                    this.Controls.Add(this.groupboxHorzLine);
                    y += this.groupboxHorzLine.Height + 4;
                }
                else
                {
                    this.groupboxLine.Location = new Point(dx, y);
                    this.Controls.Add(this.groupboxLine);
                    y += this.groupboxLine.Height + 4;
                }

                // Frame and guide groups stack below it with 4-pixel gaps.
                this.groupboxFrame.Location = new Point(dx, y);
                this.Controls.Add(this.groupboxFrame);
                y += this.groupboxFrame.Height + 4;
                this.groupboxGuide.Location = new Point(dx, y);
                this.Controls.Add(this.groupboxGuide);
                // The note group goes to the right of the guide group, with its bottom aligned to
                // the guide group's bottom: y is the guide bottom minus the note height.
                dx += this.groupboxGuide.Width + 20;
                y += this.groupboxGuide.Height;
                y -= this.groupboxNote.Height;
                this.groupboxNote.Location = new Point(dx, y);
                // Page mode disables the grid and row-count controls and gives the adjacent label
                // a different resource text.
                if (this.pageMode)
                {
                    this.checkboxNone1.Enabled = false;
                    this.labelRowCount.Enabled = false;
                    this.numericRowCount.Enabled = false;
                    this.labelAdjacent.Text = StringResourceLoader.LookupString(-622454384);
                }
                else
                {
                    this.checkboxNone1.Enabled = true;
                    this.labelRowCount.Enabled = true;
                    this.numericRowCount.Enabled = true;
                    this.labelAdjacent.Text = StringResourceLoader.LookupString(-622454323);
                }

                this.Controls.Add(this.groupboxNote);
                // The two child-dialog buttons sit 30 pixels above the note group, side by side
                // with a 16-pixel gap.
                y -= 30;
                this.buttonNoteDefault.Location = new Point(dx, y);
                this.Controls.Add(this.buttonNoteDefault);
                this.buttonNoteApply.Location = new Point(dx + this.buttonNoteDefault.Width + 16, y);
                this.Controls.Add(this.buttonNoteApply);
                // Copy is right-aligned to the note group's right edge. Paste and InitPaste share
                // one X, 16 pixels to the left of it, and keep their designer Y.
                dx += this.groupboxNote.Width;
                int tx = dx - this.buttonCopy.Width;
                this.buttonCopy.Location = new Point(tx, this.buttonCopy.Top);
                this.Controls.Add(this.buttonCopy);
                tx -= 16 + this.buttonPaste.Width;
                this.buttonPaste.Location = new Point(tx, this.buttonPaste.Top);
                this.Controls.Add(this.buttonPaste);
                this.buttonInitPaste.Location = new Point(tx, this.buttonInitPaste.Top);
                this.Controls.Add(this.buttonInitPaste);
                // Client width ends 12 pixels past the note group. Height is 12 pixels below
                // whichever is lower, the note group or the bottom buttons.
                dx += 12;
                y = this.groupboxNote.Bottom + 12;
                if (y < this.buttonReload.Bottom + 12)
                {
                    y = this.buttonReload.Bottom + 12;
                }

                this.ClientSize = new Size(dx, y);
                if (full)
                {
                    bool[] toggles;
                    ItemPath path;
                    // Preset checks and key from the caller take priority over the stored options
                    // and path of the current mode.
                    if (this.presetChecks != null)
                    {
                        toggles = this.presetChecks;
                        path = this.selectedKey;
                    }
                    else if (this.pageMode)
                    {
                        toggles = s.subtitleOptions;
                        path = s.SecondaryPath.GetPath();
                    }
                    else
                    {
                        toggles = s.titleOptions;
                        path = s.PrimaryPath.GetPath();
                    }

                    // Reads ten values, one per check box, whether or not that row is shown.
                    for (int j = 0; j < this.rowChecks.Length; j++)
                    {
                        this.rowChecks[j].Checked = toggles[j];
                    }

                    this.LoadOptions();
                    // A null result means no entry exists for that path, or the path was null. The
                    // controls then fall back to the defaults.
                    if (this.FindByPath(path, true) == null)
                    {
                        this.ShowEntry(null);
                    }
                }
            }
        }
        finally
        {
            this.ResumeLayout(false);
            // Clears both modified flags after the fills above, which would otherwise count as
            // edits. This also unlocks the row combos and disables the revert button.
            this.EnableFrameApply(false);
            this.EnableNoteApply(false);
            this.updating = false;
        }
    }

    /// <summary>
    /// While entry edits are pending, the title combos that select the entry are disabled so they
    /// cannot change under the edits, and the revert button is enabled. Passing false undoes both.
    /// </summary>
    private void EnableFrameApply(bool on)
    {
        this.rowsModified = on;
        this.buttonCancel.Enabled = on;
        for (int j = 0; j < this.rowCombos.Length; j++)
        {
            this.rowCombos[j].Enabled = !on;
        }
    }

    /// <summary>
    /// Only records pending view-option edits; no control state depends on this flag.
    /// </summary>
    private void EnableNoteApply(bool on)
    {
        this.formatModified = on;
    }

    /// <summary>
    /// Maps a cell style index to a combo index, since the combos skip style 0. With 5 styles,
    /// style 3 gives 2, while 0 or anything from 5 up gives 0, the first item.
    /// </summary>
    private int PrevLayoutIndex(int index)
    {
        List<CellStyle2> list = this.styleConfig.CellStyles;
        if (1 <= index && index < list.Count)
        {
            return index - 1;
        }

        return 0;
    }

    /// <summary>
    /// Inverse of PrevLayoutIndex: combo index k gives style k + 1 for k from 0 to Count - 2. An
    /// index of -1 (no selection) or past the last item gives style 1. With 5 styles, combo 2 gives
    /// 3 and combo 3 gives 4.
    /// </summary>
    private int NextLayoutIndex(int index)
    {
        List<CellStyle2> list = this.styleConfig.CellStyles;
        if (0 < index && index < list.Count - 1)
        {
            return index + 1;
        }

        return 1;
    }

    /// <summary>
    /// Same mapping as PrevLayoutIndex, applied to the pen style list.
    /// </summary>
    private int PrevStyleIndex(int index)
    {
        List<PenStyle> list = this.styleConfig.PenStyles;
        if (1 <= index && index < list.Count)
        {
            return index - 1;
        }

        return 0;
    }

    /// <summary>
    /// Same mapping as NextLayoutIndex, applied to the pen style list.
    /// </summary>
    private int NextStyleIndex(int index)
    {
        List<PenStyle> list = this.styleConfig.PenStyles;
        if (0 < index && index < list.Count - 1)
        {
            return index + 1;
        }

        return 1;
    }

    /// <summary>
    /// Position of code in Shapes, which is also its combo index; an unknown code gives 0.
    /// </summary>
    private int Index(HeadShape code)
    {
        for (int j = 0; j < Shapes.Length; j++)
        {
            if (Shapes[j].Shape == code)
            {
                return j;
            }
        }

        return 0;
    }

    /// <summary>
    /// Shape at a combo index; -1 or an out-of-range index gives the first shape.
    /// </summary>
    private HeadShape Code(int index)
    {
        if (0 <= index && index < Shapes.Length)
        {
            return Shapes[index].Shape;
        }

        return Shapes[0].Shape;
    }

    /// <summary>
    /// Linear, case-sensitive search of the listed families by name. A missing name gives 0, the
    /// first family.
    /// </summary>
    private int IndexFontFamilyName(string name)
    {
        int j = -1;
        foreach (FontItem font in this.comboFontFamily.Items)
        {
            j++;
            if (string.Compare(font.Family.Name, name) == 0)
            {
                return j;
            }
        }

        return 0;
    }

    /// <summary>
    /// Name of the family at index, or of the first family when index is -1 or past the end.
    /// </summary>
    private string FontFamilyNameOf(int index)
    {
        if (0 <= index && index < this.comboFontFamily.Items.Count)
        {
            return this.comboFontFamily.Items[index].ToString();
        }

        return this.comboFontFamily.Items[0].ToString();
    }

    /// <summary>
    /// Values from minimum to 99.99 pass through and all others become minimum. With minimum 0.01,
    /// 2.5 stays 2.5, while 0 and 150 both give 0.01.
    /// </summary>
    private decimal NoteValueRestorer(decimal value, decimal minimum)
    {
        if (minimum <= value && value <= MaxValue)
        {
            return value;
        }

        return minimum;
    }

    /// <summary>
    /// Finds the entry for a list of row texts in the mode's table and updates selectedKey. With
    /// full true, a failed lookup empties every row text and a found one rewrites the rows from the
    /// key; with false the row texts are left alone. It returns the key only when full is true and
    /// an entry was found.
    /// </summary>
    private ItemPath FindByTexts(string[] tags, bool full)
    {
        ViewSettings m = this.styleConfig.layout;
        IEntry entry;
        if (this.pageMode)
        {
            entry = m.PageTable.Find(m, tags, out this.selectedKey);
        }
        else
        {
            entry = m.ColumnTable.Find(m, tags, out this.selectedKey);
        }

        if (full && this.selectedKey == null)
        {
            for (int j = 0; j < this.rowCount; j++)
            {
                this.rowCombos[j].Text = string.Empty;
            }
        }

        return this.ShowResult(entry, full ? this.selectedKey : null);
    }

    /// <summary>
    /// Works like FindByTexts but looks up a stored path. A null path skips the lookup, so the
    /// entry stays null and selectedKey keeps its previous value.
    /// </summary>
    private ItemPath FindByPath(ItemPath path, bool full)
    {
        ViewSettings m = this.styleConfig.layout;
        IEntry entry = null;
        if (path != null)
        {
            if (this.pageMode)
            {
                entry = m.PageTable.Lookup(m, path, out this.selectedKey);
            }
            else
            {
                entry = m.ColumnTable.Lookup(m, path, out this.selectedKey);
            }
        }

        if (full && this.selectedKey == null)
        {
            for (int j = 0; j < this.rowCount; j++)
            {
                this.rowCombos[j].Text = string.Empty;
            }
        }

        return this.ShowResult(entry, full ? this.selectedKey : null);
    }

    /// <summary>
    /// Writes the key's elements into the row texts, leaving rows past the key's length empty. It
    /// then sets the mode's status label: red text and a null return when nothing was found, blue
    /// text and the entry shown otherwise. Assigning Text raises TextChanged on each row combo,
    /// which reaches a lookup only while updating is clear.
    /// </summary>
    private ItemPath ShowResult(IEntry entry, ItemPath path)
    {
        if (path != null)
        {
            for (int j = 0; j < this.rowCount; j++)
            {
                if (j < path.Count)
                {
                    this.rowCombos[j].Text = path[j].ToString();
                }
                else
                {
                    this.rowCombos[j].Text = string.Empty;
                }
            }
        }

        if (this.pageMode)
        {
            if (entry == null)
            {
                this.labelEntireStatus.ForeColor = Color.Red;
                this.labelEntireStatus.Text = StringResourceLoader.LookupString(-622454776);
                return null;
            }

            this.labelEntireStatus.ForeColor = Color.Blue;
            this.labelEntireStatus.Text = StringResourceLoader.LookupString(-622454761);
        }
        else
        {
            if (entry == null)
            {
                this.labelNoteStatus.ForeColor = Color.Red;
                this.labelNoteStatus.Text = StringResourceLoader.LookupString(-622454776);
                return null;
            }

            this.labelNoteStatus.ForeColor = Color.Blue;
            this.labelNoteStatus.Text = StringResourceLoader.LookupString(-622454761);
        }

        // Reached only with a non-null entry, since both branches above return on null. Showing
        // the entry also makes it the current one.
        if (entry != null)
        {
            this.ShowEntry(entry);
            this.currentEntry = entry;
        }

        return path;
    }

    /// <summary>
    /// Loads an entry into the controls. Null resets them to fixed defaults. Otherwise the entry's
    /// stored style indexes become combo indexes and its decimals are clamped before assignment;
    /// the type-specific controls of the other mode are not touched.
    /// </summary>
    private void ShowEntry(IEntry entry)
    {
        if (entry == null)
        {
            this.comboLayout.SelectedIndex = 0;
            this.comboGoHoriz.SelectedIndex = 0;
            this.comboFrameStyle.SelectedIndex = 0;
            this.comboGuideStyle.SelectedIndex = 0;
            this.comboFirstTextChar.SelectedIndex = this.Index(HeadShape.Arrow);
            this.numericGap.Value = 1;
            this.comboFontFamily.SelectedIndex = this.IndexFontFamilyName(StringResourceLoader.LookupString(-622456927));
            this.checkboxEntireItalic.Checked = false;
            this.checkboxNoteItalic.Checked = false;
            this.numericNoteFontSpace.Value = 3;
            this.numericNoteFontAscent.Value = 3;
            this.numericEntireGap.Value = 0;
            this.comboTextStyle.SelectedIndex = 0;
            return;
        }

        // A column entry fills the line panel and a page entry fills the horizontal-line panel;
        // the shared fields below apply to both types.
        ColumnEntry column = entry as ColumnEntry;
        PageEntry page = entry as PageEntry;
        if (column != null)
        {
            this.comboLayout.SelectedIndex = this.PrevLayoutIndex(column.GetRow());
            this.comboGoHoriz.SelectedIndex = this.PrevStyleIndex(column.GetColumn());
        }
        else if (page != null)
        {
            this.comboLeft.SelectedIndex = this.PrevLayoutIndex(page.GetPageNumber());
            // Clamped to the range 0..99.99 first, because the spinner throws on an out-of-range
            // value.
            this.numericLeftGap.Value = this.NoteValueRestorer(page.GetScale(), 0m);
        }

        this.comboFrameStyle.SelectedIndex = this.PrevLayoutIndex(entry.GetWidth());
        this.comboGuideStyle.SelectedIndex = this.PrevStyleIndex(entry.GetHeight());
        this.comboFirstTextChar.SelectedIndex = this.Index(entry.GetShape());
        this.comboFontFamily.SelectedIndex = this.IndexFontFamilyName(entry.GetLabel());
        this.checkboxEntireItalic.Checked = entry.GetFlag1();
        this.checkboxNoteItalic.Checked = entry.GetFlag2();
        // Both offsets are clamped to 0.01..99.99 before they reach their spinners.
        this.numericNoteFontSpace.Value = this.NoteValueRestorer(entry.GetOffsetX(), 0.01m);
        this.numericNoteFontAscent.Value = this.NoteValueRestorer(entry.GetOffsetY(), 0.01m);
        this.comboTextStyle.SelectedIndex = this.PrevLayoutIndex(entry.GetWeight());
    }

    /// <summary>
    /// Copies the mode's view switches and offsets into the note group. Page mode forces the grid
    /// box off and the row count to 0 and disables both, since page mode neither reads nor writes
    /// those settings.
    /// </summary>
    private void LoadOptions()
    {
        ViewSettings m = this.styleConfig.layout;
        if (this.pageMode)
        {
            this.checkboxFrame.Checked = m.ShowTotals;
            this.checkboxNone1.Checked = false;
            this.checkboxNone1.Enabled = false;
            this.checkboxReverse.Checked = m.ShowTotalsLabels;
            this.numericRowCount.Value = 0;
            this.numericRowCount.Enabled = false;
            this.numericOffsetX.Value = (decimal)m.TotalsColor.GetX();
            this.numericOffsetY.Value = (decimal)m.TotalsColor.GetY();
            return;
        }

        this.checkboxFrame.Checked = m.ShowBorders;
        this.checkboxNone1.Checked = m.ShowGridLines;
        this.checkboxNone1.Enabled = true;
        this.checkboxReverse.Checked = m.ShowHeaders;
        this.numericRowCount.Value = (decimal)m.RowCount;
        this.numericRowCount.Enabled = true;
        this.numericOffsetX.Value = (decimal)m.BorderColor.GetX();
        this.numericOffsetY.Value = (decimal)m.BorderColor.GetY();
    }

    /// <summary>
    /// Opens the sheet editor through ShowChildDialog; the prompt title is the same resource string
    /// as the button caption.
    /// </summary>
    private void buttonReload_Click(object sender, EventArgs e)
    {
        SheetEditorForm editor = new SheetEditorForm(this.pageMode, this.styleConfig, this.sequence);
        this.ShowChildDialog(StringResourceLoader.LookupString(-622454686), editor);
    }

    /// <summary>
    /// Shows a child dialog that may change styleConfig, after settling pending edits: Cancel
    /// aborts, Yes applies them first, and No opens the child with the edits still in the controls.
    /// On OK the form is rebuilt with Init(false), keeping the user's row checks and the entry on
    /// display, and is then looked up again by the row texts.
    /// </summary>
    private void ShowChildDialog(string title, Form child)
    {
        if (this.rowsModified || this.formatModified)
        {
            // The prompt names the child dialog by inserting its title into a format string.
            string message = string.Format(StringResourceLoader.LookupString(-622454669), title);
            DialogResult answer = MessageBox.Show(message, StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if (answer == DialogResult.Cancel)
            {
                return;
            }
            if (answer == DialogResult.Yes)
            {
                this.ApplyChanges();
                // After applying, a lookup by the current texts that does not rewrite the rows
                // refreshes currentEntry and the status label.
                string[] current = new string[this.rowCount];
                for (int j = 0; j < this.rowCount; j++)
                {
                    current[j] = this.rowCombos[j].Text;
                }
                this.FindByTexts(current, false);
            }
        }

        DialogResult shown = child.ShowDialog();
        if (shown == DialogResult.OK)
        {
            try
            {
                this.result = DialogResult.OK;
                // The child may have changed the background color, so the cached brushes are
                // dropped and rebuilt on the next draw.
                if (this.backBrush != null)
                {
                    this.backBrush.Dispose();
                    this.backBrush = null;
                }
                if (this.foreBrush != null)
                {
                    this.foreBrush.Dispose();
                    this.foreBrush = null;
                }

                // Chooses the entry to show after the rebuild: the current one if it has the
                // mode's type, otherwise one built from the control values with the same index
                // mapping as ApplyChanges. This keeps the displayed choices while Init refills
                // every item list.
                IEntry entry = this.currentEntry;
                IEntryData data = null;
                ColumnEntryData columnData = null;
                PageEntryData pageData = null;
                if (this.pageMode)
                {
                    if (!(entry is PageEntry))
                    {
                        pageData = new PageEntryData();
                        pageData.PageNumber = NextLayoutIndex(this.comboLeft.SelectedIndex);
                        pageData.Scale = this.numericLeftGap.Value;
                        data = pageData;
                    }
                }
                else if (!(entry is ColumnEntry))
                {
                    columnData = new ColumnEntryData();
                    columnData.Row = NextLayoutIndex(this.comboLayout.SelectedIndex);
                    columnData.Column = NextStyleIndex(this.comboGoHoriz.SelectedIndex);
                    data = columnData;
                }

                if (data != null)
                {
                    data.SetWidth(NextLayoutIndex(this.comboFrameStyle.SelectedIndex));
                    data.SetHeight(NextStyleIndex(this.comboGuideStyle.SelectedIndex));
                    data.SetShape(Code(this.comboFirstTextChar.SelectedIndex));
                    data.SetLabel(FontFamilyNameOf(this.comboFontFamily.SelectedIndex));
                    data.SetFlag1(this.checkboxEntireItalic.Checked);
                    data.SetFlag2(this.checkboxNoteItalic.Checked);
                    data.SetOffsetX(this.numericNoteFontSpace.Value);
                    data.SetOffsetY(this.numericNoteFontAscent.Value);
                    data.SetWeight(NextLayoutIndex(this.comboTextStyle.SelectedIndex));
                    if (this.pageMode)
                    {
                        entry = new PageEntry(pageData);
                    }
                    else
                    {
                        entry = new ColumnEntry(columnData);
                    }
                }

                // Init resets the check boxes of the shown rows, so all ten states are saved
                // before it runs and restored after.
                bool[] rowStates = new bool[this.rowChecks.Length];
                for (int j = 0; j < this.rowChecks.Length; j++)
                {
                    rowStates[j] = this.rowChecks[j].Checked;
                }
                this.Init(false);
                // Init's finally block cleared updating, so it is set again to keep the restores
                // and fills below from raising the modified flags.
                this.updating = true;
                for (int j = 0; j < this.rowChecks.Length; j++)
                {
                    this.rowChecks[j].Checked = rowStates[j];
                }
                this.LoadOptions();
                this.ShowEntry(entry);

                string[] texts = new string[this.rowCount];
                for (int j = 0; j < this.rowCount; j++)
                {
                    texts[j] = this.rowCombos[j].Text;
                }

                // A lookup that leaves the row texts as they are updates the status label and
                // currentEntry for the refreshed tables.
                this.FindByTexts(texts, false);
            }
            finally
            {
                this.updating = false;
            }
        }
    }

    /// <summary>
    /// Drops the pending entry edits: the entry for the current titles is shown again, or the
    /// defaults when none is registered.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
        try
        {
            this.updating = true;
            string[] texts = new string[this.rowCount];
            for (int j = 0; j < this.rowCount; j++)
            {
                texts[j] = this.rowCombos[j].Text;
            }

            this.FindByTexts(texts, false);
            // When no key matched, the lookup left the edited values in the controls, so the
            // defaults are shown explicitly. In either case EnableFrameApply(false) then drops the
            // pending flag.
            if (this.selectedKey == null)
            {
                this.ShowEntry(null);
            }
        }
        finally
        {
            this.EnableFrameApply(false);
            this.updating = false;
        }
    }

    /// <summary>
    /// Only closes the form; the FormClosing prompt handles any pending edits.
    /// </summary>
    private void buttonCopy_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Yes applies the pending edits, No closes without them, and Cancel keeps the form open.
    /// </summary>
    private void OptionsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.rowsModified || this.formatModified)
        {
            DialogResult answer = MessageBox.Show(StringResourceLoader.LookupString(-622454641), StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
            if (answer == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            if (answer == DialogResult.Yes)
            {
                this.ApplyChanges();
            }
        }
    }

    /// <summary>
    /// Writes state back at close. The row checks go into the mode's option array, or into the
    /// caller's preset array when one was given. Only without preset checks are flags added for
    /// changed checks, the selected path replaced when it differs from the stored one, and the
    /// sequence marked changed after an apply.
    /// </summary>
    private void OptionsForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        bool[] checks;
        StyleFlags checkFlag, pathFlag;
        if (this.pageMode)
        {
            checks = this.styleConfig.layout.subtitleOptions;
            checkFlag = StyleFlags.PageLayout;
            pathFlag = StyleFlags.PageSelection;
        }
        else
        {
            checks = this.styleConfig.layout.titleOptions;
            checkFlag = StyleFlags.ColumnLayout;
            pathFlag = StyleFlags.ColumnSelection;
        }
        if (this.presetChecks != null)
        {
            checks = this.presetChecks;
        }
        for (int j = 0; j < this.rowChecks.Length; j++)
        {
            // The array is updated in place, and the layout flag is added only when at least one
            // check differs.
            if (checks[j] != this.rowChecks[j].Checked)
            {
                checks[j] = this.rowChecks[j].Checked;
                if (this.presetChecks == null)
                {
                    this.styleConfig.AddFlags(checkFlag);
                }
            }
        }
        if (this.presetChecks == null)
        {
            ViewSettings settings = this.styleConfig.layout;
            if (this.selectedKey != null)
            {
                if (this.pageMode)
                {
                    // The stored selection keeps its caption and only receives the new path.
                    if (settings.SecondaryPath.GetPath().CompareTo(this.selectedKey) != 0)
                    {
                        settings.SecondaryPath = new PathSelection(settings.SecondaryPath.GetCaption(), this.selectedKey);
                        this.styleConfig.AddFlags(pathFlag);
                    }
                }
                else if (settings.PrimaryPath.GetPath().CompareTo(this.selectedKey) != 0)
                {
                    settings.PrimaryPath = new PathSelection(settings.PrimaryPath.GetCaption(), this.selectedKey);
                    this.styleConfig.AddFlags(pathFlag);
                }
            }
            if (this.result == DialogResult.OK)
            {
                this.sequence.MarkChanged();
            }
        }
        // Set here so the caller sees OK whenever anything was applied, even if the closing prompt
        // was answered No.
        DialogResult = this.result;
    }

    /// <summary>
    /// Applies the edits, reloads each row's items from the caption lists that ApplyChanges may
    /// have extended with typed texts, and then runs a full lookup so the rows and the status label
    /// match the stored key. The texts are captured before the items are cleared.
    /// </summary>
    private void buttonPaste_Click(object sender, EventArgs e)
    {
        this.ApplyChanges();
        ViewSettings m = this.styleConfig.layout;
        ItemList<Caption>[] items;
        if (this.pageMode)
        {
            items = m.subtitleCaptionLists;
        }
        else
        {
            items = m.titleCaptionLists;
        }
        string[] texts = new string[this.rowCount];
        for (int j = 0; j < this.rowCount; j++)
        {
            texts[j] = this.rowCombos[j].Text;
            this.rowCombos[j].Items.Clear();
            foreach (Caption item in items[j])
            {
                this.rowCombos[j].Items.Add(item);
            }
        }

        this.FindByTexts(texts, true);
    }

    /// <summary>
    /// Passes the texts of the checked rows to ItemSelectionForm: null for unchecked rows and an
    /// empty string for a checked row with no text. When no row is checked it passes null instead
    /// of an array.
    /// </summary>
    private void buttonInitPaste_Click(object sender, EventArgs e)
    {
        string[] texts = new string[10];
        bool frameDefault = true;
        int j;
        for (j = 0; j < this.rowChecks.Length && j < 10; j++)
        {
            if (this.rowChecks[j].Checked)
            {
                frameDefault = false;
                texts[j] = this.rowCombos[j].Text;
                if (texts[j] == null)
                {
                    texts[j] = string.Empty;
                }
            }
            else
            {
                texts[j] = null;
            }
        }

        if (frameDefault)
        {
            // With nothing checked the child receives no texts at all, not an array of nulls.
            texts = null;
        }
        else
        {
            for (j = this.rowChecks.Length; j < 10; j++)
            {
                texts[j] = null;
            }
        }

        ItemSelectionForm frame = new ItemSelectionForm(this.pageMode, this.styleConfig, this.sequence, texts);
        this.ShowChildDialog(StringResourceLoader.LookupString(-622454468), frame);
    }

    /// <summary>
    /// Commits everything. New non-empty row texts are added to the caption lists, an entry built
    /// from the controls is stored for the row texts by GetOrAdd, and the view switches are
    /// written. Then the mode's section is cleared, the result becomes OK, the mode's layout flag
    /// is added, both modified flags are reset and the sequence is redrawn. The default cursor is
    /// restored even if a step throws.
    /// </summary>
    private void ApplyChanges()
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            ViewSettings m = this.styleConfig.layout;
            ItemList<Caption>[] items;
            if (this.pageMode)
            {
                items = m.subtitleCaptionLists;
            }
            else
            {
                items = m.titleCaptionLists;
            }
            string[] texts = new string[this.rowCount];
            for (int j = 0; j < this.rowCount; j++)
            {
                texts[j] = this.rowCombos[j].Text;
                if (!string.IsNullOrEmpty(texts[j]))
                {
                    // Only non-empty texts are added, and AddUnique is used so repeated applies
                    // add no duplicates.
                    items[j].AddUnique(new Caption(texts[j], (string)null, false, false));
                }
            }

            IEntryData data;
            ColumnEntryData columnData = null;
            PageEntryData pageData = null;
            if (this.pageMode)
            {
                pageData = new PageEntryData();
                // Combo indexes are converted back to style indexes, so combo 0 stores style 1 and
                // style 0 is never written from here.
                pageData.PageNumber = NextLayoutIndex(this.comboLeft.SelectedIndex);
                pageData.Scale = this.numericLeftGap.Value;
                data = pageData;
            }
            else
            {
                columnData = new ColumnEntryData();
                columnData.Row = NextLayoutIndex(this.comboLayout.SelectedIndex);
                columnData.Column = NextStyleIndex(this.comboGoHoriz.SelectedIndex);
                data = columnData;
            }
            data.SetWidth(NextLayoutIndex(this.comboFrameStyle.SelectedIndex));
            data.SetHeight(NextStyleIndex(this.comboGuideStyle.SelectedIndex));
            data.SetShape(Code(this.comboFirstTextChar.SelectedIndex));
            data.SetLabel(FontFamilyNameOf(this.comboFontFamily.SelectedIndex));
            data.SetFlag1(this.checkboxEntireItalic.Checked);
            data.SetFlag2(this.checkboxNoteItalic.Checked);
            data.SetOffsetX(this.numericNoteFontSpace.Value);
            data.SetOffsetY(this.numericNoteFontAscent.Value);
            data.SetWeight(NextLayoutIndex(this.comboTextStyle.SelectedIndex));
            if (this.pageMode)
            {
                // The row texts, not selectedKey, identify the entry; the entry GetOrAdd returns
                // becomes currentEntry.
                KeyValuePair<ItemPath, PageEntry> page = m.PageTable.GetOrAdd(m, texts, new PageEntry(pageData));
                this.currentEntry = page.Value;
                m.ShowTotals = this.checkboxFrame.Checked;
                m.ShowTotalsLabels = this.checkboxReverse.Checked;
                // The offsets are cast to int and stored as an IntPoint.
                m.TotalsColor = new IntPoint((int)this.numericOffsetX.Value, (int)this.numericOffsetY.Value);
            }
            else
            {
                KeyValuePair<ItemPath, ColumnEntry> column = m.ColumnTable.GetOrAdd(m, texts, new ColumnEntry(columnData));
                this.currentEntry = column.Value;
                m.ShowBorders = this.checkboxFrame.Checked;
                m.ShowGridLines = this.checkboxNone1.Checked;
                m.ShowHeaders = this.checkboxReverse.Checked;
                m.RowCount = (int)this.numericRowCount.Value;
                m.BorderColor = new IntPoint((int)this.numericOffsetX.Value, (int)this.numericOffsetY.Value);
            }
            m.ClearSection(this.pageMode ? SeriesKind.Page : SeriesKind.Column);
            this.result = DialogResult.OK;
            if (this.pageMode)
            {
                this.styleConfig.AddFlags(StyleFlags.PageLayout);
            }
            else
            {
                this.styleConfig.AddFlags(StyleFlags.ColumnLayout);
            }
            this.EnableFrameApply(false);
            this.EnableNoteApply(false);
            this.styleConfig.SetHidden(true);
            this.sequence.Redraw();
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    #region [ENTER DRAWITEM]
    /// <summary>
    /// Each owner-drawn combo forwards to the drawer for its item type: cell-style combos to the
    /// line, mark or text drawer, pen-style combos to the pen drawer, and the shape combo to the
    /// shape drawer.
    /// </summary>
    private void comboLayout_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawCellLineItem(sender, e);
    }

    private void comboGoHoriz_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawPenLineItem(sender, e);
    }

    private void comboFrameStyle_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawCellLineItem(sender, e);
    }

    private void comboGuideStyle_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawPenLineItem(sender, e);
    }

    private void comboFirstTextChar_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawShapeItem(sender, e);
    }

    private void comboTextStyle_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawCellTextItem(sender, e);
    }

    private void comboLeft_DrawItem(object sender, DrawItemEventArgs e)
    {
        this.DrawCellMarkItem(sender, e);
    }
    #endregion

    /// <summary>
    /// Draws a cell style item as its 1-based number, a 3-pixel line in the style's fill color, and
    /// trailing text built from the style's cel() value. Background and text colors swap for a
    /// selected item in the drop-down list, but not in the combo's edit portion.
    /// </summary>
    private void DrawCellLineItem(object sender, DrawItemEventArgs e)
    {
        int index = e.Index;
        if (this.backBrush == null)
        {
            this.backBrush = new SolidBrush(this.styleConfig.BackgroundColor);
        }
        if (this.foreBrush == null)
        {
            // Each channel is inverted, since ~c & 255 equals 255 - c: a background of (255, 240,
            // 0) gives (0, 15, 255). FromArgb with three arguments makes the color opaque.
            this.foreBrush = new SolidBrush(Color.FromArgb(~this.styleConfig.BackgroundColor.R & 255, ~this.styleConfig.BackgroundColor.G & 255, ~this.styleConfig.BackgroundColor.B & 255));
        }
        if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit))
        {
            e.Graphics.FillRectangle(this.foreBrush, e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(this.backBrush, e.Bounds);
        }
        // The index is -1 when there is no item to draw; only the background is filled then.
        if (index < 0)
        {
            return;
        }

        PrimaryRow layout = this.cellRows[index];
        string text = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
        Size size1 = TextRenderer.MeasureText(e.Graphics, text, this.Font);
        Rectangle rect = e.Bounds;
        // The item width is split among the number, the line and the trailing text. With a
        // 139-pixel item, charWidth 20 and a 10-pixel number, more is 139 - 4 - 20 - 2 = 113 and
        // the text starts at ax 115. The line gets 113 - 12 = 101, trimmed to 95 and shifted to x
        // 17.
        int more = rect.Width - 4 - this.charWidth - 2;
        int ax = more + 2;
        more -= size1.Width + 2;
        if (more > 0)
        {
            Rectangle row = new Rectangle(size1.Width + 4, e.Bounds.Top + 2, more, e.Bounds.Height - 4);
            row.Width -= 6;
            if (row.Width > 0)
            {
                // The pen is created once per wrapper and recolored on every draw, so a changed
                // fill color shows without creating a new pen.
                if (layout.LinePen == null)
                {
                    layout.LinePen = new PenSpec(layout.Source.FillColor, 3f);
                }
                else
                {
                    layout.LinePen.Color = layout.Source.FillColor;
                }

                row.X += 3;
                // Moving to the vertical middle and drawing to (Right, Top) of the moved rectangle
                // gives a horizontal line across the middle.
                row.Y += row.Height / 2;
                e.Graphics.DrawLine(layout.LinePen.GetCachedPen(), row.Location, new Point(row.Right, row.Top));
            }
        }
        Brush brush;
        if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit))
        {
            brush = this.backBrush;
        }
        else
        {
            brush = this.foreBrush;
        }
        rect = new Rectangle(2, e.Bounds.Top + 2, size1.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, this.Font, brush, rect);
        rect = new Rectangle(ax, e.Bounds.Top + 2, e.Bounds.Width - ax - 2, e.Bounds.Height - 4);
        e.Graphics.DrawString(StringResourceLoader.LookupString(-622454541) + layout.Source.cel().ToString() + StringResourceLoader.LookupString(-622454533), this.Font, brush, rect);
    }

    /// <summary>
    /// Draws a pen style as its number, a white strip holding a 3-pixel black sample line in the
    /// style's dash pattern, and a right-aligned label formatted from jdx(). The item background is
    /// the default one.
    /// </summary>
    private void DrawPenLineItem(object sender, DrawItemEventArgs e)
    {
        int index = e.Index;
        e.DrawBackground();
        if (index < 0)
        {
            return;
        }

        SecondaryRow current = this.penRows[index];
        string text = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
        Size size1 = TextRenderer.MeasureText(e.Graphics, text, this.Font);
        string label = string.Format(StringResourceLoader.LookupString(-622454589), current.Source.jdx());
        Size size2 = TextRenderer.MeasureText(e.Graphics, label, this.Font);
        Rectangle rect = e.Bounds;
        int more = rect.Width - 4;
        more -= size1.Width + 2;
        more -= size2.Width + 2;
        Rectangle element;
        float[] pattern;
        int j;
        if (more > 0)
        {
            element = new Rectangle(size1.Width + 4, e.Bounds.Top + 2, more, e.Bounds.Height - 4);
            e.Graphics.FillRectangle(Brushes.White, element);
            element.Width -= 6;
            if (element.Width > 0)
            {
                if (current.LinePen == null)
                {
                    // Flat caps keep the dashes from being lengthened at their ends.
                    current.LinePen = new PenSpec(Color.Black, 3f);
                    current.LinePen.SetDashCap(DashCap.Flat);
                    current.LinePen.SetStartCap(LineCap.Flat);
                    current.LinePen.SetEndCap(LineCap.Flat);
                }
                // GDI+ measures dash lengths in multiples of the pen width, so each length is
                // divided by the pen width of 3 to keep the sample dashes at the pattern's own
                // size.
                pattern = current.Source.DashPattern();
                if (pattern != null)
                {
                    for (j = 0; j < pattern.Length; j++)
                    {
                        pattern[j] /= 3f;
                    }
                }
                current.LinePen.SetDashPattern(pattern);
                element.X += 3;
                element.Y += element.Height / 2;
                e.Graphics.DrawLine(current.LinePen.GetCachedPen(), element.Location, new Point(element.Right, element.Top));
            }
        }

        Brush brush;
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            brush = Brushes.White;
        }
        else
        {
            brush = Brushes.Black;
        }
        element = new Rectangle(2, e.Bounds.Top + 2, size1.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, this.Font, brush, element);
        // The label's right edge sits 4 pixels inside the item's right edge.
        element = new Rectangle(e.Bounds.Width - size2.Width - 4, e.Bounds.Top + 2, size2.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(label, this.Font, brush, element);
    }

    /// <summary>
    /// Draws a cell style item as its number followed by a filled circle in the style's fill color,
    /// whose diameter is the item height less 4. Colors swap for a selection as in
    /// DrawCellLineItem.
    /// </summary>
    private void DrawCellMarkItem(object sender, DrawItemEventArgs e)
    {
        int index = e.Index;
        if (this.backBrush == null)
        {
            this.backBrush = new SolidBrush(this.styleConfig.BackgroundColor);
        }
        if (this.foreBrush == null)
        {
            this.foreBrush = new SolidBrush(Color.FromArgb(~this.styleConfig.BackgroundColor.R & 255, ~this.styleConfig.BackgroundColor.G & 255, ~this.styleConfig.BackgroundColor.B & 255));
        }
        if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit))
        {
            e.Graphics.FillRectangle(this.foreBrush, e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(this.backBrush, e.Bounds);
        }
        if (index < 0)
        {
            return;
        }

        PrimaryRow layout = this.cellRows[index];
        string text = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
        Size size1 = TextRenderer.MeasureText(e.Graphics, text, this.Font);
        Brush brush;
        if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit))
        {
            brush = this.backBrush;
        }
        else
        {
            brush = this.foreBrush;
        }
        int ax = 2;
        Rectangle rect = new Rectangle(ax, e.Bounds.Top + 2, size1.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, this.Font, brush, rect);
        // The brush is cached on the wrapper and only re-tinted on later draws.
        if (layout.FillBrush == null)
        {
            layout.FillBrush = new CachedColorBrush(layout.Source.FillColor);
        }
        else
        {
            layout.FillBrush.TintColor = layout.Source.FillColor;
        }
        int ol = e.Bounds.Height - 4;
        rect = new Rectangle(size1.Width + 4, e.Bounds.Top + 2, ol, ol);
        e.Graphics.FillEllipse(layout.FillBrush.GetBrush(), rect);
    }

    /// <summary>
    /// Draws only a formatted number, colored with the style's fill color over the normal or
    /// selection background, so the text itself shows the style's color.
    /// </summary>
    private void DrawCellTextItem(object sender, DrawItemEventArgs e)
    {
        int index = e.Index;
        if (this.backBrush == null)
        {
            this.backBrush = new SolidBrush(this.styleConfig.BackgroundColor);
        }
        if (this.foreBrush == null)
        {
            this.foreBrush = new SolidBrush(Color.FromArgb(~this.styleConfig.BackgroundColor.R & 255, ~this.styleConfig.BackgroundColor.G & 255, ~this.styleConfig.BackgroundColor.B & 255));
        }
        if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit))
        {
            e.Graphics.FillRectangle(this.foreBrush, e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(this.backBrush, e.Bounds);
        }
        if (index < 0)
        {
            return;
        }

        PrimaryRow layout = this.cellRows[index];
        string text = string.Format(StringResourceLoader.LookupString(-622454577), index + 1);
        if (layout.FillBrush == null)
        {
            layout.FillBrush = new CachedColorBrush(layout.Source.FillColor);
        }
        else
        {
            layout.FillBrush.TintColor = layout.Source.FillColor;
        }
        e.Graphics.DrawString(text, this.Font, layout.FillBrush.GetBrush(), e.Bounds);
    }

    /// <summary>
    /// Draws a head shape at the left end of a horizontal line, after the shape's numeric enum
    /// value as text. Sizes come from the item height h: arrow barbs run to (h·sin60/2, ±h/4), a
    /// length of h/2 at 30 degrees to the line; circles have a diameter of h/2; star and plus arms
    /// reach h/4 each way.
    /// </summary>
    private void DrawShapeItem(object sender, DrawItemEventArgs e)
    {
        const double sin60 = 0.8660254037844386;
        // This is sqrt(2)/4: an offset of h·diagonal/2 on both axes makes each diagonal stroke h/2
        // long, the same length as the horizontal and vertical strokes.
        const double diagonal = 0.3535533905932738;
        int index = e.Index;
        e.DrawBackground();
        if (index < 0)
        {
            return;
        }

        ShapeItem item = Shapes[index];
        Pen pen;
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            pen = Pens.White;
        }
        else
        {
            pen = Pens.Black;
        }
        Brush brush;
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            brush = Brushes.White;
        }
        else
        {
            brush = Brushes.Black;
        }
        // The number shown is the shape's enum value, not its position in the list.
        string text = string.Format(StringResourceLoader.LookupString(-622454554), (int)item.Shape);
        Size size1 = TextRenderer.MeasureText(e.Graphics, text, this.Font);
        Rectangle rect = new Rectangle(size1.Width + 4, e.Bounds.Y, e.Bounds.Width - size1.Width - 8, e.Bounds.Height);
        Point cx;
        Point dx;
        Point ex;
        Rectangle circle;
        switch (item.Shape)
        {
            case HeadShape.None:
                cx = new Point(rect.Left, rect.Top + rect.Height / 2);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.Arrow:
                cx = new Point(rect.Left, rect.Top + rect.Height / 2);
                // With h = 20 the sin60 term is 8.66, truncated to 8, so the barbs end at (x + 8,
                // y ± 5).
                dx = new Point(cx.X + (int)(rect.Height * sin60 / 2d), cx.Y + (int)(rect.Height * 0.5 / 2d));
                e.Graphics.DrawLine(pen, cx, dx);
                dx = new Point(cx.X + (int)(rect.Height * sin60 / 2d), cx.Y - (int)(rect.Height * 0.5 / 2d));
                e.Graphics.DrawLine(pen, cx, dx);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.FilledArrow:
                cx = new Point(rect.Left, rect.Top + rect.Height / 2);
                dx = new Point(cx.X + (int)(rect.Height * sin60 / 2d), cx.Y + (int)(rect.Height * 0.5 / 2d));
                ex = new Point(cx.X + (int)(rect.Height * sin60 / 2d), cx.Y - (int)(rect.Height * 0.5 / 2d));
                e.Graphics.FillPolygon(brush, new Point[] { cx, dx, ex });
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.Circle:
                // Circle shapes start at the left edge, and their line begins at the circle's
                // center, h/4 to the right.
                circle = new Rectangle(rect.Left, rect.Top + rect.Height / 4, rect.Height / 2, rect.Height / 2);
                e.Graphics.DrawEllipse(pen, circle);
                cx = new Point(circle.X + rect.Height / 4, rect.Top + rect.Height / 2);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.FilledCircle:
                circle = new Rectangle(rect.Left, rect.Top + rect.Height / 4, rect.Height / 2, rect.Height / 2);
                e.Graphics.FillEllipse(brush, circle);
                cx = new Point(circle.X + rect.Height / 4, rect.Top + rect.Height / 2);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.Star:
                // The center sits h/4 right of the left edge, so the horizontal arm just reaches
                // that edge.
                cx = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
                dx = new Point(cx.X - rect.Height / 4, cx.Y);
                ex = new Point(cx.X + rect.Height / 4, cx.Y);
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(cx.X, cx.Y - rect.Height / 4);
                ex = new Point(cx.X, cx.Y + rect.Height / 4);
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(cx.X - (int)(rect.Height * diagonal / 2d), cx.Y - (int)(rect.Height * diagonal / 2d));
                ex = new Point(cx.X + (int)(rect.Height * diagonal / 2d), cx.Y + (int)(rect.Height * diagonal / 2d));
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(cx.X - (int)(rect.Height * diagonal / 2d), cx.Y + (int)(rect.Height * diagonal / 2d));
                ex = new Point(cx.X + (int)(rect.Height * diagonal / 2d), cx.Y - (int)(rect.Height * diagonal / 2d));
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.Cross:
                cx = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
                dx = new Point(cx.X - (int)(rect.Height * diagonal / 2d), cx.Y - (int)(rect.Height * diagonal / 2d));
                ex = new Point(cx.X + (int)(rect.Height * diagonal / 2d), cx.Y + (int)(rect.Height * diagonal / 2d));
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(cx.X - (int)(rect.Height * diagonal / 2d), cx.Y + (int)(rect.Height * diagonal / 2d));
                ex = new Point(cx.X + (int)(rect.Height * diagonal / 2d), cx.Y - (int)(rect.Height * diagonal / 2d));
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            case HeadShape.Plus:
                cx = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
                dx = new Point(cx.X - rect.Height / 4, cx.Y);
                ex = new Point(cx.X + rect.Height / 4, cx.Y);
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(cx.X, cx.Y - rect.Height / 4);
                ex = new Point(cx.X, cx.Y + rect.Height / 4);
                e.Graphics.DrawLine(pen, dx, ex);
                dx = new Point(rect.Right, cx.Y);
                e.Graphics.DrawLine(pen, cx, dx);
                break;
            default:
                break;
        }
        Rectangle rect3 = new Rectangle(2, e.Bounds.Top + 2, size1.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, this.Font, brush, rect3);
    }

    /// <summary>
    /// Opens SettingsForm through ShowChildDialog, using the button caption as the title.
    /// </summary>
    private void buttonNoteDefault_Click(object sender, EventArgs e)
    {
        SettingsForm settings = new SettingsForm(this.styleConfig, this.sequence);
        this.ShowChildDialog(StringResourceLoader.LookupString(-622455004), settings);
    }

    /// <summary>
    /// Opens SheetEditorForm3 through ShowChildDialog, using the button caption as the title.
    /// </summary>
    private void buttonNoteApply_Click(object sender, EventArgs e)
    {
        SheetEditorForm3 editor = new SheetEditorForm3(this.styleConfig, this.sequence);
        this.ShowChildDialog(StringResourceLoader.LookupString(-622454987), editor);
    }

    #region [REGISTER MODIFY]
    /// <summary>
    /// Entry controls raise the entry-pending flag, which also locks the title combos. The
    /// note-group controls further down raise only the option-pending flag. All of these handlers
    /// are ignored while updating is set.
    /// </summary>
    private void comboLayout_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboGoHoriz_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboFrameStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboGuideStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboFirstTextChar_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void numericGap_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboFontFamily_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void checkboxEntireItalic_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void checkboxNoteItalic_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void numericNoteFontSpace_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void numericNoteFontAscent_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void numericEntireGap_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboTextStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void comboLeft_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    private void numericLeftGap_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableFrameApply(true);
        }
    }

    /// <summary>
    /// From here on the handlers belong to view-option controls, so only formatModified is raised.
    /// </summary>
    private void checkboxFrame_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }

    private void checkboxNone1_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }

    private void checkboxReverse_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }

    private void numericRowCount_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }

    private void numericOffsetX_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }

    private void numericOffsetY_ValueChanged(object sender, EventArgs e)
    {
        if (!this.updating)
        {
            this.EnableNoteApply(true);
        }
    }
    #endregion

    /// <summary>
    /// Runs when a row text changes. It looks up the entry for the current texts without rewriting
    /// the rows, then clears the entry-pending flag. It returns at once while updating is set, so
    /// text set by code triggers no lookup, and it sets updating itself so the lookup's control
    /// fills are not taken as edits.
    /// </summary>
    private void ApplyRowTexts()
    {
        if (this.updating)
        {
            return;
        }

        try
        {
            this.updating = true;
            string[] texts = new string[this.rowCount];
            for (int j = 0; j < this.rowCount; j++)
            {
                texts[j] = this.rowCombos[j].Text;
            }

            this.FindByTexts(texts, false);
        }
        finally
        {
            this.EnableFrameApply(false);
            this.updating = false;
        }
    }

    #region [ROW TEXT CHANGED]
    /// <summary>
    /// All ten row combos use the same handler body; the sender is not needed because every row
    /// text is read again.
    /// </summary>
    private void comboboxV5_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxV4_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxV3_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxV2_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxV1_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxH5_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxH4_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxH3_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxH2_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }

    private void comboboxH1_TextChanged(object sender, EventArgs e)
    {
        this.ApplyRowTexts();
    }
    #endregion

    #region [COMBO ENTER FONTSIZE CONTROL]
    /// <summary>
    /// A ControlRefreshTimer is constructed for the spinner each time it gets focus. The instance
    /// is not stored on this form.
    /// </summary>
    private void numericGap_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericGap);
    }

    private void numericNoteFontSpace_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericNoteFontSpace);
    }

    private void numericNoteFontAscent_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericNoteFontAscent);
    }

    private void numericEntireGap_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericEntireGap);
    }

    private void numericRowCount_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericRowCount);
    }

    private void numericOffsetX_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericOffsetX);
    }

    private void numericOffsetY_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericOffsetY);
    }

    private void numericLeftGap_Enter(object sender, EventArgs e)
    {
        new ControlRefreshTimer(this.numericLeftGap);
    }
    #endregion

    /// <summary>
    /// Disposes the designer components; the owner-draw brushes are released by the Disposed
    /// handler instead.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and configures the controls at their designer positions. Init later clears the
    /// form's control list and places most of them again, so these positions matter mainly inside
    /// the group boxes and panels. The row combos' designer items are replaced by Init.
    /// </summary>
    private void InitializeComponent()
    {
        this.checkboxH1 = new CheckBox();
        this.checkboxH2 = new CheckBox();
        this.checkboxH3 = new CheckBox();
        this.checkboxH4 = new CheckBox();
        this.checkboxH5 = new CheckBox();
        this.checkboxV1 = new CheckBox();
        this.checkboxV2 = new CheckBox();
        this.checkboxV3 = new CheckBox();
        this.checkboxV4 = new CheckBox();
        this.checkboxV5 = new CheckBox();
        this.labelH1 = new Label();
        this.comboboxH1 = new ComboBox();
        this.labelH2 = new Label();
        this.comboboxH2 = new ComboBox();
        this.labelH3 = new Label();
        this.comboboxH3 = new ComboBox();
        this.labelH4 = new Label();
        this.comboboxH4 = new ComboBox();
        this.labelH5 = new Label();
        this.comboboxH5 = new ComboBox();
        this.labelV5 = new Label();
        this.comboboxV5 = new ComboBox();
        this.labelV4 = new Label();
        this.comboboxV4 = new ComboBox();
        this.labelV3 = new Label();
        this.comboboxV3 = new ComboBox();
        this.labelV2 = new Label();
        this.comboboxV2 = new ComboBox();
        this.labelV1 = new Label();
        this.comboboxV1 = new ComboBox();
        this.buttonReload = new Button();
        this.labelGoHoriz = new Label();
        this.labelLayout = new Label();
        this.comboGoHoriz = new ComboBox();
        this.comboLayout = new ComboBox();
        this.numericGap = new NumericUpDown();
        this.labelGap = new Label();
        this.labelFirstTextChar = new Label();
        this.comboFirstTextChar = new ComboBox();
        this.comboGuideStyle = new ComboBox();
        this.comboFrameStyle = new ComboBox();
        this.groupboxFrame = new GroupBox();
        this.labelGuideStyle = new Label();
        this.labelFrameStyle = new Label();
        this.groupboxGuide = new GroupBox();
        this.checkboxNoteItalic = new CheckBox();
        this.labelNoteRange = new Label();
        this.numericEntireGap = new NumericUpDown();
        this.numericNoteFontAscent = new NumericUpDown();
        this.numericNoteFontSpace = new NumericUpDown();
        this.labelTextStyle = new Label();
        this.comboTextStyle = new ComboBox();
        this.labelNoteFontFamily = new Label();
        this.comboFontFamily = new ComboBox();
        this.checkboxEntireItalic = new CheckBox();
        this.labelNoteFontSpace = new Label();
        this.labelNoteFontAscent = new Label();
        this.labelEntireGap = new Label();
        this.groupboxNote = new GroupBox();
        this.labelWarning = new Label();
        this.checkboxReverse = new CheckBox();
        this.checkboxNone1 = new CheckBox();
        this.labelRowCount = new Label();
        this.numericRowCount = new NumericUpDown();
        this.labelOffsetYUnit = new Label();
        this.labelOffsetXUnit = new Label();
        this.labelOffsetY = new Label();
        this.labelOffsetX = new Label();
        this.numericOffsetY = new NumericUpDown();
        this.numericOffsetX = new NumericUpDown();
        this.labelAdjacent = new Label();
        this.labelOffset = new Label();
        this.checkboxFrame = new CheckBox();
        this.labelNoteStatus = new Label();
        this.groupboxLine = new Panel();
        this.buttonCopy = new Button();
        this.buttonPaste = new Button();
        this.buttonInitPaste = new Button();
        this.buttonNoteDefault = new Button();
        this.buttonNoteApply = new Button();
        this.buttonCancel = new Button();
        this.groupboxHorzLine = new Panel();
        this.labelLeftRange = new Label();
        this.numericLeftGap = new NumericUpDown();
        this.labelEntireStatus = new Label();
        this.comboLeft = new ComboBox();
        this.labelLeft = new Label();
        this.labelLeftGap = new Label();
        ((ISupportInitialize)this.numericGap).BeginInit();
        this.groupboxFrame.SuspendLayout();
        this.groupboxGuide.SuspendLayout();
        ((ISupportInitialize)this.numericEntireGap).BeginInit();
        ((ISupportInitialize)this.numericNoteFontAscent).BeginInit();
        ((ISupportInitialize)this.numericNoteFontSpace).BeginInit();
        this.groupboxNote.SuspendLayout();
        ((ISupportInitialize)this.numericRowCount).BeginInit();
        ((ISupportInitialize)this.numericOffsetY).BeginInit();
        ((ISupportInitialize)this.numericOffsetX).BeginInit();
        this.groupboxLine.SuspendLayout();
        this.groupboxHorzLine.SuspendLayout();
        ((ISupportInitialize)this.numericLeftGap).BeginInit();
        this.SuspendLayout();
        // 
        // checkboxH1
        // 
        this.checkboxH1.Location = new Point(180, 370);
        this.checkboxH1.Name = StringResourceLoader.LookupString(-622455038);
        this.checkboxH1.Size = new Size(15, 14);
        this.checkboxH1.TabIndex = 90;
        this.checkboxH1.UseVisualStyleBackColor = true;
        // 
        // checkboxH2
        // 
        this.checkboxH2.Location = new Point(180, 344);
        this.checkboxH2.Name = StringResourceLoader.LookupString(-622454937);
        this.checkboxH2.Size = new Size(15, 14);
        this.checkboxH2.TabIndex = 89;
        this.checkboxH2.UseVisualStyleBackColor = true;
        // 
        // checkboxH3
        // 
        this.checkboxH3.Location = new Point(180, 309);
        this.checkboxH3.Name = StringResourceLoader.LookupString(-622454970);
        this.checkboxH3.Size = new Size(15, 14);
        this.checkboxH3.TabIndex = 88;
        this.checkboxH3.UseVisualStyleBackColor = true;
        // 
        // checkboxH4
        // 
        this.checkboxH4.Location = new Point(180, 275);
        this.checkboxH4.Name = StringResourceLoader.LookupString(-622454871);
        this.checkboxH4.Size = new Size(15, 14);
        this.checkboxH4.TabIndex = 87;
        this.checkboxH4.UseVisualStyleBackColor = true;
        // 
        // checkboxH5
        // 
        this.checkboxH5.Location = new Point(180, 232);
        this.checkboxH5.Name = StringResourceLoader.LookupString(-622454904);
        this.checkboxH5.Size = new Size(15, 14);
        this.checkboxH5.TabIndex = 86;
        this.checkboxH5.UseVisualStyleBackColor = true;
        // 
        // checkboxV1
        // 
        this.checkboxV1.Location = new Point(180, 198);
        this.checkboxV1.Name = StringResourceLoader.LookupString(-622454805);
        this.checkboxV1.Size = new Size(15, 14);
        this.checkboxV1.TabIndex = 85;
        this.checkboxV1.UseVisualStyleBackColor = true;
        // 
        // checkboxV2
        // 
        this.checkboxV2.Location = new Point(180, 157);
        this.checkboxV2.Name = StringResourceLoader.LookupString(-622454838);
        this.checkboxV2.Size = new Size(15, 14);
        this.checkboxV2.TabIndex = 84;
        this.checkboxV2.UseVisualStyleBackColor = true;
        // 
        // checkboxV3
        // 
        this.checkboxV3.Location = new Point(180, 115);
        this.checkboxV3.Name = StringResourceLoader.LookupString(-622455251);
        this.checkboxV3.Size = new Size(15, 14);
        this.checkboxV3.TabIndex = 83;
        this.checkboxV3.UseVisualStyleBackColor = true;
        // 
        // checkboxV4
        // 
        this.checkboxV4.Location = new Point(180, 75);
        this.checkboxV4.Name = StringResourceLoader.LookupString(-622455284);
        this.checkboxV4.Size = new Size(15, 14);
        this.checkboxV4.TabIndex = 82;
        this.checkboxV4.UseVisualStyleBackColor = true;
        // 
        // checkboxV5
        // 
        this.checkboxV5.Location = new Point(180, 37);
        this.checkboxV5.Name = StringResourceLoader.LookupString(-622455185);
        this.checkboxV5.Size = new Size(15, 14);
        this.checkboxV5.TabIndex = 81;
        this.checkboxV5.UseVisualStyleBackColor = true;
        // 
        // labelH1
        // 
        this.labelH1.AutoSize = true;
        this.labelH1.Location = new Point(30, 375);
        this.labelH1.Name = StringResourceLoader.LookupString(-622455218);
        this.labelH1.Size = new Size(17, 12);
        this.labelH1.TabIndex = 80;
        this.labelH1.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxH1
        // 
        this.comboboxH1.FormattingEnabled = true;
        this.comboboxH1.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxH1.Location = new Point(53, 367);
        this.comboboxH1.Name = StringResourceLoader.LookupString(-622455165);
        this.comboboxH1.Size = new Size(130, 20);
        this.comboboxH1.TabIndex = 79;
        this.comboboxH1.TextChanged += new EventHandler(this.comboboxH1_TextChanged);
        // 
        // labelH2
        // 
        this.labelH2.AutoSize = true;
        this.labelH2.Location = new Point(30, 349);
        this.labelH2.Name = StringResourceLoader.LookupString(-622455142);
        this.labelH2.Size = new Size(17, 12);
        this.labelH2.TabIndex = 78;
        this.labelH2.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxH2
        // 
        this.comboboxH2.FormattingEnabled = true;
        this.comboboxH2.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxH2.Location = new Point(53, 341);
        this.comboboxH2.Name = StringResourceLoader.LookupString(-622455053);
        this.comboboxH2.Size = new Size(130, 20);
        this.comboboxH2.TabIndex = 77;
        this.comboboxH2.TextChanged += new EventHandler(this.comboboxH2_TextChanged);
        // 
        // labelH3
        // 
        this.labelH3.AutoSize = true;
        this.labelH3.Location = new Point(30, 314);
        this.labelH3.Name = StringResourceLoader.LookupString(-622455096);
        this.labelH3.Size = new Size(17, 12);
        this.labelH3.TabIndex = 76;
        this.labelH3.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxH3
        // 
        this.comboboxH3.FormattingEnabled = true;
        this.comboboxH3.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxH3.Location = new Point(53, 306);
        this.comboboxH3.Name = StringResourceLoader.LookupString(-622455519);
        this.comboboxH3.Size = new Size(130, 20);
        this.comboboxH3.TabIndex = 75;
        this.comboboxH3.TextChanged += new EventHandler(this.comboboxH3_TextChanged);
        // 
        // labelH4
        // 
        this.labelH4.AutoSize = true;
        this.labelH4.Location = new Point(28, 280);
        this.labelH4.Name = StringResourceLoader.LookupString(-622455498);
        this.labelH4.Size = new Size(17, 12);
        this.labelH4.TabIndex = 74;
        this.labelH4.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxH4
        // 
        this.comboboxH4.FormattingEnabled = true;
        this.comboboxH4.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxH4.Location = new Point(51, 272);
        this.comboboxH4.Name = StringResourceLoader.LookupString(-622455537);
        this.comboboxH4.Size = new Size(132, 20);
        this.comboboxH4.TabIndex = 73;
        this.comboboxH4.TextChanged += new EventHandler(this.comboboxH4_TextChanged);
        // 
        // labelH5
        // 
        this.labelH5.AutoSize = true;
        this.labelH5.Location = new Point(28, 240);
        this.labelH5.Name = StringResourceLoader.LookupString(-622455452);
        this.labelH5.Size = new Size(17, 12);
        this.labelH5.TabIndex = 72;
        this.labelH5.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxH5
        // 
        this.comboboxH5.FormattingEnabled = true;
        this.comboboxH5.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxH5.Location = new Point(51, 232);
        this.comboboxH5.Name = StringResourceLoader.LookupString(-622455427);
        this.comboboxH5.Size = new Size(132, 20);
        this.comboboxH5.TabIndex = 71;
        this.comboboxH5.TextChanged += new EventHandler(this.comboboxH5_TextChanged);
        // 
        // labelV5
        // 
        this.labelV5.AutoSize = true;
        this.labelV5.Location = new Point(16, 42);
        this.labelV5.Name = StringResourceLoader.LookupString(-622455470);
        this.labelV5.Size = new Size(29, 12);
        this.labelV5.TabIndex = 66;
        this.labelV5.Text = StringResourceLoader.LookupString(-622455381);
        // 
        // comboboxV5
        // 
        this.comboboxV5.FormattingEnabled = true;
        this.comboboxV5.IntegralHeight = false;
        this.comboboxV5.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455372),
            StringResourceLoader.LookupString(-622455419),
            StringResourceLoader.LookupString(-622455406)});
        this.comboboxV5.Location = new Point(51, 34);
        this.comboboxV5.MaxDropDownItems = 30;
        this.comboboxV5.Name = StringResourceLoader.LookupString(-622455325);
        this.comboboxV5.Size = new Size(132, 20);
        this.comboboxV5.TabIndex = 61;
        this.comboboxV5.TextChanged += new EventHandler(this.comboboxV5_TextChanged);
        // 
        // labelV4
        // 
        this.labelV4.AutoSize = true;
        this.labelV4.Location = new Point(12, 80);
        this.labelV4.Name = StringResourceLoader.LookupString(-622455304);
        this.labelV4.Size = new Size(33, 12);
        this.labelV4.TabIndex = 67;
        this.labelV4.Text = StringResourceLoader.LookupString(-622455343);
        // 
        // comboboxV4
        // 
        this.comboboxV4.FormattingEnabled = true;
        this.comboboxV4.IntegralHeight = false;
        this.comboboxV4.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455332),
            StringResourceLoader.LookupString(-622455769),
            StringResourceLoader.LookupString(-622455762)});
        this.comboboxV4.Location = new Point(51, 72);
        this.comboboxV4.MaxDropDownItems = 30;
        this.comboboxV4.Name = StringResourceLoader.LookupString(-622455751);
        this.comboboxV4.Size = new Size(132, 20);
        this.comboboxV4.TabIndex = 62;
        this.comboboxV4.TextChanged += new EventHandler(this.comboboxV4_TextChanged);
        // 
        // labelV3
        // 
        this.labelV3.AutoSize = true;
        this.labelV3.Location = new Point(5, 117);
        this.labelV3.Name = StringResourceLoader.LookupString(-622455794);
        this.labelV3.Size = new Size(40, 12);
        this.labelV3.TabIndex = 68;
        this.labelV3.Text = StringResourceLoader.LookupString(-622455705);
        // 
        // comboboxV3
        // 
        this.comboboxV3.FormattingEnabled = true;
        this.comboboxV3.IntegralHeight = false;
        this.comboboxV3.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455693),
            StringResourceLoader.LookupString(-622455686)});
        this.comboboxV3.Location = new Point(51, 109);
        this.comboboxV3.MaxDropDownItems = 30;
        this.comboboxV3.Name = StringResourceLoader.LookupString(-622455739);
        this.comboboxV3.Size = new Size(132, 20);
        this.comboboxV3.TabIndex = 63;
        this.comboboxV3.TextChanged += new EventHandler(this.comboboxV3_TextChanged);
        // 
        // labelV2
        // 
        this.labelV2.AutoSize = true;
        this.labelV2.Location = new Point(28, 159);
        this.labelV2.Name = StringResourceLoader.LookupString(-622455718);
        this.labelV2.Size = new Size(17, 12);
        this.labelV2.TabIndex = 69;
        this.labelV2.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxV2
        // 
        this.comboboxV2.FormattingEnabled = true;
        this.comboboxV2.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxV2.Location = new Point(51, 151);
        this.comboboxV2.Name = StringResourceLoader.LookupString(-622455629);
        this.comboboxV2.Size = new Size(132, 20);
        this.comboboxV2.TabIndex = 64;
        this.comboboxV2.TextChanged += new EventHandler(this.comboboxV2_TextChanged);
        // 
        // labelV1
        // 
        this.labelV1.AutoSize = true;
        this.labelV1.Location = new Point(28, 198);
        this.labelV1.Name = StringResourceLoader.LookupString(-622455672);
        this.labelV1.Size = new Size(17, 12);
        this.labelV1.TabIndex = 70;
        this.labelV1.Text = StringResourceLoader.LookupString(-622455127);
        // 
        // comboboxV1
        // 
        this.comboboxV1.FormattingEnabled = true;
        this.comboboxV1.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455120)});
        this.comboboxV1.Location = new Point(51, 190);
        this.comboboxV1.Name = StringResourceLoader.LookupString(-622455583);
        this.comboboxV1.Size = new Size(132, 20);
        this.comboboxV1.TabIndex = 65;
        this.comboboxV1.TextChanged += new EventHandler(this.comboboxV1_TextChanged);
        // 
        // buttonReload
        // 
        this.buttonReload.Location = new Point(57, 420);
        this.buttonReload.Name = StringResourceLoader.LookupString(-622455562);
        this.buttonReload.Size = new Size(75, 23);
        this.buttonReload.TabIndex = 91;
        this.buttonReload.Text = StringResourceLoader.LookupString(-622454686);
        this.buttonReload.UseVisualStyleBackColor = true;
        this.buttonReload.Click += new EventHandler(this.buttonReload_Click);
        // 
        // labelGoHoriz
        // 
        this.labelGoHoriz.AutoSize = true;
        this.labelGoHoriz.Location = new Point(29, 70);
        this.labelGoHoriz.Name = StringResourceLoader.LookupString(-622455597);
        this.labelGoHoriz.Size = new Size(62, 12);
        this.labelGoHoriz.TabIndex = 95;
        this.labelGoHoriz.Text = StringResourceLoader.LookupString(-622456026);
        // 
        // labelLayout
        // 
        this.labelLayout.AutoSize = true;
        this.labelLayout.Location = new Point(29, 48);
        this.labelLayout.Name = StringResourceLoader.LookupString(-622456003);
        this.labelLayout.Size = new Size(61, 12);
        this.labelLayout.TabIndex = 94;
        this.labelLayout.Text = StringResourceLoader.LookupString(-622456048);
        // 
        // comboGoHoriz
        // 
        this.comboGoHoriz.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboGoHoriz.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboGoHoriz.FormattingEnabled = true;
        this.comboGoHoriz.Location = new Point(96, 65);
        this.comboGoHoriz.Name = StringResourceLoader.LookupString(-622455963);
        this.comboGoHoriz.Size = new Size(139, 20);
        this.comboGoHoriz.TabIndex = 93;
        this.comboGoHoriz.DrawItem += new DrawItemEventHandler(this.comboGoHoriz_DrawItem);
        this.comboGoHoriz.SelectedIndexChanged += new EventHandler(this.comboGoHoriz_SelectedIndexChanged);
        // 
        // comboLayout
        // 
        this.comboLayout.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboLayout.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboLayout.FormattingEnabled = true;
        this.comboLayout.Location = new Point(96, 40);
        this.comboLayout.Name = StringResourceLoader.LookupString(-622455944);
        this.comboLayout.Size = new Size(139, 20);
        this.comboLayout.TabIndex = 92;
        this.comboLayout.DrawItem += new DrawItemEventHandler(this.comboLayout_DrawItem);
        this.comboLayout.SelectedIndexChanged += new EventHandler(this.comboLayout_SelectedIndexChanged);
        // 
        // numericGap
        // 
        this.numericGap.DecimalPlaces = 2;
        this.numericGap.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
        this.numericGap.Location = new Point(96, 120);
        this.numericGap.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        this.numericGap.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        this.numericGap.Name = StringResourceLoader.LookupString(-622455985);
        this.numericGap.Size = new Size(67, 19);
        this.numericGap.TabIndex = 103;
        this.numericGap.TextAlign = HorizontalAlignment.Right;
        this.numericGap.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericGap.ValueChanged += new EventHandler(this.numericGap_ValueChanged);
        this.numericGap.Enter += new EventHandler(this.numericGap_Enter);
        // 
        // labelGap
        // 
        this.labelGap.AutoSize = true;
        this.labelGap.Location = new Point(16, 122);
        this.labelGap.Name = StringResourceLoader.LookupString(-622455890);
        this.labelGap.Size = new Size(78, 12);
        this.labelGap.TabIndex = 102;
        this.labelGap.Text = StringResourceLoader.LookupString(-622455923);
        // 
        // labelFirstTextChar
        // 
        this.labelFirstTextChar.AutoSize = true;
        this.labelFirstTextChar.Location = new Point(38, 97);
        this.labelFirstTextChar.Name = StringResourceLoader.LookupString(-622455840);
        this.labelFirstTextChar.Size = new Size(54, 12);
        this.labelFirstTextChar.TabIndex = 101;
        this.labelFirstTextChar.Text = StringResourceLoader.LookupString(-622457255);
        // 
        // comboFirstTextChar
        // 
        this.comboFirstTextChar.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboFirstTextChar.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboFirstTextChar.FormattingEnabled = true;
        this.comboFirstTextChar.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622455869),
            StringResourceLoader.LookupString(-622455860),
            StringResourceLoader.LookupString(-622455849),
            StringResourceLoader.LookupString(-622456280)});
        this.comboFirstTextChar.Location = new Point(96, 94);
        this.comboFirstTextChar.Name = StringResourceLoader.LookupString(-622456261);
        this.comboFirstTextChar.Size = new Size(82, 20);
        this.comboFirstTextChar.TabIndex = 100;
        this.comboFirstTextChar.DrawItem += new DrawItemEventHandler(this.comboFirstTextChar_DrawItem);
        this.comboFirstTextChar.SelectedIndexChanged += new EventHandler(this.comboFirstTextChar_SelectedIndexChanged);
        // 
        // comboGuideStyle
        // 
        this.comboGuideStyle.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboGuideStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboGuideStyle.FormattingEnabled = true;
        this.comboGuideStyle.Location = new Point(96, 59);
        this.comboGuideStyle.Name = StringResourceLoader.LookupString(-622456294);
        this.comboGuideStyle.Size = new Size(139, 20);
        this.comboGuideStyle.TabIndex = 99;
        this.comboGuideStyle.DrawItem += new DrawItemEventHandler(this.comboGuideStyle_DrawItem);
        this.comboGuideStyle.SelectedIndexChanged += new EventHandler(this.comboGuideStyle_SelectedIndexChanged);
        // 
        // comboFrameStyle
        // 
        this.comboFrameStyle.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboFrameStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboFrameStyle.FormattingEnabled = true;
        this.comboFrameStyle.Location = new Point(96, 33);
        this.comboFrameStyle.Name = StringResourceLoader.LookupString(-622456203);
        this.comboFrameStyle.Size = new Size(139, 20);
        this.comboFrameStyle.TabIndex = 97;
        this.comboFrameStyle.DrawItem += new DrawItemEventHandler(this.comboFrameStyle_DrawItem);
        this.comboFrameStyle.SelectedIndexChanged += new EventHandler(this.comboFrameStyle_SelectedIndexChanged);
        // 
        // groupboxFrame
        // 
        this.groupboxFrame.Controls.Add(this.labelGuideStyle);
        this.groupboxFrame.Controls.Add(this.labelFrameStyle);
        this.groupboxFrame.Controls.Add(this.comboGuideStyle);
        this.groupboxFrame.Controls.Add(this.numericGap);
        this.groupboxFrame.Controls.Add(this.labelGap);
        this.groupboxFrame.Controls.Add(this.comboFrameStyle);
        this.groupboxFrame.Controls.Add(this.labelFirstTextChar);
        this.groupboxFrame.Controls.Add(this.comboFirstTextChar);
        this.groupboxFrame.Location = new Point(224, 109);
        this.groupboxFrame.Name = StringResourceLoader.LookupString(-622456244);
        this.groupboxFrame.Size = new Size(244, 156);
        this.groupboxFrame.TabIndex = 104;
        this.groupboxFrame.TabStop = false;
        this.groupboxFrame.Text = StringResourceLoader.LookupString(-622456155);
        // 
        // labelGuideStyle
        // 
        this.labelGuideStyle.AutoSize = true;
        this.labelGuideStyle.Location = new Point(29, 62);
        this.labelGuideStyle.Name = StringResourceLoader.LookupString(-622456140);
        this.labelGuideStyle.Size = new Size(62, 12);
        this.labelGuideStyle.TabIndex = 105;
        this.labelGuideStyle.Text = StringResourceLoader.LookupString(-622456026);
        // 
        // labelFrameStyle
        // 
        this.labelFrameStyle.AutoSize = true;
        this.labelFrameStyle.Location = new Point(29, 36);
        this.labelFrameStyle.Name = StringResourceLoader.LookupString(-622456177);
        this.labelFrameStyle.Size = new Size(61, 12);
        this.labelFrameStyle.TabIndex = 104;
        this.labelFrameStyle.Text = StringResourceLoader.LookupString(-622456048);
        // 
        // groupboxGuide
        // 
        this.groupboxGuide.Controls.Add(this.checkboxNoteItalic);
        this.groupboxGuide.Controls.Add(this.labelNoteRange);
        this.groupboxGuide.Controls.Add(this.numericEntireGap);
        this.groupboxGuide.Controls.Add(this.numericNoteFontAscent);
        this.groupboxGuide.Controls.Add(this.numericNoteFontSpace);
        this.groupboxGuide.Controls.Add(this.labelTextStyle);
        this.groupboxGuide.Controls.Add(this.comboTextStyle);
        this.groupboxGuide.Controls.Add(this.labelNoteFontFamily);
        this.groupboxGuide.Controls.Add(this.comboFontFamily);
        this.groupboxGuide.Controls.Add(this.checkboxEntireItalic);
        this.groupboxGuide.Controls.Add(this.labelNoteFontSpace);
        this.groupboxGuide.Controls.Add(this.labelNoteFontAscent);
        this.groupboxGuide.Controls.Add(this.labelEntireGap);
        this.groupboxGuide.Location = new Point(224, 267);
        this.groupboxGuide.Name = StringResourceLoader.LookupString(-622456090);
        this.groupboxGuide.Size = new Size(244, 161);
        this.groupboxGuide.TabIndex = 105;
        this.groupboxGuide.TabStop = false;
        this.groupboxGuide.Text = StringResourceLoader.LookupString(-622456065);
        // 
        // checkboxNoteItalic
        // 
        this.checkboxNoteItalic.AutoSize = true;
        this.checkboxNoteItalic.Location = new Point(163, 44);
        this.checkboxNoteItalic.Name = StringResourceLoader.LookupString(-622456108);
        this.checkboxNoteItalic.Size = new Size(78, 17);
        this.checkboxNoteItalic.TabIndex = 111;
        this.checkboxNoteItalic.Text = StringResourceLoader.LookupString(-622456533);
        this.checkboxNoteItalic.UseVisualStyleBackColor = true;
        this.checkboxNoteItalic.CheckedChanged += new EventHandler(this.checkboxNoteItalic_CheckedChanged);
        // 
        // labelNoteRange
        // 
        this.labelNoteRange.AutoSize = true;
        this.labelNoteRange.Location = new Point(100, 111);
        this.labelNoteRange.Name = StringResourceLoader.LookupString(-622456520);
        this.labelNoteRange.Size = new Size(125, 12);
        this.labelNoteRange.TabIndex = 110;
        this.labelNoteRange.Text = StringResourceLoader.LookupString(-622456545);
        // 
        // numericEntireGap
        // 
        this.numericEntireGap.DecimalPlaces = 2;
        this.numericEntireGap.Location = new Point(34, 104);
        this.numericEntireGap.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        this.numericEntireGap.Name = StringResourceLoader.LookupString(-622456452);
        this.numericEntireGap.Size = new Size(55, 19);
        this.numericEntireGap.TabIndex = 109;
        this.numericEntireGap.TextAlign = HorizontalAlignment.Right;
        this.numericEntireGap.ValueChanged += new EventHandler(this.numericEntireGap_ValueChanged);
        this.numericEntireGap.Enter += new EventHandler(this.numericEntireGap_Enter);
        // 
        // numericNoteFontAscent
        // 
        this.numericNoteFontAscent.DecimalPlaces = 2;
        this.numericNoteFontAscent.Location = new Point(118, 78);
        this.numericNoteFontAscent.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        this.numericNoteFontAscent.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        this.numericNoteFontAscent.Name = StringResourceLoader.LookupString(-622456489);
        this.numericNoteFontAscent.Size = new Size(55, 19);
        this.numericNoteFontAscent.TabIndex = 108;
        this.numericNoteFontAscent.TextAlign = HorizontalAlignment.Right;
        this.numericNoteFontAscent.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericNoteFontAscent.ValueChanged += new EventHandler(this.numericNoteFontAscent_ValueChanged);
        this.numericNoteFontAscent.Enter += new EventHandler(this.numericNoteFontAscent_Enter);
        // 
        // numericNoteFontSpace
        // 
        this.numericNoteFontSpace.DecimalPlaces = 2;
        this.numericNoteFontSpace.Location = new Point(34, 78);
        this.numericNoteFontSpace.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        this.numericNoteFontSpace.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        this.numericNoteFontSpace.Name = StringResourceLoader.LookupString(-622456404);
        this.numericNoteFontSpace.Size = new Size(55, 19);
        this.numericNoteFontSpace.TabIndex = 107;
        this.numericNoteFontSpace.TextAlign = HorizontalAlignment.Right;
        this.numericNoteFontSpace.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericNoteFontSpace.ValueChanged += new EventHandler(this.numericNoteFontSpace_ValueChanged);
        this.numericNoteFontSpace.Enter += new EventHandler(this.numericNoteFontSpace_Enter);
        // 
        // labelTextStyle
        // 
        this.labelTextStyle.AutoSize = true;
        this.labelTextStyle.Location = new Point(21, 138);
        this.labelTextStyle.Name = StringResourceLoader.LookupString(-622456443);
        this.labelTextStyle.Size = new Size(41, 12);
        this.labelTextStyle.TabIndex = 106;
        this.labelTextStyle.Text = StringResourceLoader.LookupString(-622456422);
        // 
        // comboTextStyle
        // 
        this.comboTextStyle.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboTextStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboTextStyle.FormattingEnabled = true;
        this.comboTextStyle.Location = new Point(68, 135);
        this.comboTextStyle.Name = StringResourceLoader.LookupString(-622456343);
        this.comboTextStyle.Size = new Size(139, 20);
        this.comboTextStyle.TabIndex = 105;
        this.comboTextStyle.DrawItem += new DrawItemEventHandler(this.comboTextStyle_DrawItem);
        this.comboTextStyle.SelectedIndexChanged += new EventHandler(this.comboTextStyle_SelectedIndexChanged);
        // 
        // labelNoteFontFamily
        // 
        this.labelNoteFontFamily.AutoSize = true;
        this.labelNoteFontFamily.Location = new Point(12, 26);
        this.labelNoteFontFamily.Name = StringResourceLoader.LookupString(-622456322);
        this.labelNoteFontFamily.Size = new Size(50, 12);
        this.labelNoteFontFamily.TabIndex = 25;
        this.labelNoteFontFamily.Text = StringResourceLoader.LookupString(-622457155);
        // 
        // comboFontFamily
        // 
        this.comboFontFamily.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboFontFamily.FormattingEnabled = true;
        this.comboFontFamily.Location = new Point(68, 18);
        this.comboFontFamily.Name = StringResourceLoader.LookupString(-622456357);
        this.comboFontFamily.Size = new Size(158, 20);
        this.comboFontFamily.TabIndex = 0;
        this.comboFontFamily.SelectedIndexChanged += new EventHandler(this.comboFontFamily_SelectedIndexChanged);
        // 
        // checkboxEntireItalic
        // 
        this.checkboxEntireItalic.AutoSize = true;
        this.checkboxEntireItalic.Location = new Point(79, 44);
        this.checkboxEntireItalic.Name = StringResourceLoader.LookupString(-622456780);
        this.checkboxEntireItalic.Size = new Size(78, 17);
        this.checkboxEntireItalic.TabIndex = 1;
        this.checkboxEntireItalic.Text = StringResourceLoader.LookupString(-622456821);
        this.checkboxEntireItalic.UseVisualStyleBackColor = true;
        this.checkboxEntireItalic.CheckedChanged += new EventHandler(this.checkboxEntireItalic_CheckedChanged);
        // 
        // labelNoteFontSpace
        // 
        this.labelNoteFontSpace.AutoSize = true;
        this.labelNoteFontSpace.Location = new Point(16, 84);
        this.labelNoteFontSpace.Name = StringResourceLoader.LookupString(-622456808);
        this.labelNoteFontSpace.Size = new Size(17, 12);
        this.labelNoteFontSpace.TabIndex = 28;
        this.labelNoteFontSpace.Text = StringResourceLoader.LookupString(-622457118);
        // 
        // labelNoteFontAscent
        // 
        this.labelNoteFontAscent.AutoSize = true;
        this.labelNoteFontAscent.Location = new Point(100, 84);
        this.labelNoteFontAscent.Name = StringResourceLoader.LookupString(-622456723);
        this.labelNoteFontAscent.Size = new Size(17, 12);
        this.labelNoteFontAscent.TabIndex = 30;
        this.labelNoteFontAscent.Text = StringResourceLoader.LookupString(-622457107);
        // 
        // labelEntireGap
        // 
        this.labelEntireGap.AutoSize = true;
        this.labelEntireGap.Location = new Point(5, 111);
        this.labelEntireGap.Name = StringResourceLoader.LookupString(-622456706);
        this.labelEntireGap.Size = new Size(29, 12);
        this.labelEntireGap.TabIndex = 32;
        this.labelEntireGap.Text = StringResourceLoader.LookupString(-622456747);
        // 
        // groupboxNote
        // 
        this.groupboxNote.Controls.Add(this.labelWarning);
        this.groupboxNote.Controls.Add(this.checkboxReverse);
        this.groupboxNote.Controls.Add(this.checkboxNone1);
        this.groupboxNote.Controls.Add(this.labelRowCount);
        this.groupboxNote.Controls.Add(this.numericRowCount);
        this.groupboxNote.Controls.Add(this.labelOffsetYUnit);
        this.groupboxNote.Controls.Add(this.labelOffsetXUnit);
        this.groupboxNote.Controls.Add(this.labelOffsetY);
        this.groupboxNote.Controls.Add(this.labelOffsetX);
        this.groupboxNote.Controls.Add(this.numericOffsetY);
        this.groupboxNote.Controls.Add(this.numericOffsetX);
        this.groupboxNote.Controls.Add(this.labelAdjacent);
        this.groupboxNote.Controls.Add(this.labelOffset);
        this.groupboxNote.Controls.Add(this.checkboxFrame);
        this.groupboxNote.Location = new Point(484, 140);
        this.groupboxNote.Name = StringResourceLoader.LookupString(-622456738);
        this.groupboxNote.Size = new Size(200, 312);
        this.groupboxNote.TabIndex = 106;
        this.groupboxNote.TabStop = false;
        this.groupboxNote.Text = StringResourceLoader.LookupString(-622456656);
        // 
        // labelWarning
        // 
        this.labelWarning.AutoSize = true;
        this.labelWarning.ForeColor = Color.Red;
        this.labelWarning.Location = new Point(38, 272);
        this.labelWarning.Name = StringResourceLoader.LookupString(-622456703);
        this.labelWarning.Size = new Size(131, 24);
        this.labelWarning.TabIndex = 114;
        this.labelWarning.Text = StringResourceLoader.LookupString(-622456692);
        // 
        // checkboxReverse
        // 
        this.checkboxReverse.AutoSize = true;
        this.checkboxReverse.Location = new Point(25, 72);
        this.checkboxReverse.Name = StringResourceLoader.LookupString(-622456631);
        this.checkboxReverse.Size = new Size(168, 17);
        this.checkboxReverse.TabIndex = 113;
        this.checkboxReverse.Text = StringResourceLoader.LookupString(-622448860);
        this.checkboxReverse.UseVisualStyleBackColor = true;
        this.checkboxReverse.CheckedChanged += new EventHandler(this.checkboxReverse_CheckedChanged);
        // 
        // checkboxNone1
        // 
        this.checkboxNone1.AutoSize = true;
        this.checkboxNone1.Location = new Point(25, 50);
        this.checkboxNone1.Name = StringResourceLoader.LookupString(-622448891);
        this.checkboxNone1.Size = new Size(140, 17);
        this.checkboxNone1.TabIndex = 112;
        this.checkboxNone1.Text = StringResourceLoader.LookupString(-622448868);
        this.checkboxNone1.UseVisualStyleBackColor = true;
        this.checkboxNone1.CheckedChanged += new EventHandler(this.checkboxNone1_CheckedChanged);
        // 
        // labelRowCount
        // 
        this.labelRowCount.AutoSize = true;
        this.labelRowCount.Location = new Point(24, 110);
        this.labelRowCount.Name = StringResourceLoader.LookupString(-622448775);
        this.labelRowCount.Size = new Size(171, 12);
        this.labelRowCount.TabIndex = 111;
        this.labelRowCount.Text = StringResourceLoader.LookupString(-622448814);
        // 
        // numericRowCount
        // 
        this.numericRowCount.Location = new Point(76, 125);
        this.numericRowCount.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
        this.numericRowCount.Name = StringResourceLoader.LookupString(-622448711);
        this.numericRowCount.Size = new Size(44, 19);
        this.numericRowCount.TabIndex = 110;
        this.numericRowCount.TextAlign = HorizontalAlignment.Right;
        this.numericRowCount.ValueChanged += new EventHandler(this.numericRowCount_ValueChanged);
        this.numericRowCount.Enter += new EventHandler(this.numericRowCount_Enter);
        // 
        // labelOffsetYUnit
        // 
        this.labelOffsetYUnit.AutoSize = true;
        this.labelOffsetYUnit.Location = new Point(143, 209);
        this.labelOffsetYUnit.Name = StringResourceLoader.LookupString(-622448746);
        this.labelOffsetYUnit.Size = new Size(23, 12);
        this.labelOffsetYUnit.TabIndex = 109;
        this.labelOffsetYUnit.Text = StringResourceLoader.LookupString(-622448651);
        // 
        // labelOffsetXUnit
        // 
        this.labelOffsetXUnit.AutoSize = true;
        this.labelOffsetXUnit.Location = new Point(143, 185);
        this.labelOffsetXUnit.Name = StringResourceLoader.LookupString(-622448644);
        this.labelOffsetXUnit.Size = new Size(23, 12);
        this.labelOffsetXUnit.TabIndex = 108;
        this.labelOffsetXUnit.Text = StringResourceLoader.LookupString(-622448651);
        // 
        // labelOffsetY
        // 
        this.labelOffsetY.AutoSize = true;
        this.labelOffsetY.Location = new Point(39, 209);
        this.labelOffsetY.Name = StringResourceLoader.LookupString(-622448677);
        this.labelOffsetY.Size = new Size(36, 12);
        this.labelOffsetY.TabIndex = 107;
        this.labelOffsetY.Text = StringResourceLoader.LookupString(-622449102);
        // 
        // labelOffsetX
        // 
        this.labelOffsetX.AutoSize = true;
        this.labelOffsetX.Location = new Point(39, 185);
        this.labelOffsetX.Name = StringResourceLoader.LookupString(-622449151);
        this.labelOffsetX.Size = new Size(36, 12);
        this.labelOffsetX.TabIndex = 106;
        this.labelOffsetX.Text = StringResourceLoader.LookupString(-622449128);
        // 
        // numericOffsetY
        // 
        this.numericOffsetY.Location = new Point(76, 207);
        this.numericOffsetY.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
        this.numericOffsetY.Minimum = new decimal(new int[] { 99999, 0, 0, int.MinValue });
        this.numericOffsetY.Name = StringResourceLoader.LookupString(-622449049);
        this.numericOffsetY.Size = new Size(67, 19);
        this.numericOffsetY.TabIndex = 105;
        this.numericOffsetY.TextAlign = HorizontalAlignment.Right;
        this.numericOffsetY.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericOffsetY.ValueChanged += new EventHandler(this.numericOffsetY_ValueChanged);
        this.numericOffsetY.Enter += new EventHandler(this.numericOffsetY_Enter);
        // 
        // numericOffsetX
        // 
        this.numericOffsetX.Location = new Point(76, 182);
        this.numericOffsetX.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
        this.numericOffsetX.Minimum = new decimal(new int[] { 999999, 0, 0, int.MinValue });
        this.numericOffsetX.Name = StringResourceLoader.LookupString(-622449086);
        this.numericOffsetX.Size = new Size(67, 19);
        this.numericOffsetX.TabIndex = 104;
        this.numericOffsetX.TextAlign = HorizontalAlignment.Right;
        this.numericOffsetX.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericOffsetX.ValueChanged += new EventHandler(this.numericOffsetX_ValueChanged);
        this.numericOffsetX.Enter += new EventHandler(this.numericOffsetX_Enter);
        // 
        // labelAdjacent
        // 
        this.labelAdjacent.AutoSize = true;
        this.labelAdjacent.Location = new Point(39, 234);
        this.labelAdjacent.Name = StringResourceLoader.LookupString(-622448991);
        this.labelAdjacent.Size = new Size(127, 36);
        this.labelAdjacent.TabIndex = 2;
        this.labelAdjacent.Text = StringResourceLoader.LookupString(-622448968);
        // 
        // labelOffset
        // 
        this.labelOffset.AutoSize = true;
        this.labelOffset.Location = new Point(24, 167);
        this.labelOffset.Name = StringResourceLoader.LookupString(-622448901);
        this.labelOffset.Size = new Size(101, 12);
        this.labelOffset.TabIndex = 1;
        this.labelOffset.Text = StringResourceLoader.LookupString(-622448940);
        // 
        // checkboxFrame
        // 
        this.checkboxFrame.AutoSize = true;
        this.checkboxFrame.Location = new Point(25, 28);
        this.checkboxFrame.Name = StringResourceLoader.LookupString(-622449363);
        this.checkboxFrame.Size = new Size(144, 17);
        this.checkboxFrame.TabIndex = 0;
        this.checkboxFrame.Text = StringResourceLoader.LookupString(-622449402);
        this.checkboxFrame.UseVisualStyleBackColor = true;
        this.checkboxFrame.CheckedChanged += new EventHandler(this.checkboxFrame_CheckedChanged);
        // 
        // labelNoteStatus
        // 
        this.labelNoteStatus.BorderStyle = BorderStyle.Fixed3D;
        this.labelNoteStatus.Location = new Point(11, 6);
        this.labelNoteStatus.Name = StringResourceLoader.LookupString(-622449309);
        this.labelNoteStatus.Size = new Size(54, 28);
        this.labelNoteStatus.TabIndex = 107;
        this.labelNoteStatus.Text = StringResourceLoader.LookupString(-622454776);
        this.labelNoteStatus.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // groupboxLine
        // 
        this.groupboxLine.Controls.Add(this.comboGoHoriz);
        this.groupboxLine.Controls.Add(this.labelNoteStatus);
        this.groupboxLine.Controls.Add(this.comboLayout);
        this.groupboxLine.Controls.Add(this.labelLayout);
        this.groupboxLine.Controls.Add(this.labelGoHoriz);
        this.groupboxLine.Location = new Point(224, 12);
        this.groupboxLine.Name = StringResourceLoader.LookupString(-622449286);
        this.groupboxLine.Size = new Size(244, 95);
        this.groupboxLine.TabIndex = 108;
        // 
        // buttonCopy
        // 
        this.buttonCopy.Location = new Point(609, 8);
        this.buttonCopy.Name = StringResourceLoader.LookupString(-622454075);
        this.buttonCopy.Size = new Size(75, 23);
        this.buttonCopy.TabIndex = 109;
        this.buttonCopy.Text = StringResourceLoader.LookupString(-622454054);
        this.buttonCopy.UseVisualStyleBackColor = true;
        this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
        // 
        // buttonPaste
        // 
        this.buttonPaste.Location = new Point(524, 8);
        this.buttonPaste.Name = StringResourceLoader.LookupString(-622449323);
        this.buttonPaste.Size = new Size(75, 23);
        this.buttonPaste.TabIndex = 110;
        this.buttonPaste.Text = StringResourceLoader.LookupString(-622449238);
        this.buttonPaste.UseVisualStyleBackColor = true;
        this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
        // 
        // buttonInitPaste
        // 
        this.buttonInitPaste.Location = new Point(524, 37);
        this.buttonInitPaste.Name = StringResourceLoader.LookupString(-622454489);
        this.buttonInitPaste.Size = new Size(75, 23);
        this.buttonInitPaste.TabIndex = 112;
        this.buttonInitPaste.Text = StringResourceLoader.LookupString(-622454468);
        this.buttonInitPaste.UseVisualStyleBackColor = true;
        this.buttonInitPaste.Click += new EventHandler(this.buttonInitPaste_Click);
        // 
        // buttonNoteDefault
        // 
        this.buttonNoteDefault.Location = new Point(484, 106);
        this.buttonNoteDefault.Name = StringResourceLoader.LookupString(-622449225);
        this.buttonNoteDefault.Size = new Size(75, 23);
        this.buttonNoteDefault.TabIndex = 113;
        this.buttonNoteDefault.Text = StringResourceLoader.LookupString(-622455004);
        this.buttonNoteDefault.UseVisualStyleBackColor = true;
        this.buttonNoteDefault.Click += new EventHandler(this.buttonNoteDefault_Click);
        // 
        // buttonNoteApply
        // 
        this.buttonNoteApply.Location = new Point(575, 106);
        this.buttonNoteApply.Name = StringResourceLoader.LookupString(-622449264);
        this.buttonNoteApply.Size = new Size(75, 23);
        this.buttonNoteApply.TabIndex = 114;
        this.buttonNoteApply.Text = StringResourceLoader.LookupString(-622454987);
        this.buttonNoteApply.UseVisualStyleBackColor = true;
        this.buttonNoteApply.Click += new EventHandler(this.buttonNoteApply_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.Enabled = false;
        this.buttonCancel.Location = new Point(143, 420);
        this.buttonCancel.Name = StringResourceLoader.LookupString(-622449171);
        this.buttonCancel.Size = new Size(75, 23);
        this.buttonCancel.TabIndex = 115;
        this.buttonCancel.Text = StringResourceLoader.LookupString(-622449210);
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
        // 
        // groupboxHorzLine
        // 
        this.groupboxHorzLine.Controls.Add(this.labelLeftRange);
        this.groupboxHorzLine.Controls.Add(this.numericLeftGap);
        this.groupboxHorzLine.Controls.Add(this.labelEntireStatus);
        this.groupboxHorzLine.Controls.Add(this.comboLeft);
        this.groupboxHorzLine.Controls.Add(this.labelLeft);
        this.groupboxHorzLine.Controls.Add(this.labelLeftGap);
        this.groupboxHorzLine.Location = new Point(224, 447);
        this.groupboxHorzLine.Name = StringResourceLoader.LookupString(-622449193);
        this.groupboxHorzLine.Size = new Size(244, 105);
        this.groupboxHorzLine.TabIndex = 109;
        // 
        // labelLeftRange
        // 
        this.labelLeftRange.AutoSize = true;
        this.labelLeftRange.Location = new Point(94, 88);
        this.labelLeftRange.Name = StringResourceLoader.LookupString(-622449620);
        this.labelLeftRange.Size = new Size(125, 12);
        this.labelLeftRange.TabIndex = 112;
        this.labelLeftRange.Text = StringResourceLoader.LookupString(-622456545);
        // 
        // numericLeftGap
        // 
        this.numericLeftGap.DecimalPlaces = 2;
        this.numericLeftGap.Location = new Point(96, 65);
        this.numericLeftGap.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        this.numericLeftGap.Name = StringResourceLoader.LookupString(-622449605);
        this.numericLeftGap.Size = new Size(55, 19);
        this.numericLeftGap.TabIndex = 111;
        this.numericLeftGap.TextAlign = HorizontalAlignment.Right;
        this.numericLeftGap.ValueChanged += new EventHandler(this.numericLeftGap_ValueChanged);
        this.numericLeftGap.Enter += new EventHandler(this.numericLeftGap_Enter);
        // 
        // labelEntireStatus
        // 
        this.labelEntireStatus.BorderStyle = BorderStyle.Fixed3D;
        this.labelEntireStatus.Location = new Point(11, 6);
        this.labelEntireStatus.Name = StringResourceLoader.LookupString(-622449640);
        this.labelEntireStatus.Size = new Size(54, 28);
        this.labelEntireStatus.TabIndex = 107;
        this.labelEntireStatus.Text = StringResourceLoader.LookupString(-622454776);
        this.labelEntireStatus.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // comboLeft
        // 
        this.comboLeft.DrawMode = DrawMode.OwnerDrawFixed;
        this.comboLeft.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboLeft.FormattingEnabled = true;
        this.comboLeft.Location = new Point(96, 40);
        this.comboLeft.Name = StringResourceLoader.LookupString(-622449545);
        this.comboLeft.Size = new Size(82, 20);
        this.comboLeft.TabIndex = 92;
        this.comboLeft.DrawItem += new DrawItemEventHandler(this.comboLeft_DrawItem);
        this.comboLeft.SelectedIndexChanged += new EventHandler(this.comboLeft_SelectedIndexChanged);
        // 
        // labelLeft
        // 
        this.labelLeft.AutoSize = true;
        this.labelLeft.Location = new Point(48, 48);
        this.labelLeft.Name = StringResourceLoader.LookupString(-622449588);
        this.labelLeft.Size = new Size(41, 12);
        this.labelLeft.TabIndex = 94;
        this.labelLeft.Text = StringResourceLoader.LookupString(-622457141);
        // 
        // labelLeftGap
        // 
        this.labelLeftGap.AutoSize = true;
        this.labelLeftGap.Location = new Point(24, 70);
        this.labelLeftGap.Name = StringResourceLoader.LookupString(-622449499);
        this.labelLeftGap.Size = new Size(70, 12);
        this.labelLeftGap.TabIndex = 95;
        this.labelLeftGap.Text = StringResourceLoader.LookupString(-622449474);
        // 
        // OptionsForm
        // 
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(701, 552);
        this.Controls.Add(this.groupboxHorzLine);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonNoteApply);
        this.Controls.Add(this.buttonNoteDefault);
        this.Controls.Add(this.buttonInitPaste);
        this.Controls.Add(this.buttonPaste);
        this.Controls.Add(this.buttonCopy);
        this.Controls.Add(this.groupboxLine);
        this.Controls.Add(this.groupboxNote);
        this.Controls.Add(this.groupboxGuide);
        this.Controls.Add(this.groupboxFrame);
        this.Controls.Add(this.buttonReload);
        this.Controls.Add(this.checkboxH1);
        this.Controls.Add(this.checkboxH2);
        this.Controls.Add(this.checkboxH3);
        this.Controls.Add(this.checkboxH4);
        this.Controls.Add(this.checkboxH5);
        this.Controls.Add(this.checkboxV1);
        this.Controls.Add(this.checkboxV2);
        this.Controls.Add(this.checkboxV3);
        this.Controls.Add(this.checkboxV4);
        this.Controls.Add(this.checkboxV5);
        this.Controls.Add(this.labelH1);
        this.Controls.Add(this.comboboxH1);
        this.Controls.Add(this.labelH2);
        this.Controls.Add(this.comboboxH2);
        this.Controls.Add(this.labelH3);
        this.Controls.Add(this.comboboxH3);
        this.Controls.Add(this.labelH4);
        this.Controls.Add(this.comboboxH4);
        this.Controls.Add(this.labelH5);
        this.Controls.Add(this.comboboxH5);
        this.Controls.Add(this.labelV5);
        this.Controls.Add(this.comboboxV5);
        this.Controls.Add(this.labelV4);
        this.Controls.Add(this.comboboxV4);
        this.Controls.Add(this.labelV3);
        this.Controls.Add(this.comboboxV3);
        this.Controls.Add(this.labelV2);
        this.Controls.Add(this.comboboxV2);
        this.Controls.Add(this.labelV1);
        this.Controls.Add(this.comboboxV1);
        this.FormBorderStyle = FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.Name = StringResourceLoader.LookupString(-622449515);
        this.Text = StringResourceLoader.LookupString(-622449431);
        this.FormClosing += new FormClosingEventHandler(this.OptionsForm_FormClosing);
        this.FormClosed += new FormClosedEventHandler(this.OptionsForm_FormClosed);
        ((ISupportInitialize)this.numericGap).EndInit();
        this.groupboxFrame.ResumeLayout(false);
        this.groupboxFrame.PerformLayout();
        this.groupboxGuide.ResumeLayout(false);
        this.groupboxGuide.PerformLayout();
        ((ISupportInitialize)this.numericEntireGap).EndInit();
        ((ISupportInitialize)this.numericNoteFontAscent).EndInit();
        ((ISupportInitialize)this.numericNoteFontSpace).EndInit();
        this.groupboxNote.ResumeLayout(false);
        this.groupboxNote.PerformLayout();
        ((ISupportInitialize)this.numericRowCount).EndInit();
        ((ISupportInitialize)this.numericOffsetY).EndInit();
        ((ISupportInitialize)this.numericOffsetX).EndInit();
        this.groupboxLine.ResumeLayout(false);
        this.groupboxLine.PerformLayout();
        this.groupboxHorzLine.ResumeLayout(false);
        this.groupboxHorzLine.PerformLayout();
        ((ISupportInitialize)this.numericLeftGap).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Releases the lazily created owner-draw brushes, if they exist, when the form is disposed.
    /// </summary>
    private void OptionsForm_Disposed(object sender, EventArgs e)
    {
        if (this.backBrush != null)
        {
            this.backBrush.Dispose();
            this.backBrush = null;
        }
        if (this.foreBrush != null)
        {
            this.foreBrush.Dispose();
            this.foreBrush = null;
        }
    }

    /// <summary>
    /// Combo item wrapping a cell style, with a line pen and a fill brush created on first draw and
    /// kept for reuse. ToString is not overridden; the owner-draw handlers supply all the visible
    /// text.
    /// </summary>
    private sealed class PrimaryRow
    {
        public CellStyle2 Source;
        public PenSpec LinePen;
        public CachedColorBrush FillBrush;

        public PrimaryRow(CellStyle2 template)
        {
            Source = template;
            LinePen = null;
            FillBrush = null;
        }
    }

    /// <summary>
    /// Combo item wrapping a pen style, with the sample-line pen created on first draw and reused
    /// afterwards.
    /// </summary>
    private sealed class SecondaryRow
    {
        public PenStyle Source;
        public PenSpec LinePen;

        public SecondaryRow(PenStyle template)
        {
            Source = template;
            LinePen = null;
        }
    }

    /// <summary>
    /// Font list item whose ToString returns the family name. FontFamilyNameOf reads that name
    /// back, and IndexFontFamilyName compares against Family.Name.
    /// </summary>
    public sealed class FontItem
    {
        public FontFamily Family;

        public FontItem(FontFamily family)
        {
            Family = family;
        }

        public override string ToString()
        {
            return Family.Name;
        }
    }

    /// <summary>
    /// Shape combo item holding one head shape; DrawShapeItem renders it and Index and Code match
    /// on it.
    /// </summary>
    public sealed class ShapeItem
    {
        public HeadShape Shape;

        public ShapeItem(HeadShape shape)
        {
            Shape = shape;
        }
    }
}
