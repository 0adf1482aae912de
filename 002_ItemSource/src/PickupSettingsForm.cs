/*
 * Edits a SheetSettings object in a tabbed dialog. The settings cover scale, grid, frame fonts,
 * colours and offsets, header text styles, and two ordered lists of summary and pickup table
 * definitions. The constructor calls LoadSettings, which copies settings and the StyleConfig
 * entries into the controls and wraps each stored table in a SummaryBuilder held by a list box.
 * Edits change the shown builder directly or through its list boxes, which StorePrimaryItems and
 * StoreSecondaryItems copy back before another table is shown or anything is saved. SaveSettings
 * writes every control back, rebuilds both table lists, and calls SaveConfig. The modified flag
 * drives the prompts on closing and assigning, and the updating, loading and initializing flags
 * keep handlers from reacting to changes the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

internal sealed partial class PickupSettingsForm : Form
{
    //=========================================================================
    //
    //              ■項目
    //
    public sealed class ListingRow
    {
        /// <summary>
        /// The cell style this entry stands for. The three colour combo boxes share the same
        /// ListingRow objects, so a pen or brush cached here while one combo is drawn is reused
        /// when another combo draws the same entry.
        /// </summary>
        public StyleConfig.CellStyle2 CellStyle;
        /// <summary>
        /// Created by OnFrameColorDrawItem the first time the entry is painted, then only
        /// recoloured from CellStyle.FillColor on later paints, so a changed style shows without a
        /// new pen being built.
        /// </summary>
        public PenSpec LinePen;
        /// <summary>
        /// Follows the same create-once, recolour-each-paint pattern as LinePen, and is used by
        /// DrawColorItem for the numbered text.
        /// </summary>
        public CachedColorBrush TextBrush;
        /// <summary>
        /// A new row has no cached drawing objects; the draw handlers create them when the row is
        /// first painted.
        /// </summary>
        public ListingRow(StyleConfig.CellStyle2 cellStyle)
        {
            CellStyle = cellStyle;
            LinePen = null;
            TextBrush = null;
        }
    }

    public sealed class TallyRow
    {
        /// <summary>
        /// The pen style whose dash pattern OnLineStyleDrawItem draws for this entry of
        /// lineStyleCombo.
        /// </summary>
        public StyleConfig.PenStyle Style;
        /// <summary>
        /// Built on first paint as a black 3-pixel pen with flat caps; after that, only its dash
        /// pattern is reset on each paint.
        /// </summary>
        public PenSpec LinePen;
        public TallyRow(StyleConfig.PenStyle style)
        {
            Style = style;
            LinePen = null;
        }
    }

    //              ■フォントファミリーをコンボボックス表示用にラップ
    public sealed class FontFamilyItem
    {
        /// <summary>
        /// Wrapped so that the combo box lists the family by name. SaveSettings reads the choice
        /// back through ToString, so the saved font name is exactly Family.Name.
        /// </summary>
        public FontFamily Family;
        public FontFamilyItem(FontFamily family) { Family = family; }
        public override string ToString() { return Family.Name; }
    }
    //=========================================================================

    private const int FontSizeMax = 409;

    /// <summary>
    /// Item names given by the caller and handed to every secondary SummaryBuilder;
    /// primaryItemNames plays the same part for the primary side.
    /// </summary>
    private string[] secondaryItemNames;
    /// <summary>
    /// Re-entry guard. It is set while code changes the secondary table list, name box or kind
    /// radios itself, so their change handlers return instead of storing, reloading or renaming.
    /// </summary>
    private bool secondaryUpdating;
    /// <summary>
    /// Set only while ShowSecondaryTable fills the controls, so the type radios it ticks do not
    /// make ChangeSecondaryType replace the builder that is being shown.
    /// </summary>
    private bool secondaryLoading;
    /// <summary>
    /// The builder shown in the secondary edit panel, kept equal to
    /// secondaryTableList.Items[secondaryIndex]; null when no table is shown.
    /// </summary>
    private SheetSettings.SummaryBuilder secondaryCurrent;
    private string[] primaryItemNames;
    private bool primaryUpdating;
    private bool primaryLoading;
    private SheetSettings.SummaryBuilder primaryCurrent;
    /// <summary>
    /// Edited in place: SaveSettings writes the fields back into this object and then calls its
    /// SaveConfig, and LoadSettings reads from it again after an import.
    /// </summary>
    private SheetSettings settings;
    private StyleConfig style;
    /// <summary>
    /// Pixel width of a resource text in the form font, measured once in LoadSettings.
    /// OnFrameColorDrawItem keeps that much room free at the right of each entry.
    /// </summary>
    private int digitWidth;
    /// <summary>
    /// Created on first use from style.BackgroundColor and then reused for every colour combo
    /// entry.
    /// </summary>
    private SolidBrush backgroundBrush;
    /// <summary>
    /// Brush in the channel-wise complement of the background colour. It is used for the highlight
    /// fill of selected entries and for frame colour text on unselected entries.
    /// </summary>
    private SolidBrush inverseBrush;
    /// <summary>
    /// Unsaved-change flag set by nearly every edit handler. OnCloseClick and OnAssignClick ask
    /// before going on while it is true, and LoadSettings and SaveSettings clear it.
    /// </summary>
    private bool modified;
    /// <summary>
    /// True while LoadSettings copies settings into the controls, so the show-header and colour
    /// check handlers skip their side effects.
    /// </summary>
    private bool initializing;
    /// <summary>
    /// Text a size combo held on entry, or the entry last picked from its list; the Validating
    /// handlers restore it when typed text is rejected. One field serves all three size combos
    /// because each Enter handler reseeds it.
    /// </summary>
    private string previousSizeText;
    private IContainer components = null;
    private GroupBox primaryFrameGroup;
    private CheckBox primaryItalicCheck;
    private Label primarySpacingNoteLabel;
    private NumericUpDown primarySpacingUpDown;
    private NumericUpDown primaryHeightUpDown;
    private NumericUpDown primaryWidthUpDown;
    private Label primaryColorLabel;
    private ComboBox primaryColorCombo;
    private Label primaryFontLabel;
    private ComboBox primaryFontCombo;
    private CheckBox primaryBoldCheck;
    private Label primaryWidthLabel;
    private Label primaryHeightLabel;
    private Label primarySpacingLabel;
    private CheckBox showGridCheck;
    private NumericUpDown scaleUpDown;
    private Label scaleUnitLabel;
    private Label scaleLabel;
    private GroupBox lineGroup;
    private CheckBox autoFitCheck;
    private Label lineStyleLabel;
    private Label frameColorLabel;
    private ComboBox lineStyleCombo;
    private ComboBox frameColorCombo;
    private Button saveButton;
    private Button closeButton;
    private GroupBox secondaryFrameGroup;
    private CheckBox secondaryItalicCheck;
    private Label secondarySpacingNoteLabel;
    private NumericUpDown secondarySpacingUpDown;
    private NumericUpDown secondaryHeightUpDown;
    private NumericUpDown secondaryWidthUpDown;
    private Label secondaryColorLabel;
    private ComboBox secondaryColorCombo;
    private Label secondaryFontLabel;
    private ComboBox secondaryFontCombo;
    private CheckBox secondaryBoldCheck;
    private Label secondaryWidthLabel;
    private Label secondaryHeightLabel;
    private Label secondarySpacingLabel;
    private GroupBox tertiaryFrameGroup;
    private CheckBox tertiaryItalicCheck;
    private Label tertiarySpacingNoteLabel;
    private NumericUpDown tertiarySpacingUpDown;
    private NumericUpDown tertiaryHeightUpDown;
    private NumericUpDown tertiaryWidthUpDown;
    private Label tertiaryColorLabel;
    private ComboBox tertiaryColorCombo;
    private Label tertiaryFontLabel;
    private ComboBox tertiaryFontCombo;
    private CheckBox tertiaryBoldCheck;
    private Label tertiaryWidthLabel;
    private Label tertiaryHeightLabel;
    private Label tertiarySpacingLabel;
    private CheckBox showHeaderCheck;
    private GroupBox headerGroup;
    private CheckBox headerItalicCheck;
    private Label headerFontLabel;
    private ComboBox headerFontCombo;
    private CheckBox headerBoldCheck;
    private GroupBox ruleGroup;
    private CheckBox ruleItalicCheck;
    private Label ruleFontLabel;
    private ComboBox ruleFontCombo;
    private CheckBox ruleBoldCheck;
    private GroupBox boxGroup;
    private CheckBox boxItalicCheck;
    private Label boxFontLabel;
    private ComboBox boxFontCombo;
    private CheckBox boxBoldCheck;
    private Button headerBackColorButton;
    private Button headerForeColorButton;
    private TextBox headerPreviewText;
    private Button ruleBackColorButton;
    private Button ruleForeColorButton;
    private TextBox rulePreviewText;
    private Button boxBackColorButton;
    private Button boxForeColorButton;
    private TextBox boxPreviewText;
    private ColorDialog colorDialog;
    private ComboBox headerSizeCombo;
    private ComboBox ruleSizeCombo;
    private ComboBox boxSizeCombo;
    private CheckBox headerBackColorCheck;
    private CheckBox headerForeColorCheck;
    private CheckBox ruleBackColorCheck;
    private CheckBox ruleForeColorCheck;
    private CheckBox boxBackColorCheck;
    private CheckBox boxForeColorCheck;
    private TabControl mainTabs;
    private TabPage framePage;
    private TabPage headerPage;
    private TabPage primaryTablesPage;
    private TabPage secondaryTablesPage;
    private Panel primaryEditPanel;
    private TextBox primaryNameText;
    private Label primaryNameLabel;
    private RadioButton primarySummaryRadio;
    private RadioButton primaryPickupRadio;
    private Button primaryDownButton;
    private Button primaryUpButton;
    private Button primaryDeleteButton;
    private Button primaryAddButton;
    private ListBox primaryTableList;
    private Label primaryNoteLabel;
    private RadioButton primaryPickupSummaryRadio;
    private Button primaryItemDownButton;
    private Button primaryItemUpButton;
    private ComboBox primaryCandidateCombo;
    private Button primaryItemRemoveButton;
    private Button primaryItemAddButton;
    private ListBox primaryItemList;
    private Panel secondaryEditPanel;
    private TextBox secondaryNameText;
    private Label secondaryNameLabel;
    private RadioButton secondarySummaryRadio;
    private RadioButton secondaryPickupRadio;
    private Button secondaryDownButton;
    private Button secondaryUpButton;
    private Button secondaryDeleteButton;
    private Button secondaryAddButton;
    private ListBox secondaryTableList;
    private Label secondaryNoteLabel;
    private Button secondaryItemDownButton;
    private Button secondaryItemUpButton;
    private ComboBox secondaryCandidateCombo;
    private Button secondaryItemRemoveButton;
    private Button secondaryItemAddButton;
    private ListBox secondaryItemList;
    private TabControl primaryItemTabs;
    private TabPage primaryItemPage;
    private TabPage primaryTallyPage;
    private ComboBox primaryPendingCombo;
    private ListBox primaryTallyList;
    private Button primaryTallyRemoveButton;
    private Button primaryTallyUpButton;
    private Button primaryTallyAddButton;
    private Button primaryTallyDownButton;
    private TabControl secondaryItemTabs;
    private TabPage secondaryItemPage;
    private TabPage secondaryTallyPage;
    private ComboBox secondaryPendingCombo;
    private ListBox secondaryTallyList;
    private Button secondaryTallyRemoveButton;
    private Button secondaryTallyUpButton;
    private Button secondaryTallyAddButton;
    private Button secondaryTallyDownButton;
    private GroupBox primaryKindGroup;
    private RadioButton primaryNoneRadio;
    private RadioButton primarySymbolRadio;
    private RadioButton primaryTextRadio;
    private GroupBox secondaryKindGroup;
    private RadioButton secondarySymbolRadio;
    private RadioButton secondaryTextRadio;
    private RadioButton secondaryNoneRadio;
    private Button assignButton;
    private Label assignLabel;
    /// <summary>
    /// -1 means no secondary table is shown; otherwise it is the list index of secondaryCurrent.
    /// </summary>
    private int secondaryIndex = -1;
    /// <summary>
    /// Same meaning for the primary table list and primaryCurrent.
    /// </summary>
    private int primaryIndex = -1;
    /// <summary>
    /// One entry per cell style from index 1 on, so colour combo index i stands for
    /// style.CellStyles[i + 1].
    /// </summary>
    private List<ListingRow> listingRows = new List<ListingRow>();
    /// <summary>
    /// Same offset-by-one mapping onto style.PenStyles, used by lineStyleCombo.
    /// </summary>
    private List<TallyRow> tallyRows = new List<TallyRow>();

    /// <summary>
    /// Builds the controls only; no settings are loaded, so the fields used by LoadSettings stay
    /// null.
    /// </summary>
    public PickupSettingsForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The four arguments must be stored before LoadSettings runs, because loading reads settings,
    /// style and both name arrays.
    /// </summary>
    public PickupSettingsForm(SheetSettings sheetSettings, StyleConfig styleConfig, string[] primaryNames, string[] secondaryNames) : this()
    {
        settings = sheetSettings;
        style = styleConfig;
        primaryItemNames = primaryNames;
        secondaryItemNames = secondaryNames;
        LoadSettings();
    }

    //-------------------------------------------------------------------------
    //
    //              ■集計表・拾い表情報作成
    //
    //-------------------------------------------------------------------------
    private void LoadSecondaryTables()
    {
        // Fills the secondary table list with one SummaryBuilder per stored table and shows the
        // first one. With no stored tables, the edit panel is blanked and disabled instead.
        try
        {
            // Clearing first also removes the resource strings that InitializeComponent puts into
            // the list. The SelectedIndexChanged this may raise is ignored, because the index is
            // then -1.
            secondaryTableList.Items.Clear();
            // Raised before entries are added, so selecting entry 0 below does not run
            // OnSecondaryTableSelectedIndexChanged; ShowSecondaryTable is called directly instead.
            secondaryUpdating = true;
            foreach (SheetSettings.SummaryTable item in settings.SecondaryTables)
            {
                // The true argument marks the builder as secondary, where the primary side passes
                // false. UpdateSecondaryTables later compares each builder's Source by reference
                // with the stored tables.
                secondaryTableList.Items.Add(new SheetSettings.SummaryBuilder(true, item, secondaryItemNames));
            }
            if (secondaryTableList.Items.Count == 0)
            {
                // Empty case: the index and builder are reset so that later handlers see no
                // current table.
                secondaryIndex = -1;
                secondaryCurrent = null;
                secondaryItemList.Items.Clear();
                secondaryNameText.Text = string.Empty;
                secondaryCandidateCombo.Items.Clear();
                secondaryTableList.Items.Clear();
                secondaryEditPanel.Enabled = false;
                return;
            }
            secondaryTableList.SelectedIndex = 0;
            ShowSecondaryTable();
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //-------------------------------------------------------------------------
    //
    //              ■設定情報更新
    //
    //=================================
    private bool UpdateSecondaryTables()
    {
        // The shown table's list box edits must reach its builder before the builders are turned
        // into tables, or they would be lost from the save.
        StoreSecondaryItems();
        bool result = false;
        // The old list is used only as a queue to match against. Matched entries are removed from
        // its front, so this call consumes it; it is no longer the stored list.
        List<SheetSettings.SummaryTable> previous = settings.SecondaryTables;
        // A fresh list replaces the stored one and receives the tables in the order the list box
        // shows them.
        settings.SecondaryTables = new List<SheetSettings.SummaryTable>(secondaryTableList.Items.Count);
        foreach (Object o in secondaryTableList.Items)
        {
            // Entries that are not builders, such as resource strings left in the list, are
            // skipped.
            if (!(o is SheetSettings.SummaryBuilder builder))
            {
                continue;
            }
            // Matching stops at the first mismatch. Example: previous holds [A, B, C] and the
            // builders' Sources are [A, C]. A matches and is removed, then C differs from B, so
            // result turns true and nothing more is removed from previous.
            if (!result)
            {
                // 削除されているか
                if (previous.Count > 0 && ReferenceEquals(previous[0], builder.Source))
                {
                    previous.RemoveAt(0);
                }
                else
                {
                    result = true;
                }
            }
            // When dru() is true, the builder's existing Source table is kept as it is. Otherwise
            // a new SummaryTable is built from the builder and becomes its Source, which later
            // matching compares against.
            if (builder.dru())
            {
                settings.SecondaryTables.Add(builder.Source);
            }
            else
            {
                // 変更されている
                result = true;
                SheetSettings.SummaryTable table = new SheetSettings.SummaryTable(builder);
                builder.Source = table;
                settings.SecondaryTables.Add(table);
            }
        }
        // True after any mismatch or rebuild, and also whenever tables were left over in the
        // previous list. SaveSettings stores this flag in settings.IsStale.
        return result || previous.Count != 0;
    }

    //              ■拾い設定情報を拾い表情報にセット
    private void StoreSecondaryItems()
    {
        // Copies the two list boxes back into the current builder. ShowSecondaryTable only reads
        // from builders, so this must run before another table is shown or the tables are saved.
        if (secondaryCurrent == null)
        {
            return;
        }
        // The list box order becomes the order of SelectedItems. Only ItemLabel entries count, so
        // resource strings left in the list are dropped.
        secondaryCurrent.SelectedItems.Clear();
        foreach (Object o in secondaryItemList.Items)
        {
            if (!(o is SheetSettings.ItemLabel koumoku))
            {
                continue;
            }
            secondaryCurrent.SelectedItems.Add(koumoku);
        }
        // The tally list box is the source of RemovedItems, in its shown order.
        secondaryCurrent.RemovedItems.Clear();
        foreach (Object o in secondaryTallyList.Items)
        {
            if (!(o is SheetSettings.ItemLabel koumoku))
            {
                continue;
            }
            secondaryCurrent.RemovedItems.Add(koumoku);
        }
    }

    //              ■集計表・拾い表情報から入力欄にセット
    private void ShowSecondaryTable()
    {
        // Needs SelectedIndex to be 0 or more; every caller sets or checks it first. If the
        // selected entry is not a builder, the selection goes back to the last shown table, or,
        // with none shown, the panel is cleared and disabled.
        if (!(secondaryTableList.Items[secondaryTableList.SelectedIndex] is SheetSettings.SummaryBuilder builder))
        {
            if (secondaryIndex < 0)
            {
                secondaryItemList.Items.Clear();
                secondaryNameText.Text = string.Empty;
                secondaryCandidateCombo.Items.Clear();
                secondaryTableList.Items.Clear();
                secondaryEditPanel.Enabled = false;
                return;
            }
            secondaryTableList.SelectedIndex = secondaryIndex;
            return;
        }
        // From here the builder becomes current, and all four item controls are rebuilt from its
        // lists.
        secondaryEditPanel.Enabled = true;
        secondaryCurrent = builder;
        secondaryIndex = secondaryTableList.SelectedIndex;
        // Setting the name raises TextChanged. OnSecondaryNameChanged returns because every caller
        // of this method has secondaryUpdating set.
        secondaryNameText.Text = builder.Name;
        secondaryItemList.Items.Clear();
        secondaryCandidateCombo.Items.Clear();
        secondaryTallyList.Items.Clear();
        secondaryPendingCombo.Items.Clear();
        try
        {
            // Without this flag, the type radios set below would call ChangeSecondaryType, which
            // replaces the builder. The kind radios are held off by secondaryUpdating instead.
            secondaryLoading = true;
            // Every type other than e集計表 shows as the pickup radio.
            switch (secondaryCurrent.Type)
            {
                case SheetSettings.SummaryTable.ELandaniaShuukeiType.e集計表:
                    secondaryPickupRadio.Checked = false;
                    secondarySummaryRadio.Checked = true;
                    break;
                default:
                    secondaryPickupRadio.Checked = true;
                    secondarySummaryRadio.Checked = false;
                    break;
            }
            // A Kind outside the three cases leaves the kind radios as they were.
            switch (secondaryCurrent.Kind)
            {
                case SheetSettings.SummaryTable.ColumnKind.eなし:
                    secondaryNoneRadio.Checked = true;
                    secondaryTextRadio.Checked = false;
                    secondarySymbolRadio.Checked = false;
                    break;
                case SheetSettings.SummaryTable.ColumnKind.e文字:
                    secondaryNoneRadio.Checked = false;
                    secondaryTextRadio.Checked = true;
                    secondarySymbolRadio.Checked = false;
                    break;
                case SheetSettings.SummaryTable.ColumnKind.e記号:
                    secondaryNoneRadio.Checked = false;
                    secondaryTextRadio.Checked = false;
                    secondarySymbolRadio.Checked = true;
                    break;
            }

            // 拾い項目
            if (secondaryCurrent.SelectedItems.Count == 0)
            {
                secondaryItemRemoveButton.Enabled = false;
            }
            else
            {
                secondaryItemRemoveButton.Enabled = true;
                foreach (SheetSettings.ItemLabel ko in secondaryCurrent.SelectedItems)
                {
                    secondaryItemList.Items.Add(ko);
                }
                secondaryItemList.SelectedIndex = 0;
            }

            // 機能項目
            if (secondaryCurrent.CandidateItems.Count == 0)
            {
                secondaryCandidateCombo.Enabled = false;
                secondaryItemAddButton.Enabled = false;
            }
            else
            {
                foreach (SheetSettings.ItemLabel ko in secondaryCurrent.CandidateItems)
                {
                    secondaryCandidateCombo.Items.Add(ko);
                }
                secondaryCandidateCombo.SelectedIndex = 0;
                secondaryCandidateCombo.Enabled = true;
                secondaryItemAddButton.Enabled = true;
            }

            // 集計項目
            if (secondaryCurrent.RemovedItems.Count == 0)
            {
                secondaryTallyRemoveButton.Enabled = false;
            }
            else
            {
                secondaryTallyRemoveButton.Enabled = true;
                foreach (SheetSettings.ItemLabel ko in secondaryCurrent.RemovedItems)
                {
                    secondaryTallyList.Items.Add(ko);
                }
                secondaryTallyList.SelectedIndex = 0;
            }

            // 数値項目
            if (secondaryCurrent.PendingItems.Count == 0)
            {
                secondaryPendingCombo.Enabled = false;
                secondaryTallyAddButton.Enabled = false;
            }
            else
            {
                foreach (SheetSettings.ItemLabel ko in secondaryCurrent.PendingItems)
                {
                    secondaryPendingCombo.Items.Add(ko);
                }
                secondaryPendingCombo.SelectedIndex = 0;
                secondaryPendingCombo.Enabled = true;
                secondaryTallyAddButton.Enabled = true;
            }
        }
        finally
        {
            secondaryLoading = false;
        }
    }
    //-------------------------------------------------------------------------
    //
    //              ■集計表・拾い表リストイベント
    //
    //=================================
    private void OnSecondaryUpClick(object sender, EventArgs e)
    {
        // Moves the shown table up one place by removing and reinserting the same builder. No
        // store is needed, because the builder object and the lists it shows stay the same.
        // Example: with four tables and index 2, the builder is removed, the index becomes 1, and
        // the builder is reinserted and selected there.
        if (secondaryIndex == 0 || secondaryTableList.Items.Count <= 1)
        {
            return;
        }
        try
        {
            // Guards OnSecondaryTableSelectedIndexChanged, which the RemoveAt and the
            // SelectedIndex assignment would otherwise raise.
            secondaryUpdating = true;
            secondaryTableList.SuspendLayout();
            secondaryTableList.Items.RemoveAt(secondaryIndex);
            secondaryIndex--;
            secondaryTableList.Items.Insert(secondaryIndex, secondaryCurrent);
            secondaryTableList.SelectedIndex = secondaryIndex;
            modified = true;
        }
        finally
        {
            secondaryTableList.ResumeLayout(false);
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryDownClick(object sender, EventArgs e)
    {
        // Returns when the shown table is already last. Example: with 3 tables and secondaryIndex
        // 2, 2 + 1 >= 3.
        if (secondaryIndex + 1 >= secondaryTableList.Items.Count)
        {
            return;
        }
        try
        {
            secondaryUpdating = true;
            secondaryTableList.SuspendLayout();
            secondaryTableList.Items.RemoveAt(secondaryIndex);
            secondaryIndex++;
            secondaryTableList.Items.Insert(secondaryIndex, secondaryCurrent);
            secondaryTableList.SelectedIndex = secondaryIndex;
            modified = true;
        }
        finally
        {
            secondaryTableList.ResumeLayout(false);
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryDeleteClick(object sender, EventArgs e)
    {
        // Nothing is deleted while no table is shown.
        if (secondaryIndex < 0)
        {
            return;
        }
        try
        {
            secondaryUpdating = true;
            secondaryTableList.Items.RemoveAt(secondaryIndex);
            // After the removal, the same index points at the following table; if the last table
            // was removed, the index steps back one. Example: with 3 tables, deleting index 2
            // leaves index 1, while deleting index 0 keeps index 0, now the former second table.
            if (secondaryTableList.Items.Count <= secondaryIndex)
            {
                secondaryIndex--;
            }
            // Deleting the only table leaves the index at -1, so the panel is cleared and
            // disabled.
            if (secondaryIndex < 0)
            {
                modified = true;
                secondaryCurrent = null;
                secondaryItemList.Items.Clear();
                secondaryNameText.Text = string.Empty;
                secondaryCandidateCombo.Items.Clear();
                secondaryTableList.Items.Clear();
                secondaryEditPanel.Enabled = false;
                return;
            }
            secondaryTableList.SelectedIndex = secondaryIndex;
            // Reset before ShowSecondaryTable so that nothing refers to the deleted builder when
            // the next table becomes current.
            secondaryIndex = -1;
            secondaryCurrent = null;
            ShowSecondaryTable();
            modified = true;
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryAddClick(object sender, EventArgs e)
    {
        // A new table starts as a pickup table with the symbol kind, as a type change does.
        SheetSettings.SummaryBuilder builder = new SheetSettings.SummaryBuilder(true, StringResourceLoader.LookupString(-622416276), SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表, SheetSettings.SummaryTable.ColumnKind.e記号, secondaryItemNames);
        try
        {
            secondaryUpdating = true;
            // The table shown so far keeps its list edits before the selection moves to the new
            // one.
            StoreSecondaryItems();
            // Items.Add returns the new index, which is then selected. With secondaryUpdating set,
            // the selection handler does nothing, so ShowSecondaryTable is called here.
            secondaryTableList.SelectedIndex = secondaryTableList.Items.Add(builder);
            ShowSecondaryTable();
            modified = true;
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryTableSelectedIndexChanged(object sender, EventArgs e)
    {
        // The edits of the table shown so far go into its builder before the new one is shown.
        if (secondaryUpdating || secondaryTableList.SelectedIndex < 0)
        {
            return;
        }
        try
        {
            // Set before storing and showing, so the name, kind and selection changes they cause
            // do not re-enter these handlers.
            secondaryUpdating = true;
            StoreSecondaryItems();
            ShowSecondaryTable();
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryPickupRadioChanged(object sender, EventArgs e) { ChangeSecondaryType(); }
    private void OnSecondarySummaryRadioChanged(object sender, EventArgs e) { ChangeSecondaryType(); }
    /// <summary>
    /// Runs for every CheckedChanged of either type radio, and rebuilds the shown table from
    /// scratch for whichever type radio is checked at that moment.
    /// </summary>
    private void ChangeSecondaryType()
    {
        // Ticks made by ShowSecondaryTable are ignored.
        if (secondaryLoading)
        {
            return;
        }
        if (secondaryIndex < 0 || secondaryCurrent == null)
        {
            return;
        }
        SheetSettings.SummaryBuilder builder;
        // The new builder gets the resource default name for its type, the e記号 kind and fresh item
        // lists; the old name, kind and item lists are not carried over.
        if (secondaryPickupRadio.Checked)
        {
            builder = new SheetSettings.SummaryBuilder(true, StringResourceLoader.LookupString(-622416276), SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表, SheetSettings.SummaryTable.ColumnKind.e記号, secondaryItemNames);
        }
        else if (secondarySummaryRadio.Checked)
        {
            builder = new SheetSettings.SummaryBuilder(true, StringResourceLoader.LookupString(-622416295), SheetSettings.SummaryTable.ELandaniaShuukeiType.e集計表, SheetSettings.SummaryTable.ColumnKind.e記号, secondaryItemNames);
        }
        else
        {
            return;
        }
        try
        {
            secondaryUpdating = true;
            // Only Source is carried over, so UpdateSecondaryTables still matches this entry by
            // reference with the table it came from.
            builder.Source = secondaryCurrent.Source;
            // Replacing the list entry swaps the builder in place; ShowSecondaryTable then makes
            // it current and loads its lists into the controls.
            secondaryTableList.Items[secondaryIndex] = builder;
            ShowSecondaryTable();
            modified = true;
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryItemUpClick(object sender, EventArgs e)
    {
        // Reorders only the list box; StoreSecondaryItems copies the new order into SelectedItems
        // later. Example: [a, b, c] with b selected becomes [b, a, c], with b still selected.
        if (secondaryItemList.Items.Count <= 1)
        {
            return;
        }
        int index = secondaryItemList.SelectedIndex;
        if (index == 0)
        {
            return;
        }
        try
        {
            secondaryItemList.SuspendLayout();
            object item = secondaryItemList.Items[index];
            secondaryItemList.Items.RemoveAt(index);
            index--;
            secondaryItemList.Items.Insert(index, item);
            secondaryItemList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            secondaryItemList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnSecondaryItemDownClick(object sender, EventArgs e)
    {
        if (secondaryItemList.Items.Count <= 1)
        {
            return;
        }
        int index = secondaryItemList.SelectedIndex;
        // Returns when the selected entry is already the last one.
        if (index + 1 >= secondaryItemList.Items.Count)
        {
            return;
        }
        try
        {
            secondaryItemList.SuspendLayout();
            object item = secondaryItemList.Items[index];
            secondaryItemList.Items.RemoveAt(index);
            index++;
            secondaryItemList.Items.Insert(index, item);
            secondaryItemList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            secondaryItemList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnSecondaryItemAddClick(object sender, EventArgs e)
    {
        if (secondaryCurrent == null)
        {
            return;
        }
        // The combo is refilled from CandidateItems after every change, so its index names the
        // same entry in CandidateItems.
        int index = secondaryCandidateCombo.SelectedIndex;
        if (index < 0 || secondaryCurrent.CandidateItems.Count <= index)
        {
            return;
        }
        // ko is the candidate obtained through ies at that index. It is appended and selected in
        // the item list, and then removed from CandidateItems.
        SheetSettings.ItemLabel ko = secondaryCurrent.CandidateItems.ies(index);
        secondaryItemList.Items.Add(ko);
        secondaryItemList.SelectedIndex = secondaryItemList.Items.Count - 1;
        secondaryCurrent.CandidateItems.Remove(ko);
        secondaryCandidateCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.CandidateItems)
        {
            secondaryCandidateCombo.Items.Add(koumoku);
        }
        // Keeps the combo at the same position, or one back when the last candidate was taken.
        // Example: with 3 candidates, taking index 2 leaves 2 and selects index 1. Taking the only
        // one gives -1, which leaves the combo with no selection.
        if (index >= secondaryCurrent.CandidateItems.Count)
        {
            index--;
        }
        secondaryCandidateCombo.SelectedIndex = index;
        // The item list now has at least one entry, so removal is allowed; adding stays possible
        // only while candidates remain.
        secondaryItemRemoveButton.Enabled = true;
        secondaryItemAddButton.Enabled = (secondaryCurrent.CandidateItems.Count > 0);
        secondaryCandidateCombo.Enabled = (secondaryCurrent.CandidateItems.Count > 0);
        // Only items whose kind is listed by GetDefaultItems for this table type are added to PendingItems
        // here. Other selected items are never offered for the tally list by this path.
        foreach (SheetSettings.ItemSet.EKoumoku kou in SheetSettings.ItemSet.GetDefaultItems(true, secondaryCurrent.Type, false))
        {
            if (ko.Item == kou)
            {
                secondaryCurrent.PendingItems.ieu(ko);
                secondaryPendingCombo.Items.Clear();
                foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.PendingItems)
                {
                    secondaryPendingCombo.Items.Add(koumoku);
                }
                secondaryPendingCombo.Enabled = true;
                // Refilling the combo cleared its selection, so the first pending entry is
                // selected when none is.
                if (secondaryPendingCombo.SelectedIndex >= 0)
                {
                    break;
                }
                secondaryPendingCombo.SelectedIndex = 0;
                break;
            }
        }
        modified = true;
    }
    //=================================
    private void OnSecondaryItemRemoveClick(object sender, EventArgs e)
    {
        // Moves the selected item back to the candidates and also takes it out of the tally side.
        // An item that is no longer selected therefore cannot stay in the pending combo or the
        // tally list.
        if (secondaryCurrent == null)
        {
            return;
        }
        int index = secondaryItemList.SelectedIndex;
        if (index < 0)
        {
            return;
        }
        if (!(secondaryItemList.Items[index] is SheetSettings.ItemLabel ko))
        {
            return;
        }
        // ko goes back into CandidateItems through ieu, and the refilled candidate combo selects
        // the position that iet reports for it.
        secondaryCurrent.CandidateItems.ieu(ko);
        secondaryItemList.Items.RemoveAt(index);
        secondaryCandidateCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.CandidateItems)
        {
            secondaryCandidateCombo.Items.Add(koumoku);
        }
        secondaryCandidateCombo.Enabled = true;
        secondaryCandidateCombo.SelectedIndex = secondaryCurrent.CandidateItems.iet(ko);
        // The item list keeps the same position, or moves to the new last entry. Example: removing
        // c from [a, b, c] leaves [a, b] with b selected. With nothing left, no selection is made.
        if (index >= secondaryItemList.Items.Count)
        {
            index--;
        }
        if (index >= 0)
        {
            secondaryItemList.SelectedIndex = index;
        }
        secondaryItemRemoveButton.Enabled = (secondaryItemList.Items.Count > 0);
        secondaryItemAddButton.Enabled = true;
        // If ko is only waiting in PendingItems, it is removed there. Otherwise one tally list
        // entry that CompareTo reports equal to ko is removed.
        if (secondaryCurrent.PendingItems.Contains(ko))
        {
            secondaryCurrent.PendingItems.Remove(ko);
            int selected = secondaryPendingCombo.SelectedIndex;
            secondaryPendingCombo.Items.Clear();
            foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.PendingItems)
            {
                secondaryPendingCombo.Items.Add(koumoku);
            }
            // The pending combo keeps its old position, or the one before it when that position no
            // longer exists; the selection is read before the refill clears it.
            if (selected < secondaryPendingCombo.Items.Count)
            {
                secondaryPendingCombo.SelectedIndex = selected;
            }
            else
            {
                selected--;
                if (0 <= selected)
                {
                    secondaryPendingCombo.SelectedIndex = selected;
                }
            }
            secondaryPendingCombo.Enabled = (secondaryCurrent.PendingItems.Count > 0);
        }
        else
        {
            // The tally entry is found by CompareTo rather than by position. The loop breaks right
            // after the removal, so the foreach does not go on over a changed collection.
            int selected = secondaryTallyList.SelectedIndex;
            foreach (object item in secondaryTallyList.Items)
            {
                if (!(item is SheetSettings.ItemLabel koumoku))
                {
                    continue;
                }
                if (koumoku.CompareTo(ko) == 0)
                {
                    secondaryTallyList.Items.Remove(item);
                    break;
                }
            }
            // Same position-keeping rule for the tally list as for the pending combo above.
            if (selected < secondaryTallyList.Items.Count)
            {
                secondaryTallyList.SelectedIndex = selected;
            }
            else
            {
                selected--;
                if (0 <= selected)
                {
                    secondaryTallyList.SelectedIndex = selected;
                }
            }
            secondaryTallyRemoveButton.Enabled = (secondaryTallyList.Items.Count > 0);
        }
        modified = true;
    }
    //=================================
    private void OnSecondaryTallyUpClick(object sender, EventArgs e)
    {
        // The same reordering as for the item list, applied to the tally list; the order reaches
        // RemovedItems through StoreSecondaryItems.
        if (secondaryTallyList.Items.Count <= 1)
        {
            return;
        }
        int index = secondaryTallyList.SelectedIndex;
        if (index == 0)
        {
            return;
        }
        try
        {
            secondaryTallyList.SuspendLayout();
            object item = secondaryTallyList.Items[index];
            secondaryTallyList.Items.RemoveAt(index);
            index--;
            secondaryTallyList.Items.Insert(index, item);
            secondaryTallyList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            secondaryTallyList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnSecondaryTallyDownClick(object sender, EventArgs e)
    {
        if (secondaryTallyList.Items.Count <= 1)
        {
            return;
        }
        int index = secondaryTallyList.SelectedIndex;
        // Returns when the selected tally entry is already last.
        if (index + 1 >= secondaryTallyList.Items.Count)
        {
            return;
        }
        try
        {
            secondaryTallyList.SuspendLayout();
            object item = secondaryTallyList.Items[index];
            secondaryTallyList.Items.RemoveAt(index);
            index++;
            secondaryTallyList.Items.Insert(index, item);
            secondaryTallyList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            secondaryTallyList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnSecondaryTallyAddClick(object sender, EventArgs e)
    {
        if (secondaryCurrent == null)
        {
            return;
        }
        // Moves the chosen pending item to the end of the tally list and keeps the pending combo's
        // position with the same step-back rule as OnSecondaryItemAddClick.
        int index = secondaryPendingCombo.SelectedIndex;
        if (index < 0 || secondaryCurrent.PendingItems.Count <= index)
        {
            return;
        }
        // ko is the pending entry obtained through ies at the combo index; the combo and
        // PendingItems share their order because the combo is refilled after each change.
        SheetSettings.ItemLabel ko = secondaryCurrent.PendingItems.ies(index);
        secondaryTallyList.Items.Add(ko);
        secondaryTallyList.SelectedIndex = secondaryTallyList.Items.Count - 1;
        secondaryCurrent.PendingItems.Remove(ko);
        secondaryPendingCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.PendingItems)
        {
            secondaryPendingCombo.Items.Add(koumoku);
        }
        if (index >= secondaryCurrent.PendingItems.Count)
        {
            index--;
        }
        secondaryPendingCombo.SelectedIndex = index;
        secondaryTallyRemoveButton.Enabled = true;
        secondaryTallyAddButton.Enabled = secondaryCurrent.PendingItems.Count > 0;
        secondaryPendingCombo.Enabled = secondaryCurrent.PendingItems.Count > 0;
        modified = true;
    }
    //=================================
    private void OnSecondaryTallyRemoveClick(object sender, EventArgs e)
    {
        if (secondaryCurrent == null)
        {
            return;
        }
        int index = secondaryTallyList.SelectedIndex;
        if (index < 0)
        {
            return;
        }
        if (!(secondaryTallyList.Items[index] is SheetSettings.ItemLabel ko))
        {
            return;
        }
        // The tally item returns to PendingItems through ieu, and the pending combo selects the
        // position iet reports for it. The tally list then keeps its position as the item list
        // does on removal.
        secondaryCurrent.PendingItems.ieu(ko);
        secondaryTallyList.Items.RemoveAt(index);
        secondaryPendingCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in secondaryCurrent.PendingItems)
        {
            secondaryPendingCombo.Items.Add(koumoku);
        }
        secondaryPendingCombo.Enabled = true;
        secondaryPendingCombo.SelectedIndex = secondaryCurrent.PendingItems.iet(ko);
        if (index >= secondaryTallyList.Items.Count)
        {
            index--;
        }
        if (index >= 0)
        {
            secondaryTallyList.SelectedIndex = index;
        }
        secondaryTallyRemoveButton.Enabled = (secondaryTallyList.Items.Count > 0);
        secondaryTallyAddButton.Enabled = true;
        modified = true;
    }
    //=================================
    private void OnSecondaryNameChanged(object sender, EventArgs e)
    {
        // Ignores the TextChanged raised while code sets the box text, as ShowSecondaryTable and
        // the clearing paths do with secondaryUpdating set.
        if (secondaryUpdating || secondaryCurrent == null)
        {
            return;
        }
        try
        {
            secondaryUpdating = true;
            secondaryCurrent.Name = secondaryNameText.Text;
            // Storing the same builder back at its index makes the list box refresh that entry's
            // text from the builder. Reselecting keeps the shown table, and secondaryUpdating
            // keeps the selection handler out.
            secondaryTableList.Items[secondaryIndex] = secondaryCurrent;
            secondaryTableList.SelectedIndex = secondaryIndex;
            modified = true;
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryNoneRadioChanged(object sender, EventArgs e) { ChangeSecondaryKind(); }
    private void OnSecondaryTextRadioChanged(object sender, EventArgs e) { ChangeSecondaryKind(); }
    private void OnSecondarySymbolRadioChanged(object sender, EventArgs e) { ChangeSecondaryKind(); }
    /// <summary>
    /// Sets Kind from the checked kind radio; when neither none nor text is checked, the kind
    /// becomes e記号. Unlike a type change, this keeps the builder and its item lists.
    /// </summary>
    private void ChangeSecondaryKind()
    {
        if (secondaryUpdating || secondaryCurrent == null)
        {
            return;
        }
        try
        {
            secondaryUpdating = true;
            if (secondaryNoneRadio.Checked)
            {
                secondaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.eなし;
            }
            else if (secondaryTextRadio.Checked)
            {
                secondaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.e文字;
            }
            else
            {
                secondaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.e記号;
            }
            modified = true;
        }
        finally
        {
            secondaryUpdating = false;
        }
    }
    //=================================
    private void OnSecondaryItemTabsDrawItem(object sender, DrawItemEventArgs e)
    {
        // Paints the side tabs of the item tab control with text turned vertical by
        // DirectionVertical and centred in the tab.
        TabControl tabs = (TabControl)sender;
        TabPage page = tabs.TabPages[e.Index];
        String text = page.Text;
        StringFormat format = new StringFormat();
        format.FormatFlags = StringFormatFlags.DirectionVertical;
        format.LineAlignment = StringAlignment.Center;
        format.Alignment = StringAlignment.Center;
        format.FormatFlags |= StringFormatFlags.LineLimit;
        Brush back;
        // The second tab takes the tally list's background colour so that it matches that list;
        // other tabs use their page colour.
        if (e.Index == 1)
        {
            back = new SolidBrush(secondaryTallyList.BackColor);
        }
        else
        {
            back = new SolidBrush(page.BackColor);
        }
        e.Graphics.FillRectangle(back, e.Bounds);
        // A new brush is made for each paint, and each one is disposed right after use.
        back.Dispose();
        Brush fore = new SolidBrush(page.ForeColor);
        e.Graphics.DrawString(text, page.Font, fore, e.Bounds, format);
        fore.Dispose();
    }
    //=================================
    private void LoadPrimaryTables()
    {
        // Mirror of LoadSecondaryTables for the primary list, with builders made from false and
        // primaryItemNames.
        try
        {
            primaryTableList.Items.Clear();
            primaryUpdating = true;
            foreach (SheetSettings.SummaryTable item in settings.PrimaryTables)
            {
                primaryTableList.Items.Add(new SheetSettings.SummaryBuilder(false, item, primaryItemNames));
            }
            if (primaryTableList.Items.Count == 0)
            {
                primaryIndex = -1;
                primaryCurrent = null;
                primaryItemList.Items.Clear();
                primaryNameText.Text = string.Empty;
                primaryCandidateCombo.Items.Clear();
                primaryTableList.Items.Clear();
                primaryEditPanel.Enabled = false;
                return;
            }
            primaryTableList.SelectedIndex = 0;
            ShowPrimaryTable();
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //-------------------------------------------------------------------------
    //
    //              ■設定情報更新
    //
    //=================================
    private bool UpdatePrimaryTables()
    {
        // Same reference matching and rebuilding as UpdateSecondaryTables, applied to the primary
        // tables.
        StorePrimaryItems();
        bool result = false;
        List<SheetSettings.SummaryTable> previous = settings.PrimaryTables;
        settings.PrimaryTables = new List<SheetSettings.SummaryTable>(primaryTableList.Items.Count);
        foreach (Object o in primaryTableList.Items)
        {
            if (!(o is SheetSettings.SummaryBuilder builder))
            {
                continue;
            }
            if (!result)
            {
                // 削除されているか
                if (previous.Count > 0 && ReferenceEquals(previous[0], builder.Source))
                {
                    previous.RemoveAt(0);
                }
                else
                {
                    result = true;
                }
            }
            if (builder.dru())
            {
                settings.PrimaryTables.Add(builder.Source);
            }
            else
            {
                // 変更されている
                result = true;
                SheetSettings.SummaryTable table = new SheetSettings.SummaryTable(builder);
                builder.Source = table;
                settings.PrimaryTables.Add(table);
            }
        }
        // True on any order mismatch, rebuilt table, or stored table left unmatched; SaveSettings
        // stores this value in settings.IsLoaded.
        return result || previous.Count != 0;
    }

    //              ■拾い設定情報を拾い表情報にセット
    private void StorePrimaryItems()
    {
        // Same copy-back into the current builder as StoreSecondaryItems, here from the primary
        // list boxes.
        if (primaryCurrent == null)
        {
            return;
        }
        primaryCurrent.SelectedItems.Clear();
        foreach (Object o in primaryItemList.Items)
        {
            if (!(o is SheetSettings.ItemLabel koumoku))
            {
                continue;
            }
            primaryCurrent.SelectedItems.Add(koumoku);
        }
        primaryCurrent.RemovedItems.Clear();
        foreach (Object o in primaryTallyList.Items)
        {
            if (!(o is SheetSettings.ItemLabel koumoku))
            {
                continue;
            }
            primaryCurrent.RemovedItems.Add(koumoku);
        }
    }

    //              ■集計表・拾い表情報から入力欄にセット
    private void ShowPrimaryTable()
    {
        // Same as ShowSecondaryTable, but with a third type radio for e拾い集計表.
        if (!(primaryTableList.Items[primaryTableList.SelectedIndex] is SheetSettings.SummaryBuilder builder))
        {
            if (primaryIndex < 0)
            {
                primaryItemList.Items.Clear();
                primaryNameText.Text = string.Empty;
                primaryCandidateCombo.Items.Clear();
                primaryTableList.Items.Clear();
                primaryEditPanel.Enabled = false;
                return;
            }
            primaryTableList.SelectedIndex = primaryIndex;
            return;
        }
        primaryEditPanel.Enabled = true;
        primaryCurrent = builder;
        primaryIndex = primaryTableList.SelectedIndex;
        primaryNameText.Text = builder.Name;
        primaryItemList.Items.Clear();
        primaryCandidateCombo.Items.Clear();
        primaryTallyList.Items.Clear();
        primaryPendingCombo.Items.Clear();
        try
        {
            primaryLoading = true;
            // e拾い集計表 and e集計表 each have their own radio; every other type shows as pickup.
            switch (primaryCurrent.Type)
            {
                case SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表:
                    primaryPickupRadio.Checked = false;
                    primaryPickupSummaryRadio.Checked = true;
                    primarySummaryRadio.Checked = false;
                    break;
                case SheetSettings.SummaryTable.ELandaniaShuukeiType.e集計表:
                    primaryPickupRadio.Checked = false;
                    primaryPickupSummaryRadio.Checked = false;
                    primarySummaryRadio.Checked = true;
                    break;
                default:
                    primaryPickupRadio.Checked = true;
                    primaryPickupSummaryRadio.Checked = false;
                    primarySummaryRadio.Checked = false;
                    break;
            }
            // Unlike the secondary side, any Kind other than eなし and e文字 ticks the symbol radio.
            switch (primaryCurrent.Kind)
            {
                case SheetSettings.SummaryTable.ColumnKind.eなし:
                    primaryNoneRadio.Checked = true;
                    primaryTextRadio.Checked = false;
                    primarySymbolRadio.Checked = false;
                    break;
                case SheetSettings.SummaryTable.ColumnKind.e文字:
                    primaryNoneRadio.Checked = false;
                    primaryTextRadio.Checked = true;
                    primarySymbolRadio.Checked = false;
                    break;
                default:
                    primaryNoneRadio.Checked = false;
                    primaryTextRadio.Checked = false;
                    primarySymbolRadio.Checked = true;
                    break;
            }

            // 拾い項目
            if (primaryCurrent.SelectedItems.Count == 0)
            {
                primaryItemRemoveButton.Enabled = false;
            }
            else
            {
                primaryItemRemoveButton.Enabled = true;
                foreach (SheetSettings.ItemLabel ko in primaryCurrent.SelectedItems)
                {
                    primaryItemList.Items.Add(ko);
                }
                primaryItemList.SelectedIndex = 0;
            }

            // 機能項目
            if (primaryCurrent.CandidateItems.Count == 0)
            {
                primaryCandidateCombo.Enabled = false;
                primaryItemAddButton.Enabled = false;
            }
            else
            {
                foreach (SheetSettings.ItemLabel ko in primaryCurrent.CandidateItems)
                {
                    primaryCandidateCombo.Items.Add(ko);
                }
                primaryCandidateCombo.SelectedIndex = 0;
                primaryCandidateCombo.Enabled = true;
                primaryItemAddButton.Enabled = true;
            }

            // 集計項目
            if (primaryCurrent.RemovedItems.Count == 0)
            {
                primaryTallyRemoveButton.Enabled = false;
            }
            else
            {
                primaryTallyRemoveButton.Enabled = true;
                foreach (SheetSettings.ItemLabel ko in primaryCurrent.RemovedItems)
                {
                    primaryTallyList.Items.Add(ko);
                }
                primaryTallyList.SelectedIndex = 0;
            }

            // 数値項目
            if (primaryCurrent.PendingItems.Count == 0)
            {
                primaryPendingCombo.Enabled = false;
                primaryTallyAddButton.Enabled = false;
            }
            else
            {
                foreach (SheetSettings.ItemLabel ko in primaryCurrent.PendingItems)
                {
                    primaryPendingCombo.Items.Add(ko);
                }
                primaryPendingCombo.SelectedIndex = 0;
                primaryPendingCombo.Enabled = true;
                primaryTallyAddButton.Enabled = true;
            }
        }
        finally
        {
            primaryLoading = false;
        }
    }
    //-------------------------------------------------------------------------
    //
    //              ■集計表・拾い表リストイベント
    //
    //=================================
    private void OnPrimaryUpClick(object sender, EventArgs e)
    {
        // Same move as OnSecondaryUpClick, applied to primaryCurrent.
        if (primaryIndex == 0 || primaryTableList.Items.Count <= 1)
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            primaryTableList.SuspendLayout();
            primaryTableList.Items.RemoveAt(primaryIndex);
            primaryIndex--;
            primaryTableList.Items.Insert(primaryIndex, primaryCurrent);
            primaryTableList.SelectedIndex = primaryIndex;
            modified = true;
        }
        finally
        {
            primaryTableList.ResumeLayout(false);
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryDownClick(object sender, EventArgs e)
    {
        // Returns when the shown primary table is already last.
        if (primaryIndex + 1 >= primaryTableList.Items.Count)
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            primaryTableList.SuspendLayout();
            primaryTableList.Items.RemoveAt(primaryIndex);
            primaryIndex++;
            primaryTableList.Items.Insert(primaryIndex, primaryCurrent);
            primaryTableList.SelectedIndex = primaryIndex;
            modified = true;
        }
        finally
        {
            primaryTableList.ResumeLayout(false);
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryDeleteClick(object sender, EventArgs e)
    {
        // Same deletion and index step-back as OnSecondaryDeleteClick.
        if (primaryIndex < 0)
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            primaryTableList.Items.RemoveAt(primaryIndex);
            if (primaryTableList.Items.Count <= primaryIndex)
            {
                primaryIndex--;
            }
            if (primaryIndex < 0)
            {
                modified = true;
                primaryCurrent = null;
                primaryItemList.Items.Clear();
                primaryNameText.Text = string.Empty;
                primaryCandidateCombo.Items.Clear();
                primaryTableList.Items.Clear();
                primaryEditPanel.Enabled = false;
                return;
            }
            primaryTableList.SelectedIndex = primaryIndex;
            primaryIndex = -1;
            primaryCurrent = null;
            ShowPrimaryTable();
            modified = true;
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryAddClick(object sender, EventArgs e)
    {
        // A new table starts as a pickup table with the symbol kind, as a type change does.
        SheetSettings.SummaryBuilder builder = new SheetSettings.SummaryBuilder(false, StringResourceLoader.LookupString(-622416276), SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表, SheetSettings.SummaryTable.ColumnKind.e記号, primaryItemNames);
        try
        {
            primaryUpdating = true;
            // Stores the shown table's list edits before the new table is added and shown.
            StorePrimaryItems();
            primaryTableList.SelectedIndex = primaryTableList.Items.Add(builder);
            ShowPrimaryTable();
            modified = true;
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryTableSelectedIndexChanged(object sender, EventArgs e)
    {
        // The edits of the table shown so far go into its builder before the new one is shown.
        if (primaryUpdating || primaryTableList.SelectedIndex < 0)
        {
            return;
        }
        try
        {
            // Guard set before storing and showing, as on the secondary side.
            primaryUpdating = true;
            StorePrimaryItems();
            ShowPrimaryTable();
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryPickupRadioChanged(object sender, EventArgs e) { ChangePrimaryType(); }
    private void OnPrimaryPickupSummaryRadioChanged(object sender, EventArgs e) { ChangePrimaryType(); }
    private void OnPrimarySummaryRadioChanged(object sender, EventArgs e) { ChangePrimaryType(); }
    /// <summary>
    /// Rebuilds the shown primary table for whichever of the three type radios is checked, keeping
    /// only its Source.
    /// </summary>
    private void ChangePrimaryType()
    {
        if (primaryLoading)
        {
            return;
        }
        if (primaryIndex < 0 || primaryCurrent == null)
        {
            return;
        }
        SheetSettings.SummaryBuilder builder;
        if (primaryPickupRadio.Checked)
        {
            builder = new SheetSettings.SummaryBuilder(false, StringResourceLoader.LookupString(-622416276), SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い表, SheetSettings.SummaryTable.ColumnKind.e記号, primaryItemNames);
        }
        else if (primaryPickupSummaryRadio.Checked)
        {
            // The pickup-summary type gets its own resource default name, and it starts with the
            // e記号 kind like the other two types.
            builder = new SheetSettings.SummaryBuilder(false, StringResourceLoader.LookupString(-622416246), SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表, SheetSettings.SummaryTable.ColumnKind.e記号, primaryItemNames);
        }
        else if (primarySummaryRadio.Checked)
        {
            builder = new SheetSettings.SummaryBuilder(false, StringResourceLoader.LookupString(-622416295), SheetSettings.SummaryTable.ELandaniaShuukeiType.e集計表, SheetSettings.SummaryTable.ColumnKind.e記号, primaryItemNames);
        }
        else
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            // Keeping Source lets UpdatePrimaryTables match this entry by reference with its
            // stored table.
            builder.Source = primaryCurrent.Source;
            primaryTableList.Items[primaryIndex] = builder;
            ShowPrimaryTable();
            modified = true;
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryItemUpClick(object sender, EventArgs e)
    {
        // Reorders the primary item list box; the new order is stored by StorePrimaryItems.
        if (primaryItemList.Items.Count <= 1)
        {
            return;
        }
        int index = primaryItemList.SelectedIndex;
        if (index == 0)
        {
            return;
        }
        try
        {
            primaryItemList.SuspendLayout();
            object item = primaryItemList.Items[index];
            primaryItemList.Items.RemoveAt(index);
            index--;
            primaryItemList.Items.Insert(index, item);
            primaryItemList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            primaryItemList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnPrimaryItemDownClick(object sender, EventArgs e)
    {
        // Returns when the selected primary item is last.
        if (primaryItemList.Items.Count <= 1)
        {
            return;
        }
        int index = primaryItemList.SelectedIndex;
        if (index + 1 >= primaryItemList.Items.Count)
        {
            return;
        }
        try
        {
            primaryItemList.SuspendLayout();
            object item = primaryItemList.Items[index];
            primaryItemList.Items.RemoveAt(index);
            index++;
            primaryItemList.Items.Insert(index, item);
            primaryItemList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            primaryItemList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnPrimaryItemAddClick(object sender, EventArgs e)
    {
        if (primaryCurrent == null)
        {
            return;
        }
        // The candidate combo mirrors CandidateItems in order, so the index selects the same entry
        // there.
        int index = primaryCandidateCombo.SelectedIndex;
        if (index < 0 || primaryCurrent.CandidateItems.Count <= index)
        {
            return;
        }
        // ko is obtained through ies at that index, then appended to the item list and removed
        // from the candidates.
        SheetSettings.ItemLabel ko = primaryCurrent.CandidateItems.ies(index);
        primaryItemList.Items.Add(ko);
        primaryItemList.SelectedIndex = primaryItemList.Items.Count - 1;
        primaryCurrent.CandidateItems.Remove(ko);
        primaryCandidateCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.CandidateItems)
        {
            primaryCandidateCombo.Items.Add(koumoku);
        }
        // Same step-back rule: taking the last of 3 candidates leaves the combo on index 1.
        if (index >= primaryCurrent.CandidateItems.Count)
        {
            index--;
        }
        primaryCandidateCombo.SelectedIndex = index;
        primaryItemRemoveButton.Enabled = true;
        primaryItemAddButton.Enabled = (primaryCurrent.CandidateItems.Count > 0);
        primaryCandidateCombo.Enabled = (primaryCurrent.CandidateItems.Count > 0);
        // GetDefaultItems is asked with false for the primary side. Only a selected item whose
        // kind it lists is offered in the pending combo.
        foreach (SheetSettings.ItemSet.EKoumoku kou in SheetSettings.ItemSet.GetDefaultItems(false, primaryCurrent.Type, false))
        {
            if (ko.Item == kou)
            {
                primaryCurrent.PendingItems.ieu(ko);
                primaryPendingCombo.Items.Clear();
                foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.PendingItems)
                {
                    primaryPendingCombo.Items.Add(koumoku);
                }
                primaryPendingCombo.Enabled = true;
                if (primaryPendingCombo.SelectedIndex >= 0)
                {
                    break;
                }
                primaryPendingCombo.SelectedIndex = 0;
                break;
            }
        }
        modified = true;
    }
    //=================================
    private void OnPrimaryItemRemoveClick(object sender, EventArgs e)
    {
        // Returns the selected primary item to the candidates and removes it from the pending
        // combo or the tally list.
        if (primaryCurrent == null)
        {
            return;
        }
        int index = primaryItemList.SelectedIndex;
        if (index < 0)
        {
            return;
        }
        if (!(primaryItemList.Items[index] is SheetSettings.ItemLabel ko))
        {
            return;
        }
        // ko goes back through ieu, and the candidate combo selects the position that iet gives.
        primaryCurrent.CandidateItems.ieu(ko);
        primaryItemList.Items.RemoveAt(index);
        primaryCandidateCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.CandidateItems)
        {
            primaryCandidateCombo.Items.Add(koumoku);
        }
        primaryCandidateCombo.Enabled = true;
        primaryCandidateCombo.SelectedIndex = primaryCurrent.CandidateItems.iet(ko);
        if (index >= primaryItemList.Items.Count)
        {
            index--;
        }
        if (index >= 0)
        {
            primaryItemList.SelectedIndex = index;
        }
        primaryItemRemoveButton.Enabled = (primaryItemList.Items.Count > 0);
        primaryItemAddButton.Enabled = true;
        // A pending-only item is removed from PendingItems; otherwise its equal entry in the tally
        // list is removed.
        if (primaryCurrent.PendingItems.Contains(ko))
        {
            primaryCurrent.PendingItems.Remove(ko);
            int selected = primaryPendingCombo.SelectedIndex;
            primaryPendingCombo.Items.Clear();
            foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.PendingItems)
            {
                primaryPendingCombo.Items.Add(koumoku);
            }
            if (selected < primaryPendingCombo.Items.Count)
            {
                primaryPendingCombo.SelectedIndex = selected;
            }
            else
            {
                selected--;
                if (0 <= selected)
                {
                    primaryPendingCombo.SelectedIndex = selected;
                }
            }
            primaryPendingCombo.Enabled = (primaryCurrent.PendingItems.Count > 0);
        }
        else
        {
            int selected = primaryTallyList.SelectedIndex;
            // Finds the tally entry by CompareTo and stops at the first match.
            foreach (object item in primaryTallyList.Items)
            {
                if (!(item is SheetSettings.ItemLabel koumoku))
                {
                    continue;
                }
                if (koumoku.CompareTo(ko) == 0)
                {
                    primaryTallyList.Items.Remove(item);
                    break;
                }
            }
            if (selected < primaryTallyList.Items.Count)
            {
                primaryTallyList.SelectedIndex = selected;
            }
            else
            {
                selected--;
                if (0 <= selected)
                {
                    primaryTallyList.SelectedIndex = selected;
                }
            }
            primaryTallyRemoveButton.Enabled = (primaryTallyList.Items.Count > 0);
        }
        modified = true;
    }
    //=================================
    private void OnPrimaryTallyUpClick(object sender, EventArgs e)
    {
        // Same tally reordering as on the secondary side.
        if (primaryTallyList.Items.Count <= 1)
        {
            return;
        }
        int index = primaryTallyList.SelectedIndex;
        if (index == 0)
        {
            return;
        }
        try
        {
            primaryTallyList.SuspendLayout();
            object item = primaryTallyList.Items[index];
            primaryTallyList.Items.RemoveAt(index);
            index--;
            primaryTallyList.Items.Insert(index, item);
            primaryTallyList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            primaryTallyList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnPrimaryTallyDownClick(object sender, EventArgs e)
    {
        // Returns when the selected tally entry is last.
        if (primaryTallyList.Items.Count <= 1)
        {
            return;
        }
        int index = primaryTallyList.SelectedIndex;
        if (index + 1 >= primaryTallyList.Items.Count)
        {
            return;
        }
        try
        {
            primaryTallyList.SuspendLayout();
            object item = primaryTallyList.Items[index];
            primaryTallyList.Items.RemoveAt(index);
            index++;
            primaryTallyList.Items.Insert(index, item);
            primaryTallyList.SelectedIndex = index;
            modified = true;
        }
        finally
        {
            primaryTallyList.ResumeLayout(false);
        }
    }
    //=================================
    private void OnPrimaryTallyAddClick(object sender, EventArgs e)
    {
        if (primaryCurrent == null)
        {
            return;
        }
        // Moves the chosen pending item to the end of the primary tally list.
        int index = primaryPendingCombo.SelectedIndex;
        if (index < 0 || primaryCurrent.PendingItems.Count <= index)
        {
            return;
        }
        SheetSettings.ItemLabel ko = primaryCurrent.PendingItems.ies(index);
        primaryTallyList.Items.Add(ko);
        primaryTallyList.SelectedIndex = primaryTallyList.Items.Count - 1;
        primaryCurrent.PendingItems.Remove(ko);
        primaryPendingCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.PendingItems)
        {
            primaryPendingCombo.Items.Add(koumoku);
        }
        // Example: with 2 pending items, taking index 1 leaves 1 and selects index 0.
        if (index >= primaryCurrent.PendingItems.Count)
        {
            index--;
        }
        primaryPendingCombo.SelectedIndex = index;
        primaryTallyRemoveButton.Enabled = true;
        primaryTallyAddButton.Enabled = primaryCurrent.PendingItems.Count > 0;
        primaryPendingCombo.Enabled = primaryCurrent.PendingItems.Count > 0;
        modified = true;
    }
    //=================================
    private void OnPrimaryTallyRemoveClick(object sender, EventArgs e)
    {
        if (primaryCurrent == null)
        {
            return;
        }
        int index = primaryTallyList.SelectedIndex;
        if (index < 0)
        {
            return;
        }
        if (!(primaryTallyList.Items[index] is SheetSettings.ItemLabel ko))
        {
            return;
        }
        // The removed tally item goes back into PendingItems through ieu and is selected in the
        // refilled combo at the position iet gives.
        primaryCurrent.PendingItems.ieu(ko);
        primaryTallyList.Items.RemoveAt(index);
        primaryPendingCombo.Items.Clear();
        foreach (SheetSettings.ItemLabel koumoku in primaryCurrent.PendingItems)
        {
            primaryPendingCombo.Items.Add(koumoku);
        }
        primaryPendingCombo.Enabled = true;
        primaryPendingCombo.SelectedIndex = primaryCurrent.PendingItems.iet(ko);
        if (index >= primaryTallyList.Items.Count)
        {
            index--;
        }
        if (index >= 0)
        {
            primaryTallyList.SelectedIndex = index;
        }
        primaryTallyRemoveButton.Enabled = (primaryTallyList.Items.Count > 0);
        primaryTallyAddButton.Enabled = true;
        modified = true;
    }
    //=================================
    private void OnPrimaryNameChanged(object sender, EventArgs e)
    {
        // Ignores text set by code while primaryUpdating is true.
        if (primaryUpdating || primaryCurrent == null)
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            primaryCurrent.Name = primaryNameText.Text;
            // Reassigning the same builder refreshes its text in the list, and reselecting keeps
            // it shown.
            primaryTableList.Items[primaryIndex] = primaryCurrent;
            primaryTableList.SelectedIndex = primaryIndex;
            modified = true;
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryNoneRadioChanged(object sender, EventArgs e) { ChangePrimaryKind(); }
    private void OnPrimaryTextRadioChanged(object sender, EventArgs e) { ChangePrimaryKind(); }
    private void OnPrimarySymbolRadioChanged(object sender, EventArgs e) { ChangePrimaryKind(); }
    /// <summary>
    /// Sets the primary Kind from the checked radio, with e記号 when neither none nor text is
    /// checked.
    /// </summary>
    private void ChangePrimaryKind()
    {
        if (primaryUpdating || primaryCurrent == null)
        {
            return;
        }
        try
        {
            primaryUpdating = true;
            if (primaryNoneRadio.Checked)
            {
                primaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.eなし;
            }
            else if (primaryTextRadio.Checked)
            {
                primaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.e文字;
            }
            else
            {
                primaryCurrent.Kind = SheetSettings.SummaryTable.ColumnKind.e記号;
            }
            modified = true;
        }
        finally
        {
            primaryUpdating = false;
        }
    }
    //=================================
    private void OnPrimaryItemTabsDrawItem(object sender, DrawItemEventArgs e)
    {
        // Same vertical tab painting as OnSecondaryItemTabsDrawItem.
        TabControl tabs = (TabControl)sender;
        TabPage page = tabs.TabPages[e.Index];
        String text = page.Text;
        StringFormat format = new StringFormat();
        format.FormatFlags = StringFormatFlags.DirectionVertical;
        format.LineAlignment = StringAlignment.Center;
        format.Alignment = StringAlignment.Center;
        format.FormatFlags |= StringFormatFlags.LineLimit;
        Brush back;
        // The second tab matches the primary tally list's background.
        if (e.Index == 1)
        {
            back = new SolidBrush(primaryTallyList.BackColor);
        }
        else
        {
            back = new SolidBrush(page.BackColor);
        }
        e.Graphics.FillRectangle(back, e.Bounds);
        back.Dispose();
        Brush fore = new SolidBrush(page.ForeColor);
        e.Graphics.DrawString(text, page.Font, fore, e.Bounds, format);
        fore.Dispose();
    }
    //-------------------------------------------------------------------------
    //
    //              ■設定の読み込み
    private void LoadSettings()
    {
        //              ● 数字の幅
        using (Graphics g = CreateGraphics())
        {
            // Measured once so that the draw handlers need not measure it for each entry; the
            // using block releases the Graphics right away.
            Size size = TextRenderer.MeasureText(g, StringResourceLoader.LookupString(-622454394), Font);
            digitWidth = size.Width;
        }
        try
        {
            //              ● データ
            initializing = true;
            // NumericUpDown throws when Value is set outside its range. scaleUpDown keeps its
            // default maximum of 100 with a minimum of 1, so ScalePercent must lie between 1 and
            // 100.
            scaleUpDown.Value = settings.ScalePercent;
            showGridCheck.Checked = settings.ShowGrid;
            listingRows.Clear();
            // Capacity is raised ahead so the loop adds without regrowing; the count is one less
            // than CellStyles because entry 0 is skipped.
            if (listingRows.Capacity < style.CellStyles.Count - 1)
            {
                listingRows.Capacity = style.CellStyles.Count - 1;
            }
            // Starts at 1, so CellStyles[0] gets no entry; this is why the stored indexes below
            // are 1-based.
            for (int i = 1; i < style.CellStyles.Count; i++)
            {
                listingRows.Add(new ListingRow(style.CellStyles[i]));
            }
            // The three colour combos share one array of the same ListingRow objects, so they list
            // the same entries and share cached pens and brushes.
            ListingRow[] listingArray = listingRows.ToArray();
            frameColorCombo.Items.Clear();
            frameColorCombo.Items.AddRange(listingArray);
            primaryColorCombo.Items.Clear();
            primaryColorCombo.Items.AddRange(listingArray);
            secondaryColorCombo.Items.Clear();
            secondaryColorCombo.Items.AddRange(listingArray);
            tallyRows.Clear();
            if (tallyRows.Capacity < style.PenStyles.Count - 1)
            {
                tallyRows.Capacity = style.PenStyles.Count - 1;
            }
            for (int i = 1; i < style.PenStyles.Count; i++)
            {
                tallyRows.Add(new TallyRow(style.PenStyles[i]));
            }
            TallyRow[] tallyArray = tallyRows.ToArray();
            lineStyleCombo.Items.Clear();
            lineStyleCombo.Items.AddRange(tallyArray);
            primaryFontCombo.Items.Clear();
            secondaryFontCombo.Items.Clear();
            headerFontCombo.Items.Clear();
            ruleFontCombo.Items.Clear();
            // InstalledFontCollection lists the fonts installed on the machine; families without a
            // regular style are left out of all four combos.
            InstalledFontCollection fonts = new InstalledFontCollection();
            FontFamily[] families = fonts.Families;
            int primaryFont = -1;
            int secondaryFont = -1;
            int headerFont = -1;
            int ruleFont = -1;
            foreach (FontFamily family in families)
            {
                if (!family.IsStyleAvailable(FontStyle.Regular))
                {
                    continue;
                }
                // Each combo gets its own wrapper, but all four receive them in the same order, so
                // an index counted on primaryFontCombo is valid for the others too.
                primaryFontCombo.Items.Add(new FontFamilyItem(family));
                secondaryFontCombo.Items.Add(new FontFamilyItem(family));
                headerFontCombo.Items.Add(new FontFamilyItem(family));
                ruleFontCombo.Items.Add(new FontFamilyItem(family));
                // Name matching stops once all four saved fonts have been found. String.Compare
                // here is case-sensitive, so a name that differs only in case does not match.
                if (primaryFont < 0 || secondaryFont < 0 || headerFont < 0 || ruleFont < 0)
                {
                    if (String.Compare(family.Name, settings.PrimaryOptions.Text) == 0)
                    {
                        primaryFont = primaryFontCombo.Items.Count - 1;
                    }
                    if (String.Compare(family.Name, settings.SecondaryOptions.Text) == 0)
                    {
                        secondaryFont = primaryFontCombo.Items.Count - 1;
                    }
                    if (String.Compare(family.Name, settings.HeaderStyle.FontName) == 0)
                    {
                        headerFont = primaryFontCombo.Items.Count - 1;
                    }
                    if (String.Compare(family.Name, settings.SecondaryHeaderStyle.FontName) == 0)
                    {
                        ruleFont = primaryFontCombo.Items.Count - 1;
                    }
                }
            }
            // A saved font that is not installed, or that lacks a regular style, falls back to the
            // first listed family.
            if (primaryFont < 0)
            {
                primaryFont = 0;
            }
            if (secondaryFont < 0)
            {
                secondaryFont = 0;
            }
            if (headerFont < 0)
            {
                headerFont = 0;
            }
            if (ruleFont < 0)
            {
                ruleFont = 0;
            }
            List<StyleConfig.CellStyle2> cellStyles = style.CellStyles;
            // SheetCount is a 1-based index into CellStyles, valid from 1 to CellStyles.Count - 1,
            // and maps to combo index SheetCount - 1. Example: SheetCount 3 selects combo entry 2,
            // the row for CellStyles[3]. Any other value selects entry 0.
            if (1 <= settings.SheetCount && settings.SheetCount < cellStyles.Count)
            {
                frameColorCombo.SelectedIndex = settings.SheetCount - 1;
            }
            else
            {
                frameColorCombo.SelectedIndex = 0;
            }
            // PrimaryOptions.Size uses the same 1-based mapping for the primary colour combo, and
            // SecondaryOptions.Size does so for the secondary one.
            if (1 <= settings.PrimaryOptions.Size && settings.PrimaryOptions.Size < cellStyles.Count)
            {
                primaryColorCombo.SelectedIndex = settings.PrimaryOptions.Size - 1;
            }
            else
            {
                primaryColorCombo.SelectedIndex = 0;
            }
            if (1 <= settings.SecondaryOptions.Size && settings.SecondaryOptions.Size < cellStyles.Count)
            {
                secondaryColorCombo.SelectedIndex = settings.SecondaryOptions.Size - 1;
            }
            else
            {
                secondaryColorCombo.SelectedIndex = 0;
            }
            List<StyleConfig.PenStyle> penStyles = style.PenStyles;
            // PageCount is the 1-based index into PenStyles for the line style combo, with the
            // same fallback to entry 0.
            if (1 <= settings.PageCount && settings.PageCount < penStyles.Count)
            {
                lineStyleCombo.SelectedIndex = settings.PageCount - 1;
            }
            else
            {
                lineStyleCombo.SelectedIndex = 0;
            }
            autoFitCheck.Checked = settings.AutoFit;
            primaryFontCombo.SelectedIndex = primaryFont;
            primaryBoldCheck.Checked = settings.PrimaryOptions.IsBold;
            primaryItalicCheck.Checked = settings.PrimaryOptions.IsItalic;
            // These values must lie within the ranges InitializeComponent sets: 0.01 to 99.99 for
            // width and height, and 0 to 99.99 for spacing. NumericUpDown throws for a value
            // outside them.
            primaryWidthUpDown.Value = settings.PrimaryOptions.OffsetX;
            primaryHeightUpDown.Value = settings.PrimaryOptions.OffsetY;
            primarySpacingUpDown.Value = settings.PrimaryOptions.Width;
            secondaryFontCombo.SelectedIndex = secondaryFont;
            secondaryBoldCheck.Checked = settings.SecondaryOptions.IsBold;
            secondaryItalicCheck.Checked = settings.SecondaryOptions.IsItalic;
            secondaryWidthUpDown.Value = settings.SecondaryOptions.OffsetX;
            secondaryHeightUpDown.Value = settings.SecondaryOptions.OffsetY;
            secondarySpacingUpDown.Value = settings.SecondaryOptions.Width;
            headerFontCombo.SelectedIndex = headerFont;
            // The size text is written as it is and not checked against 1 to FontSizeMax here;
            // only saving and validation check it.
            headerSizeCombo.Text = settings.HeaderStyle.FontSize.ToString();
            headerBoldCheck.Checked = settings.HeaderStyle.IsBold;
            headerItalicCheck.Checked = settings.HeaderStyle.IsItalic;
            // Color.Empty means no custom colour: the check box is unticked, the preview shows the
            // system colour, and SaveSettings writes Color.Empty again while the box stays
            // unticked.
            if (settings.HeaderStyle.ForeColor.IsEmpty)
            {
                headerForeColorCheck.Checked = false;
                headerPreviewText.ForeColor = SystemColors.WindowText;
            }
            else
            {
                headerForeColorCheck.Checked = true;
                headerPreviewText.ForeColor = settings.HeaderStyle.ForeColor;
            }
            if (settings.HeaderStyle.BackColor.IsEmpty)
            {
                headerBackColorCheck.Checked = false;
                headerPreviewText.BackColor = SystemColors.Window;
            }
            else
            {
                headerBackColorCheck.Checked = true;
                headerPreviewText.BackColor = settings.HeaderStyle.BackColor;
            }
            ruleFontCombo.SelectedIndex = ruleFont;
            ruleSizeCombo.Text = settings.SecondaryHeaderStyle.FontSize.ToString();
            ruleBoldCheck.Checked = settings.SecondaryHeaderStyle.IsBold;
            ruleItalicCheck.Checked = settings.SecondaryHeaderStyle.IsItalic;
            if (settings.SecondaryHeaderStyle.ForeColor.IsEmpty)
            {
                ruleForeColorCheck.Checked = false;
                rulePreviewText.ForeColor = SystemColors.WindowText;
            }
            else
            {
                ruleForeColorCheck.Checked = true;
                rulePreviewText.ForeColor = settings.SecondaryHeaderStyle.ForeColor;
            }
            if (settings.SecondaryHeaderStyle.BackColor.IsEmpty)
            {
                ruleBackColorCheck.Checked = false;
                rulePreviewText.BackColor = SystemColors.Window;
            }
            else
            {
                ruleBackColorCheck.Checked = true;
                rulePreviewText.BackColor = settings.SecondaryHeaderStyle.BackColor;
            }
            // Both groups are enabled here directly because OnShowHeaderChanged returns while
            // initializing is set.
            showHeaderCheck.Checked = settings.ShowHeader;
            headerGroup.Enabled = settings.ShowHeader;
            ruleGroup.Enabled = settings.ShowHeader;
            // The tables load last. Both loaders rebuild their builders from settings, so a reload
            // after an import drops table edits that were not saved.
            LoadPrimaryTables();
            LoadSecondaryTables();
        }
        finally
        {
            initializing = false;
        }
        // Cleared after the finally block because the plain change handlers, which do not check
        // initializing, set modified while the controls were being filled.
        modified = false;
    }

    //              ■入力内容を保存
    private void SaveSettings()
    {
        // IsModified is set only when the scale actually changes.
        int scale = (int)scaleUpDown.Value;
        if (settings.ScalePercent != scale)
        {
            settings.ScalePercent = scale;
            settings.IsModified = true;
        }
        // Both update calls replace the stored table lists. Their results flag whether the order
        // or content differs from before.
        settings.IsLoaded = UpdatePrimaryTables();
        settings.IsStale = UpdateSecondaryTables();
        settings.ShowGrid = showGridCheck.Checked;
        //              ●コンボボックスの入れ直し
        List<StyleConfig.CellStyle2> cellStyles = style.CellStyles;
        // Combo index i is written back as i + 1, the inverse of the mapping in LoadSettings. An
        // index of -1 or one outside the listing leaves the stored value unchanged.
        if (0 <= frameColorCombo.SelectedIndex)
        {
            if (frameColorCombo.SelectedIndex < cellStyles.Count - 1)
            {
                settings.SheetCount = frameColorCombo.SelectedIndex + 1;
            }
        }
        if (0 <= primaryColorCombo.SelectedIndex)
        {
            if (primaryColorCombo.SelectedIndex < cellStyles.Count - 1)
            {
                settings.PrimaryOptions.Size = primaryColorCombo.SelectedIndex + 1;
            }
        }
        if (0 <= secondaryColorCombo.SelectedIndex)
        {
            if (secondaryColorCombo.SelectedIndex < cellStyles.Count - 1)
            {
                settings.SecondaryOptions.Size = secondaryColorCombo.SelectedIndex + 1;
            }
        }
        List<StyleConfig.PenStyle> penStyles = style.PenStyles;
        if (0 <= lineStyleCombo.SelectedIndex)
        {
            if (lineStyleCombo.SelectedIndex < penStyles.Count - 1)
            {
                settings.PageCount = lineStyleCombo.SelectedIndex + 1;
            }
        }
        settings.AutoFit = autoFitCheck.Checked;
        // The saved name is the FontFamilyItem text, which is Family.Name; the same holds for the
        // other three font combos.
        if (0 <= primaryFontCombo.SelectedIndex)
        {
            if (primaryFontCombo.SelectedIndex < primaryFontCombo.Items.Count)
            {
                settings.PrimaryOptions.Text = primaryFontCombo.Items[primaryFontCombo.SelectedIndex].ToString();
            }
        }
        settings.PrimaryOptions.IsBold = primaryBoldCheck.Checked;
        settings.PrimaryOptions.IsItalic = primaryItalicCheck.Checked;
        settings.PrimaryOptions.OffsetX = primaryWidthUpDown.Value;
        settings.PrimaryOptions.OffsetY = primaryHeightUpDown.Value;
        settings.PrimaryOptions.Width = primarySpacingUpDown.Value;
        if (0 <= secondaryFontCombo.SelectedIndex)
        {
            if (secondaryFontCombo.SelectedIndex < secondaryFontCombo.Items.Count)
            {
                settings.SecondaryOptions.Text = secondaryFontCombo.Items[secondaryFontCombo.SelectedIndex].ToString();
            }
        }
        settings.SecondaryOptions.IsBold = secondaryBoldCheck.Checked;
        settings.SecondaryOptions.IsItalic = secondaryItalicCheck.Checked;
        settings.SecondaryOptions.OffsetX = secondaryWidthUpDown.Value;
        settings.SecondaryOptions.OffsetY = secondaryHeightUpDown.Value;
        settings.SecondaryOptions.Width = secondarySpacingUpDown.Value;
        if (0 <= headerFontCombo.SelectedIndex)
        {
            if (headerFontCombo.SelectedIndex < headerFontCombo.Items.Count)
            {
                settings.HeaderStyle.FontName = headerFontCombo.Items[headerFontCombo.SelectedIndex].ToString();
            }
        }
        int size;
        // A size is kept only when it parses as an integer from 1 to FontSizeMax (409); otherwise
        // the stored size stays. Example: 12 is saved, while 0, 410 or 12.5 leave the old size.
        if (int.TryParse(headerSizeCombo.Text, out size) && 1 <= size && size <= FontSizeMax)
        {
            settings.HeaderStyle.FontSize = size;
        }
        settings.HeaderStyle.IsBold = headerBoldCheck.Checked;
        settings.HeaderStyle.IsItalic = headerItalicCheck.Checked;
        // With the check box ticked, the preview's colour is saved; unticked saves Color.Empty.
        if (headerForeColorCheck.Checked)
        {
            settings.HeaderStyle.ForeColor = headerPreviewText.ForeColor;
        }
        else
        {
            settings.HeaderStyle.ForeColor = Color.Empty;
        }
        if (headerBackColorCheck.Checked)
        {
            settings.HeaderStyle.BackColor = headerPreviewText.BackColor;
        }
        else
        {
            settings.HeaderStyle.BackColor = Color.Empty;
        }
        if (0 <= ruleFontCombo.SelectedIndex)
        {
            if (ruleFontCombo.SelectedIndex < ruleFontCombo.Items.Count)
            {
                settings.SecondaryHeaderStyle.FontName = ruleFontCombo.Items[ruleFontCombo.SelectedIndex].ToString();
            }
        }
        if (int.TryParse(ruleSizeCombo.Text, out size) && 1 <= size && size <= FontSizeMax)
        {
            settings.SecondaryHeaderStyle.FontSize = size;
        }
        settings.SecondaryHeaderStyle.IsBold = ruleBoldCheck.Checked;
        settings.SecondaryHeaderStyle.IsItalic = ruleItalicCheck.Checked;
        if (ruleForeColorCheck.Checked)
        {
            settings.SecondaryHeaderStyle.ForeColor = rulePreviewText.ForeColor;
        }
        else
        {
            settings.SecondaryHeaderStyle.ForeColor = Color.Empty;
        }
        if (ruleBackColorCheck.Checked)
        {
            settings.SecondaryHeaderStyle.BackColor = rulePreviewText.BackColor;
        }
        else
        {
            settings.SecondaryHeaderStyle.BackColor = Color.Empty;
        }
        settings.ShowHeader = showHeaderCheck.Checked;
        // SaveConfig is called only after every field has been written to settings.
        settings.SaveConfig(true);
        modified = false;
        // Resets the size tracking to the same resource text as the fifth entry of each size
        // combo.
        previousSizeText = StringResourceLoader.LookupString(-622418145);
    }
    //=================================
    private void OnSaveClick(object sender, EventArgs e) { SaveSettings(); }
    //=================================
    //
    //              ■閉じる
    private void OnCloseClick(object sender, EventArgs e)
    {
        // Yes saves and then closes, No closes without saving, and Cancel or dismissing the
        // message box keeps the form open.
        if (modified)
        {
            DialogResult result = MessageBox.Show(StringResourceLoader.LookupString(-622454641), StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                SaveSettings();
            }
            else if (result != DialogResult.No)
            {
                return;
            }
        }
        Close();
    }
    //=================================
    //
    //              ■コンボボックスの描画
    //
    //=================================
    private void OnPrimaryColorDrawItem(object sender, DrawItemEventArgs e) { DrawColorItem(e); }
    //=================================
    private void OnSecondaryColorDrawItem(object sender, DrawItemEventArgs e) { DrawColorItem(e); }
    //=================================
    private void OnTertiaryColorDrawItem(object sender, DrawItemEventArgs e) { DrawColorItem(e); }
    /// <summary>
    /// Shared owner-draw handler for the primary, secondary and tertiary colour combos. Each entry
    /// shows a number text in the fill colour of its cell style.
    /// </summary>
    private void DrawColorItem(DrawItemEventArgs e)
    {
        int index = e.Index;
        if (backgroundBrush is null)
        {
            backgroundBrush = new SolidBrush(style.BackgroundColor);
        }
        if (inverseBrush is null)
        {
            // The inverse complements each 8-bit channel, since ~c & 255 equals 255 - c. Example:
            // (30, 144, 200) gives (225, 111, 55). Alpha is left at the FromArgb default of 255.
            inverseBrush = new SolidBrush(Color.FromArgb(~style.BackgroundColor.R & 255, ~style.BackgroundColor.G & 255, ~style.BackgroundColor.B & 255));
        }
        // The highlight fill applies to a selected entry in the drop-down list, not to the closed
        // combo's edit area, which keeps the plain background.
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            e.Graphics.FillRectangle(inverseBrush, e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
        }
        // A negative index is drawn for the edit area when nothing is selected; only the
        // background is painted then.
        if (index < 0)
        {
            return;
        }
        ListingRow row = listingRows[index];
        // Entries are numbered from 1, matching the 1-based values stored in settings.
        string text = String.Format(StringResourceLoader.LookupString(-622454577), index + 1);
        if (row.TextBrush is null)
        {
            row.TextBrush = new CachedColorBrush(row.CellStyle.FillColor);
        }
        else
        {
            // The cached brush is recoloured on every paint so that it follows the current fill
            // colour.
            row.TextBrush.TintColor = row.CellStyle.FillColor;
        }
        e.Graphics.DrawString(text, Font, row.TextBrush.GetBrush(), e.Bounds);
    }
    //=================================
    private void OnFrameColorDrawItem(object sender, DrawItemEventArgs e)
    {
        // Draws each frameColorCombo entry as a number text on the left, a 3-pixel line in the
        // cell style's fill colour in the middle, and a resource text built around cel() on the
        // right.
        int index = e.Index;
        if (backgroundBrush is null)
        {
            backgroundBrush = new SolidBrush(style.BackgroundColor);
        }
        if (inverseBrush is null)
        {
            inverseBrush = new SolidBrush(Color.FromArgb(~style.BackgroundColor.R & 255, ~style.BackgroundColor.G & 255, ~style.BackgroundColor.B & 255));
        }
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            e.Graphics.FillRectangle(inverseBrush, e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
        }
        if (index < 0)
        {
            return;
        }
        ListingRow row = listingRows[index];
        string text = String.Format(StringResourceLoader.LookupString(-622454554), index + 1);
        Size textSize = TextRenderer.MeasureText(e.Graphics, text, Font);
        Rectangle bounds = e.Bounds;
        // The room after the right-hand reserve gives the line space. Example: bounds width 139
        // and digitWidth 10 give width 123 and right 125. A 40-pixel text leaves 81, and the line
        // box starts at x 44, shrinks to 75 and moves to x 47, so the line runs from 47 to 122 at
        // mid-height.
        int width = bounds.Width - 4 - digitWidth - 2;
        int right = width + 2;
        width -= textSize.Width + 2;
        if (width > 0)
        {
            Rectangle lineRect = new Rectangle(textSize.Width + 4, e.Bounds.Top + 2, width, e.Bounds.Height - 4);
            lineRect.Width -= 6;
            if (lineRect.Width > 0)
            {
                if (row.LinePen is null)
                {
                    row.LinePen = new PenSpec(row.CellStyle.FillColor, 3f);
                }
                else
                {
                    row.LinePen.Color = row.CellStyle.FillColor;
                }
                lineRect.X += 3;
                lineRect.Y += lineRect.Height / 2;
                e.Graphics.DrawLine(row.LinePen.GetCachedPen(), lineRect.Location, new Point(lineRect.Right, lineRect.Top));
            }
        }
        Brush textBrush;
        // The text brush is the opposite of the fill: the background colour on a highlighted entry
        // and the inverse colour otherwise, so the text contrasts with what was painted behind it.
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            textBrush = backgroundBrush;
        }
        else
        {
            textBrush = inverseBrush;
        }
        Rectangle textRect = new Rectangle(2, e.Bounds.Top + 2, textSize.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, Font, textBrush, textRect);
        textRect = new Rectangle(right, e.Bounds.Top + 2, e.Bounds.Width - right - 2, e.Bounds.Height - 4);
        e.Graphics.DrawString(StringResourceLoader.LookupString(-622454541) + row.CellStyle.cel().ToString() + StringResourceLoader.LookupString(-622454533), Font, textBrush, textRect);
    }
    //=================================
    private void OnLineStyleDrawItem(object sender, DrawItemEventArgs e)
    {
        int index = e.Index;
        // Uses the system background for the entry state, unlike the colour combos, which paint
        // style.BackgroundColor.
        e.DrawBackground();
        if (index < 0)
        {
            return;
        }
        TallyRow row = tallyRows[index];
        string text = String.Format(StringResourceLoader.LookupString(-622454554), index + 1);
        Size textSize = TextRenderer.MeasureText(e.Graphics, text, Font);
        // widthText is a resource format filled with row.Style.jdx() and drawn at the right of the
        // entry.
        string widthText = String.Format(StringResourceLoader.LookupString(-622454589), row.Style.jdx());
        Size widthSize = TextRenderer.MeasureText(e.Graphics, widthText, Font);
        Rectangle bounds = e.Bounds;
        // The line gets what remains after the number text and the width text, each with 2 pixels
        // of spacing. Example: width 139 with texts 40 and 30 wide leaves 139 - 4 - 42 - 32 = 61.
        int width = bounds.Width - 4;
        width -= textSize.Width + 2;
        width -= widthSize.Width + 2;
        if (width > 0)
        {
            Rectangle lineRect = new Rectangle(textSize.Width + 4, e.Bounds.Top + 2, width, e.Bounds.Height - 4);
            // The line area gets a white ground, so the black dashes look the same on a selected
            // entry.
            e.Graphics.FillRectangle(Brushes.White, lineRect);
            lineRect.Width -= 6;
            if (lineRect.Width > 0)
            {
                if (row.LinePen is null)
                {
                    // Flat caps keep the pen width from lengthening the dash ends.
                    row.LinePen = new PenSpec(Color.Black, 3f);
                    row.LinePen.SetDashCap(DashCap.Flat);
                    row.LinePen.SetStartCap(LineCap.Flat);
                    row.LinePen.SetEndCap(LineCap.Flat);
                }
                // GDI+ scales dash pattern entries by the pen width. Dividing by the width of 3
                // keeps the drawn dashes as long in pixels as the stored values. Example: {6, 3}
                // becomes {2, 1}, which draws a 6-pixel dash and a 3-pixel gap. A null pattern is
                // passed through unchanged. DashPattern() gives a copy, so the stored pattern stays.
                float[] pattern = row.Style.DashPattern();
                if (pattern != null)
                {
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        pattern[i] /= 3f;
                    }
                }
                row.LinePen.SetDashPattern(pattern);
                lineRect.X += 3;
                lineRect.Y += lineRect.Height / 2;
                e.Graphics.DrawLine(row.LinePen.GetCachedPen(), lineRect.Location, new Point(lineRect.Right, lineRect.Top));
            }
        }
        Brush textBrush;
        // White text on a selected entry and black otherwise, to contrast with the system
        // highlight.
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            textBrush = Brushes.White;
        }
        else
        {
            textBrush = Brushes.Black;
        }
        Rectangle textRect = new Rectangle(2, e.Bounds.Top + 2, textSize.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(text, Font, textBrush, textRect);
        // The width text is placed 4 pixels from the right edge, which right-aligns it.
        textRect = new Rectangle(e.Bounds.Width - widthSize.Width - 4, e.Bounds.Top + 2, widthSize.Width, e.Bounds.Height - 4);
        e.Graphics.DrawString(widthText, Font, textBrush, textRect);
    }
    //-------------------------------------------------------------------------
    //
    //          ■共通項目
    //
    //=================================
    private void OnShowHeaderChanged(object sender, EventArgs e)
    {
        // Enables or disables all three header style groups together; during loading, LoadSettings
        // sets the two visible groups itself.
        if (initializing)
        {
            return;
        }
        headerGroup.Enabled = showHeaderCheck.Checked;
        ruleGroup.Enabled = showHeaderCheck.Checked;
        boxGroup.Enabled = showHeaderCheck.Checked;
        modified = true;
    }
    /// <summary>
    /// Each of these handlers only marks the form as changed; the values are read from the controls
    /// when SaveSettings runs.
    /// </summary>
    private void OnScaleChanged(object sender, EventArgs e) { modified = true; }
    private void OnShowGridChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryItalicChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryWidthChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryHeightChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimarySpacingChanged(object sender, EventArgs e) { modified = true; }
    private void OnPrimaryColorChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryItalicChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryWidthChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryHeightChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondarySpacingChanged(object sender, EventArgs e) { modified = true; }
    private void OnSecondaryColorChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryItalicChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryWidthChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryHeightChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiarySpacingChanged(object sender, EventArgs e) { modified = true; }
    private void OnTertiaryColorChanged(object sender, EventArgs e) { modified = true; }
    private void OnAutoFitChanged(object sender, EventArgs e) { modified = true; }
    private void OnFrameColorChanged(object sender, EventArgs e) { modified = true; }
    private void OnLineStyleChanged(object sender, EventArgs e) { modified = true; }
    private void OnHeaderFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnHeaderBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnHeaderItalicChanged(object sender, EventArgs e) { modified = true; }
    private void OnRuleFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnRuleBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnRuleItalicChanged(object sender, EventArgs e) { modified = true; }
    private void OnBoxFontChanged(object sender, EventArgs e) { modified = true; }
    private void OnBoxBoldChanged(object sender, EventArgs e) { modified = true; }
    private void OnBoxItalicChanged(object sender, EventArgs e) { modified = true; }
    //=================================
    private void OnHeaderSizeSelected(object sender, EventArgs e)
    {
        // Picking from the list records the chosen text as the fallback, and it counts as a change
        // even when the same size is picked again.
        previousSizeText = headerSizeCombo.Items[headerSizeCombo.SelectedIndex].ToString();
        modified = true;
    }
    /// <summary>
    /// Remembers the text on entry so that Validating can restore it.
    /// </summary>
    private void OnHeaderSizeEnter(object sender, EventArgs e)
    {
        previousSizeText = headerSizeCombo.Text;
    }
    //=================================
    private void OnHeaderSizeValidating(object sender, CancelEventArgs e)
    {
        // Text that is not an integer is replaced silently with the remembered text, and an
        // integer outside 1 to FontSizeMax shows an error first. Validation is not cancelled, so
        // focus leaves the combo either way.
        if (!int.TryParse(headerSizeCombo.Text, out int i))
        {
            headerSizeCombo.Text = previousSizeText;
            return;
        }
        if (i < 1 || FontSizeMax < i)
        {
            MessageBox.Show(StringResourceLoader.LookupString(-622418074), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
            headerSizeCombo.Text = previousSizeText;
            return;
        }
        // Only a real change of text marks the form as modified; typing the same size again does
        // not.
        if (String.Compare(headerSizeCombo.Text, previousSizeText) != 0)
        {
            modified = true;
        }
    }
    //=================================
    private void OnRuleSizeSelected(object sender, EventArgs e)
    {
        // Same fallback recording as OnHeaderSizeSelected, here for the rule size combo.
        previousSizeText = ruleSizeCombo.Items[ruleSizeCombo.SelectedIndex].ToString();
        modified = true;
    }
    private void OnRuleSizeEnter(object sender, EventArgs e)
    {
        previousSizeText = ruleSizeCombo.Text;
    }
    //=================================
    private void OnRuleSizeValidating(object sender, CancelEventArgs e)
    {
        // Same parsing and range rules as OnHeaderSizeValidating, applied to the rule size combo.
        if (!int.TryParse(ruleSizeCombo.Text, out int i))
        {
            ruleSizeCombo.Text = previousSizeText;
            return;
        }
        if (i < 1 || FontSizeMax < i)
        {
            MessageBox.Show(StringResourceLoader.LookupString(-622418074), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
            ruleSizeCombo.Text = previousSizeText;
            return;
        }
        if (String.Compare(ruleSizeCombo.Text, previousSizeText) != 0)
        {
            modified = true;
        }
    }
    //=================================
    private void OnBoxSizeSelected(object sender, EventArgs e)
    {
        // Same fallback recording for the box size combo.
        previousSizeText = boxSizeCombo.Items[boxSizeCombo.SelectedIndex].ToString();
        modified = true;
    }
    private void OnBoxSizeEnter(object sender, EventArgs e)
    {
        previousSizeText = boxSizeCombo.Text;
    }
    //=================================
    private void OnBoxSizeValidating(object sender, CancelEventArgs e)
    {
        // Same parsing and range rules for the box size combo.
        if (!int.TryParse(boxSizeCombo.Text, out int i))
        {
            boxSizeCombo.Text = previousSizeText;
            return;
        }
        if (i < 1 || FontSizeMax < i)
        {
            MessageBox.Show(StringResourceLoader.LookupString(-622418074), StringResourceLoader.LookupString(-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
            boxSizeCombo.Text = previousSizeText;
            return;
        }
        if (String.Compare(boxSizeCombo.Text, previousSizeText) != 0)
        {
            modified = true;
        }
    }
    //=================================
    private void OnHeaderForeColorCheckChanged(object sender, EventArgs e)
    {
        // Unticking resets the preview to the system colour, which is how an unset colour looks.
        // Ticking keeps the preview colour, which is then saved.
        if (initializing)
        {
            return;
        }
        if (!headerForeColorCheck.Checked)
        {
            headerPreviewText.ForeColor = SystemColors.WindowText;
        }
        modified = true;
    }
    /// <summary>
    /// Same rule for the background, reset to the system window colour.
    /// </summary>
    private void OnHeaderBackColorCheckChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        if (!headerBackColorCheck.Checked)
        {
            headerPreviewText.BackColor = SystemColors.Window;
        }
        modified = true;
    }
    /// <summary>
    /// Same unticking rule for the rule foreground preview.
    /// </summary>
    private void OnRuleForeColorCheckChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        if (!ruleForeColorCheck.Checked)
        {
            rulePreviewText.ForeColor = SystemColors.WindowText;
        }
        modified = true;
    }
    /// <summary>
    /// Same unticking rule for the rule background preview.
    /// </summary>
    private void OnRuleBackColorCheckChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        if (!ruleBackColorCheck.Checked)
        {
            rulePreviewText.BackColor = SystemColors.Window;
        }
        modified = true;
    }
    /// <summary>
    /// Same unticking rule for the box foreground preview.
    /// </summary>
    private void OnBoxForeColorCheckChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        if (!boxForeColorCheck.Checked)
        {
            boxPreviewText.ForeColor = SystemColors.WindowText;
        }
        modified = true;
    }
    /// <summary>
    /// Same unticking rule for the box background preview.
    /// </summary>
    private void OnBoxBackColorCheckChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        if (!boxBackColorCheck.Checked)
        {
            boxPreviewText.BackColor = SystemColors.Window;
        }
        modified = true;
    }
    //=================================
    private void OnHeaderForeColorClick(object sender, EventArgs e) { PickPreviewColor(headerPreviewText, headerForeColorCheck, true); }
    private void OnHeaderBackColorClick(object sender, EventArgs e) { PickPreviewColor(headerPreviewText, headerBackColorCheck, false); }
    private void OnRuleForeColorClick(object sender, EventArgs e) { PickPreviewColor(rulePreviewText, ruleForeColorCheck, true); }
    private void OnRuleBackColorClick(object sender, EventArgs e) { PickPreviewColor(rulePreviewText, ruleBackColorCheck, false); }
    private void OnBoxForeColorClick(object sender, EventArgs e) { PickPreviewColor(boxPreviewText, boxForeColorCheck, true); }
    private void OnBoxBackColorClick(object sender, EventArgs e) { PickPreviewColor(boxPreviewText, boxBackColorCheck, false); }
    /// <summary>
    /// Seeds colorDialog from the preview; on OK the colour goes to the preview and its check box is ticked.
    /// </summary>
    private void PickPreviewColor(TextBox preview, CheckBox check, bool fore)
    {
        colorDialog.Color = fore ? preview.ForeColor : preview.BackColor;
        // Cancel leaves the preview, the check box and modified untouched.
        if (colorDialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }
        if (fore)
        {
            preview.ForeColor = colorDialog.Color;
        }
        else
        {
            preview.BackColor = colorDialog.Color;
        }
        // Ticking raises the check box's CheckedChanged handler, which sets modified but does not
        // reset the colour because the box is now ticked.
        check.Checked = true;
        modified = true;
    }
    //=================================
    private void OnAssignClick(object sender, EventArgs e)
    {
        // Unsaved edits can be saved first or discarded, or the action can be cancelled, as when
        // closing.
        if (modified)
        {
            DialogResult result = MessageBox.Show(StringResourceLoader.LookupString(-622418005), StringResourceLoader.LookupString(-622454594), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                SaveSettings();
            }
            else if (result != DialogResult.No)
            {
                return;
            }
        }
        // The transfer form works on the same settings object that this form edits.
        using (FileTransferForm form = new FileTransferForm(settings))
        {
            form.ShowDialog();
            // After an import the controls are reloaded from settings, and both table flags are
            // set so the imported tables count as changed.
            if (form.imported)
            {
                LoadSettings();
                settings.IsLoaded = true;
                settings.IsStale = true;
            }
        }
    }

    /// <summary>
    /// Disposes the component container when disposing, then lets the base form release the rest.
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
    /// Creates every control, suspends layout while the properties are set, wires the handlers and
    /// then resumes layout. In the decimal arrays {9999, 0, 0, 131072} and {1, 0, 0, 131072},
    /// 131072 sets a scale of 2, so they mean 99.99 and 0.01. The table, item and tally list boxes
    /// start with resource strings that the load methods clear. tertiaryFrameGroup and boxGroup are
    /// created hidden, and the colour and line style combos are owner-drawn.
    /// </summary>
    private void InitializeComponent()
    {
        primaryFrameGroup = new GroupBox();
        primaryItalicCheck = new CheckBox();
        primarySpacingNoteLabel = new Label();
        primarySpacingUpDown = new NumericUpDown();
        primaryHeightUpDown = new NumericUpDown();
        primaryWidthUpDown = new NumericUpDown();
        primaryColorLabel = new Label();
        primaryColorCombo = new ComboBox();
        primaryFontLabel = new Label();
        primaryFontCombo = new ComboBox();
        primaryBoldCheck = new CheckBox();
        primaryWidthLabel = new Label();
        primaryHeightLabel = new Label();
        primarySpacingLabel = new Label();
        showGridCheck = new CheckBox();
        scaleUpDown = new NumericUpDown();
        scaleUnitLabel = new Label();
        scaleLabel = new Label();
        lineGroup = new GroupBox();
        autoFitCheck = new CheckBox();
        lineStyleLabel = new Label();
        frameColorLabel = new Label();
        lineStyleCombo = new ComboBox();
        frameColorCombo = new ComboBox();
        saveButton = new Button();
        closeButton = new Button();
        secondaryFrameGroup = new GroupBox();
        secondaryItalicCheck = new CheckBox();
        secondarySpacingNoteLabel = new Label();
        secondarySpacingUpDown = new NumericUpDown();
        secondaryHeightUpDown = new NumericUpDown();
        secondaryWidthUpDown = new NumericUpDown();
        secondaryColorLabel = new Label();
        secondaryColorCombo = new ComboBox();
        secondaryFontLabel = new Label();
        secondaryFontCombo = new ComboBox();
        secondaryBoldCheck = new CheckBox();
        secondaryWidthLabel = new Label();
        secondaryHeightLabel = new Label();
        secondarySpacingLabel = new Label();
        tertiaryFrameGroup = new GroupBox();
        tertiaryItalicCheck = new CheckBox();
        tertiarySpacingNoteLabel = new Label();
        tertiarySpacingUpDown = new NumericUpDown();
        tertiaryHeightUpDown = new NumericUpDown();
        tertiaryWidthUpDown = new NumericUpDown();
        tertiaryColorLabel = new Label();
        tertiaryColorCombo = new ComboBox();
        tertiaryFontLabel = new Label();
        tertiaryFontCombo = new ComboBox();
        tertiaryBoldCheck = new CheckBox();
        tertiaryWidthLabel = new Label();
        tertiaryHeightLabel = new Label();
        tertiarySpacingLabel = new Label();
        showHeaderCheck = new CheckBox();
        headerGroup = new GroupBox();
        headerBackColorCheck = new CheckBox();
        headerForeColorCheck = new CheckBox();
        headerSizeCombo = new ComboBox();
        headerBackColorButton = new Button();
        headerForeColorButton = new Button();
        headerPreviewText = new TextBox();
        headerItalicCheck = new CheckBox();
        headerFontLabel = new Label();
        headerFontCombo = new ComboBox();
        headerBoldCheck = new CheckBox();
        ruleGroup = new GroupBox();
        ruleBackColorCheck = new CheckBox();
        ruleForeColorCheck = new CheckBox();
        ruleSizeCombo = new ComboBox();
        ruleBackColorButton = new Button();
        ruleForeColorButton = new Button();
        rulePreviewText = new TextBox();
        ruleItalicCheck = new CheckBox();
        ruleFontLabel = new Label();
        ruleFontCombo = new ComboBox();
        ruleBoldCheck = new CheckBox();
        boxGroup = new GroupBox();
        boxBackColorCheck = new CheckBox();
        boxForeColorCheck = new CheckBox();
        boxSizeCombo = new ComboBox();
        boxBackColorButton = new Button();
        boxForeColorButton = new Button();
        boxPreviewText = new TextBox();
        boxItalicCheck = new CheckBox();
        boxFontLabel = new Label();
        boxFontCombo = new ComboBox();
        boxBoldCheck = new CheckBox();
        colorDialog = new ColorDialog();
        mainTabs = new TabControl();
        framePage = new TabPage();
        headerPage = new TabPage();
        primaryTablesPage = new TabPage();
        primaryEditPanel = new Panel();
        primaryKindGroup = new GroupBox();
        primarySymbolRadio = new RadioButton();
        primaryTextRadio = new RadioButton();
        primaryNoneRadio = new RadioButton();
        primaryItemTabs = new TabControl();
        primaryItemPage = new TabPage();
        primaryCandidateCombo = new ComboBox();
        primaryItemList = new ListBox();
        primaryItemRemoveButton = new Button();
        primaryItemUpButton = new Button();
        primaryItemAddButton = new Button();
        primaryItemDownButton = new Button();
        primaryTallyPage = new TabPage();
        primaryPendingCombo = new ComboBox();
        primaryTallyList = new ListBox();
        primaryTallyRemoveButton = new Button();
        primaryTallyUpButton = new Button();
        primaryTallyAddButton = new Button();
        primaryTallyDownButton = new Button();
        primaryPickupSummaryRadio = new RadioButton();
        primaryNoteLabel = new Label();
        primaryNameText = new TextBox();
        primaryNameLabel = new Label();
        primarySummaryRadio = new RadioButton();
        primaryPickupRadio = new RadioButton();
        primaryDownButton = new Button();
        primaryUpButton = new Button();
        primaryDeleteButton = new Button();
        primaryAddButton = new Button();
        primaryTableList = new ListBox();
        secondaryTablesPage = new TabPage();
        secondaryEditPanel = new Panel();
        secondaryKindGroup = new GroupBox();
        secondarySymbolRadio = new RadioButton();
        secondaryTextRadio = new RadioButton();
        secondaryNoneRadio = new RadioButton();
        secondaryItemTabs = new TabControl();
        secondaryItemPage = new TabPage();
        secondaryItemRemoveButton = new Button();
        secondaryCandidateCombo = new ComboBox();
        secondaryItemAddButton = new Button();
        secondaryItemList = new ListBox();
        secondaryItemUpButton = new Button();
        secondaryItemDownButton = new Button();
        secondaryTallyPage = new TabPage();
        secondaryPendingCombo = new ComboBox();
        secondaryTallyList = new ListBox();
        secondaryTallyRemoveButton = new Button();
        secondaryTallyUpButton = new Button();
        secondaryTallyAddButton = new Button();
        secondaryTallyDownButton = new Button();
        secondaryNoteLabel = new Label();
        secondaryNameText = new TextBox();
        secondaryNameLabel = new Label();
        secondarySummaryRadio = new RadioButton();
        secondaryPickupRadio = new RadioButton();
        secondaryDownButton = new Button();
        secondaryUpButton = new Button();
        secondaryDeleteButton = new Button();
        secondaryAddButton = new Button();
        secondaryTableList = new ListBox();
        assignButton = new Button();
        assignLabel = new Label();
        primaryFrameGroup.SuspendLayout();
        ((ISupportInitialize)primarySpacingUpDown).BeginInit();
        ((ISupportInitialize)primaryHeightUpDown).BeginInit();
        ((ISupportInitialize)primaryWidthUpDown).BeginInit();
        ((ISupportInitialize)scaleUpDown).BeginInit();
        lineGroup.SuspendLayout();
        secondaryFrameGroup.SuspendLayout();
        ((ISupportInitialize)secondarySpacingUpDown).BeginInit();
        ((ISupportInitialize)secondaryHeightUpDown).BeginInit();
        ((ISupportInitialize)secondaryWidthUpDown).BeginInit();
        tertiaryFrameGroup.SuspendLayout();
        ((ISupportInitialize)tertiarySpacingUpDown).BeginInit();
        ((ISupportInitialize)tertiaryHeightUpDown).BeginInit();
        ((ISupportInitialize)tertiaryWidthUpDown).BeginInit();
        headerGroup.SuspendLayout();
        ruleGroup.SuspendLayout();
        boxGroup.SuspendLayout();
        mainTabs.SuspendLayout();
        framePage.SuspendLayout();
        headerPage.SuspendLayout();
        primaryTablesPage.SuspendLayout();
        primaryEditPanel.SuspendLayout();
        primaryKindGroup.SuspendLayout();
        primaryItemTabs.SuspendLayout();
        primaryItemPage.SuspendLayout();
        primaryTallyPage.SuspendLayout();
        secondaryTablesPage.SuspendLayout();
        secondaryEditPanel.SuspendLayout();
        secondaryKindGroup.SuspendLayout();
        secondaryItemTabs.SuspendLayout();
        secondaryItemPage.SuspendLayout();
        secondaryTallyPage.SuspendLayout();
        SuspendLayout();
        // primaryFrameGroup
        primaryFrameGroup.Controls.Add(primaryItalicCheck);
        primaryFrameGroup.Controls.Add(primarySpacingNoteLabel);
        primaryFrameGroup.Controls.Add(primarySpacingUpDown);
        primaryFrameGroup.Controls.Add(primaryHeightUpDown);
        primaryFrameGroup.Controls.Add(primaryWidthUpDown);
        primaryFrameGroup.Controls.Add(primaryColorLabel);
        primaryFrameGroup.Controls.Add(primaryColorCombo);
        primaryFrameGroup.Controls.Add(primaryFontLabel);
        primaryFrameGroup.Controls.Add(primaryFontCombo);
        primaryFrameGroup.Controls.Add(primaryBoldCheck);
        primaryFrameGroup.Controls.Add(primaryWidthLabel);
        primaryFrameGroup.Controls.Add(primaryHeightLabel);
        primaryFrameGroup.Controls.Add(primarySpacingLabel);
        primaryFrameGroup.Location = new Point(15, 22);
        primaryFrameGroup.Name = StringResourceLoader.LookupString(-622456090);
        primaryFrameGroup.Size = new Size(244, 161);
        primaryFrameGroup.TabIndex = 106;
        primaryFrameGroup.TabStop = false;
        primaryFrameGroup.Text = StringResourceLoader.LookupString(-622417980);
        // primaryItalicCheck
        primaryItalicCheck.AutoSize = true;
        primaryItalicCheck.Location = new Point(163, 44);
        primaryItalicCheck.Name = StringResourceLoader.LookupString(-622456108);
        primaryItalicCheck.Size = new Size(72, 16);
        primaryItalicCheck.TabIndex = 111;
        primaryItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        primaryItalicCheck.UseVisualStyleBackColor = true;
        primaryItalicCheck.CheckedChanged += new EventHandler(OnPrimaryItalicChanged);
        // primarySpacingNoteLabel
        primarySpacingNoteLabel.AutoSize = true;
        primarySpacingNoteLabel.Location = new Point(100, 111);
        primarySpacingNoteLabel.Name = StringResourceLoader.LookupString(-622456520);
        primarySpacingNoteLabel.Size = new Size(125, 12);
        primarySpacingNoteLabel.TabIndex = 110;
        primarySpacingNoteLabel.Text = StringResourceLoader.LookupString(-622456545);
        // primarySpacingUpDown
        primarySpacingUpDown.DecimalPlaces = 2;
        primarySpacingUpDown.Location = new Point(34, 104);
        primarySpacingUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        primarySpacingUpDown.Name = StringResourceLoader.LookupString(-622456452);
        primarySpacingUpDown.Size = new Size(55, 19);
        primarySpacingUpDown.TabIndex = 109;
        primarySpacingUpDown.TextAlign = HorizontalAlignment.Right;
        primarySpacingUpDown.ValueChanged += new EventHandler(OnPrimarySpacingChanged);
        // primaryHeightUpDown
        primaryHeightUpDown.DecimalPlaces = 2;
        primaryHeightUpDown.Location = new Point(118, 78);
        primaryHeightUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        primaryHeightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        primaryHeightUpDown.Name = StringResourceLoader.LookupString(-622456489);
        primaryHeightUpDown.Size = new Size(55, 19);
        primaryHeightUpDown.TabIndex = 108;
        primaryHeightUpDown.TextAlign = HorizontalAlignment.Right;
        primaryHeightUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        primaryHeightUpDown.ValueChanged += new EventHandler(OnPrimaryHeightChanged);
        // primaryWidthUpDown
        primaryWidthUpDown.DecimalPlaces = 2;
        primaryWidthUpDown.Location = new Point(34, 78);
        primaryWidthUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        primaryWidthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        primaryWidthUpDown.Name = StringResourceLoader.LookupString(-622456404);
        primaryWidthUpDown.Size = new Size(55, 19);
        primaryWidthUpDown.TabIndex = 107;
        primaryWidthUpDown.TextAlign = HorizontalAlignment.Right;
        primaryWidthUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        primaryWidthUpDown.ValueChanged += new EventHandler(OnPrimaryWidthChanged);
        // primaryColorLabel
        primaryColorLabel.AutoSize = true;
        primaryColorLabel.Location = new Point(21, 138);
        primaryColorLabel.Name = StringResourceLoader.LookupString(-622456443);
        primaryColorLabel.Size = new Size(41, 12);
        primaryColorLabel.TabIndex = 106;
        primaryColorLabel.Text = StringResourceLoader.LookupString(-622456422);
        // primaryColorCombo
        primaryColorCombo.DrawMode = DrawMode.OwnerDrawFixed;
        primaryColorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        primaryColorCombo.FormattingEnabled = true;
        primaryColorCombo.Location = new Point(68, 135);
        primaryColorCombo.Name = StringResourceLoader.LookupString(-622456343);
        primaryColorCombo.Size = new Size(139, 20);
        primaryColorCombo.TabIndex = 105;
        primaryColorCombo.DrawItem += new DrawItemEventHandler(OnPrimaryColorDrawItem);
        primaryColorCombo.SelectedIndexChanged += new EventHandler(OnPrimaryColorChanged);
        // primaryFontLabel
        primaryFontLabel.AutoSize = true;
        primaryFontLabel.Location = new Point(12, 26);
        primaryFontLabel.Name = StringResourceLoader.LookupString(-622456322);
        primaryFontLabel.Size = new Size(50, 12);
        primaryFontLabel.TabIndex = 25;
        primaryFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // primaryFontCombo
        primaryFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        primaryFontCombo.FormattingEnabled = true;
        primaryFontCombo.Location = new Point(68, 18);
        primaryFontCombo.Name = StringResourceLoader.LookupString(-622456357);
        primaryFontCombo.Size = new Size(158, 20);
        primaryFontCombo.TabIndex = 0;
        primaryFontCombo.SelectedIndexChanged += new EventHandler(OnPrimaryFontChanged);
        // primaryBoldCheck
        primaryBoldCheck.AutoSize = true;
        primaryBoldCheck.Location = new Point(79, 44);
        primaryBoldCheck.Name = StringResourceLoader.LookupString(-622456780);
        primaryBoldCheck.Size = new Size(72, 16);
        primaryBoldCheck.TabIndex = 1;
        primaryBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        primaryBoldCheck.UseVisualStyleBackColor = true;
        primaryBoldCheck.CheckedChanged += new EventHandler(OnPrimaryBoldChanged);
        // primaryWidthLabel
        primaryWidthLabel.AutoSize = true;
        primaryWidthLabel.Location = new Point(16, 84);
        primaryWidthLabel.Name = StringResourceLoader.LookupString(-622456808);
        primaryWidthLabel.Size = new Size(17, 12);
        primaryWidthLabel.TabIndex = 28;
        primaryWidthLabel.Text = StringResourceLoader.LookupString(-622457118);
        // primaryHeightLabel
        primaryHeightLabel.AutoSize = true;
        primaryHeightLabel.Location = new Point(100, 84);
        primaryHeightLabel.Name = StringResourceLoader.LookupString(-622456723);
        primaryHeightLabel.Size = new Size(17, 12);
        primaryHeightLabel.TabIndex = 30;
        primaryHeightLabel.Text = StringResourceLoader.LookupString(-622457107);
        // primarySpacingLabel
        primarySpacingLabel.AutoSize = true;
        primarySpacingLabel.Location = new Point(5, 111);
        primarySpacingLabel.Name = StringResourceLoader.LookupString(-622456706);
        primarySpacingLabel.Size = new Size(29, 12);
        primarySpacingLabel.TabIndex = 32;
        primarySpacingLabel.Text = StringResourceLoader.LookupString(-622456747);
        // showGridCheck
        showGridCheck.AutoSize = true;
        showGridCheck.Location = new Point(333, 46);
        showGridCheck.Name = StringResourceLoader.LookupString(-622417953);
        showGridCheck.Size = new Size(143, 16);
        showGridCheck.TabIndex = 110;
        showGridCheck.Text = StringResourceLoader.LookupString(-622418379);
        showGridCheck.UseVisualStyleBackColor = true;
        showGridCheck.CheckedChanged += new EventHandler(OnShowGridChanged);
        // scaleUpDown
        scaleUpDown.Location = new Point(199, 45);
        scaleUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        scaleUpDown.Name = StringResourceLoader.LookupString(-622418416);
        scaleUpDown.Size = new Size(51, 19);
        scaleUpDown.TabIndex = 109;
        scaleUpDown.TextAlign = HorizontalAlignment.Right;
        scaleUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
        scaleUpDown.ValueChanged += new EventHandler(OnScaleChanged);
        // scaleUnitLabel
        scaleUnitLabel.AutoSize = true;
        scaleUnitLabel.Location = new Point(256, 47);
        scaleUnitLabel.Name = StringResourceLoader.LookupString(-622437532);
        scaleUnitLabel.Size = new Size(53, 12);
        scaleUnitLabel.TabIndex = 108;
        scaleUnitLabel.Text = StringResourceLoader.LookupString(-622418330);
        // scaleLabel
        scaleLabel.AutoSize = true;
        scaleLabel.Location = new Point(37, 47);
        scaleLabel.Name = StringResourceLoader.LookupString(-622456703);
        scaleLabel.Size = new Size(166, 12);
        scaleLabel.TabIndex = 107;
        scaleLabel.Text = StringResourceLoader.LookupString(-622418307);
        // lineGroup
        lineGroup.Controls.Add(autoFitCheck);
        lineGroup.Controls.Add(lineStyleLabel);
        lineGroup.Controls.Add(frameColorLabel);
        lineGroup.Controls.Add(lineStyleCombo);
        lineGroup.Controls.Add(frameColorCombo);
        lineGroup.Location = new Point(307, 242);
        lineGroup.Name = StringResourceLoader.LookupString(-622418270);
        lineGroup.Size = new Size(244, 122);
        lineGroup.TabIndex = 111;
        lineGroup.TabStop = false;
        lineGroup.Text = StringResourceLoader.LookupString(-622418247);
        // autoFitCheck
        autoFitCheck.AutoSize = true;
        autoFitCheck.Location = new Point(31, 27);
        autoFitCheck.Name = StringResourceLoader.LookupString(-622418294);
        autoFitCheck.Size = new Size(100, 16);
        autoFitCheck.TabIndex = 106;
        autoFitCheck.Text = StringResourceLoader.LookupString(-622418207);
        autoFitCheck.UseVisualStyleBackColor = true;
        autoFitCheck.CheckedChanged += new EventHandler(OnAutoFitChanged);
        // lineStyleLabel
        lineStyleLabel.AutoSize = true;
        lineStyleLabel.Location = new Point(29, 89);
        lineStyleLabel.Name = StringResourceLoader.LookupString(-622456140);
        lineStyleLabel.Size = new Size(62, 12);
        lineStyleLabel.TabIndex = 105;
        lineStyleLabel.Text = StringResourceLoader.LookupString(-622456026);
        // frameColorLabel
        frameColorLabel.AutoSize = true;
        frameColorLabel.Location = new Point(29, 63);
        frameColorLabel.Name = StringResourceLoader.LookupString(-622456177);
        frameColorLabel.Size = new Size(61, 12);
        frameColorLabel.TabIndex = 104;
        frameColorLabel.Text = StringResourceLoader.LookupString(-622456048);
        // lineStyleCombo
        lineStyleCombo.DrawMode = DrawMode.OwnerDrawFixed;
        lineStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        lineStyleCombo.FormattingEnabled = true;
        lineStyleCombo.Location = new Point(96, 86);
        lineStyleCombo.Name = StringResourceLoader.LookupString(-622418188);
        lineStyleCombo.Size = new Size(139, 20);
        lineStyleCombo.TabIndex = 99;
        lineStyleCombo.DrawItem += new DrawItemEventHandler(OnLineStyleDrawItem);
        lineStyleCombo.SelectedIndexChanged += new EventHandler(OnLineStyleChanged);
        // frameColorCombo
        frameColorCombo.DrawMode = DrawMode.OwnerDrawFixed;
        frameColorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        frameColorCombo.FormattingEnabled = true;
        frameColorCombo.Location = new Point(96, 60);
        frameColorCombo.Name = StringResourceLoader.LookupString(-622418225);
        frameColorCombo.Size = new Size(139, 20);
        frameColorCombo.TabIndex = 97;
        frameColorCombo.DrawItem += new DrawItemEventHandler(OnFrameColorDrawItem);
        frameColorCombo.SelectedIndexChanged += new EventHandler(OnFrameColorChanged);
        // saveButton
        saveButton.Location = new Point(439, 12);
        saveButton.Name = StringResourceLoader.LookupString(-622449323);
        saveButton.Size = new Size(75, 23);
        saveButton.TabIndex = 112;
        saveButton.Text = StringResourceLoader.LookupString(-622449238);
        saveButton.UseVisualStyleBackColor = true;
        saveButton.Click += new EventHandler(OnSaveClick);
        // closeButton
        closeButton.Location = new Point(520, 12);
        closeButton.Name = StringResourceLoader.LookupString(-622454075);
        closeButton.Size = new Size(75, 23);
        closeButton.TabIndex = 113;
        closeButton.Text = StringResourceLoader.LookupString(-622454054);
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler(OnCloseClick);
        // secondaryFrameGroup
        secondaryFrameGroup.Controls.Add(secondaryItalicCheck);
        secondaryFrameGroup.Controls.Add(secondarySpacingNoteLabel);
        secondaryFrameGroup.Controls.Add(secondarySpacingUpDown);
        secondaryFrameGroup.Controls.Add(secondaryHeightUpDown);
        secondaryFrameGroup.Controls.Add(secondaryWidthUpDown);
        secondaryFrameGroup.Controls.Add(secondaryColorLabel);
        secondaryFrameGroup.Controls.Add(secondaryColorCombo);
        secondaryFrameGroup.Controls.Add(secondaryFontLabel);
        secondaryFrameGroup.Controls.Add(secondaryFontCombo);
        secondaryFrameGroup.Controls.Add(secondaryBoldCheck);
        secondaryFrameGroup.Controls.Add(secondaryWidthLabel);
        secondaryFrameGroup.Controls.Add(secondaryHeightLabel);
        secondaryFrameGroup.Controls.Add(secondarySpacingLabel);
        secondaryFrameGroup.Location = new Point(15, 203);
        secondaryFrameGroup.Name = StringResourceLoader.LookupString(-622418650);
        secondaryFrameGroup.Size = new Size(244, 161);
        secondaryFrameGroup.TabIndex = 114;
        secondaryFrameGroup.TabStop = false;
        secondaryFrameGroup.Text = StringResourceLoader.LookupString(-622418685);
        // secondaryItalicCheck
        secondaryItalicCheck.AutoSize = true;
        secondaryItalicCheck.Location = new Point(163, 44);
        secondaryItalicCheck.Name = StringResourceLoader.LookupString(-622418660);
        secondaryItalicCheck.Size = new Size(72, 16);
        secondaryItalicCheck.TabIndex = 111;
        secondaryItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        secondaryItalicCheck.UseVisualStyleBackColor = true;
        secondaryItalicCheck.CheckedChanged += new EventHandler(OnSecondaryItalicChanged);
        // secondarySpacingNoteLabel
        secondarySpacingNoteLabel.AutoSize = true;
        secondarySpacingNoteLabel.Location = new Point(100, 111);
        secondarySpacingNoteLabel.Name = StringResourceLoader.LookupString(-622454091);
        secondarySpacingNoteLabel.Size = new Size(125, 12);
        secondarySpacingNoteLabel.TabIndex = 110;
        secondarySpacingNoteLabel.Text = StringResourceLoader.LookupString(-622456545);
        // secondarySpacingUpDown
        secondarySpacingUpDown.DecimalPlaces = 2;
        secondarySpacingUpDown.Location = new Point(34, 104);
        secondarySpacingUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        secondarySpacingUpDown.Name = StringResourceLoader.LookupString(-622418569);
        secondarySpacingUpDown.Size = new Size(55, 19);
        secondarySpacingUpDown.TabIndex = 109;
        secondarySpacingUpDown.TextAlign = HorizontalAlignment.Right;
        secondarySpacingUpDown.ValueChanged += new EventHandler(OnSecondarySpacingChanged);
        // secondaryHeightUpDown
        secondaryHeightUpDown.DecimalPlaces = 2;
        secondaryHeightUpDown.Location = new Point(118, 78);
        secondaryHeightUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        secondaryHeightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        secondaryHeightUpDown.Name = StringResourceLoader.LookupString(-622418606);
        secondaryHeightUpDown.Size = new Size(55, 19);
        secondaryHeightUpDown.TabIndex = 108;
        secondaryHeightUpDown.TextAlign = HorizontalAlignment.Right;
        secondaryHeightUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        secondaryHeightUpDown.ValueChanged += new EventHandler(OnSecondaryHeightChanged);
        // secondaryWidthUpDown
        secondaryWidthUpDown.DecimalPlaces = 2;
        secondaryWidthUpDown.Location = new Point(34, 78);
        secondaryWidthUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        secondaryWidthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        secondaryWidthUpDown.Name = StringResourceLoader.LookupString(-622418513);
        secondaryWidthUpDown.Size = new Size(55, 19);
        secondaryWidthUpDown.TabIndex = 107;
        secondaryWidthUpDown.TextAlign = HorizontalAlignment.Right;
        secondaryWidthUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        secondaryWidthUpDown.ValueChanged += new EventHandler(OnSecondaryWidthChanged);
        // secondaryColorLabel
        secondaryColorLabel.AutoSize = true;
        secondaryColorLabel.Location = new Point(21, 138);
        secondaryColorLabel.Name = StringResourceLoader.LookupString(-622449620);
        secondaryColorLabel.Size = new Size(41, 12);
        secondaryColorLabel.TabIndex = 106;
        secondaryColorLabel.Text = StringResourceLoader.LookupString(-622456422);
        // secondaryColorCombo
        secondaryColorCombo.DrawMode = DrawMode.OwnerDrawFixed;
        secondaryColorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        secondaryColorCombo.FormattingEnabled = true;
        secondaryColorCombo.Location = new Point(68, 135);
        secondaryColorCombo.Name = StringResourceLoader.LookupString(-622418552);
        secondaryColorCombo.Size = new Size(139, 20);
        secondaryColorCombo.TabIndex = 105;
        secondaryColorCombo.DrawItem += new DrawItemEventHandler(OnSecondaryColorDrawItem);
        secondaryColorCombo.SelectedIndexChanged += new EventHandler(OnSecondaryColorChanged);
        // secondaryFontLabel
        secondaryFontLabel.AutoSize = true;
        secondaryFontLabel.Location = new Point(12, 26);
        secondaryFontLabel.Name = StringResourceLoader.LookupString(-622435579);
        secondaryFontLabel.Size = new Size(50, 12);
        secondaryFontLabel.TabIndex = 25;
        secondaryFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // secondaryFontCombo
        secondaryFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        secondaryFontCombo.FormattingEnabled = true;
        secondaryFontCombo.Location = new Point(68, 18);
        secondaryFontCombo.Name = StringResourceLoader.LookupString(-622418459);
        secondaryFontCombo.Size = new Size(158, 20);
        secondaryFontCombo.TabIndex = 0;
        secondaryFontCombo.SelectedIndexChanged += new EventHandler(OnSecondaryFontChanged);
        // secondaryBoldCheck
        secondaryBoldCheck.AutoSize = true;
        secondaryBoldCheck.Location = new Point(79, 44);
        secondaryBoldCheck.Name = StringResourceLoader.LookupString(-622418494);
        secondaryBoldCheck.Size = new Size(72, 16);
        secondaryBoldCheck.TabIndex = 1;
        secondaryBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        secondaryBoldCheck.UseVisualStyleBackColor = true;
        secondaryBoldCheck.CheckedChanged += new EventHandler(OnSecondaryBoldChanged);
        // secondaryWidthLabel
        secondaryWidthLabel.AutoSize = true;
        secondaryWidthLabel.Location = new Point(16, 84);
        secondaryWidthLabel.Name = StringResourceLoader.LookupString(-622435520);
        secondaryWidthLabel.Size = new Size(17, 12);
        secondaryWidthLabel.TabIndex = 28;
        secondaryWidthLabel.Text = StringResourceLoader.LookupString(-622457118);
        // secondaryHeightLabel
        secondaryHeightLabel.AutoSize = true;
        secondaryHeightLabel.Location = new Point(100, 84);
        secondaryHeightLabel.Name = StringResourceLoader.LookupString(-622435497);
        secondaryHeightLabel.Size = new Size(17, 12);
        secondaryHeightLabel.TabIndex = 30;
        secondaryHeightLabel.Text = StringResourceLoader.LookupString(-622457107);
        // secondarySpacingLabel
        secondarySpacingLabel.AutoSize = true;
        secondarySpacingLabel.Location = new Point(5, 111);
        secondarySpacingLabel.Name = StringResourceLoader.LookupString(-622435441);
        secondarySpacingLabel.Size = new Size(29, 12);
        secondarySpacingLabel.TabIndex = 32;
        secondarySpacingLabel.Text = StringResourceLoader.LookupString(-622456747);
        // tertiaryFrameGroup
        tertiaryFrameGroup.Controls.Add(tertiaryItalicCheck);
        tertiaryFrameGroup.Controls.Add(tertiarySpacingNoteLabel);
        tertiaryFrameGroup.Controls.Add(tertiarySpacingUpDown);
        tertiaryFrameGroup.Controls.Add(tertiaryHeightUpDown);
        tertiaryFrameGroup.Controls.Add(tertiaryWidthUpDown);
        tertiaryFrameGroup.Controls.Add(tertiaryColorLabel);
        tertiaryFrameGroup.Controls.Add(tertiaryColorCombo);
        tertiaryFrameGroup.Controls.Add(tertiaryFontLabel);
        tertiaryFrameGroup.Controls.Add(tertiaryFontCombo);
        tertiaryFrameGroup.Controls.Add(tertiaryBoldCheck);
        tertiaryFrameGroup.Controls.Add(tertiaryWidthLabel);
        tertiaryFrameGroup.Controls.Add(tertiaryHeightLabel);
        tertiaryFrameGroup.Controls.Add(tertiarySpacingLabel);
        tertiaryFrameGroup.Location = new Point(307, 22);
        tertiaryFrameGroup.Name = StringResourceLoader.LookupString(-622418467);
        tertiaryFrameGroup.Size = new Size(244, 161);
        tertiaryFrameGroup.TabIndex = 115;
        tertiaryFrameGroup.TabStop = false;
        tertiaryFrameGroup.Text = StringResourceLoader.LookupString(-622418890);
        tertiaryFrameGroup.Visible = false;
        // tertiaryItalicCheck
        tertiaryItalicCheck.AutoSize = true;
        tertiaryItalicCheck.Location = new Point(163, 44);
        tertiaryItalicCheck.Name = StringResourceLoader.LookupString(-622418925);
        tertiaryItalicCheck.Size = new Size(72, 16);
        tertiaryItalicCheck.TabIndex = 111;
        tertiaryItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        tertiaryItalicCheck.UseVisualStyleBackColor = true;
        tertiaryItalicCheck.CheckedChanged += new EventHandler(OnTertiaryItalicChanged);
        // tertiarySpacingNoteLabel
        tertiarySpacingNoteLabel.AutoSize = true;
        tertiarySpacingNoteLabel.Location = new Point(100, 111);
        tertiarySpacingNoteLabel.Name = StringResourceLoader.LookupString(-622435983);
        tertiarySpacingNoteLabel.Size = new Size(125, 12);
        tertiarySpacingNoteLabel.TabIndex = 110;
        tertiarySpacingNoteLabel.Text = StringResourceLoader.LookupString(-622456545);
        // tertiarySpacingUpDown
        tertiarySpacingUpDown.DecimalPlaces = 2;
        tertiarySpacingUpDown.Location = new Point(34, 104);
        tertiarySpacingUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        tertiarySpacingUpDown.Name = StringResourceLoader.LookupString(-622418838);
        tertiarySpacingUpDown.Size = new Size(55, 19);
        tertiarySpacingUpDown.TabIndex = 109;
        tertiarySpacingUpDown.TextAlign = HorizontalAlignment.Right;
        tertiarySpacingUpDown.ValueChanged += new EventHandler(OnTertiarySpacingChanged);
        // tertiaryHeightUpDown
        tertiaryHeightUpDown.DecimalPlaces = 2;
        tertiaryHeightUpDown.Location = new Point(118, 78);
        tertiaryHeightUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        tertiaryHeightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        tertiaryHeightUpDown.Name = StringResourceLoader.LookupString(-622418871);
        tertiaryHeightUpDown.Size = new Size(55, 19);
        tertiaryHeightUpDown.TabIndex = 108;
        tertiaryHeightUpDown.TextAlign = HorizontalAlignment.Right;
        tertiaryHeightUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        tertiaryHeightUpDown.ValueChanged += new EventHandler(OnTertiaryHeightChanged);
        // tertiaryWidthUpDown
        tertiaryWidthUpDown.DecimalPlaces = 2;
        tertiaryWidthUpDown.Location = new Point(34, 78);
        tertiaryWidthUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
        tertiaryWidthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        tertiaryWidthUpDown.Name = StringResourceLoader.LookupString(-622418782);
        tertiaryWidthUpDown.Size = new Size(55, 19);
        tertiaryWidthUpDown.TabIndex = 107;
        tertiaryWidthUpDown.TextAlign = HorizontalAlignment.Right;
        tertiaryWidthUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        tertiaryWidthUpDown.ValueChanged += new EventHandler(OnTertiaryWidthChanged);
        // tertiaryColorLabel
        tertiaryColorLabel.AutoSize = true;
        tertiaryColorLabel.Location = new Point(21, 138);
        tertiaryColorLabel.Name = StringResourceLoader.LookupString(-622435923);
        tertiaryColorLabel.Size = new Size(41, 12);
        tertiaryColorLabel.TabIndex = 106;
        tertiaryColorLabel.Text = StringResourceLoader.LookupString(-622456422);
        // tertiaryColorCombo
        tertiaryColorCombo.DrawMode = DrawMode.OwnerDrawFixed;
        tertiaryColorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        tertiaryColorCombo.FormattingEnabled = true;
        tertiaryColorCombo.Location = new Point(68, 135);
        tertiaryColorCombo.Name = StringResourceLoader.LookupString(-622418753);
        tertiaryColorCombo.Size = new Size(139, 20);
        tertiaryColorCombo.TabIndex = 105;
        tertiaryColorCombo.DrawItem += new DrawItemEventHandler(OnTertiaryColorDrawItem);
        tertiaryColorCombo.SelectedIndexChanged += new EventHandler(OnTertiaryColorChanged);
        // tertiaryFontLabel
        tertiaryFontLabel.AutoSize = true;
        tertiaryFontLabel.Location = new Point(12, 26);
        tertiaryFontLabel.Name = StringResourceLoader.LookupString(-622435946);
        tertiaryFontLabel.Size = new Size(50, 12);
        tertiaryFontLabel.TabIndex = 25;
        tertiaryFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // tertiaryFontCombo
        tertiaryFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        tertiaryFontCombo.FormattingEnabled = true;
        tertiaryFontCombo.Location = new Point(68, 18);
        tertiaryFontCombo.Name = StringResourceLoader.LookupString(-622418792);
        tertiaryFontCombo.Size = new Size(158, 20);
        tertiaryFontCombo.TabIndex = 0;
        tertiaryFontCombo.SelectedIndexChanged += new EventHandler(OnTertiaryFontChanged);
        // tertiaryBoldCheck
        tertiaryBoldCheck.AutoSize = true;
        tertiaryBoldCheck.Location = new Point(79, 44);
        tertiaryBoldCheck.Name = StringResourceLoader.LookupString(-622418695);
        tertiaryBoldCheck.Size = new Size(72, 16);
        tertiaryBoldCheck.TabIndex = 1;
        tertiaryBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        tertiaryBoldCheck.UseVisualStyleBackColor = true;
        tertiaryBoldCheck.CheckedChanged += new EventHandler(OnTertiaryBoldChanged);
        // tertiaryWidthLabel
        tertiaryWidthLabel.AutoSize = true;
        tertiaryWidthLabel.Location = new Point(16, 84);
        tertiaryWidthLabel.Name = StringResourceLoader.LookupString(-622436318);
        tertiaryWidthLabel.Size = new Size(17, 12);
        tertiaryWidthLabel.TabIndex = 28;
        tertiaryWidthLabel.Text = StringResourceLoader.LookupString(-622457118);
        // tertiaryHeightLabel
        tertiaryHeightLabel.AutoSize = true;
        tertiaryHeightLabel.Location = new Point(100, 84);
        tertiaryHeightLabel.Name = StringResourceLoader.LookupString(-622436339);
        tertiaryHeightLabel.Size = new Size(17, 12);
        tertiaryHeightLabel.TabIndex = 30;
        tertiaryHeightLabel.Text = StringResourceLoader.LookupString(-622457107);
        // tertiarySpacingLabel
        tertiarySpacingLabel.AutoSize = true;
        tertiarySpacingLabel.Location = new Point(5, 111);
        tertiarySpacingLabel.Name = StringResourceLoader.LookupString(-622436230);
        tertiarySpacingLabel.Size = new Size(29, 12);
        tertiarySpacingLabel.TabIndex = 32;
        tertiarySpacingLabel.Text = StringResourceLoader.LookupString(-622456747);
        // showHeaderCheck
        showHeaderCheck.AutoSize = true;
        showHeaderCheck.Location = new Point(15, 7);
        showHeaderCheck.Name = StringResourceLoader.LookupString(-622418736);
        showHeaderCheck.Size = new Size(213, 16);
        showHeaderCheck.TabIndex = 116;
        showHeaderCheck.Text = StringResourceLoader.LookupString(-622419158);
        showHeaderCheck.UseVisualStyleBackColor = true;
        showHeaderCheck.CheckedChanged += new EventHandler(OnShowHeaderChanged);
        // headerGroup
        headerGroup.Controls.Add(headerBackColorCheck);
        headerGroup.Controls.Add(headerForeColorCheck);
        headerGroup.Controls.Add(headerSizeCombo);
        headerGroup.Controls.Add(headerBackColorButton);
        headerGroup.Controls.Add(headerForeColorButton);
        headerGroup.Controls.Add(headerPreviewText);
        headerGroup.Controls.Add(headerItalicCheck);
        headerGroup.Controls.Add(headerFontLabel);
        headerGroup.Controls.Add(headerFontCombo);
        headerGroup.Controls.Add(headerBoldCheck);
        headerGroup.Location = new Point(15, 47);
        headerGroup.Name = StringResourceLoader.LookupString(-622419169);
        headerGroup.Size = new Size(271, 98);
        headerGroup.TabIndex = 117;
        headerGroup.TabStop = false;
        headerGroup.Text = StringResourceLoader.LookupString(-622419074);
        // headerBackColorCheck
        headerBackColorCheck.AutoSize = true;
        headerBackColorCheck.Location = new Point(105, 73);
        headerBackColorCheck.Name = StringResourceLoader.LookupString(-622419107);
        headerBackColorCheck.Size = new Size(15, 14);
        headerBackColorCheck.TabIndex = 119;
        headerBackColorCheck.UseVisualStyleBackColor = true;
        headerBackColorCheck.CheckedChanged += new EventHandler(OnHeaderBackColorCheckChanged);
        // headerForeColorCheck
        headerForeColorCheck.AutoSize = true;
        headerForeColorCheck.Location = new Point(30, 73);
        headerForeColorCheck.Name = StringResourceLoader.LookupString(-622419017);
        headerForeColorCheck.Size = new Size(15, 14);
        headerForeColorCheck.TabIndex = 118;
        headerForeColorCheck.UseVisualStyleBackColor = true;
        headerForeColorCheck.CheckedChanged += new EventHandler(OnHeaderForeColorCheckChanged);
        // headerSizeCombo
        headerSizeCombo.FormattingEnabled = true;
        headerSizeCombo.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622419055),
            StringResourceLoader.LookupString(-622419047),
            StringResourceLoader.LookupString(-622418975),
            StringResourceLoader.LookupString(-622418967),
            StringResourceLoader.LookupString(-622418145),
            StringResourceLoader.LookupString(-622418960),
            StringResourceLoader.LookupString(-622418949),
            StringResourceLoader.LookupString(-622419006),
            StringResourceLoader.LookupString(-622418995),
            StringResourceLoader.LookupString(-622418988),
            StringResourceLoader.LookupString(-622418977),
            StringResourceLoader.LookupString(-622419418),
            StringResourceLoader.LookupString(-622419407),
            StringResourceLoader.LookupString(-622419400),
            StringResourceLoader.LookupString(-622419453),
            StringResourceLoader.LookupString(-622419446),
            StringResourceLoader.LookupString(-622419435)});
        headerSizeCombo.Location = new Point(230, 18);
        headerSizeCombo.Name = StringResourceLoader.LookupString(-622419428);
        headerSizeCombo.Size = new Size(35, 20);
        headerSizeCombo.TabIndex = 117;
        headerSizeCombo.SelectedIndexChanged += new EventHandler(OnHeaderSizeSelected);
        headerSizeCombo.Enter += new EventHandler(OnHeaderSizeEnter);
        headerSizeCombo.Validating += new CancelEventHandler(OnHeaderSizeValidating);
        // headerBackColorButton
        headerBackColorButton.Location = new Point(120, 66);
        headerBackColorButton.Name = StringResourceLoader.LookupString(-622419383);
        headerBackColorButton.Size = new Size(49, 26);
        headerBackColorButton.TabIndex = 116;
        headerBackColorButton.Text = StringResourceLoader.LookupString(-622419294);
        headerBackColorButton.UseVisualStyleBackColor = true;
        headerBackColorButton.Click += new EventHandler(OnHeaderBackColorClick);
        // headerForeColorButton
        headerForeColorButton.Location = new Point(45, 66);
        headerForeColorButton.Name = StringResourceLoader.LookupString(-622419279);
        headerForeColorButton.Size = new Size(49, 26);
        headerForeColorButton.TabIndex = 115;
        headerForeColorButton.Text = StringResourceLoader.LookupString(-622456422);
        headerForeColorButton.UseVisualStyleBackColor = true;
        headerForeColorButton.Click += new EventHandler(OnHeaderForeColorClick);
        // headerPreviewText
        headerPreviewText.BackColor = Color.Silver;
        headerPreviewText.BorderStyle = BorderStyle.FixedSingle;
        headerPreviewText.ForeColor = Color.Red;
        headerPreviewText.Location = new Point(189, 71);
        headerPreviewText.Name = StringResourceLoader.LookupString(-622419318);
        headerPreviewText.ReadOnly = true;
        headerPreviewText.Size = new Size(60, 19);
        headerPreviewText.TabIndex = 114;
        headerPreviewText.Text = StringResourceLoader.LookupString(-622419221);
        headerPreviewText.TextAlign = HorizontalAlignment.Center;
        // headerItalicCheck
        headerItalicCheck.AutoSize = true;
        headerItalicCheck.Location = new Point(163, 44);
        headerItalicCheck.Name = StringResourceLoader.LookupString(-622419206);
        headerItalicCheck.Size = new Size(72, 16);
        headerItalicCheck.TabIndex = 111;
        headerItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        headerItalicCheck.UseVisualStyleBackColor = true;
        headerItalicCheck.CheckedChanged += new EventHandler(OnHeaderItalicChanged);
        // headerFontLabel
        headerFontLabel.AutoSize = true;
        headerFontLabel.Location = new Point(12, 26);
        headerFontLabel.Name = StringResourceLoader.LookupString(-622419237);
        headerFontLabel.Size = new Size(50, 12);
        headerFontLabel.TabIndex = 25;
        headerFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // headerFontCombo
        headerFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        headerFontCombo.FormattingEnabled = true;
        headerFontCombo.Location = new Point(68, 18);
        headerFontCombo.Name = StringResourceLoader.LookupString(-622419671);
        headerFontCombo.Size = new Size(158, 20);
        headerFontCombo.TabIndex = 0;
        headerFontCombo.SelectedIndexChanged += new EventHandler(OnHeaderFontChanged);
        // headerBoldCheck
        headerBoldCheck.AutoSize = true;
        headerBoldCheck.Location = new Point(79, 44);
        headerBoldCheck.Name = StringResourceLoader.LookupString(-622419700);
        headerBoldCheck.Size = new Size(72, 16);
        headerBoldCheck.TabIndex = 1;
        headerBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        headerBoldCheck.UseVisualStyleBackColor = true;
        headerBoldCheck.CheckedChanged += new EventHandler(OnHeaderBoldChanged);
        // ruleGroup
        ruleGroup.Controls.Add(ruleBackColorCheck);
        ruleGroup.Controls.Add(ruleForeColorCheck);
        ruleGroup.Controls.Add(ruleSizeCombo);
        ruleGroup.Controls.Add(ruleBackColorButton);
        ruleGroup.Controls.Add(ruleForeColorButton);
        ruleGroup.Controls.Add(rulePreviewText);
        ruleGroup.Controls.Add(ruleItalicCheck);
        ruleGroup.Controls.Add(ruleFontLabel);
        ruleGroup.Controls.Add(ruleFontCombo);
        ruleGroup.Controls.Add(ruleBoldCheck);
        ruleGroup.Location = new Point(15, 202);
        ruleGroup.Name = StringResourceLoader.LookupString(-622419603);
        ruleGroup.Size = new Size(271, 98);
        ruleGroup.TabIndex = 118;
        ruleGroup.TabStop = false;
        ruleGroup.Text = StringResourceLoader.LookupString(-622419632);
        // ruleBackColorCheck
        ruleBackColorCheck.AutoSize = true;
        ruleBackColorCheck.Location = new Point(105, 73);
        ruleBackColorCheck.Name = StringResourceLoader.LookupString(-622419535);
        ruleBackColorCheck.Size = new Size(15, 14);
        ruleBackColorCheck.TabIndex = 122;
        ruleBackColorCheck.UseVisualStyleBackColor = true;
        ruleBackColorCheck.CheckedChanged += new EventHandler(OnRuleBackColorCheckChanged);
        // ruleForeColorCheck
        ruleForeColorCheck.AutoSize = true;
        ruleForeColorCheck.Location = new Point(30, 73);
        ruleForeColorCheck.Name = StringResourceLoader.LookupString(-622419488);
        ruleForeColorCheck.Size = new Size(15, 14);
        ruleForeColorCheck.TabIndex = 121;
        ruleForeColorCheck.UseVisualStyleBackColor = true;
        ruleForeColorCheck.CheckedChanged += new EventHandler(OnRuleForeColorCheckChanged);
        // ruleSizeCombo
        ruleSizeCombo.FormattingEnabled = true;
        ruleSizeCombo.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622419055),
            StringResourceLoader.LookupString(-622419047),
            StringResourceLoader.LookupString(-622418975),
            StringResourceLoader.LookupString(-622418967),
            StringResourceLoader.LookupString(-622418145),
            StringResourceLoader.LookupString(-622418960),
            StringResourceLoader.LookupString(-622418949),
            StringResourceLoader.LookupString(-622419006),
            StringResourceLoader.LookupString(-622418995),
            StringResourceLoader.LookupString(-622418988),
            StringResourceLoader.LookupString(-622418977),
            StringResourceLoader.LookupString(-622419418),
            StringResourceLoader.LookupString(-622419407),
            StringResourceLoader.LookupString(-622419400),
            StringResourceLoader.LookupString(-622419453),
            StringResourceLoader.LookupString(-622419446),
            StringResourceLoader.LookupString(-622419435)});
        ruleSizeCombo.Location = new Point(230, 18);
        ruleSizeCombo.Name = StringResourceLoader.LookupString(-622419501);
        ruleSizeCombo.Size = new Size(35, 20);
        ruleSizeCombo.TabIndex = 120;
        ruleSizeCombo.SelectedIndexChanged += new EventHandler(OnRuleSizeSelected);
        ruleSizeCombo.Enter += new EventHandler(OnRuleSizeEnter);
        ruleSizeCombo.Validating += new CancelEventHandler(OnRuleSizeValidating);
        // ruleBackColorButton
        ruleBackColorButton.Location = new Point(120, 66);
        ruleBackColorButton.Name = StringResourceLoader.LookupString(-622419968);
        ruleBackColorButton.Size = new Size(49, 26);
        ruleBackColorButton.TabIndex = 119;
        ruleBackColorButton.Text = StringResourceLoader.LookupString(-622419294);
        ruleBackColorButton.UseVisualStyleBackColor = true;
        ruleBackColorButton.Click += new EventHandler(OnRuleBackColorClick);
        // ruleForeColorButton
        ruleForeColorButton.Location = new Point(45, 66);
        ruleForeColorButton.Name = StringResourceLoader.LookupString(-622419851);
        ruleForeColorButton.Size = new Size(49, 26);
        ruleForeColorButton.TabIndex = 118;
        ruleForeColorButton.Text = StringResourceLoader.LookupString(-622456422);
        ruleForeColorButton.UseVisualStyleBackColor = true;
        ruleForeColorButton.Click += new EventHandler(OnRuleForeColorClick);
        // rulePreviewText
        rulePreviewText.BackColor = Color.Silver;
        rulePreviewText.BorderStyle = BorderStyle.FixedSingle;
        rulePreviewText.ForeColor = Color.Red;
        rulePreviewText.Location = new Point(189, 71);
        rulePreviewText.Name = StringResourceLoader.LookupString(-622419802);
        rulePreviewText.ReadOnly = true;
        rulePreviewText.Size = new Size(60, 19);
        rulePreviewText.TabIndex = 117;
        rulePreviewText.Text = StringResourceLoader.LookupString(-622419221);
        rulePreviewText.TextAlign = HorizontalAlignment.Center;
        // ruleItalicCheck
        ruleItalicCheck.AutoSize = true;
        ruleItalicCheck.Location = new Point(163, 44);
        ruleItalicCheck.Name = StringResourceLoader.LookupString(-622419829);
        ruleItalicCheck.Size = new Size(72, 16);
        ruleItalicCheck.TabIndex = 111;
        ruleItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        ruleItalicCheck.UseVisualStyleBackColor = true;
        ruleItalicCheck.CheckedChanged += new EventHandler(OnRuleItalicChanged);
        // ruleFontLabel
        ruleFontLabel.AutoSize = true;
        ruleFontLabel.Location = new Point(12, 26);
        ruleFontLabel.Name = StringResourceLoader.LookupString(-622419732);
        ruleFontLabel.Size = new Size(50, 12);
        ruleFontLabel.TabIndex = 25;
        ruleFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // ruleFontCombo
        ruleFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        ruleFontCombo.FormattingEnabled = true;
        ruleFontCombo.Location = new Point(68, 18);
        ruleFontCombo.Name = StringResourceLoader.LookupString(-622419718);
        ruleFontCombo.Size = new Size(158, 20);
        ruleFontCombo.TabIndex = 0;
        ruleFontCombo.SelectedIndexChanged += new EventHandler(OnRuleFontChanged);
        // ruleBoldCheck
        ruleBoldCheck.AutoSize = true;
        ruleBoldCheck.Location = new Point(79, 44);
        ruleBoldCheck.Name = StringResourceLoader.LookupString(-622411995);
        ruleBoldCheck.Size = new Size(72, 16);
        ruleBoldCheck.TabIndex = 1;
        ruleBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        ruleBoldCheck.UseVisualStyleBackColor = true;
        ruleBoldCheck.CheckedChanged += new EventHandler(OnRuleBoldChanged);
        // boxGroup
        boxGroup.Controls.Add(boxBackColorCheck);
        boxGroup.Controls.Add(boxForeColorCheck);
        boxGroup.Controls.Add(boxSizeCombo);
        boxGroup.Controls.Add(boxBackColorButton);
        boxGroup.Controls.Add(boxForeColorButton);
        boxGroup.Controls.Add(boxPreviewText);
        boxGroup.Controls.Add(boxItalicCheck);
        boxGroup.Controls.Add(boxFontLabel);
        boxGroup.Controls.Add(boxFontCombo);
        boxGroup.Controls.Add(boxBoldCheck);
        boxGroup.Location = new Point(303, 47);
        boxGroup.Name = StringResourceLoader.LookupString(-622412026);
        boxGroup.Size = new Size(271, 98);
        boxGroup.TabIndex = 119;
        boxGroup.TabStop = false;
        boxGroup.Text = StringResourceLoader.LookupString(-622411923);
        boxGroup.Visible = false;
        // boxBackColorCheck
        boxBackColorCheck.AutoSize = true;
        boxBackColorCheck.Location = new Point(105, 73);
        boxBackColorCheck.Name = StringResourceLoader.LookupString(-622411958);
        boxBackColorCheck.Size = new Size(15, 14);
        boxBackColorCheck.TabIndex = 125;
        boxBackColorCheck.UseVisualStyleBackColor = true;
        boxBackColorCheck.CheckedChanged += new EventHandler(OnBoxBackColorCheckChanged);
        // boxForeColorCheck
        boxForeColorCheck.AutoSize = true;
        boxForeColorCheck.Location = new Point(30, 73);
        boxForeColorCheck.Name = StringResourceLoader.LookupString(-622411843);
        boxForeColorCheck.Size = new Size(15, 14);
        boxForeColorCheck.TabIndex = 124;
        boxForeColorCheck.UseVisualStyleBackColor = true;
        boxForeColorCheck.CheckedChanged += new EventHandler(OnBoxForeColorCheckChanged);
        // boxSizeCombo
        boxSizeCombo.FormattingEnabled = true;
        boxSizeCombo.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622419055),
            StringResourceLoader.LookupString(-622419047),
            StringResourceLoader.LookupString(-622418975),
            StringResourceLoader.LookupString(-622418967),
            StringResourceLoader.LookupString(-622418145),
            StringResourceLoader.LookupString(-622418960),
            StringResourceLoader.LookupString(-622418949),
            StringResourceLoader.LookupString(-622419006),
            StringResourceLoader.LookupString(-622418995),
            StringResourceLoader.LookupString(-622418988),
            StringResourceLoader.LookupString(-622418977),
            StringResourceLoader.LookupString(-622419418),
            StringResourceLoader.LookupString(-622419407),
            StringResourceLoader.LookupString(-622419400),
            StringResourceLoader.LookupString(-622419453),
            StringResourceLoader.LookupString(-622419446),
            StringResourceLoader.LookupString(-622419435)});
        boxSizeCombo.Location = new Point(230, 18);
        boxSizeCombo.Name = StringResourceLoader.LookupString(-622411796);
        boxSizeCombo.Size = new Size(35, 20);
        boxSizeCombo.TabIndex = 123;
        boxSizeCombo.SelectedIndexChanged += new EventHandler(OnBoxSizeSelected);
        boxSizeCombo.Enter += new EventHandler(OnBoxSizeEnter);
        boxSizeCombo.Validating += new CancelEventHandler(OnBoxSizeValidating);
        // boxBackColorButton
        boxBackColorButton.Location = new Point(120, 66);
        boxBackColorButton.Name = StringResourceLoader.LookupString(-622411811);
        boxBackColorButton.Size = new Size(49, 26);
        boxBackColorButton.TabIndex = 122;
        boxBackColorButton.Text = StringResourceLoader.LookupString(-622419294);
        boxBackColorButton.UseVisualStyleBackColor = true;
        boxBackColorButton.Click += new EventHandler(OnBoxBackColorClick);
        // boxForeColorButton
        boxForeColorButton.Location = new Point(45, 66);
        boxForeColorButton.Name = StringResourceLoader.LookupString(-622412274);
        boxForeColorButton.Size = new Size(49, 26);
        boxForeColorButton.TabIndex = 121;
        boxForeColorButton.Text = StringResourceLoader.LookupString(-622456422);
        boxForeColorButton.UseVisualStyleBackColor = true;
        boxForeColorButton.Click += new EventHandler(OnBoxForeColorClick);
        // boxPreviewText
        boxPreviewText.BackColor = Color.Silver;
        boxPreviewText.BorderStyle = BorderStyle.FixedSingle;
        boxPreviewText.ForeColor = Color.Red;
        boxPreviewText.Location = new Point(189, 71);
        boxPreviewText.Name = StringResourceLoader.LookupString(-622412221);
        boxPreviewText.ReadOnly = true;
        boxPreviewText.Size = new Size(60, 19);
        boxPreviewText.TabIndex = 120;
        boxPreviewText.Text = StringResourceLoader.LookupString(-622419221);
        boxPreviewText.TextAlign = HorizontalAlignment.Center;
        // boxItalicCheck
        boxItalicCheck.AutoSize = true;
        boxItalicCheck.Location = new Point(163, 44);
        boxItalicCheck.Name = StringResourceLoader.LookupString(-622412124);
        boxItalicCheck.Size = new Size(72, 16);
        boxItalicCheck.TabIndex = 111;
        boxItalicCheck.Text = StringResourceLoader.LookupString(-622456533);
        boxItalicCheck.UseVisualStyleBackColor = true;
        boxItalicCheck.CheckedChanged += new EventHandler(OnBoxItalicChanged);
        // boxFontLabel
        boxFontLabel.AutoSize = true;
        boxFontLabel.Location = new Point(12, 26);
        boxFontLabel.Name = StringResourceLoader.LookupString(-622412151);
        boxFontLabel.Size = new Size(50, 12);
        boxFontLabel.TabIndex = 25;
        boxFontLabel.Text = StringResourceLoader.LookupString(-622457155);
        // boxFontCombo
        boxFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        boxFontCombo.FormattingEnabled = true;
        boxFontCombo.Location = new Point(68, 18);
        boxFontCombo.Name = StringResourceLoader.LookupString(-622412137);
        boxFontCombo.Size = new Size(158, 20);
        boxFontCombo.TabIndex = 0;
        boxFontCombo.SelectedIndexChanged += new EventHandler(OnBoxFontChanged);
        // boxBoldCheck
        boxBoldCheck.AutoSize = true;
        boxBoldCheck.Location = new Point(79, 44);
        boxBoldCheck.Name = StringResourceLoader.LookupString(-622412034);
        boxBoldCheck.Size = new Size(72, 16);
        boxBoldCheck.TabIndex = 1;
        boxBoldCheck.Text = StringResourceLoader.LookupString(-622456821);
        boxBoldCheck.UseVisualStyleBackColor = true;
        boxBoldCheck.CheckedChanged += new EventHandler(OnBoxBoldChanged);
        // mainTabs
        mainTabs.Alignment = TabAlignment.Bottom;
        mainTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        mainTabs.Controls.Add(framePage);
        mainTabs.Controls.Add(headerPage);
        mainTabs.Controls.Add(primaryTablesPage);
        mainTabs.Controls.Add(secondaryTablesPage);
        mainTabs.Location = new Point(2, 70);
        mainTabs.Name = StringResourceLoader.LookupString(-622412509);
        mainTabs.SelectedIndex = 0;
        mainTabs.Size = new Size(597, 447);
        mainTabs.TabIndex = 120;
        // framePage
        framePage.BackColor = SystemColors.Control;
        framePage.Controls.Add(primaryFrameGroup);
        framePage.Controls.Add(tertiaryFrameGroup);
        framePage.Controls.Add(lineGroup);
        framePage.Controls.Add(secondaryFrameGroup);
        framePage.Location = new Point(4, 4);
        framePage.Name = StringResourceLoader.LookupString(-622412491);
        framePage.Padding = new Padding(3);
        framePage.Size = new Size(589, 421);
        framePage.TabIndex = 0;
        framePage.Text = StringResourceLoader.LookupString(-622412542);
        // headerPage
        headerPage.BackColor = SystemColors.Control;
        headerPage.Controls.Add(headerGroup);
        headerPage.Controls.Add(boxGroup);
        headerPage.Controls.Add(showHeaderCheck);
        headerPage.Controls.Add(ruleGroup);
        headerPage.Location = new Point(4, 4);
        headerPage.Name = StringResourceLoader.LookupString(-622412445);
        headerPage.Padding = new Padding(3);
        headerPage.Size = new Size(589, 421);
        headerPage.TabIndex = 1;
        headerPage.Text = StringResourceLoader.LookupString(-622412432);
        // primaryTablesPage
        primaryTablesPage.BackColor = SystemColors.Control;
        primaryTablesPage.Controls.Add(primaryEditPanel);
        primaryTablesPage.Controls.Add(primaryDownButton);
        primaryTablesPage.Controls.Add(primaryUpButton);
        primaryTablesPage.Controls.Add(primaryDeleteButton);
        primaryTablesPage.Controls.Add(primaryAddButton);
        primaryTablesPage.Controls.Add(primaryTableList);
        primaryTablesPage.Location = new Point(4, 4);
        primaryTablesPage.Name = StringResourceLoader.LookupString(-622412457);
        primaryTablesPage.Size = new Size(589, 421);
        primaryTablesPage.TabIndex = 2;
        primaryTablesPage.Text = StringResourceLoader.LookupString(-622412380);
        // primaryEditPanel
        primaryEditPanel.BorderStyle = BorderStyle.FixedSingle;
        primaryEditPanel.Controls.Add(primaryKindGroup);
        primaryEditPanel.Controls.Add(primaryItemTabs);
        primaryEditPanel.Controls.Add(primaryPickupSummaryRadio);
        primaryEditPanel.Controls.Add(primaryNoteLabel);
        primaryEditPanel.Controls.Add(primaryNameText);
        primaryEditPanel.Controls.Add(primaryNameLabel);
        primaryEditPanel.Controls.Add(primarySummaryRadio);
        primaryEditPanel.Controls.Add(primaryPickupRadio);
        primaryEditPanel.Location = new Point(289, 12);
        primaryEditPanel.Name = StringResourceLoader.LookupString(-622412415);
        primaryEditPanel.Size = new Size(272, 391);
        primaryEditPanel.TabIndex = 5;
        // primaryKindGroup
        primaryKindGroup.Controls.Add(primarySymbolRadio);
        primaryKindGroup.Controls.Add(primaryTextRadio);
        primaryKindGroup.Controls.Add(primaryNoneRadio);
        primaryKindGroup.Location = new Point(6, 69);
        primaryKindGroup.Name = StringResourceLoader.LookupString(-622443968);
        primaryKindGroup.Size = new Size(254, 41);
        primaryKindGroup.TabIndex = 27;
        primaryKindGroup.TabStop = false;
        primaryKindGroup.Text = StringResourceLoader.LookupString(-622412394);
        // primarySymbolRadio
        primarySymbolRadio.AutoSize = true;
        primarySymbolRadio.Location = new Point(205, 19);
        primarySymbolRadio.Name = StringResourceLoader.LookupString(-622412305);
        primarySymbolRadio.Size = new Size(47, 16);
        primarySymbolRadio.TabIndex = 2;
        primarySymbolRadio.TabStop = true;
        primarySymbolRadio.Text = StringResourceLoader.LookupString(-622412344);
        primarySymbolRadio.UseVisualStyleBackColor = true;
        primarySymbolRadio.CheckedChanged += new EventHandler(OnPrimarySymbolRadioChanged);
        // primaryTextRadio
        primaryTextRadio.AutoSize = true;
        primaryTextRadio.Location = new Point(101, 19);
        primaryTextRadio.Name = StringResourceLoader.LookupString(-622412331);
        primaryTextRadio.Size = new Size(98, 16);
        primaryTextRadio.TabIndex = 1;
        primaryTextRadio.TabStop = true;
        primaryTextRadio.Text = StringResourceLoader.LookupString(-622412742);
        primaryTextRadio.UseVisualStyleBackColor = true;
        primaryTextRadio.CheckedChanged += new EventHandler(OnPrimaryTextRadioChanged);
        // primaryNoneRadio
        primaryNoneRadio.AutoSize = true;
        primaryNoneRadio.Location = new Point(5, 19);
        primaryNoneRadio.Name = StringResourceLoader.LookupString(-622412783);
        primaryNoneRadio.Size = new Size(90, 16);
        primaryNoneRadio.TabIndex = 0;
        primaryNoneRadio.TabStop = true;
        primaryNoneRadio.Text = StringResourceLoader.LookupString(-622412688);
        primaryNoneRadio.UseVisualStyleBackColor = true;
        primaryNoneRadio.CheckedChanged += new EventHandler(OnPrimaryNoneRadioChanged);
        // primaryItemTabs
        primaryItemTabs.Alignment = TabAlignment.Left;
        primaryItemTabs.Controls.Add(primaryItemPage);
        primaryItemTabs.Controls.Add(primaryTallyPage);
        primaryItemTabs.DrawMode = TabDrawMode.OwnerDrawFixed;
        primaryItemTabs.Location = new Point(20, 116);
        primaryItemTabs.Multiline = true;
        primaryItemTabs.Name = StringResourceLoader.LookupString(-622412729);
        primaryItemTabs.SelectedIndex = 0;
        primaryItemTabs.Size = new Size(231, 225);
        primaryItemTabs.TabIndex = 26;
        primaryItemTabs.DrawItem += new DrawItemEventHandler(OnPrimaryItemTabsDrawItem);
        // primaryItemPage
        primaryItemPage.BackColor = SystemColors.Control;
        primaryItemPage.Controls.Add(primaryCandidateCombo);
        primaryItemPage.Controls.Add(primaryItemList);
        primaryItemPage.Controls.Add(primaryItemRemoveButton);
        primaryItemPage.Controls.Add(primaryItemUpButton);
        primaryItemPage.Controls.Add(primaryItemAddButton);
        primaryItemPage.Controls.Add(primaryItemDownButton);
        primaryItemPage.Location = new Point(22, 4);
        primaryItemPage.Name = StringResourceLoader.LookupString(-622412638);
        primaryItemPage.Padding = new Padding(3);
        primaryItemPage.Size = new Size(205, 217);
        primaryItemPage.TabIndex = 0;
        primaryItemPage.Text = StringResourceLoader.LookupString(-622412613);
        // primaryCandidateCombo
        primaryCandidateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        primaryCandidateCombo.FormattingEnabled = true;
        primaryCandidateCombo.Location = new Point(6, 190);
        primaryCandidateCombo.Name = StringResourceLoader.LookupString(-622412664);
        primaryCandidateCombo.Size = new Size(164, 20);
        primaryCandidateCombo.TabIndex = 25;
        // primaryItemList
        primaryItemList.FormattingEnabled = true;
        primaryItemList.ItemHeight = 12;
        primaryItemList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416607),
            StringResourceLoader.LookupString(-622416592),
            StringResourceLoader.LookupString(-622460827),
            StringResourceLoader.LookupString(-622451242),
            StringResourceLoader.LookupString(-622416626),
            StringResourceLoader.LookupString(-622416534),
            StringResourceLoader.LookupString(-622416570),
            StringResourceLoader.LookupString(-622416478),
            StringResourceLoader.LookupString(-622416450),
            StringResourceLoader.LookupString(-622416486),
            StringResourceLoader.LookupString(-622416394),
            StringResourceLoader.LookupString(-622416430),
            StringResourceLoader.LookupString(-622416850),
            StringResourceLoader.LookupString(-622416884),
            StringResourceLoader.LookupString(-622416867),
            StringResourceLoader.LookupString(-622416786),
            StringResourceLoader.LookupString(-622412575)});
        primaryItemList.Location = new Point(6, 7);
        primaryItemList.Name = StringResourceLoader.LookupString(-622412566);
        primaryItemList.Size = new Size(164, 136);
        primaryItemList.TabIndex = 22;
        // primaryItemRemoveButton
        primaryItemRemoveButton.Location = new Point(95, 160);
        primaryItemRemoveButton.Name = StringResourceLoader.LookupString(-622412607);
        primaryItemRemoveButton.Size = new Size(75, 23);
        primaryItemRemoveButton.TabIndex = 24;
        primaryItemRemoveButton.Text = StringResourceLoader.LookupString(-622412580);
        primaryItemRemoveButton.UseVisualStyleBackColor = true;
        primaryItemRemoveButton.Click += new EventHandler(OnPrimaryItemRemoveClick);
        // primaryItemUpButton
        primaryItemUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryItemUpButton.Location = new Point(176, 22);
        primaryItemUpButton.Name = StringResourceLoader.LookupString(-622413013);
        primaryItemUpButton.Size = new Size(22, 44);
        primaryItemUpButton.TabIndex = 20;
        primaryItemUpButton.Text = StringResourceLoader.LookupString(-622413048);
        primaryItemUpButton.UseVisualStyleBackColor = true;
        primaryItemUpButton.Click += new EventHandler(OnPrimaryItemUpClick);
        // primaryItemAddButton
        primaryItemAddButton.Location = new Point(6, 160);
        primaryItemAddButton.Name = StringResourceLoader.LookupString(-622413037);
        primaryItemAddButton.Size = new Size(75, 23);
        primaryItemAddButton.TabIndex = 23;
        primaryItemAddButton.Text = StringResourceLoader.LookupString(-622412946);
        primaryItemAddButton.UseVisualStyleBackColor = true;
        primaryItemAddButton.Click += new EventHandler(OnPrimaryItemAddClick);
        // primaryItemDownButton
        primaryItemDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryItemDownButton.Location = new Point(176, 82);
        primaryItemDownButton.Name = StringResourceLoader.LookupString(-622412931);
        primaryItemDownButton.Size = new Size(22, 44);
        primaryItemDownButton.TabIndex = 21;
        primaryItemDownButton.Text = StringResourceLoader.LookupString(-622412966);
        primaryItemDownButton.UseVisualStyleBackColor = true;
        primaryItemDownButton.Click += new EventHandler(OnPrimaryItemDownClick);
        // primaryTallyPage
        primaryTallyPage.BackColor = SystemColors.Control;
        primaryTallyPage.Controls.Add(primaryPendingCombo);
        primaryTallyPage.Controls.Add(primaryTallyList);
        primaryTallyPage.Controls.Add(primaryTallyRemoveButton);
        primaryTallyPage.Controls.Add(primaryTallyUpButton);
        primaryTallyPage.Controls.Add(primaryTallyAddButton);
        primaryTallyPage.Controls.Add(primaryTallyDownButton);
        primaryTallyPage.Location = new Point(22, 4);
        primaryTallyPage.Name = StringResourceLoader.LookupString(-622412891);
        primaryTallyPage.Padding = new Padding(3);
        primaryTallyPage.Size = new Size(205, 217);
        primaryTallyPage.TabIndex = 1;
        primaryTallyPage.Text = StringResourceLoader.LookupString(-622412928);
        // primaryPendingCombo
        primaryPendingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        primaryPendingCombo.FormattingEnabled = true;
        primaryPendingCombo.Location = new Point(6, 190);
        primaryPendingCombo.Name = StringResourceLoader.LookupString(-622412909);
        primaryPendingCombo.Size = new Size(164, 20);
        primaryPendingCombo.TabIndex = 31;
        // primaryTallyList
        primaryTallyList.BackColor = Color.FromArgb(230, 255, 255);
        primaryTallyList.ForeColor = SystemColors.WindowText;
        primaryTallyList.FormattingEnabled = true;
        primaryTallyList.ItemHeight = 12;
        primaryTallyList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416607),
            StringResourceLoader.LookupString(-622416592),
            StringResourceLoader.LookupString(-622460827),
            StringResourceLoader.LookupString(-622451242),
            StringResourceLoader.LookupString(-622416626),
            StringResourceLoader.LookupString(-622416534),
            StringResourceLoader.LookupString(-622416570),
            StringResourceLoader.LookupString(-622416478),
            StringResourceLoader.LookupString(-622416450),
            StringResourceLoader.LookupString(-622416486),
            StringResourceLoader.LookupString(-622416394),
            StringResourceLoader.LookupString(-622416430),
            StringResourceLoader.LookupString(-622416850),
            StringResourceLoader.LookupString(-622416884),
            StringResourceLoader.LookupString(-622416867),
            StringResourceLoader.LookupString(-622416786),
            StringResourceLoader.LookupString(-622412575)});
        primaryTallyList.Location = new Point(6, 7);
        primaryTallyList.Name = StringResourceLoader.LookupString(-622412814);
        primaryTallyList.Size = new Size(164, 136);
        primaryTallyList.TabIndex = 28;
        // primaryTallyRemoveButton
        primaryTallyRemoveButton.Location = new Point(95, 160);
        primaryTallyRemoveButton.Name = StringResourceLoader.LookupString(-622412845);
        primaryTallyRemoveButton.Size = new Size(75, 23);
        primaryTallyRemoveButton.TabIndex = 30;
        primaryTallyRemoveButton.Text = StringResourceLoader.LookupString(-622412580);
        primaryTallyRemoveButton.UseVisualStyleBackColor = true;
        primaryTallyRemoveButton.Click += new EventHandler(OnPrimaryTallyRemoveClick);
        // primaryTallyUpButton
        primaryTallyUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryTallyUpButton.Location = new Point(176, 22);
        primaryTallyUpButton.Name = StringResourceLoader.LookupString(-622413256);
        primaryTallyUpButton.Size = new Size(22, 44);
        primaryTallyUpButton.TabIndex = 26;
        primaryTallyUpButton.Text = StringResourceLoader.LookupString(-622413048);
        primaryTallyUpButton.UseVisualStyleBackColor = true;
        primaryTallyUpButton.Click += new EventHandler(OnPrimaryTallyUpClick);
        // primaryTallyAddButton
        primaryTallyAddButton.Location = new Point(6, 160);
        primaryTallyAddButton.Name = StringResourceLoader.LookupString(-622413213);
        primaryTallyAddButton.Size = new Size(75, 23);
        primaryTallyAddButton.TabIndex = 29;
        primaryTallyAddButton.Text = StringResourceLoader.LookupString(-622412946);
        primaryTallyAddButton.UseVisualStyleBackColor = true;
        primaryTallyAddButton.Click += new EventHandler(OnPrimaryTallyAddClick);
        // primaryTallyDownButton
        primaryTallyDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryTallyDownButton.Location = new Point(176, 82);
        primaryTallyDownButton.Name = StringResourceLoader.LookupString(-622413240);
        primaryTallyDownButton.Size = new Size(22, 44);
        primaryTallyDownButton.TabIndex = 27;
        primaryTallyDownButton.Text = StringResourceLoader.LookupString(-622412966);
        primaryTallyDownButton.UseVisualStyleBackColor = true;
        primaryTallyDownButton.Click += new EventHandler(OnPrimaryTallyDownClick);
        // primaryPickupSummaryRadio
        primaryPickupSummaryRadio.AutoSize = true;
        primaryPickupSummaryRadio.Location = new Point(93, 13);
        primaryPickupSummaryRadio.Name = StringResourceLoader.LookupString(-622413133);
        primaryPickupSummaryRadio.Size = new Size(81, 16);
        primaryPickupSummaryRadio.TabIndex = 18;
        primaryPickupSummaryRadio.TabStop = true;
        primaryPickupSummaryRadio.Text = StringResourceLoader.LookupString(-622416246);
        primaryPickupSummaryRadio.UseVisualStyleBackColor = true;
        primaryPickupSummaryRadio.CheckedChanged += new EventHandler(OnPrimaryPickupSummaryRadioChanged);
        // primaryNoteLabel
        primaryNoteLabel.AutoSize = true;
        primaryNoteLabel.ForeColor = Color.Red;
        primaryNoteLabel.Location = new Point(57, 349);
        primaryNoteLabel.Name = StringResourceLoader.LookupString(-622413170);
        primaryNoteLabel.Size = new Size(175, 36);
        primaryNoteLabel.TabIndex = 17;
        primaryNoteLabel.Text = StringResourceLoader.LookupString(-622413067);
        // primaryNameText
        primaryNameText.Location = new Point(54, 44);
        primaryNameText.Name = StringResourceLoader.LookupString(-622413458);
        primaryNameText.Size = new Size(164, 19);
        primaryNameText.TabIndex = 6;
        primaryNameText.TextChanged += new EventHandler(OnPrimaryNameChanged);
        // primaryNameLabel
        primaryNameLabel.AutoSize = true;
        primaryNameLabel.Location = new Point(19, 47);
        primaryNameLabel.Name = StringResourceLoader.LookupString(-622413499);
        primaryNameLabel.Size = new Size(29, 12);
        primaryNameLabel.TabIndex = 5;
        primaryNameLabel.Text = StringResourceLoader.LookupString(-622413478);
        // primarySummaryRadio
        primarySummaryRadio.AutoSize = true;
        primarySummaryRadio.Location = new Point(187, 13);
        primarySummaryRadio.Name = StringResourceLoader.LookupString(-622413401);
        primarySummaryRadio.Size = new Size(59, 16);
        primarySummaryRadio.TabIndex = 4;
        primarySummaryRadio.TabStop = true;
        primarySummaryRadio.Text = StringResourceLoader.LookupString(-622416295);
        primarySummaryRadio.UseVisualStyleBackColor = true;
        primarySummaryRadio.CheckedChanged += new EventHandler(OnPrimarySummaryRadioChanged);
        // primaryPickupRadio
        primaryPickupRadio.AutoSize = true;
        primaryPickupRadio.Location = new Point(20, 13);
        primaryPickupRadio.Name = StringResourceLoader.LookupString(-622413378);
        primaryPickupRadio.Size = new Size(57, 16);
        primaryPickupRadio.TabIndex = 3;
        primaryPickupRadio.TabStop = true;
        primaryPickupRadio.Text = StringResourceLoader.LookupString(-622416276);
        primaryPickupRadio.UseVisualStyleBackColor = true;
        primaryPickupRadio.CheckedChanged += new EventHandler(OnPrimaryPickupRadioChanged);
        // primaryDownButton
        primaryDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryDownButton.Location = new Point(223, 78);
        primaryDownButton.Name = StringResourceLoader.LookupString(-622413415);
        primaryDownButton.Size = new Size(30, 51);
        primaryDownButton.TabIndex = 4;
        primaryDownButton.Text = StringResourceLoader.LookupString(-622412966);
        primaryDownButton.UseVisualStyleBackColor = true;
        primaryDownButton.Click += new EventHandler(OnPrimaryDownClick);
        // primaryUpButton
        primaryUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        primaryUpButton.Location = new Point(223, 21);
        primaryUpButton.Name = StringResourceLoader.LookupString(-622413320);
        primaryUpButton.Size = new Size(30, 51);
        primaryUpButton.TabIndex = 3;
        primaryUpButton.Text = StringResourceLoader.LookupString(-622413048);
        primaryUpButton.UseVisualStyleBackColor = true;
        primaryUpButton.Click += new EventHandler(OnPrimaryUpClick);
        // primaryDeleteButton
        primaryDeleteButton.Location = new Point(122, 380);
        primaryDeleteButton.Name = StringResourceLoader.LookupString(-622413349);
        primaryDeleteButton.Size = new Size(75, 23);
        primaryDeleteButton.TabIndex = 2;
        primaryDeleteButton.Text = StringResourceLoader.LookupString(-622454468);
        primaryDeleteButton.UseVisualStyleBackColor = true;
        primaryDeleteButton.Click += new EventHandler(OnPrimaryDeleteClick);
        // primaryAddButton
        primaryAddButton.Location = new Point(33, 380);
        primaryAddButton.Name = StringResourceLoader.LookupString(-622413768);
        primaryAddButton.Size = new Size(75, 23);
        primaryAddButton.TabIndex = 1;
        primaryAddButton.Text = StringResourceLoader.LookupString(-622413799);
        primaryAddButton.UseVisualStyleBackColor = true;
        primaryAddButton.Click += new EventHandler(OnPrimaryAddClick);
        // primaryTableList
        primaryTableList.FormattingEnabled = true;
        primaryTableList.ItemHeight = 12;
        primaryTableList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416276),
            StringResourceLoader.LookupString(-622416220),
            StringResourceLoader.LookupString(-622416199),
            StringResourceLoader.LookupString(-622416261),
            StringResourceLoader.LookupString(-622416312)});
        primaryTableList.Location = new Point(17, 12);
        primaryTableList.Name = StringResourceLoader.LookupString(-622413726);
        primaryTableList.Size = new Size(200, 352);
        primaryTableList.TabIndex = 0;
        primaryTableList.SelectedIndexChanged += new EventHandler(OnPrimaryTableSelectedIndexChanged);
        // secondaryTablesPage
        secondaryTablesPage.BackColor = SystemColors.Control;
        secondaryTablesPage.Controls.Add(secondaryEditPanel);
        secondaryTablesPage.Controls.Add(secondaryDownButton);
        secondaryTablesPage.Controls.Add(secondaryUpButton);
        secondaryTablesPage.Controls.Add(secondaryDeleteButton);
        secondaryTablesPage.Controls.Add(secondaryAddButton);
        secondaryTablesPage.Controls.Add(secondaryTableList);
        secondaryTablesPage.Location = new Point(4, 4);
        secondaryTablesPage.Name = StringResourceLoader.LookupString(-622413701);
        secondaryTablesPage.Size = new Size(589, 421);
        secondaryTablesPage.TabIndex = 3;
        secondaryTablesPage.Text = StringResourceLoader.LookupString(-622413752);
        // secondaryEditPanel
        secondaryEditPanel.BorderStyle = BorderStyle.FixedSingle;
        secondaryEditPanel.Controls.Add(secondaryKindGroup);
        secondaryEditPanel.Controls.Add(secondaryItemTabs);
        secondaryEditPanel.Controls.Add(secondaryNoteLabel);
        secondaryEditPanel.Controls.Add(secondaryNameText);
        secondaryEditPanel.Controls.Add(secondaryNameLabel);
        secondaryEditPanel.Controls.Add(secondarySummaryRadio);
        secondaryEditPanel.Controls.Add(secondaryPickupRadio);
        secondaryEditPanel.Location = new Point(289, 12);
        secondaryEditPanel.Name = StringResourceLoader.LookupString(-622413657);
        secondaryEditPanel.Size = new Size(272, 391);
        secondaryEditPanel.TabIndex = 5;
        // secondaryKindGroup
        secondaryKindGroup.Controls.Add(secondarySymbolRadio);
        secondaryKindGroup.Controls.Add(secondaryTextRadio);
        secondaryKindGroup.Controls.Add(secondaryNoneRadio);
        secondaryKindGroup.Location = new Point(6, 69);
        secondaryKindGroup.Name = StringResourceLoader.LookupString(-622444109);
        secondaryKindGroup.Size = new Size(254, 41);
        secondaryKindGroup.TabIndex = 28;
        secondaryKindGroup.TabStop = false;
        secondaryKindGroup.Text = StringResourceLoader.LookupString(-622412394);
        // secondarySymbolRadio
        secondarySymbolRadio.AutoSize = true;
        secondarySymbolRadio.Location = new Point(205, 19);
        secondarySymbolRadio.Name = StringResourceLoader.LookupString(-622413634);
        secondarySymbolRadio.Size = new Size(47, 16);
        secondarySymbolRadio.TabIndex = 2;
        secondarySymbolRadio.TabStop = true;
        secondarySymbolRadio.Text = StringResourceLoader.LookupString(-622412344);
        secondarySymbolRadio.UseVisualStyleBackColor = true;
        secondarySymbolRadio.CheckedChanged += new EventHandler(OnSecondarySymbolRadioChanged);
        // secondaryTextRadio
        secondaryTextRadio.AutoSize = true;
        secondaryTextRadio.Location = new Point(101, 19);
        secondaryTextRadio.Name = StringResourceLoader.LookupString(-622413667);
        secondaryTextRadio.Size = new Size(98, 16);
        secondaryTextRadio.TabIndex = 1;
        secondaryTextRadio.TabStop = true;
        secondaryTextRadio.Text = StringResourceLoader.LookupString(-622412742);
        secondaryTextRadio.UseVisualStyleBackColor = true;
        secondaryTextRadio.CheckedChanged += new EventHandler(OnSecondaryTextRadioChanged);
        // secondaryNoneRadio
        secondaryNoneRadio.AutoSize = true;
        secondaryNoneRadio.Location = new Point(5, 19);
        secondaryNoneRadio.Name = StringResourceLoader.LookupString(-622413628);
        secondaryNoneRadio.Size = new Size(90, 16);
        secondaryNoneRadio.TabIndex = 0;
        secondaryNoneRadio.TabStop = true;
        secondaryNoneRadio.Text = StringResourceLoader.LookupString(-622412688);
        secondaryNoneRadio.UseVisualStyleBackColor = true;
        secondaryNoneRadio.CheckedChanged += new EventHandler(OnSecondaryNoneRadioChanged);
        // secondaryItemTabs
        secondaryItemTabs.Alignment = TabAlignment.Left;
        secondaryItemTabs.Controls.Add(secondaryItemPage);
        secondaryItemTabs.Controls.Add(secondaryTallyPage);
        secondaryItemTabs.DrawMode = TabDrawMode.OwnerDrawFixed;
        secondaryItemTabs.Location = new Point(20, 116);
        secondaryItemTabs.Multiline = true;
        secondaryItemTabs.Name = StringResourceLoader.LookupString(-622414039);
        secondaryItemTabs.SelectedIndex = 0;
        secondaryItemTabs.Size = new Size(231, 225);
        secondaryItemTabs.TabIndex = 27;
        secondaryItemTabs.DrawItem += new DrawItemEventHandler(OnSecondaryItemTabsDrawItem);
        // secondaryItemPage
        secondaryItemPage.BackColor = SystemColors.Control;
        secondaryItemPage.Controls.Add(secondaryItemRemoveButton);
        secondaryItemPage.Controls.Add(secondaryCandidateCombo);
        secondaryItemPage.Controls.Add(secondaryItemAddButton);
        secondaryItemPage.Controls.Add(secondaryItemList);
        secondaryItemPage.Controls.Add(secondaryItemUpButton);
        secondaryItemPage.Controls.Add(secondaryItemDownButton);
        secondaryItemPage.Location = new Point(22, 4);
        secondaryItemPage.Name = StringResourceLoader.LookupString(-622414074);
        secondaryItemPage.Padding = new Padding(3);
        secondaryItemPage.Size = new Size(205, 217);
        secondaryItemPage.TabIndex = 0;
        secondaryItemPage.Text = StringResourceLoader.LookupString(-622412613);
        // secondaryItemRemoveButton
        secondaryItemRemoveButton.Location = new Point(95, 160);
        secondaryItemRemoveButton.Name = StringResourceLoader.LookupString(-622413983);
        secondaryItemRemoveButton.Size = new Size(75, 23);
        secondaryItemRemoveButton.TabIndex = 24;
        secondaryItemRemoveButton.Text = StringResourceLoader.LookupString(-622412580);
        secondaryItemRemoveButton.UseVisualStyleBackColor = true;
        secondaryItemRemoveButton.Click += new EventHandler(OnSecondaryItemRemoveClick);
        // secondaryCandidateCombo
        secondaryCandidateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        secondaryCandidateCombo.FormattingEnabled = true;
        secondaryCandidateCombo.Location = new Point(6, 190);
        secondaryCandidateCombo.Name = StringResourceLoader.LookupString(-622413954);
        secondaryCandidateCombo.Size = new Size(164, 20);
        secondaryCandidateCombo.TabIndex = 25;
        // secondaryItemAddButton
        secondaryItemAddButton.Location = new Point(6, 160);
        secondaryItemAddButton.Name = StringResourceLoader.LookupString(-622413991);
        secondaryItemAddButton.Size = new Size(75, 23);
        secondaryItemAddButton.TabIndex = 23;
        secondaryItemAddButton.Text = StringResourceLoader.LookupString(-622412946);
        secondaryItemAddButton.UseVisualStyleBackColor = true;
        secondaryItemAddButton.Click += new EventHandler(OnSecondaryItemAddClick);
        // secondaryItemList
        secondaryItemList.FormattingEnabled = true;
        secondaryItemList.ItemHeight = 12;
        secondaryItemList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416607),
            StringResourceLoader.LookupString(-622416592),
            StringResourceLoader.LookupString(-622460827),
            StringResourceLoader.LookupString(-622451242),
            StringResourceLoader.LookupString(-622416626),
            StringResourceLoader.LookupString(-622416534),
            StringResourceLoader.LookupString(-622416570),
            StringResourceLoader.LookupString(-622416478),
            StringResourceLoader.LookupString(-622416450),
            StringResourceLoader.LookupString(-622416486),
            StringResourceLoader.LookupString(-622416394),
            StringResourceLoader.LookupString(-622416430),
            StringResourceLoader.LookupString(-622416850),
            StringResourceLoader.LookupString(-622416884),
            StringResourceLoader.LookupString(-622416786),
            StringResourceLoader.LookupString(-622412575)});
        secondaryItemList.Location = new Point(6, 7);
        secondaryItemList.Name = StringResourceLoader.LookupString(-622413898);
        secondaryItemList.Size = new Size(164, 136);
        secondaryItemList.TabIndex = 22;
        // secondaryItemUpButton
        secondaryItemUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryItemUpButton.Location = new Point(176, 22);
        secondaryItemUpButton.Name = StringResourceLoader.LookupString(-622413937);
        secondaryItemUpButton.Size = new Size(22, 44);
        secondaryItemUpButton.TabIndex = 20;
        secondaryItemUpButton.Text = StringResourceLoader.LookupString(-622413048);
        secondaryItemUpButton.UseVisualStyleBackColor = true;
        secondaryItemUpButton.Click += new EventHandler(OnSecondaryItemUpClick);
        // secondaryItemDownButton
        secondaryItemDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryItemDownButton.Location = new Point(176, 82);
        secondaryItemDownButton.Name = StringResourceLoader.LookupString(-622413842);
        secondaryItemDownButton.Size = new Size(22, 44);
        secondaryItemDownButton.TabIndex = 21;
        secondaryItemDownButton.Text = StringResourceLoader.LookupString(-622412966);
        secondaryItemDownButton.UseVisualStyleBackColor = true;
        secondaryItemDownButton.Click += new EventHandler(OnSecondaryItemDownClick);
        // secondaryTallyPage
        secondaryTallyPage.BackColor = SystemColors.Control;
        secondaryTallyPage.Controls.Add(secondaryPendingCombo);
        secondaryTallyPage.Controls.Add(secondaryTallyList);
        secondaryTallyPage.Controls.Add(secondaryTallyRemoveButton);
        secondaryTallyPage.Controls.Add(secondaryTallyUpButton);
        secondaryTallyPage.Controls.Add(secondaryTallyAddButton);
        secondaryTallyPage.Controls.Add(secondaryTallyDownButton);
        secondaryTallyPage.Location = new Point(22, 4);
        secondaryTallyPage.Name = StringResourceLoader.LookupString(-622413871);
        secondaryTallyPage.Padding = new Padding(3);
        secondaryTallyPage.Size = new Size(205, 217);
        secondaryTallyPage.TabIndex = 1;
        secondaryTallyPage.Text = StringResourceLoader.LookupString(-622412928);
        // secondaryPendingCombo
        secondaryPendingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        secondaryPendingCombo.FormattingEnabled = true;
        secondaryPendingCombo.Location = new Point(6, 190);
        secondaryPendingCombo.Name = StringResourceLoader.LookupString(-622414290);
        secondaryPendingCombo.Size = new Size(164, 20);
        secondaryPendingCombo.TabIndex = 31;
        // secondaryTallyList
        secondaryTallyList.BackColor = Color.FromArgb(230, 255, 255);
        secondaryTallyList.ForeColor = SystemColors.WindowText;
        secondaryTallyList.FormattingEnabled = true;
        secondaryTallyList.ItemHeight = 12;
        secondaryTallyList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416607),
            StringResourceLoader.LookupString(-622416592),
            StringResourceLoader.LookupString(-622460827),
            StringResourceLoader.LookupString(-622451242),
            StringResourceLoader.LookupString(-622416626),
            StringResourceLoader.LookupString(-622416534),
            StringResourceLoader.LookupString(-622416570),
            StringResourceLoader.LookupString(-622416478),
            StringResourceLoader.LookupString(-622416450),
            StringResourceLoader.LookupString(-622416486),
            StringResourceLoader.LookupString(-622416394),
            StringResourceLoader.LookupString(-622416430),
            StringResourceLoader.LookupString(-622416850),
            StringResourceLoader.LookupString(-622416884),
            StringResourceLoader.LookupString(-622416867),
            StringResourceLoader.LookupString(-622416786),
            StringResourceLoader.LookupString(-622412575)});
        secondaryTallyList.Location = new Point(6, 7);
        secondaryTallyList.Name = StringResourceLoader.LookupString(-622414317);
        secondaryTallyList.Size = new Size(164, 136);
        secondaryTallyList.TabIndex = 28;
        // secondaryTallyRemoveButton
        secondaryTallyRemoveButton.Location = new Point(95, 160);
        secondaryTallyRemoveButton.Name = StringResourceLoader.LookupString(-622414222);
        secondaryTallyRemoveButton.Size = new Size(75, 23);
        secondaryTallyRemoveButton.TabIndex = 30;
        secondaryTallyRemoveButton.Text = StringResourceLoader.LookupString(-622412580);
        secondaryTallyRemoveButton.UseVisualStyleBackColor = true;
        secondaryTallyRemoveButton.Click += new EventHandler(OnSecondaryTallyRemoveClick);
        // secondaryTallyUpButton
        secondaryTallyUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryTallyUpButton.Location = new Point(176, 22);
        secondaryTallyUpButton.Name = StringResourceLoader.LookupString(-622414243);
        secondaryTallyUpButton.Size = new Size(22, 44);
        secondaryTallyUpButton.TabIndex = 26;
        secondaryTallyUpButton.Text = StringResourceLoader.LookupString(-622413048);
        secondaryTallyUpButton.UseVisualStyleBackColor = true;
        secondaryTallyUpButton.Click += new EventHandler(OnSecondaryTallyUpClick);
        // secondaryTallyAddButton
        secondaryTallyAddButton.Location = new Point(6, 160);
        secondaryTallyAddButton.Name = StringResourceLoader.LookupString(-622414202);
        secondaryTallyAddButton.Size = new Size(75, 23);
        secondaryTallyAddButton.TabIndex = 29;
        secondaryTallyAddButton.Text = StringResourceLoader.LookupString(-622412946);
        secondaryTallyAddButton.UseVisualStyleBackColor = true;
        secondaryTallyAddButton.Click += new EventHandler(OnSecondaryTallyAddClick);
        // secondaryTallyDownButton
        secondaryTallyDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryTallyDownButton.Location = new Point(176, 82);
        secondaryTallyDownButton.Name = StringResourceLoader.LookupString(-622414095);
        secondaryTallyDownButton.Size = new Size(22, 44);
        secondaryTallyDownButton.TabIndex = 27;
        secondaryTallyDownButton.Text = StringResourceLoader.LookupString(-622412966);
        secondaryTallyDownButton.UseVisualStyleBackColor = true;
        secondaryTallyDownButton.Click += new EventHandler(OnSecondaryTallyDownClick);
        // secondaryNoteLabel
        secondaryNoteLabel.AutoSize = true;
        secondaryNoteLabel.ForeColor = Color.Red;
        secondaryNoteLabel.Location = new Point(57, 349);
        secondaryNoteLabel.Name = StringResourceLoader.LookupString(-622414118);
        secondaryNoteLabel.Size = new Size(177, 36);
        secondaryNoteLabel.TabIndex = 17;
        secondaryNoteLabel.Text = StringResourceLoader.LookupString(-622414589);
        // secondaryNameText
        secondaryNameText.Location = new Point(54, 44);
        secondaryNameText.Name = StringResourceLoader.LookupString(-622414464);
        secondaryNameText.Size = new Size(164, 19);
        secondaryNameText.TabIndex = 6;
        secondaryNameText.TextChanged += new EventHandler(OnSecondaryNameChanged);
        // secondaryNameLabel
        secondaryNameLabel.AutoSize = true;
        secondaryNameLabel.Location = new Point(19, 47);
        secondaryNameLabel.Name = StringResourceLoader.LookupString(-622414439);
        secondaryNameLabel.Size = new Size(29, 12);
        secondaryNameLabel.TabIndex = 5;
        secondaryNameLabel.Text = StringResourceLoader.LookupString(-622413478);
        // secondarySummaryRadio
        secondarySummaryRadio.AutoSize = true;
        secondarySummaryRadio.Location = new Point(143, 13);
        secondarySummaryRadio.Name = StringResourceLoader.LookupString(-622414352);
        secondarySummaryRadio.Size = new Size(59, 16);
        secondarySummaryRadio.TabIndex = 4;
        secondarySummaryRadio.TabStop = true;
        secondarySummaryRadio.Text = StringResourceLoader.LookupString(-622416295);
        secondarySummaryRadio.UseVisualStyleBackColor = true;
        secondarySummaryRadio.CheckedChanged += new EventHandler(OnSecondarySummaryRadioChanged);
        // secondaryPickupRadio
        secondaryPickupRadio.AutoSize = true;
        secondaryPickupRadio.Location = new Point(54, 13);
        secondaryPickupRadio.Name = StringResourceLoader.LookupString(-622414387);
        secondaryPickupRadio.Size = new Size(57, 16);
        secondaryPickupRadio.TabIndex = 3;
        secondaryPickupRadio.TabStop = true;
        secondaryPickupRadio.Text = StringResourceLoader.LookupString(-622416276);
        secondaryPickupRadio.UseVisualStyleBackColor = true;
        secondaryPickupRadio.CheckedChanged += new EventHandler(OnSecondaryPickupRadioChanged);
        // secondaryDownButton
        secondaryDownButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryDownButton.Location = new Point(223, 78);
        secondaryDownButton.Name = StringResourceLoader.LookupString(-622414810);
        secondaryDownButton.Size = new Size(30, 51);
        secondaryDownButton.TabIndex = 4;
        secondaryDownButton.Text = StringResourceLoader.LookupString(-622412966);
        secondaryDownButton.UseVisualStyleBackColor = true;
        secondaryDownButton.Click += new EventHandler(OnSecondaryDownClick);
        // secondaryUpButton
        secondaryUpButton.Font = new Font(StringResourceLoader.LookupString(-622456927), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        secondaryUpButton.Location = new Point(223, 21);
        secondaryUpButton.Name = StringResourceLoader.LookupString(-622414837);
        secondaryUpButton.Size = new Size(30, 51);
        secondaryUpButton.TabIndex = 3;
        secondaryUpButton.Text = StringResourceLoader.LookupString(-622413048);
        secondaryUpButton.UseVisualStyleBackColor = true;
        secondaryUpButton.Click += new EventHandler(OnSecondaryUpClick);
        // secondaryDeleteButton
        secondaryDeleteButton.Location = new Point(122, 380);
        secondaryDeleteButton.Name = StringResourceLoader.LookupString(-622414740);
        secondaryDeleteButton.Size = new Size(75, 23);
        secondaryDeleteButton.TabIndex = 2;
        secondaryDeleteButton.Text = StringResourceLoader.LookupString(-622454468);
        secondaryDeleteButton.UseVisualStyleBackColor = true;
        secondaryDeleteButton.Click += new EventHandler(OnSecondaryDeleteClick);
        // secondaryAddButton
        secondaryAddButton.Location = new Point(33, 380);
        secondaryAddButton.Name = StringResourceLoader.LookupString(-622414769);
        secondaryAddButton.Size = new Size(75, 23);
        secondaryAddButton.TabIndex = 1;
        secondaryAddButton.Text = StringResourceLoader.LookupString(-622413799);
        secondaryAddButton.UseVisualStyleBackColor = true;
        secondaryAddButton.Click += new EventHandler(OnSecondaryAddClick);
        // secondaryTableList
        secondaryTableList.FormattingEnabled = true;
        secondaryTableList.ItemHeight = 12;
        secondaryTableList.Items.AddRange(new object[] {
            StringResourceLoader.LookupString(-622416276),
            StringResourceLoader.LookupString(-622416261),
            StringResourceLoader.LookupString(-622416312)});
        secondaryTableList.Location = new Point(17, 12);
        secondaryTableList.Name = StringResourceLoader.LookupString(-622414674);
        secondaryTableList.Size = new Size(200, 352);
        secondaryTableList.TabIndex = 0;
        secondaryTableList.SelectedIndexChanged += new EventHandler(OnSecondaryTableSelectedIndexChanged);
        // assignButton
        assignButton.Location = new Point(163, 12);
        assignButton.Name = StringResourceLoader.LookupString(-622417821);
        assignButton.Size = new Size(54, 23);
        assignButton.TabIndex = 121;
        assignButton.Text = StringResourceLoader.LookupString(-622414711);
        assignButton.UseVisualStyleBackColor = true;
        assignButton.Click += new EventHandler(OnAssignClick);
        // assignLabel
        assignLabel.AutoSize = true;
        assignLabel.Location = new Point(4, 17);
        assignLabel.Name = StringResourceLoader.LookupString(-622414702);
        assignLabel.Size = new Size(159, 12);
        assignLabel.TabIndex = 122;
        assignLabel.Text = StringResourceLoader.LookupString(-622414624);
        // PickupSettingsForm
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(601, 519);
        Controls.Add(assignLabel);
        Controls.Add(assignButton);
        Controls.Add(mainTabs);
        Controls.Add(closeButton);
        Controls.Add(saveButton);
        Controls.Add(showGridCheck);
        Controls.Add(scaleUpDown);
        Controls.Add(scaleUnitLabel);
        Controls.Add(scaleLabel);
        FormBorderStyle = FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        Name = StringResourceLoader.LookupString(-622414643);
        Text = StringResourceLoader.LookupString(-622415066);
        primaryFrameGroup.ResumeLayout(false);
        primaryFrameGroup.PerformLayout();
        ((ISupportInitialize)primarySpacingUpDown).EndInit();
        ((ISupportInitialize)primaryHeightUpDown).EndInit();
        ((ISupportInitialize)primaryWidthUpDown).EndInit();
        ((ISupportInitialize)scaleUpDown).EndInit();
        lineGroup.ResumeLayout(false);
        lineGroup.PerformLayout();
        secondaryFrameGroup.ResumeLayout(false);
        secondaryFrameGroup.PerformLayout();
        ((ISupportInitialize)secondarySpacingUpDown).EndInit();
        ((ISupportInitialize)secondaryHeightUpDown).EndInit();
        ((ISupportInitialize)secondaryWidthUpDown).EndInit();
        tertiaryFrameGroup.ResumeLayout(false);
        tertiaryFrameGroup.PerformLayout();
        ((ISupportInitialize)tertiarySpacingUpDown).EndInit();
        ((ISupportInitialize)tertiaryHeightUpDown).EndInit();
        ((ISupportInitialize)tertiaryWidthUpDown).EndInit();
        headerGroup.ResumeLayout(false);
        headerGroup.PerformLayout();
        ruleGroup.ResumeLayout(false);
        ruleGroup.PerformLayout();
        boxGroup.ResumeLayout(false);
        boxGroup.PerformLayout();
        mainTabs.ResumeLayout(false);
        framePage.ResumeLayout(false);
        headerPage.ResumeLayout(false);
        headerPage.PerformLayout();
        primaryTablesPage.ResumeLayout(false);
        primaryEditPanel.ResumeLayout(false);
        primaryEditPanel.PerformLayout();
        primaryKindGroup.ResumeLayout(false);
        primaryKindGroup.PerformLayout();
        primaryItemTabs.ResumeLayout(false);
        primaryItemPage.ResumeLayout(false);
        primaryTallyPage.ResumeLayout(false);
        secondaryTablesPage.ResumeLayout(false);
        secondaryEditPanel.ResumeLayout(false);
        secondaryEditPanel.PerformLayout();
        secondaryKindGroup.ResumeLayout(false);
        secondaryKindGroup.PerformLayout();
        secondaryItemTabs.ResumeLayout(false);
        secondaryItemPage.ResumeLayout(false);
        secondaryTallyPage.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
