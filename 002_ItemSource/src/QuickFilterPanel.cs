/*
 * Runs a one-row MultiRow filter strip for either the title (primary) or subtitle (secondary) side
 * of the host's layout settings; useSecondary picks the side once, at construction. Refresh reads
 * that side's captions, per-column check flags and candidate paths from the style configuration
 * and fills the two combo cells. It then calls LayoutColumns, which writes the selected path back
 * into the layout and sizes up to ten check-box cells and their spacers to fit the configured
 * width. Cell event handlers write user edits back into the layout and notify the host. Nearly all
 * of this work is skipped until Refresh sets active, and ClearItems clears it again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

internal sealed class QuickFilterPanel
{
    /// <summary>
    /// Bounds the check cells and the spacer cells; checkCellNames and spacerCellNames each hold
    /// exactly this many names, and loops index both with it.
    /// </summary>
    private const int MaxColumns = 10;

    /// <summary>
    /// Every cell this class touches is found by name in row 0 of this grid.
    /// </summary>
    private GcMultiRow multiRow;
    private EditorHost host;
    private readonly bool useSecondary;
    /// <summary>
    /// Widths recorded at construction, so SetColumnsVisible(true) can restore cells that
    /// SetColumnsVisible(false) shrank to one pixel.
    /// </summary>
    private ColumnWidth[] defaultWidths;

    /// <summary>
    /// Cells whose widths are recorded, collapsed and restored. The first entry is also the caption
    /// combo cell used by Refresh. The third is the cell whose content click calls OnSourceChanged.
    /// </summary>
    private static string[] sizedCellNames = new string[]
    {
        StringResourceLoader.LookupString(-622450907),
        StringResourceLoader.LookupString(-622450921),
        StringResourceLoader.LookupString(-622450837),
    };

    /// <summary>
    /// Cells shown and hidden without resizing. The second entry is the path combo cell and the
    /// fourth opens the mapping dialog. The third is the same lookup as sizedCellNames[1], so that
    /// cell gets both kinds of handling.
    /// </summary>
    private static string[] toggledCellNames = new string[]
    {
        StringResourceLoader.LookupString(-622450880),
        StringResourceLoader.LookupString(-622450884),
        StringResourceLoader.LookupString(-622450921),
        StringResourceLoader.LookupString(-622450853),
    };

    /// <summary>
    /// One check box per path column. Its index matches the position in titleOptions or
    /// subtitleOptions that it reads and writes.
    /// </summary>
    private static string[] checkCellNames = new string[]
    {
        StringResourceLoader.LookupString(-622450764),
        StringResourceLoader.LookupString(-622450803),
        StringResourceLoader.LookupString(-622450718),
        StringResourceLoader.LookupString(-622450693),
        StringResourceLoader.LookupString(-622450736),
        StringResourceLoader.LookupString(-622451159),
        StringResourceLoader.LookupString(-622451138),
        StringResourceLoader.LookupString(-622451177),
        StringResourceLoader.LookupString(-622451092),
        StringResourceLoader.LookupString(-622451131),
    };

    /// <summary>
    /// A spacer after each check cell; LayoutColumns uses the last one to absorb leftover width.
    /// </summary>
    private static string[] spacerCellNames = new string[]
    {
        StringResourceLoader.LookupString(-622451108),
        StringResourceLoader.LookupString(-622451013),
        StringResourceLoader.LookupString(-622451050),
        StringResourceLoader.LookupString(-622450955),
        StringResourceLoader.LookupString(-622450992),
        StringResourceLoader.LookupString(-622451409),
        StringResourceLoader.LookupString(-622451446),
        StringResourceLoader.LookupString(-622451351),
        StringResourceLoader.LookupString(-622451388),
        StringResourceLoader.LookupString(-622451293),
    };

    /// <summary>
    /// updating is set while a handler writes an edit back, and refreshing while Refresh runs.
    /// Either one makes the handlers ignore cell changes made by code rather than by the user.
    /// </summary>
    private bool updating;
    private bool refreshing;
    /// <summary>
    /// True from the first Refresh until ClearItems. While it is false, the handlers and
    /// LayoutColumns return at once.
    /// </summary>
    private bool active;
    /// <summary>
    /// Number of leading columns that have a value, between 0 and MaxColumns, as counted by
    /// Refresh.
    /// </summary>
    private int columnCount;

    /// <summary>
    /// Kept in the same order as the combo items, so a combo's selected index maps straight back to
    /// its object.
    /// </summary>
    System.Collections.Generic.List<ViewSettings.Caption> captions = new System.Collections.Generic.List<ViewSettings.Caption>();
    System.Collections.Generic.List<ViewSettings.ItemPath> paths = new System.Collections.Generic.List<ViewSettings.ItemPath>();

    private event EventHandler changed;

    /// <summary>
    /// Every name in the four arrays must resolve to a cell in row 0, because widths and styles are
    /// read from them here. Only the FlagsChanged subscription is undone later, when the owner is
    /// disposed.
    /// </summary>
    public QuickFilterPanel(bool useSecondary, EditorHost host, GcMultiRow multiRow, Control owner)
    {
        this.useSecondary = useSecondary;
        this.host = host;
        this.multiRow = multiRow;

        defaultWidths = new ColumnWidth[sizedCellNames.Length];
        for (int i = 0; i < sizedCellNames.Length; ++i)
        {
            string name = sizedCellNames[i];
            Cell sizedCell = this.multiRow[0, name];
            defaultWidths[i] = new ColumnWidth(name, sizedCell.Width);
        }

        // The caption and path combo cells get the window color as their selection background.
        // Each style is read, changed and assigned back to its cell.
        Cell styledCell = this.multiRow[0, StringResourceLoader.LookupString(-622450907)];
        CellStyle style = styledCell.Style;
        style.SelectionBackColor = SystemColors.Window;
        styledCell.Style = style;
        styledCell = this.multiRow[0, StringResourceLoader.LookupString(-622450884)];
        style = styledCell.Style;
        style.SelectionBackColor = SystemColors.Window;
        styledCell.Style = style;

        this.multiRow.CellContentClick += OnCellContentClick;
        this.multiRow.CellEditedFormattedValueChanged += OnCellEditedFormattedValueChanged;
        this.multiRow.CellValidated += OnCellValidated;
        this.host.GetStyleConfig().FlagsChanged += new StyleConfig.FlagsChangedHandler(OnFlagsChanged);
        owner.Disposed += OnOwnerDisposed;
    }

    /// <summary>
    /// The flag groups are checked in a fixed order, and each branch returns, so only the first
    /// matching group is handled. Titles or Subtitles refresh the strip and raise a filter
    /// selection event. Columns or Pages refresh without that event. PanelWidth alone only relays
    /// out the columns. For example, flags holding both Titles and PanelWidth take the first
    /// branch; its Refresh ends in LayoutColumns anyway. Listeners of changed are told even when
    /// the strip is inactive.
    /// </summary>
    private void OnFlagsChanged(StyleConfig.StyleFlags flags)
    {
        if ((flags & StyleConfig.StyleFlags.Titles) == StyleConfig.StyleFlags.Titles
            || (flags & StyleConfig.StyleFlags.Subtitles) == StyleConfig.StyleFlags.Subtitles)
        {
            if (active)
            {
                Refresh();
                host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Filter));
            }
            OnChanged(this, new EventArgs());
            return;
        }
        if ((flags & StyleConfig.StyleFlags.Columns) == StyleConfig.StyleFlags.Columns
            || (flags & StyleConfig.StyleFlags.Pages) == StyleConfig.StyleFlags.Pages)
        {
            if (active)
            {
                Refresh();
            }
            OnChanged(this, new EventArgs());
            return;
        }
        if ((flags & StyleConfig.StyleFlags.PanelWidth) == StyleConfig.StyleFlags.PanelWidth)
        {
            LayoutColumns();
        }
    }

    /// <summary>
    /// Calling this sets active, which is what enables the handlers. The finally block clears
    /// refreshing on every exit, including the early returns when a combo cell has an unexpected
    /// type.
    /// </summary>
    public void Refresh()
    {
        bool[] hasValue;
        ViewSettings.PathSelection selection;
        bool[] checkedFlags;

        try
        {
            active = true;
            refreshing = true;
            var settings = host.GetStyleConfig().layout;
            if (useSecondary)
            {
                hasValue = settings.subtitleHasValue;
                selection = settings.SecondaryPath;
                checkedFlags = settings.subtitleOptions;
            }
            else
            {
                hasValue = settings.titleHasValue;
                selection = settings.PrimaryPath;
                checkedFlags = settings.titleOptions;
            }
            columnCount = 0;
            // Counts the leading true entries of hasValue, reading at most ten. For example,
            // {true, true, false, true, ...} gives a columnCount of 2.
            for (; columnCount < MaxColumns && hasValue[columnCount]; ++columnCount) ;
            // required holds, per column, the caption a path must have at that position; null
            // means any caption. For example, flags {true, false} with a selected path [A, B] give
            // {A, null} and matchAll becomes false. A checked column past the end of the selected
            // path requires EmptyCaption. With no selection, every flag is cleared and matchAll
            // stays true.
            var required = new ViewSettings.Caption[columnCount];
            var matchAll = true;
            if (selection == null)
            {
                for (int it = 0; it < columnCount; ++it)
                {
                    checkedFlags[it] = false;
                }
            }
            else
            {
                for (int it = 0; it < columnCount; ++it)
                {
                    if (checkedFlags[it])
                    {
                        if (it < selection.GetPath().Count)
                        {
                            required[it] = selection.GetPath()[it];
                        }
                        else
                        {
                            required[it] = ViewSettings.EmptyCaption;
                        }
                        matchAll = false;
                    }
                    else
                    {
                        required[it] = null;
                    }
                }
            }

            captions.Clear();
            paths.Clear();
            var cell = multiRow[0, StringResourceLoader.LookupString(-622450907)];
            var captionCell = cell as SelectableComboBoxCell;
            if (captionCell == null)
            {
                return;
            }
            if (useSecondary)
            {
                if (selection != null)
                {
                    // The current selection's caption goes to ieu on the caption list before the
                    // list is enumerated. When there is no selection yet, the first caption listed
                    // becomes the working selection.
                    settings.SubtitleCaptions.ieu(selection.GetCaption());
                }
                foreach (var caption in settings.SubtitleCaptions)
                {
                    if (selection == null)
                    {
                        selection = new ViewSettings.PathSelection(caption, null);
                    }
                    captions.Add(caption);
                }
            }
            else
            {
                if (selection != null)
                {
                    settings.TitleCaptions.ieu(selection.GetCaption());
                }
                foreach (var caption in settings.TitleCaptions)
                {
                    if (selection == null)
                    {
                        selection = new ViewSettings.PathSelection(caption, null);
                    }
                    captions.Add(caption);
                }
            }

            // With no captions, EmptyCaption becomes the only item. It is also passed to the
            // settings list, which is created first if null, so the combo always has at least one
            // entry and captions[index] below is valid.
            if (captions.Count == 0)
            {
                captions.Add(ViewSettings.EmptyCaption);
                if (useSecondary)
                {
                    if (settings.SubtitleCaptions == null)
                    {
                        settings.SubtitleCaptions = new ItemList<ViewSettings.Caption>();
                    }
                    settings.SubtitleCaptions.ieu(ViewSettings.EmptyCaption);
                }
                else
                {
                    if (settings.TitleCaptions == null)
                    {
                        settings.TitleCaptions = new ItemList<ViewSettings.Caption>();
                    }
                    settings.TitleCaptions.ieu(ViewSettings.EmptyCaption);
                }
            }
            // A selection whose caption is not in the list falls back to the first item.
            int index = 0;
            if (selection != null)
            {
                index = captions.IndexOf(selection.GetCaption());
                if (index < 0)
                {
                    index = 0;
                }
            }
            captionCell.Items.Clear();
            foreach (var caption in captions)
            {
                captionCell.Items.Add(caption);
            }
            captionCell.SetSelectedIndex(index);
            ((Cell)captionCell).Value = captions[index];
            // The local selection is brought in line with the caption shown, and keeps its path so
            // the path lookup below can use it.
            if (selection == null)
            {
                selection = new ViewSettings.PathSelection(captions[index], null);
            }
            else if (selection.GetCaption().CompareTo(captions[index]) != 0)
            {
                selection = new ViewSettings.PathSelection(captions[index], selection.GetPath());
            }
            cell = multiRow[0, StringResourceLoader.LookupString(-622450884)];
            var pathCell = cell as SelectableComboBoxCell;
            if (pathCell == null)
            {
                return;
            }
            IEnumerable<ViewSettings.ItemPath> candidates;
            if (useSecondary)
            {
                candidates = settings.PageTable.GetPaths(settings);
            }
            else
            {
                candidates = settings.ColumnTable.GetPaths(settings);
            }
            // A candidate is kept only if it has no more entries than columnCount and, unless no
            // column is checked, matches required. For example, with columnCount 2 and required
            // {A, null}, [A, X] is kept, [B, X] is dropped and [A, X, Y] is dropped for length.
            foreach (var candidate in candidates)
            {
                if (candidate.Count <= columnCount)
                {
                    if (matchAll || candidate.Matches(required))
                    {
                        paths.Add(candidate);
                    }
                }
            }
            // When nothing passes the filter, every candidate is listed regardless of length and
            // all check flags are cleared, so the filter resets rather than leaving the path combo
            // empty.
            if (paths.Count == 0)
            {
                if (useSecondary)
                {
                    candidates = settings.PageTable.GetPaths(settings);
                }
                else
                {
                    candidates = settings.ColumnTable.GetPaths(settings);
                }
                foreach (var candidate in candidates)
                {
                    paths.Add(candidate);
                }
                for (int column = 0; column < columnCount; ++column)
                {
                    checkedFlags[column] = false;
                }
            }
            // A selected path that is not among the listed paths falls back to the first one.
            index = 0;
            if (selection.GetPath() != null)
            {
                index = paths.IndexOf(selection.GetPath());
                if (index < 0)
                {
                    index = 0;
                }
            }
            pathCell.Items.Clear();
            foreach (var path in paths)
            {
                pathCell.Items.Add(path);
            }
            pathCell.SetSelectedIndex(index);
            ((Cell)pathCell).Value = paths[index];
            if (selection.GetPath() == null || selection.GetPath().CompareTo(paths[index]) != 0)
            {
                selection = new ViewSettings.PathSelection(selection.GetCaption(), paths[index]);
            }
            // LayoutColumns reads the path combo's selection and stores it as the layout's
            // selection.
            LayoutColumns();
        }
        finally
        {
            refreshing = false;
        }
    }

    /// <summary>
    /// Empties both combo cells and the cached lists, then sets active to false, so events arriving
    /// before the next Refresh are ignored.
    /// </summary>
    public void ClearItems()
    {
        ResetState();
        captions.Clear();
        paths.Clear();
        var captionCell = multiRow[0, StringResourceLoader.LookupString(-622450907)] as SelectableComboBoxCell;
        if (captionCell != null)
        {
            captionCell.Items.Clear();
            ((Cell)captionCell).Value = null;
        }
        var pathCell = multiRow[0, StringResourceLoader.LookupString(-622450884)] as SelectableComboBoxCell;
        if (pathCell != null)
        {
            pathCell.Items.Clear();
            ((Cell)pathCell).Value = null;
        }
        active = false;
    }

    public void ResetState()
    {
    }

    /// <summary>
    /// Reports the visibility of the first sized cell, which SetColumnsVisible switches along with
    /// the rest of the strip.
    /// </summary>
    public bool IsIdentityVisible()
    {
        Cell cell = multiRow[0, sizedCellNames[0]];
        return cell.Visible;
    }

    /// <summary>
    /// Resizing takes a delta, so each cell gets target minus current width; for example, a
    /// recorded width of 120 on a cell now 1 wide gives HorizontalResize(119). Showing restores the
    /// sized and toggled cells, then Refresh sizes the check and spacer cells through
    /// LayoutColumns. Hiding collapses the sized, check and spacer cells to one pixel, hides every
    /// group and ends with ClearItems.
    /// </summary>
    public void SetColumnsVisible(bool visible)
    {
        if (visible)
        {
            foreach (ColumnWidth width in defaultWidths)
            {
                Cell cell = multiRow[0, width.Name];
                cell.Visible = true;
                cell.HorizontalResize(width.Width - cell.Width);
            }
            foreach (string name in toggledCellNames)
            {
                Cell cell = multiRow[0, name];
                cell.Visible = true;
            }
            Refresh();
            return;
        }
        foreach (ColumnWidth width in defaultWidths)
        {
            Cell cell = multiRow[0, width.Name];
            cell.Visible = false;
            cell.HorizontalResize(1 - cell.Width);
        }
        foreach (string name in checkCellNames)
        {
            Cell cell = multiRow[0, name];
            cell.Visible = false;
            cell.HorizontalResize(1 - cell.Width);
        }
        foreach (string name in spacerCellNames)
        {
            Cell cell = multiRow[0, name];
            cell.Visible = false;
            cell.HorizontalResize(1 - cell.Width);
        }
        foreach (string name in toggledCellNames)
        {
            Cell cell = multiRow[0, name];
            cell.Visible = false;
        }
        ClearItems();
    }

    /// <summary>
    /// Only row 0 is handled, and only while active. A caption change stores a new selection that
    /// keeps its path. A path change is stored by LayoutColumns. A check-box change stores its flag
    /// and rebuilds the path list through Refresh.
    /// </summary>
    private void OnCellEditedFormattedValueChanged(object sender, CellEditedFormattedValueChangedEventArgs e)
    {
        if (active == false)
            return;
        if (e.RowIndex == 0)
        {
            if (e.CellName == StringResourceLoader.LookupString(-622450907))
            {
                if (updating || refreshing)
                    return;
                try
                {
                    updating = true;
                    var captionCell = multiRow[0, e.CellName] as SelectableComboBoxCell;
                    if (captionCell == null)
                        return;
                    // The index is checked against captions because the combo and the cached list
                    // are only aligned after a Refresh.
                    int selected = captionCell.GetSelectedIndex();
                    if (selected < 0 || captions.Count <= selected)
                        return;
                    var caption = captions[selected];
                    if (caption == null)
                        return;
                    ViewSettings.PathSelection selection;
                    if (useSecondary)
                    {
                        selection = host.GetStyleConfig().layout.SecondaryPath;
                    }
                    else
                    {
                        selection = host.GetStyleConfig().layout.PrimaryPath;
                    }
                    // Only the caption is replaced; the previously selected path is carried over
                    // into the new selection.
                    if (selection == null)
                        selection = new ViewSettings.PathSelection(caption, null);
                    else if (selection.GetCaption().CompareTo(caption) != 0)
                    {
                        selection = new ViewSettings.PathSelection(caption, selection.GetPath());
                    }
                    if (useSecondary)
                    {
                        host.GetStyleConfig().layout.SecondaryPath = selection;
                    }
                    else
                    {
                        host.GetStyleConfig().layout.PrimaryPath = selection;
                    }
                    OnChanged(sender, e);
                    host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Filter));
                }
                finally
                {
                    updating = false;
                }
            }
            else if (e.CellName == StringResourceLoader.LookupString(-622450884))
            {
                if (updating || refreshing)
                    return;
                try
                {
                    updating = true;
                    LayoutColumns();
                    OnChanged(sender, e);
                    host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Filter));
                }
                finally
                {
                    updating = false;
                }
            }
            else
            {
                // Only the first columnCount check cells are matched; a change on a hidden column
                // is ignored.
                for (int column = 0; column < columnCount; ++column)
                {
                    if (e.CellName == checkCellNames[column])
                    {
                        if (updating || refreshing)
                            return;
                        try
                        {
                            updating = true;
                            bool[] checkedFlags;
                            if (useSecondary)
                            {
                                checkedFlags = host.GetStyleConfig().layout.subtitleOptions;
                            }
                            else
                            {
                                checkedFlags = host.GetStyleConfig().layout.titleOptions;
                            }
                            Cell cell = multiRow[0, e.CellName];
                            object value = cell.EditedFormattedValue;
                            if (value != null)
                            {
                                // Refresh runs while updating is still true, so LayoutColumns does
                                // not reassign the check boxes and the user's edit stays in place.
                                checkedFlags[column] = (bool)value;
                                Refresh();
                                host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Filter));
                            }
                        }
                        finally
                        {
                            updating = false;
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A check cell left with a null value is given back its stored flag. A non-null value ends the
    /// search and is left unchanged.
    /// </summary>
    private void OnCellValidated(object sender, CellEventArgs e)
    {
        if (active == false)
            return;
        for (int column = 0; column < columnCount; ++column)
        {
            if (e.CellName == checkCellNames[column])
            {
                bool[] checkedFlags;
                if (useSecondary)
                {
                    checkedFlags = host.GetStyleConfig().layout.subtitleOptions;
                }
                else
                {
                    checkedFlags = host.GetStyleConfig().layout.titleOptions;
                }
                Cell cell = multiRow[0, e.CellName];
                object value = cell.Value;
                if (value != null)
                    break;
                cell.Value = checkedFlags[column];
                return;
            }
        }
    }

    /// <summary>
    /// The click on sizedCellNames[2] goes to OnSourceChanged on host.cps or host.cpu, depending on
    /// the side, and is followed by a filter selection event. The click on toggledCellNames[3]
    /// opens MappingDialog modally, then raises a configuration change and a Reload action.
    /// </summary>
    private void OnCellContentClick(object sender, CellEventArgs e)
    {
        if (active == false)
            return;
        if (e.RowIndex == 0)
        {
            if (e.CellName == StringResourceLoader.LookupString(-622450837))
            {
                if (host != null)
                {
                    if (useSecondary)
                    {
                        host.cps.OnSourceChanged(e);
                    }
                    else
                    {
                        host.cpu.OnSourceChanged(e);
                    }
                    host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Filter));
                }
            }
            else if (e.CellName == StringResourceLoader.LookupString(-622450853))
            {
                using (var dialog = new MappingDialog(useSecondary, host, null))
                {
                    dialog.ShowDialog();
                    host.GetStyleConfig().RaiseChanged();
                    host.cru(EditorHost.ActionKind.Reload);
                }
            }
        }
    }

    /// <summary>
    /// Stores the path chosen in the combo as the layout's selection, then splits primaryWidth or
    /// secondaryWidth among the check cells and spacers. remaining tracks what is left of that
    /// budget and may go negative.
    /// </summary>
    private void LayoutColumns()
    {
        if (active == false)
            return;

        Cell cell = multiRow[0, StringResourceLoader.LookupString(-622450884)];
        var pathCell = cell as SelectableComboBoxCell;
        if (pathCell == null)
            return;
        int selected = pathCell.GetSelectedIndex();
        if (selected < 0 || paths.Count <= selected)
            return;
        ViewSettings.ItemPath path = paths[selected];
        ViewSettings.PathSelection selection;
        bool[] checkedFlags;
        if (useSecondary)
        {
            selection = host.GetStyleConfig().layout.SecondaryPath;
            checkedFlags = host.GetStyleConfig().layout.subtitleOptions;
        }
        else
        {
            selection = host.GetStyleConfig().layout.PrimaryPath;
            checkedFlags = host.GetStyleConfig().layout.titleOptions;
        }

        // With no selection, the path is paired with EmptyCaption; otherwise the selection is
        // replaced only when its path differs.
        if (selection == null)
        {
            selection = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, path);
        }
        else if (selection.GetPath().CompareTo(path) != 0)
        {
            selection = new ViewSettings.PathSelection(selection.GetCaption(), path);
        }
        if (useSecondary)
        {
            host.GetStyleConfig().layout.SecondaryPath = selection;
        }
        else
        {
            host.GetStyleConfig().layout.PrimaryPath = selection;
        }
        int totalWidth;
        if (useSecondary)
        {
            totalWidth = host.GetStyleConfig().secondaryWidth;
        }
        else
        {
            totalWidth = host.GetStyleConfig().primaryWidth;
        }
        int order = 1;
        int remaining = totalWidth;
        if (columnCount > 0)
        {
            var layouts = new ColumnLayout[columnCount];
            using (Graphics graphics = multiRow.CreateGraphics())
            {
                for (int column = 0; column < columnCount; ++column)
                {
                    cell = multiRow[0, checkCellNames[column]];
                    var checkBox = cell as CheckBoxCell;
                    // Each check box is labelled with the selected path's entry at that column.
                    string text = path[column].ToString();
                    if (text == null)
                    {
                        text = string.Empty;
                    }
                    checkBox.Text = text;
                    // The stored flag is copied into the check box unless a handler is mid-update,
                    // so an edit that triggered this layout is not overwritten.
                    if (!updating && checkBox != null)
                    {
                        ((Cell)checkBox).Value = checkedFlags[column];
                    }
                    // A check cell's width is the scroll-bar thumb width divided by the zoom
                    // factor, plus one and truncated, plus the measured text width. For example, a
                    // thumb of 17 at zoom 1 with text 40 wide gives 18 + 40 = 58.
                    Size textSize = TextRenderer.MeasureText(graphics, text, cell.InheritedStyle.Font);
                    int width = (int)(SystemInformation.HorizontalScrollBarThumbWidth
                        / multiRow.ZoomFactor + 1f) + textSize.Width;
                    layouts[column] = new ColumnLayout(checkCellNames[column], width, order++);
                    remaining -= width;

                    cell.Visible = true;
                    // A spacer follows every check cell except the tenth: 5 pixels after a
                    // labelled column and 1 after an empty label.
                    if (column < MaxColumns - 1)
                    {
                        cell = multiRow[0, spacerCellNames[column]];
                        cell.Visible = true;
                        if (string.IsNullOrEmpty(text))
                        {
                            cell.HorizontalResize(1 - cell.Width);
                            --remaining;
                        }
                        else
                        {
                            cell.HorizontalResize(5 - cell.Width);
                            remaining -= 5;
                        }
                    }
                }
            }
            // Unused columns and their spacers are set to one pixel and hidden, and each still
            // takes one pixel off remaining.
            for (int column = columnCount; column < MaxColumns; ++column)
            {
                cell = multiRow[0, checkCellNames[column]];
                cell.Visible = true;
                cell.HorizontalResize(1 - cell.Width);
                --remaining;
                cell.Visible = false;
                if (column < MaxColumns - 1)
                {
                    cell = multiRow[0, spacerCellNames[column]];
                    cell.Visible = true;
                    cell.HorizontalResize(1 - cell.Width);
                    --remaining;
                    cell.Visible = false;
                }
            }

            // Leftover width goes into the last spacer. When there is none, that spacer gets one
            // pixel and the shortfall is taken from the check cells.
            if (remaining >= 1)
            {
                cell = multiRow[0, spacerCellNames[MaxColumns - 1]];
                cell.Visible = true;
                cell.HorizontalResize(remaining - cell.Width);
                remaining = 0;
                cell.Visible = false;
            }
            else
            {
                cell = multiRow[0, spacerCellNames[MaxColumns - 1]];
                cell.Visible = true;
                cell.HorizontalResize(1 - cell.Width);
                --remaining;
                cell.Visible = false;
                // Each pass takes the item at the front, narrows it by one pixel, gives it a new,
                // larger Order and adds it back. The loop stops when remaining reaches 0, so the
                // pixels trimmed equal the shortfall. With CompareTo's ordering, widths 58, 58 and
                // 40 short by 3 end as 56, 57 and 40.
                var queue = new ItemList<ColumnLayout>();
                foreach (var layout in layouts)
                {
                    queue.ieu(layout);
                }

                while (remaining < 0)
                {
                    var widest = queue.Peek();
                    queue.Pop();
                    --widest.Width;
                    ++remaining;
                    widest.Order = order++;
                    queue.ieu(widest);
                }
            }
            // layouts holds the same ColumnLayout objects that went into the queue, so the
            // narrowed widths are the ones applied here.
            foreach (var layout in layouts)
            {
                cell = multiRow[0, layout.ColumnName];
                cell.HorizontalResize(layout.Width - cell.Width);
            }
            return;
        }
        // With no columns, every check cell collapses to one pixel and is hidden. The first nine
        // spacers take one pixel each and the last takes the rest. For example, a budget of 300
        // leaves 281 for the last spacer after 19 single pixels.
        for (int column = 0; column < MaxColumns; ++column)
        {
            cell = multiRow[0, checkCellNames[column]];
            cell.Visible = true;
            cell.HorizontalResize(1 - cell.Width);
            --remaining;
            cell.Visible = false;

            cell = multiRow[0, spacerCellNames[column]];
            cell.Visible = true;
            if (column < MaxColumns - 1)
            {
                cell.HorizontalResize(1 - cell.Width);
                --remaining;
            }
            else
            {
                cell.HorizontalResize(remaining - cell.Width);
                remaining = 0;
            }
            cell.Visible = false;
        }
    }

    /// <summary>
    /// The delegate is copied to a local first, so an unsubscription between the null check and the
    /// call cannot leave a null to invoke.
    /// </summary>
    private void OnChanged(object sender, EventArgs e)
    {
        EventHandler handler = changed;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    /// <summary>
    /// Public access to the private changed event, which is raised after flag changes and after
    /// caption or path edits.
    /// </summary>
    public void AddChangedHandler(EventHandler handler)
    {
        changed += handler;
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        changed -= handler;
    }

    /// <summary>
    /// A new delegate for the same method removes the earlier one, because delegate equality
    /// compares target and method.
    /// </summary>
    private void OnOwnerDisposed(object sender, EventArgs e)
    {
        host.GetStyleConfig().FlagsChanged -= new StyleConfig.FlagsChangedHandler(OnFlagsChanged);
    }

    /// <summary>
    /// One check cell's planned width. Order breaks ties between equal widths and is raised each
    /// time the cell is narrowed.
    /// </summary>
    private sealed class ColumnLayout : IComparable<ColumnLayout>
    {
        public string ColumnName;
        public int Width;
        public int Order;

        public ColumnLayout(string columnName, int width, int order)
        {
            ColumnName = columnName;
            Width = width;
            Order = order;
        }

        /// <summary>
        /// A negative result sorts this item first: wider first, then the lower Order among equal
        /// widths. For example, widths 60 and 58 give 58 - 60 = -2, so the 60-wide cell comes
        /// first.
        /// </summary>
        public int CompareTo(ColumnLayout other)
        {
            if (Width == other.Width)
            {
                return Order - other.Order;
            }
            return other.Width - Width;
        }
    }

    /// <summary>
    /// A cell name with the width it had at construction, used to restore that cell later.
    /// </summary>
    private struct ColumnWidth
    {
        public string Name;
        public int Width;

        public ColumnWidth(string name, int width)
        {
            Name = name;
            Width = width;
        }
    }
}
