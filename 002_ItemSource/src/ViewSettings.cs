/*
 * Holds one view's display settings: flat options, per-level header settings for three axes
 * (column, page and series), and one path-keyed entry table per axis, all read from and written to
 * XML child elements. LoadFrom resets to defaults and reads the flat settings and the numbered
 * level elements. It holds each axis's items and level nodes until the loop ends, then builds the
 * three selections and loads the tables. It gives any empty table one default entry and finally
 * swaps each selection for the matching key of its table. SaveTo writes the same elements in the
 * same order. ItemPath constructors pass their Caption objects into the per-level caption lists,
 * so paths and lists share instances, and Caption splits its text into parts so that embedded
 * numbers compare by value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

internal sealed partial class ViewSettings
{
    /// <summary>
    /// Read from the first numbered column element only when that element carries the attribute,
    /// and written back on the same element; ResetDefaults leaves it unchanged.
    /// </summary>
    public bool ShowTitle;

    /// <summary>
    /// Root-level captions of the column axis: LoadFrom clears this list and refills it from the
    /// value children of the first numbered column element, and ColumnTable2.GetRootCaptions hands
    /// the same instance to the table's Load.
    /// </summary>
    public ItemList<Caption> TitleCaptions;

    /// <summary>
    /// Page-axis counterpart of ShowTitle, taken from the first numbered page element.
    /// </summary>
    public bool ShowSubtitle;

    /// <summary>
    /// Root-level captions of the page axis, handled like TitleCaptions and exposed through
    /// PageTable2.GetRootCaptions.
    /// </summary>
    public ItemList<Caption> SubtitleCaptions;

    /// <summary>
    /// Series-axis counterpart of ShowTitle, taken from the first numbered series element.
    /// </summary>
    public bool ShowFooter;

    /// <summary>
    /// Root-level captions of the series axis, handled like TitleCaptions and exposed through
    /// SeriesTable2.GetRootCaptions.
    /// </summary>
    public ItemList<Caption> FooterCaptions;

    /// <summary>
    /// Selected path of the column axis. ResetDefaults sets it to null, LoadFrom rebuilds it from
    /// the header texts and then swaps in the matching key of ColumnTable, and SaveTo writes its
    /// caption and levels as header attributes.
    /// </summary>
    public PathSelection PrimaryPath;

    /// <summary>
    /// Selected path of the page axis, built and resolved like PrimaryPath against PageTable.
    /// </summary>
    public PathSelection SecondaryPath;

    /// <summary>
    /// Selected path of the series axis, built and resolved like PrimaryPath against SeriesTable.
    /// </summary>
    public PathSelection TertiaryPath;

    /// <summary>
    /// Stored under the same attribute name as ColumnCount, each on its own element; ResetDefaults
    /// sets both counts to 1.
    /// </summary>
    public int RowCount;

    public bool ShowBorders;

    /// <summary>
    /// LoadFrom replaces it only when its attribute is present, so a missing attribute leaves the
    /// (10, 10) default from ResetDefaults; SaveTo always writes it.
    /// </summary>
    public IntPoint BorderColor;

    public bool ShowGridLines;

    public bool ShowHeaders;

    public bool ShowTotals;

    /// <summary>
    /// Handled like BorderColor: optional on load, always written.
    /// </summary>
    public IntPoint TotalsColor;

    public bool ShowTotalsLabels;

    public int ColumnCount;

    public bool ShowSummary;

    /// <summary>
    /// ResetDefaults sets 0.5 here, from 5 scaled by one decimal place, and -1 for SummaryMaximum;
    /// LoadFrom overwrites both from their attributes on every summary element it finds.
    /// </summary>
    public decimal SummaryMinimum;

    public decimal SummaryMaximum;

    public IntPoint SummaryColor;

    public bool ShowSummaryLabels;

    public bool ShowSummaryValues;

    /// <summary>
    /// Level slots 0 to 9 of the column axis, matching numbered elements 2 to 11. ColumnTable2
    /// exposes this array as the enabled flags, and GetSortedOrder stops at the first false slot.
    /// </summary>
    public bool[] titleHasValue = new bool[10];

    /// <summary>
    /// Per-level texts read from and written back to numbered elements 2 to 11; null after
    /// ResetDefaults.
    /// </summary>
    public string[] titleTexts = new string[10];

    /// <summary>
    /// True for every level after ResetDefaults, and replaced on load only when the element carries
    /// the attribute.
    /// </summary>
    public bool[] titleAscending = new bool[10];

    /// <summary>
    /// Sort rank per level; slot i defaults to i + 1. GetSortedOrder packs these ranks with the
    /// slot index to order the enabled levels.
    /// </summary>
    public int[] titleSortOrders = new int[10];

    /// <summary>
    /// One caption list per level. ResetDefaults puts a list in every slot, and the LoadFrom
    /// fallback and EntryTable.Rebuild depend on that because they touch all ten slots without null
    /// checks. The ItemPath child constructor indexes this array by the parent's depth.
    /// </summary>
    public ItemList<Caption>[] titleCaptionLists = new ItemList<Caption>[10];

    /// <summary>
    /// Read and written per level; ResetDefaults sets every slot to false.
    /// </summary>
    public bool[] titleOptions = new bool[10];

    /// <summary>
    /// Page-axis counterparts of the title arrays above, with the same slot mapping and defaults;
    /// PageTable2 hands them to its EntryTable base.
    /// </summary>
    public bool[] subtitleHasValue = new bool[10];

    public string[] subtitleTexts = new string[10];

    public bool[] subtitleAscending = new bool[10];

    public int[] subtitleSortOrders = new int[10];

    public ItemList<Caption>[] subtitleCaptionLists = new ItemList<Caption>[10];

    public bool[] subtitleOptions = new bool[10];

    /// <summary>
    /// Series-axis counterparts of the title arrays, with the same slot mapping and defaults;
    /// SeriesTable2 hands them to its EntryTable base.
    /// </summary>
    public bool[] footerHasValue = new bool[10];

    public string[] footerTexts = new string[10];

    public bool[] footerAscending = new bool[10];

    public int[] footerSortOrders = new int[10];

    public ItemList<Caption>[] footerCaptionLists = new ItemList<Caption>[10];

    public bool[] footerOptions = new bool[10];

    /// <summary>
    /// Each table is created once and kept: ResetDefaults empties it through Clear2 instead of
    /// replacing it.
    /// </summary>
    public ColumnTable2 ColumnTable = new ColumnTable2();

    public PageTable2 PageTable = new PageTable2();

    public SeriesTable2 SeriesTable = new SeriesTable2();

    /// <summary>
    /// Shared empty caption with no parts. It fills levels a path lacks and serves as the header of
    /// fallback selections, so a change made through SetAlias, SetBold or SetItalic shows up
    /// everywhere it is used.
    /// </summary>
    public static readonly Caption EmptyCaption = new Caption();

    /// <summary>
    /// Starts from the same defaults that every load begins with.
    /// </summary>
    public ViewSettings()
    {
        this.ResetDefaults();
    }

    /// <summary>
    /// Restores the numeric and display defaults, clears the selections, empties the three tables
    /// and clears every per-level caption list in place. ShowTitle, ShowSubtitle and ShowFooter
    /// keep their values, and the root caption lists are created when missing but not emptied.
    /// </summary>
    public void ResetDefaults()
    {
        this.RowCount = 1;
        this.ShowBorders = true;
        this.BorderColor = new IntPoint(10, 10);
        this.ShowGridLines = true;
        this.ShowHeaders = true;
        this.ShowTotals = true;
        this.TotalsColor = new IntPoint(10, 10);
        this.ShowTotalsLabels = true;
        this.ColumnCount = 1;
        this.ShowSummary = true;
        this.SummaryMinimum = new decimal(5, 0, 0, false, 1);
        this.SummaryMaximum = new decimal(-1);
        this.SummaryColor = new IntPoint(10, 10);
        this.ShowSummaryLabels = true;
        this.ShowSummaryValues = true;
        // LoadFrom rebuilds the selections; until then SaveTo omits the header attributes that
        // need them.
        this.PrimaryPath = null;
        this.SecondaryPath = null;
        this.TertiaryPath = null;
        for (int i = 0; i < 10; i++)
        {
            this.titleOptions[i] = false;
            this.subtitleOptions[i] = false;
            this.footerOptions[i] = false;
        }
        // Clear2 keeps each table's dictionary and matcher objects and only removes their
        // contents.
        this.ColumnTable.Clear2();
        this.PageTable.Clear2();
        this.SeriesTable.Clear2();
        for (int i = 0; i < 10; i++)
        {
            this.titleHasValue[i] = false;
            this.titleTexts[i] = null;
            this.titleAscending[i] = true;
            // An existing list is cleared rather than replaced, so the same list instance stays in
            // its slot across resets.
            if (this.titleCaptionLists[i] == null)
            {
                this.titleCaptionLists[i] = new ItemList<Caption>();
            }
            else
            {
                this.titleCaptionLists[i].Clear();
            }
            // This sits inside the loop but only acts on the first pass, and it leaves an existing
            // root list's contents alone; LoadFrom clears the root lists itself.
            if (this.TitleCaptions == null)
            {
                this.TitleCaptions = new ItemList<Caption>();
            }
            // Rank is the slot plus one, so slot 0 gets 1 and slot 9 gets 10, which keeps the
            // natural level order until sort attributes change it.
            this.titleSortOrders[i] = i + 1;
            this.subtitleHasValue[i] = false;
            this.subtitleTexts[i] = null;
            this.subtitleAscending[i] = true;
            if (this.subtitleCaptionLists[i] == null)
            {
                this.subtitleCaptionLists[i] = new ItemList<Caption>();
            }
            else
            {
                this.subtitleCaptionLists[i].Clear();
            }
            if (this.SubtitleCaptions == null)
            {
                this.SubtitleCaptions = new ItemList<Caption>();
            }
            this.subtitleSortOrders[i] = i + 1;
            this.footerHasValue[i] = false;
            this.footerTexts[i] = null;
            this.footerAscending[i] = true;
            if (this.footerCaptionLists[i] == null)
            {
                this.footerCaptionLists[i] = new ItemList<Caption>();
            }
            else
            {
                this.footerCaptionLists[i].Clear();
            }
            if (this.FooterCaptions == null)
            {
                this.FooterCaptions = new ItemList<Caption>();
            }
            this.footerSortOrders[i] = i + 1;
        }
    }

    /// <summary>
    /// Reads one view from the children of node and returns true on every path shown. Children are
    /// matched by name, ignoring case, in document order. Items and level nodes are kept aside and
    /// loaded only after the loop, so the tables see the per-level arrays and caption lists already
    /// filled by every numbered element, wherever those appear in the document.
    /// </summary>
    public bool LoadFrom(XmlNode node)
    {
        this.ResetDefaults();
        XmlNode columnItemsNode = null;
        XmlNode columnLevelNode = null;
        XmlNode pageItemsNode = null;
        XmlNode pageLevelNode = null;
        // Header texts gathered from the numbered elements: the single header comes from element 1
        // and the array slots from elements 2 to 11. They feed the PathSelection constructors
        // after the loop.
        string columnHeader = null;
        string pageHeader = null;
        string[] columnHeaders = new string[10];
        string[] pageHeaders = new string[10];
        XmlNode seriesItemsNode = null;
        XmlNode seriesLevelNode = null;
        string seriesHeader = null;
        string[] seriesHeaders = new string[10];
        // ResetDefaults creates the root lists when missing but does not empty them, so they are
        // cleared here before new captions arrive.
        if (this.TitleCaptions != null)
        {
            this.TitleCaptions.Clear();
        }
        if (this.SubtitleCaptions != null)
        {
            this.SubtitleCaptions.Clear();
        }
        if (this.FooterCaptions != null)
        {
            this.FooterCaptions.Clear();
        }
        for (int i = 0; i < this.titleCaptionLists.Length; i++)
        {
            if (this.titleCaptionLists[i] != null)
            {
                this.titleCaptionLists[i].Clear();
            }
        }
        for (int i = 0; i < this.subtitleCaptionLists.Length; i++)
        {
            if (this.subtitleCaptionLists[i] != null)
            {
                this.subtitleCaptionLists[i].Clear();
            }
        }
        for (int i = 0; i < this.footerCaptionLists.Length; i++)
        {
            if (this.footerCaptionLists[i] != null)
            {
                this.footerCaptionLists[i].Clear();
            }
        }
        // Each child matches at most one branch. A repeated element simply overwrites the fields
        // again, so the last occurrence wins.
        foreach (XmlNode child in node)
        {
            XmlAttributeCollection attributes = child.Attributes;
            if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457425), true) == 0)
            {
                // Shares its attribute name with the column-count element in the next branch; only
                // the element name tells the two apart.
                this.RowCount = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457410)]);
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457462), true) == 0)
            {
                this.ColumnCount = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457410)]);
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457443), true) == 0)
            {
                // The flags are read whether or not their attributes exist, while the colour pair
                // is read only when present and keeps its default otherwise.
                this.ShowBorders = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457368)]);
                if (attributes[StringResourceLoader.LookupString(-622457355)] != null)
                {
                    this.BorderColor = XmlAttributeParser.GetIntPair(attributes[StringResourceLoader.LookupString(-622457355)]);
                }
                this.ShowGridLines = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457404)]);
                this.ShowHeaders = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457387)]);
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457818), true) == 0)
            {
                this.ShowTotals = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457368)]);
                if (attributes[StringResourceLoader.LookupString(-622457355)] != null)
                {
                    this.TotalsColor = XmlAttributeParser.GetIntPair(attributes[StringResourceLoader.LookupString(-622457355)]);
                }
                this.ShowTotalsLabels = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457387)]);
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457799), true) == 0)
            {
                // Both summary bounds are read on every matching element, with no presence check
                // like the one around the colour.
                this.ShowSummary = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457368)]);
                this.SummaryMinimum = XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457846)]);
                this.SummaryMaximum = XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457831)]);
                if (attributes[StringResourceLoader.LookupString(-622457355)] != null)
                {
                    this.SummaryColor = XmlAttributeParser.GetIntPair(attributes[StringResourceLoader.LookupString(-622457355)]);
                }
                this.ShowSummaryLabels = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457754)]);
                this.ShowSummaryValues = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457387)]);
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457737), true) == 0)
            {
                // Only remembered here: ColumnTable.Load runs after the loop and needs both this
                // node and the matching level node.
                columnItemsNode = child;
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457783), true) == 0)
            {
                columnLevelNode = child;
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457765), true) == 0)
            {
                pageItemsNode = child;
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457670), true) == 0)
            {
                pageLevelNode = child;
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457699), true) == 0)
            {
                seriesItemsNode = child;
            }
            else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457602), true) == 0)
            {
                seriesLevelNode = child;
            }
            else
            {
                // Any other element is tried against the numbered name patterns of the column,
                // page and series axes in turn. found stops the later loops once a pattern
                // matches, and an element that matches none is ignored.
                bool found = false;
                // index runs 0 to 10 and is formatted as 1 to 11 into the name pattern. Element 1
                // carries the axis header and show flag, and element k, from 2 to 11, fills level
                // slot k - 2, which is index - 1.
                for (int index = 0; !found && index < 11; index++)
                {
                    string elementName = string.Format(StringResourceLoader.LookupString(-622458077), index + 1);
                    if (string.Compare(child.Name, elementName, true) == 0)
                    {
                        if (index == 0)
                        {
                            // Element 1 supplies the header text for PrimaryPath; ShowTitle
                            // changes only when its attribute is present.
                            columnHeader = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.ShowTitle = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                        }
                        else
                        {
                            // Text, value flag, level header and option are read unconditionally.
                            // The ascending flag and sort rank keep their defaults (true and slot
                            // + 1) unless their attributes exist.
                            this.titleTexts[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458098)], true);
                            this.titleHasValue[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458085)]);
                            columnHeaders[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            this.titleOptions[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458012)]);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.titleAscending[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                            if (attributes[StringResourceLoader.LookupString(-622457993)] != null)
                            {
                                this.titleSortOrders[index - 1] = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457993)]);
                            }
                        }
                        // Element 1 fills the root list and the others fill their level's list. An
                        // existing list is cleared first, so a repeated element number replaces
                        // the earlier captions instead of adding to them.
                        ItemList<Caption> captions;
                        if (index == 0)
                        {
                            if (this.TitleCaptions == null)
                            {
                                captions = new ItemList<Caption>();
                                this.TitleCaptions = captions;
                            }
                            else
                            {
                                captions = this.TitleCaptions;
                                captions.Clear();
                            }
                        }
                        else if (this.titleCaptionLists[index - 1] == null)
                        {
                            captions = new ItemList<Caption>();
                            this.titleCaptionLists[index - 1] = captions;
                        }
                        else
                        {
                            captions = this.titleCaptionLists[index - 1];
                            captions.Clear();
                        }
                        // A value child becomes a caption only when GetTrimmedValue returns
                        // non-null for its text attribute; any other child is skipped.
                        foreach (XmlNode valueNode in child)
                        {
                            if (string.Compare(valueNode.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                            {
                                string text = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458042)], true);
                                if (text != null)
                                {
                                    string alias = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458029)], true);
                                    bool bold = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622458018)]);
                                    bool italic = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622457935)]);
                                    // The alias attribute is optional. SaveTo writes it only when
                                    // it differs from the text, so a caption with no alias
                                    // survives a round trip unchanged.
                                    Caption value = new Caption(text, alias, bold, italic);
                                    // Captions are passed to ieu on the chosen list in document
                                    // order.
                                    captions.ieu(value);
                                }
                            }
                        }
                        found = true;
                    }
                }
                // Same handling for the page axis with its own name pattern and the subtitle
                // arrays; it runs only when no column pattern matched.
                for (int index = 0; !found && index < 11; index++)
                {
                    string elementName = string.Format(StringResourceLoader.LookupString(-622457984), index + 1);
                    if (string.Compare(child.Name, elementName, true) == 0)
                    {
                        if (index == 0)
                        {
                            pageHeader = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.ShowSubtitle = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                        }
                        else
                        {
                            this.subtitleTexts[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458098)], true);
                            this.subtitleHasValue[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458085)]);
                            pageHeaders[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            this.subtitleOptions[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458012)]);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.subtitleAscending[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                            if (attributes[StringResourceLoader.LookupString(-622457993)] != null)
                            {
                                this.subtitleSortOrders[index - 1] = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457993)]);
                            }
                        }
                        ItemList<Caption> captions;
                        if (index == 0)
                        {
                            if (this.SubtitleCaptions == null)
                            {
                                captions = new ItemList<Caption>();
                                this.SubtitleCaptions = captions;
                            }
                            else
                            {
                                captions = this.SubtitleCaptions;
                                captions.Clear();
                            }
                        }
                        else if (this.subtitleCaptionLists[index - 1] == null)
                        {
                            captions = new ItemList<Caption>();
                            this.subtitleCaptionLists[index - 1] = captions;
                        }
                        else
                        {
                            captions = this.subtitleCaptionLists[index - 1];
                            captions.Clear();
                        }
                        foreach (XmlNode valueNode in child)
                        {
                            if (string.Compare(valueNode.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                            {
                                string text = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458042)], true);
                                if (text != null)
                                {
                                    string alias = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458029)], true);
                                    bool bold = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622458018)]);
                                    bool italic = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622457935)]);
                                    Caption value = new Caption(text, alias, bold, italic);
                                    captions.ieu(value);
                                }
                            }
                        }
                        found = true;
                    }
                }
                // Same handling for the series axis with the footer arrays; it is reached only
                // when neither earlier pattern matched.
                for (int index = 0; !found && index < 11; index++)
                {
                    string elementName = string.Format(StringResourceLoader.LookupString(-622457961), index + 1);
                    if (string.Compare(child.Name, elementName, true) == 0)
                    {
                        if (index == 0)
                        {
                            seriesHeader = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.ShowFooter = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                        }
                        else
                        {
                            this.footerTexts[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458098)], true);
                            this.footerHasValue[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458085)]);
                            seriesHeaders[index - 1] = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458062)], true);
                            this.footerOptions[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458012)]);
                            if (attributes[StringResourceLoader.LookupString(-622458111)] != null)
                            {
                                this.footerAscending[index - 1] = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458111)]);
                            }
                            if (attributes[StringResourceLoader.LookupString(-622457993)] != null)
                            {
                                this.footerSortOrders[index - 1] = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457993)]);
                            }
                        }
                        ItemList<Caption> captions;
                        if (index == 0)
                        {
                            if (this.FooterCaptions == null)
                            {
                                captions = new ItemList<Caption>();
                                this.FooterCaptions = captions;
                            }
                            else
                            {
                                captions = this.FooterCaptions;
                                captions.Clear();
                            }
                        }
                        else if (this.footerCaptionLists[index - 1] == null)
                        {
                            captions = new ItemList<Caption>();
                            this.footerCaptionLists[index - 1] = captions;
                        }
                        else
                        {
                            captions = this.footerCaptionLists[index - 1];
                            captions.Clear();
                        }
                        foreach (XmlNode valueNode in child)
                        {
                            if (string.Compare(valueNode.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                            {
                                string text = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458042)], true);
                                if (text != null)
                                {
                                    string alias = XmlAttributeParser.GetTrimmedValue(valueNode.Attributes[StringResourceLoader.LookupString(-622458029)], true);
                                    bool bold = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622458018)]);
                                    bool italic = XmlAttributeParser.GetBool(valueNode.Attributes[StringResourceLoader.LookupString(-622457935)]);
                                    Caption value = new Caption(text, alias, bold, italic);
                                    captions.ieu(value);
                                }
                            }
                        }
                        found = true;
                    }
                }
            }
        }
        // The three selections are built from the collected header texts with addMissing true; the
        // code below then checks their paths against the tables.
        this.PrimaryPath = new PathSelection(this, SeriesKind.Column, columnHeader, columnHeaders, true);
        this.SecondaryPath = new PathSelection(this, SeriesKind.Page, pageHeader, pageHeaders, true);
        this.TertiaryPath = new PathSelection(this, SeriesKind.Series, seriesHeader, seriesHeaders, true);
        // A table loads only when both its items and level elements were found. Otherwise it stays
        // empty after ResetDefaults, and the fallback below gives it one entry.
        if (columnItemsNode != null && columnLevelNode != null)
        {
            this.ColumnTable.Load(this, columnItemsNode, columnLevelNode);
        }
        if (pageItemsNode != null && pageLevelNode != null)
        {
            this.PageTable.Load(this, pageItemsNode, pageLevelNode);
        }
        if (seriesItemsNode != null && seriesLevelNode != null)
        {
            this.SeriesTable.Load(this, seriesItemsNode, seriesLevelNode);
        }
        // Ensures the column table has at least one entry, so the resolution below can always pick
        // a path. names gets an empty string for each empty level list and stops at the first
        // non-empty list with the text of the caption its ies(0) returns. With lists 0 and 1 empty
        // and list 2 led by "A", names is ["", "", "A"].
        if (this.ColumnTable.Count() == 0)
        {
            List<string> names = new List<string>();
            foreach (ItemList<Caption> captions in this.titleCaptionLists)
            {
                if (captions.Count > 0)
                {
                    names.Add(captions.ies(0).ToString());
                    break;
                }
                names.Add(string.Empty);
            }
            // If all ten lists were empty, names holds ten empty strings; if the first caption
            // found has empty text, the last name is empty too. In either case names collapses to
            // one default name from the string resources.
            if (names.Count == 0 || string.IsNullOrEmpty(names[names.Count - 1]))
            {
                names.Clear();
                names.Add(StringResourceLoader.LookupString(-622457876));
            }
            // addMissing true lets the new path's captions enter the level lists; the entry is
            // built from a freshly constructed ColumnEntryData.
            ItemPath path = new ItemPath(this, SeriesKind.Column, names, true);
            ColumnEntry entry = new ColumnEntry(new ColumnEntryData());
            this.ColumnTable.Add(this, path, entry);
        }
        // Same fallback for the page axis, walking the subtitle lists.
        if (this.PageTable.Count() == 0)
        {
            List<string> names = new List<string>();
            foreach (ItemList<Caption> captions in this.subtitleCaptionLists)
            {
                if (captions.Count > 0)
                {
                    names.Add(captions.ies(0).ToString());
                    break;
                }
                names.Add(string.Empty);
            }
            if (names.Count == 0 || string.IsNullOrEmpty(names[names.Count - 1]))
            {
                names.Clear();
                names.Add(StringResourceLoader.LookupString(-622457876));
            }
            ItemPath path = new ItemPath(this, SeriesKind.Page, names, true);
            PageEntry entry = new PageEntry(new PageEntryData());
            this.PageTable.Add(this, path, entry);
        }
        // Same fallback for the series axis, walking the footer lists.
        if (this.SeriesTable.Count() == 0)
        {
            List<string> names = new List<string>();
            foreach (ItemList<Caption> captions in this.footerCaptionLists)
            {
                if (captions.Count > 0)
                {
                    names.Add(captions.ies(0).ToString());
                    break;
                }
                names.Add(string.Empty);
            }
            if (names.Count == 0 || string.IsNullOrEmpty(names[names.Count - 1]))
            {
                names.Clear();
                names.Add(StringResourceLoader.LookupString(-622457876));
            }
            ItemPath path = new ItemPath(this, SeriesKind.Series, names, true);
            SeriesEntry entry = new SeriesEntry(new SeriesEntryData());
            this.SeriesTable.Add(this, path, entry);
        }
        // Resolve leaves resolved null when the selection's path is not a key of the table. In
        // that case the first key the table enumerates becomes the path, paired with EmptyCaption,
        // and the loop breaks after one. The fallbacks above guarantee an entry exists here.
        PathSelection resolved;
        this.ColumnTable.Resolve(this, this.PrimaryPath, out resolved);
        if (resolved == null)
        {
            foreach (ItemPath path in this.ColumnTable.GetPaths(this))
            {
                this.PrimaryPath = new PathSelection(ViewSettings.EmptyCaption, path);
                break;
            }
        }
        else
        {
            // On a match the selection holds the key object the table stores, which the
            // ReferenceEquals check in Resolve recognises the next time.
            this.PrimaryPath = resolved;
        }
        // Page and series selections are resolved the same way against their own tables.
        this.PageTable.Resolve(this, this.SecondaryPath, out resolved);
        if (resolved == null)
        {
            foreach (ItemPath path in this.PageTable.GetPaths(this))
            {
                this.SecondaryPath = new PathSelection(ViewSettings.EmptyCaption, path);
                break;
            }
        }
        else
        {
            this.SecondaryPath = resolved;
        }
        this.SeriesTable.Resolve(this, this.TertiaryPath, out resolved);
        if (resolved == null)
        {
            foreach (ItemPath path in this.SeriesTable.GetPaths(this))
            {
                this.TertiaryPath = new PathSelection(ViewSettings.EmptyCaption, path);
                break;
            }
        }
        else
        {
            this.TertiaryPath = resolved;
        }
        return true;
    }

    /// <summary>
    /// Calls Rebuild on the table of the given axis. Rebuild recreates the table's dictionary and
    /// matcher from the current settings and feeds every path's captions back to the level lists.
    /// Any other kind does nothing.
    /// </summary>
    public void ClearSection(SeriesKind kind)
    {
        switch (kind)
        {
            case SeriesKind.Column:
                this.ColumnTable.Rebuild(this);
                return;
            case SeriesKind.Page:
                this.PageTable.Rebuild(this);
                return;
            case SeriesKind.Series:
                this.SeriesTable.Rebuild(this);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Appends the view to parent in the layout LoadFrom reads: four flat setting elements, then
    /// for each axis its eleven numbered elements followed by its items and level elements, which
    /// the table's SaveTo fills. Returns true on every path shown.
    /// </summary>
    public bool SaveTo(XmlElement parent)
    {
        XmlDocument document = parent.OwnerDocument;
        XmlElement element = document.CreateElement(StringResourceLoader.LookupString(-622457425));
        // Row and column counts use the same attribute name on different elements, matching
        // LoadFrom.
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457410), this.RowCount);
        parent.AppendChild(element);
        element = document.CreateElement(StringResourceLoader.LookupString(-622457462));
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457410), this.ColumnCount);
        parent.AppendChild(element);
        element = document.CreateElement(StringResourceLoader.LookupString(-622457443));
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457368), this.ShowBorders);
        // The colour pairs are always written, although LoadFrom treats them as optional.
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457355), this.BorderColor);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457404), this.ShowGridLines);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457387), this.ShowHeaders);
        parent.AppendChild(element);
        element = document.CreateElement(StringResourceLoader.LookupString(-622457818));
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457368), this.ShowTotals);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457355), this.TotalsColor);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457387), this.ShowTotalsLabels);
        parent.AppendChild(element);
        element = document.CreateElement(StringResourceLoader.LookupString(-622457799));
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457368), this.ShowSummary);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457846), this.SummaryMinimum);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457831), this.SummaryMaximum);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457355), this.SummaryColor);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457754), this.ShowSummaryLabels);
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457387), this.ShowSummaryValues);
        parent.AppendChild(element);
        // index 0 becomes element 1, with the header caption and ShowTitle; index k becomes
        // element k + 1, with slot k - 1's settings. All eleven elements are written, even for
        // levels that are not used.
        for (int index = 0; index < 11; index++)
        {
            element = document.CreateElement(string.Format(StringResourceLoader.LookupString(-622458077), index + 1));
            ItemList<Caption> captions;
            if (index == 0)
            {
                // The header attribute needs a selection; after a reset without a load PrimaryPath
                // is null and the attribute is omitted.
                if (this.PrimaryPath != null)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.PrimaryPath.GetCaption().ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.ShowTitle);
                captions = this.TitleCaptions;
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458098), this.titleTexts[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458085), this.titleHasValue[index - 1]);
                // A level header is written only for levels the selected path has. A path with two
                // captions puts header attributes on elements 2 and 3 and none on elements 4 to
                // 11.
                if (this.PrimaryPath != null && index - 1 < this.PrimaryPath.GetPath().Count)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.PrimaryPath.GetPath()[index - 1].ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458012), this.titleOptions[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.titleAscending[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457993), this.titleSortOrders[index - 1]);
                captions = this.titleCaptionLists[index - 1];
            }
            // A null list writes no value children; ResetDefaults normally puts a list in every
            // slot.
            if (captions != null)
            {
                foreach (Caption caption in captions)
                {
                    XmlElement valueElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458042), caption.GetText());
                    // GetAlias returns the text when no alias is stored, so the alias attribute
                    // appears only for a real alias; == on strings compares their values.
                    if (caption.GetAlias() != caption.GetText())
                    {
                        XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458029), caption.GetAlias());
                    }
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458018), caption.IsBold());
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622457935), caption.IsItalic());
                    element.AppendChild(valueElement);
                }
            }
            parent.AppendChild(element);
        }
        // The items and level elements start empty. The table fills them, and they are appended
        // after the axis's numbered elements, the order LoadFrom's deferred loading expects.
        XmlElement columnItemsElement = document.CreateElement(StringResourceLoader.LookupString(-622457737));
        XmlElement columnLevelElement = document.CreateElement(StringResourceLoader.LookupString(-622457783));
        this.ColumnTable.SaveTo(columnItemsElement, columnLevelElement);
        parent.AppendChild(columnItemsElement);
        parent.AppendChild(columnLevelElement);
        // Page axis written the same way, using SecondaryPath and the subtitle arrays.
        for (int index = 0; index < 11; index++)
        {
            element = document.CreateElement(string.Format(StringResourceLoader.LookupString(-622457984), index + 1));
            ItemList<Caption> captions;
            if (index == 0)
            {
                if (this.SecondaryPath != null)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.SecondaryPath.GetCaption().ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.ShowSubtitle);
                captions = this.SubtitleCaptions;
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458098), this.subtitleTexts[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458085), this.subtitleHasValue[index - 1]);
                if (this.SecondaryPath != null && index - 1 < this.SecondaryPath.GetPath().Count)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.SecondaryPath.GetPath()[index - 1].ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458012), this.subtitleOptions[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.subtitleAscending[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457993), this.subtitleSortOrders[index - 1]);
                captions = this.subtitleCaptionLists[index - 1];
            }
            if (captions != null)
            {
                foreach (Caption caption in captions)
                {
                    XmlElement valueElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458042), caption.GetText());
                    if (caption.GetAlias() != caption.GetText())
                    {
                        XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458029), caption.GetAlias());
                    }
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458018), caption.IsBold());
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622457935), caption.IsItalic());
                    element.AppendChild(valueElement);
                }
            }
            parent.AppendChild(element);
        }
        XmlElement pageItemsElement = document.CreateElement(StringResourceLoader.LookupString(-622457765));
        XmlElement pageLevelElement = document.CreateElement(StringResourceLoader.LookupString(-622457670));
        this.PageTable.SaveTo(pageItemsElement, pageLevelElement);
        parent.AppendChild(pageItemsElement);
        parent.AppendChild(pageLevelElement);
        // Series axis written the same way, using TertiaryPath and the footer arrays.
        for (int index = 0; index < 11; index++)
        {
            element = document.CreateElement(string.Format(StringResourceLoader.LookupString(-622457961), index + 1));
            ItemList<Caption> captions;
            if (index == 0)
            {
                if (this.TertiaryPath != null)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.TertiaryPath.GetCaption().ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.ShowFooter);
                captions = this.FooterCaptions;
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458098), this.footerTexts[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458085), this.footerHasValue[index - 1]);
                if (this.TertiaryPath != null && index - 1 < this.TertiaryPath.GetPath().Count)
                {
                    XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458062), this.TertiaryPath.GetPath()[index - 1].ToString());
                }
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458012), this.footerOptions[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458111), this.footerAscending[index - 1]);
                XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457993), this.footerSortOrders[index - 1]);
                captions = this.footerCaptionLists[index - 1];
            }
            if (captions != null)
            {
                foreach (Caption caption in captions)
                {
                    XmlElement valueElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458042), caption.GetText());
                    if (caption.GetAlias() != caption.GetText())
                    {
                        XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458029), caption.GetAlias());
                    }
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622458018), caption.IsBold());
                    XmlAttributeWriter2.AppendAttribute(document, valueElement.Attributes, StringResourceLoader.LookupString(-622457935), caption.IsItalic());
                    element.AppendChild(valueElement);
                }
            }
            parent.AppendChild(element);
        }
        XmlElement seriesItemsElement = document.CreateElement(StringResourceLoader.LookupString(-622457699));
        XmlElement seriesLevelElement = document.CreateElement(StringResourceLoader.LookupString(-622457602));
        this.SeriesTable.SaveTo(seriesItemsElement, seriesLevelElement);
        parent.AppendChild(seriesItemsElement);
        parent.AppendChild(seriesLevelElement);
        return true;
    }

    /// <summary>
    /// Rebuilds each non-null selection from itself with addMissing true. The caption passes
    /// through Intern again, and the path is copied by the ItemPath constructor that calls
    /// Register.
    /// </summary>
    public void RebuildPaths()
    {
        if (this.PrimaryPath != null)
        {
            this.PrimaryPath = new PathSelection(this, SeriesKind.Column, this.PrimaryPath, true);
        }
        if (this.SecondaryPath != null)
        {
            this.SecondaryPath = new PathSelection(this, SeriesKind.Page, this.SecondaryPath, true);
        }
        if (this.TertiaryPath != null)
        {
            this.TertiaryPath = new PathSelection(this, SeriesKind.Series, this.TertiaryPath, true);
        }
    }

    public sealed partial class ItemPath : IComparable<ItemPath>
    {
        /// <summary>
        /// Number of captions in the path; every constructor shown makes it equal to the length of
        /// captions.
        /// </summary>
        private int length;

        /// <summary>
        /// The Caption objects are taken over from the source or parent path, or from a level list
        /// when the child constructor finds a match there.
        /// </summary>
        private readonly Caption[] captions;

        public bool Locked;

        /// <summary>
        /// Builds a path from level names. Null names become empty strings and trailing empty names
        /// are dropped, while leading and inner empty names stay: ["A", null, ""] gives one caption
        /// "A", and ["", "B"] keeps two. The captions have no alias and no style, and Register then
        /// receives addMissing.
        /// </summary>
        public ItemPath(ViewSettings settings, SeriesKind kind, IEnumerable<string> names, bool addMissing)
        {
            this.Locked = false;
            List<string> list = new List<string>();
            foreach (string name in names)
            {
                list.Add((name == null) ? string.Empty : name);
            }
            while (list.Count > 0)
            {
                if (!string.IsNullOrEmpty(list[list.Count - 1]))
                {
                    break;
                }
                list.RemoveAt(list.Count - 1);
            }
            this.length = list.Count;
            this.captions = new Caption[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                this.captions[i] = new Caption(list[i], null, false, false);
            }
            this.Register(settings, kind, addMissing);
        }

        /// <summary>
        /// Builds the empty root path; Register is not called, so the level lists are not touched.
        /// </summary>
        public ItemPath(ViewSettings settings, SeriesKind kind)
        {
            this.Locked = false;
            this.length = 0;
            this.captions = new Caption[0];
        }

        /// <summary>
        /// Builds a child of parent with one more level named name, where null becomes empty.
        /// parent.Count is the slot of the new level, so parent must have fewer than ten captions
        /// to stay inside the ten-slot list arrays.
        /// </summary>
        public ItemPath(ViewSettings settings, SeriesKind kind, ItemPath parent, string name, bool addMissing)
        {
            this.Locked = false;
            this.captions = new Caption[parent.length + 1];
            for (int i = 0; i < parent.Count; i++)
            {
                this.captions[i] = parent.captions[i];
            }
            this.captions[parent.Count] = new Caption((name == null) ? string.Empty : name, null, false, false);
            Caption existing;
            switch (kind)
            {
                // Any kind other than Page and Series takes the column branch.
                case SeriesKind.Column:
                default:
                    // A missing level list is created holding the new caption. Otherwise, when ier
                    // returns true, the caption it hands back in existing replaces the new one, so
                    // paths with that name at this level share one Caption. When there is no
                    // match, the caption is passed to ieu only if addMissing is true.
                    if (settings.titleCaptionLists[parent.Count] == null)
                    {
                        settings.titleCaptionLists[parent.Count] = new ItemList<Caption>();
                        settings.titleCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    else if (settings.titleCaptionLists[parent.Count].ier(this.captions[parent.Count], out existing))
                    {
                        this.captions[parent.Count] = existing;
                    }
                    else if (addMissing)
                    {
                        settings.titleCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    break;
                case SeriesKind.Page:
                    if (settings.subtitleCaptionLists[parent.Count] == null)
                    {
                        settings.subtitleCaptionLists[parent.Count] = new ItemList<Caption>();
                        settings.subtitleCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    else if (settings.subtitleCaptionLists[parent.Count].ier(this.captions[parent.Count], out existing))
                    {
                        this.captions[parent.Count] = existing;
                    }
                    else if (addMissing)
                    {
                        settings.subtitleCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    break;
                case SeriesKind.Series:
                    if (settings.footerCaptionLists[parent.Count] == null)
                    {
                        settings.footerCaptionLists[parent.Count] = new ItemList<Caption>();
                        settings.footerCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    else if (settings.footerCaptionLists[parent.Count].ier(this.captions[parent.Count], out existing))
                    {
                        this.captions[parent.Count] = existing;
                    }
                    else if (addMissing)
                    {
                        settings.footerCaptionLists[parent.Count].ieu(this.captions[parent.Count]);
                    }
                    break;
            }
            this.length = parent.length + 1;
        }

        /// <summary>
        /// Copies other's captions without registering them, so the level lists stay unchanged and
        /// the copy refers to the same Caption objects.
        /// </summary>
        public ItemPath(ItemPath other)
        {
            this.Locked = false;
            this.captions = new Caption[other.length];
            for (int i = 0; i < other.Count; i++)
            {
                this.captions[i] = other.captions[i];
            }
            this.length = other.length;
        }

        /// <summary>
        /// Copies source's captions and then passes them to Register for kind with addMissing.
        /// </summary>
        public ItemPath(ViewSettings settings, SeriesKind kind, ItemPath source, bool addMissing)
        {
            this.Locked = false;
            this.length = source.length;
            this.captions = new Caption[source.length];
            for (int i = 0; i < source.length; i++)
            {
                this.captions[i] = source.captions[i];
            }
            this.Register(settings, kind, addMissing);
        }

        /// <summary>
        /// Lays overrides over source level by level. The length is that of overrides without its
        /// trailing nulls, but never shorter than source. Overrides [X, null, null] over [A, B]
        /// give [X, B]; overrides [null, null, Y] over [A] give [A, EmptyCaption, Y].
        /// </summary>
        public ItemPath(ViewSettings settings, SeriesKind kind, ItemPath source, Caption[] overrides, bool addMissing)
        {
            this.Locked = false;
            this.length = overrides.Length;
            while (this.length > 0 && overrides[this.length - 1] == null)
            {
                this.length--;
            }
            if (this.length < source.length)
            {
                this.length = source.length;
            }
            this.captions = new Caption[this.length];
            for (int i = 0; i < this.length; i++)
            {
                if (i < overrides.Length && overrides[i] != null)
                {
                    this.captions[i] = overrides[i];
                }
                else if (i < source.length)
                {
                    this.captions[i] = source.captions[i];
                }
                else
                {
                    // Levels beyond both inputs get the shared EmptyCaption.
                    this.captions[i] = ViewSettings.EmptyCaption;
                }
            }
            this.Register(settings, kind, addMissing);
        }

        /// <summary>
        /// Compares the two paths level by level through the indexer for all ten levels and returns
        /// the first non-zero caption comparison; a null other sorts before this path.
        /// </summary>
        public int CompareTo(ItemPath other)
        {
            if (other == null)
            {
                return 1;
            }
            for (int i = 0; i < 10; i++)
            {
                int result = this[i].CompareTo(other[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        /// <summary>
        /// Joins the non-empty caption texts with single spaces and skips empty levels, so ["",
        /// "A", "B"] gives "A B"; different paths can therefore produce the same string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < this.length; i++)
            {
                string text = this.captions[i].ToString();
                if (!string.IsNullOrEmpty(text))
                {
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(' ');
                    }
                    stringBuilder.Append(text);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// A string array goes to the Equals(string[]) overload. Any other object that is not an
        /// ItemPath is unequal, and two paths are equal when CompareTo returns 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Level texts, as the path filters of the guide and alignment dialogs pass them.
            string[] names = obj as string[];
            if (names != null)
            {
                return this.Equals(names);
            }
            ItemPath other = obj as ItemPath;
            if (other == null)
            {
                return false;
            }
            return this.CompareTo(other) == 0;
        }

        /// <summary>
        /// XOR of the caption hashes, which ignores order and cancels pairs: ["A", "B"] and ["B",
        /// "A"] hash alike, and ["A", "A"] hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            for (int i = 0; i < this.length; i++)
            {
                hash ^= this.captions[i].GetHashCode();
            }
            return hash;
        }
    }

    public sealed partial class PathSelection : IComparable<PathSelection>
    {
        /// <summary>
        /// Axis header caption; CompareTo orders by it before the path.
        /// </summary>
        private Caption caption;

        private ItemPath path;

        /// <summary>
        /// Stores both objects as given, without Intern; LoadFrom and Resolve use this to pair a
        /// table key with an existing caption.
        /// </summary>
        public PathSelection(Caption caption, ItemPath path)
        {
            this.caption = caption;
            this.path = path;
        }

        /// <summary>
        /// Builds the header caption from header and the path from names, and passes both through
        /// Intern, the caption with addMissing.
        /// </summary>
        public PathSelection(ViewSettings settings, SeriesKind kind, string header, IEnumerable<string> names, bool addMissing)
        {
            this.caption = this.Intern(settings, kind, new Caption(header, null, false, false), addMissing);
            this.path = this.Intern(settings, kind, new ItemPath(settings, kind, names, addMissing));
        }

        /// <summary>
        /// Copies source for kind: its caption goes through Intern again, and its path is rebuilt
        /// by the ItemPath copy constructor that calls Register.
        /// </summary>
        public PathSelection(ViewSettings settings, SeriesKind kind, PathSelection source, bool addMissing)
        {
            this.caption = this.Intern(settings, kind, source.caption, addMissing);
            this.path = this.Intern(settings, kind, new ItemPath(settings, kind, source.path, addMissing));
        }

        /// <summary>
        /// Works like the copy constructor, except that a non-null header replaces the source
        /// caption and overrides are laid over the source path level by level.
        /// </summary>
        public PathSelection(ViewSettings settings, SeriesKind kind, PathSelection source, Caption header, Caption[] overrides, bool addMissing)
        {
            if (header != null)
            {
                this.caption = this.Intern(settings, kind, header, addMissing);
            }
            else
            {
                this.caption = this.Intern(settings, kind, source.caption, addMissing);
            }
            this.path = this.Intern(settings, kind, new ItemPath(settings, kind, source.GetPath(), overrides, addMissing));
        }

        /// <summary>
        /// Orders by header caption first, then by path; a null other sorts first.
        /// </summary>
        public int CompareTo(PathSelection other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = this.caption.CompareTo(other.caption);
            if (result != 0)
            {
                return result;
            }
            return this.path.CompareTo(other.path);
        }

        /// <summary>
        /// Gives the header text followed by the non-empty level texts, separated by single spaces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            string text = this.caption.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(' ');
                }
                stringBuilder.Append(text);
            }
            for (int i = 0; i < this.path.Count; i++)
            {
                text = this.path[i].ToString();
                if (!string.IsNullOrEmpty(text))
                {
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(' ');
                    }
                    stringBuilder.Append(text);
                }
            }
            return stringBuilder.ToString();
        }

        public override bool Equals(object obj)
        {
            PathSelection other = obj as PathSelection;
            if (other == null)
            {
                return false;
            }
            return this.CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            return this.caption.GetHashCode() ^ this.path.GetHashCode();
        }
    }

    public abstract partial class EntryTable<T0> where T0 : IEntry
    {
        /// <summary>
        /// Path-to-entry map, null until Initialize, Load, Rebuild or the first Add creates it; it
        /// is always built with the matcher's MatchOrdinals as its comparison.
        /// </summary>
        protected GroupDictionary<ItemPath, T0> Entries;

        /// <summary>
        /// Recreated from the current settings whenever Entries is rebuilt, so the comparison
        /// follows the settings of that moment.
        /// </summary>
        private IndexMatcher<T0> matcher;

        /// <summary>
        /// Lists the paths that use each entry. When a lookup here finds a group, Add and Load use
        /// the group's key object instead of the new entry, so matching entries share one instance.
        /// </summary>
        private GroupDictionary<T0, List<ItemPath>> entryPaths = new GroupDictionary<T0, List<ItemPath>>();

        /// <summary>
        /// Each subclass ties the table to one axis: its kind, its slice of the per-level arrays in
        /// ViewSettings, its root caption list and how an entry is read from XML.
        /// </summary>
        public abstract SeriesKind Kind();

        protected abstract int[] GetSortOrders(ViewSettings settings);

        protected abstract T0 CreateEntry(ViewSettings settings, XmlNode node);

        protected abstract bool[] GetEnabledFlags(ViewSettings settings);

        protected abstract ItemList<Caption>[] GetCaptionLists(ViewSettings settings);

        protected abstract ItemList<Caption> GetRootCaptions(ViewSettings settings);

        /// <summary>
        /// Replaces the matcher and the dictionary with new ones built from the current settings
        /// and adds back any previous pairs; entryPaths is left as it is.
        /// </summary>
        public void Initialize(ViewSettings settings)
        {
            GroupDictionary<ItemPath, T0> previous = this.Entries;
            this.matcher = new IndexMatcher<T0>(settings, this);
            this.Entries = new GroupDictionary<ItemPath, T0>(new Comparison<ItemPath>(this.matcher.MatchOrdinals));
            if (previous != null)
            {
                foreach (KeyValuePair<ItemPath, T0> pair in previous)
                {
                    this.Entries.Add(pair);
                }
            }
        }

        /// <summary>
        /// Builds the path with addMissing false and looks it up. On return, path holds the table's
        /// own key, or null with the default entry when nothing matches.
        /// </summary>
        public T0 Find(ViewSettings settings, ICollection<string> names, out ItemPath path)
        {
            path = new ItemPath(settings, this.Kind(), names, false);
            return this.Lookup(settings, path, out path);
        }

        /// <summary>
        /// When the lookup call returns true, yields the stored entry and its key object; with no
        /// dictionary or no match, found is null and the entry is default(T0).
        /// </summary>
        public T0 Lookup(ViewSettings settings, ItemPath path, out ItemPath found)
        {
            if (this.Entries == null)
            {
                found = null;
                return default(T0);
            }
            KeyValuePair<ItemPath, T0> pair;
            if (this.Entries.__n35973eb032916a7f663dcf3d(path, out pair))
            {
                found = pair.Key;
                return pair.Value;
            }
            found = null;
            return default(T0);
        }

        /// <summary>
        /// Builds a selection from header and names with addMissing false and resolves it;
        /// selection becomes null when the path is not in the table.
        /// </summary>
        public T0 Replace(ViewSettings settings, string header, ICollection<string> names, out PathSelection selection)
        {
            selection = new PathSelection(settings, this.Kind(), header, names, false);
            return this.Resolve(settings, selection, out selection);
        }

        /// <summary>
        /// Returns the entry stored for the selection's path and a selection holding the table's
        /// key object. That is the caller's selection itself when its path already is the key,
        /// otherwise a new selection with the same caption. With no dictionary or no match,
        /// resolved is null and the entry is default.
        /// </summary>
        public T0 Resolve(ViewSettings settings, PathSelection selection, out PathSelection resolved)
        {
            if (this.Entries == null)
            {
                resolved = null;
                return default(T0);
            }
            KeyValuePair<ItemPath, T0> pair;
            if (this.Entries.__n35973eb032916a7f663dcf3d(selection.GetPath(), out pair))
            {
                if (object.ReferenceEquals(pair.Key, selection.GetPath()))
                {
                    resolved = selection;
                }
                else
                {
                    resolved = new PathSelection(selection.GetCaption(), pair.Key);
                }
                return pair.Value;
            }
            resolved = null;
            return default(T0);
        }

        /// <summary>
        /// False while no dictionary exists.
        /// </summary>
        public bool Contains(ItemPath path)
        {
            if (this.Entries == null)
            {
                return false;
            }
            return this.Entries.ContainsKey(path);
        }

        /// <summary>
        /// Returns the enabled levels ordered by sort rank, padded with -1 to ten slots. Each key
        /// is rank &lt;&lt; 4 | slot, so sorting orders by rank and breaks ties by slot; slots 0 to
        /// 9 fit in the low four bits. Levels after the first disabled one are ignored. With the
        /// first three enabled and ranks 3, 1, 2 the keys are 48, 17, 34, sorting to 17, 34, 48 and
        /// giving [1, 2, 0, -1, ...].
        /// </summary>
        public int[] GetSortedOrder(ViewSettings settings)
        {
            List<int> order = new List<int>(10);
            bool[] enabled = this.GetEnabledFlags(settings);
            int[] sortOrders = this.GetSortOrders(settings);
            for (int i = 0; i < 10; i++)
            {
                if (!enabled[i])
                {
                    break;
                }
                order.Add(sortOrders[i] << 4 | i);
            }
            order.Sort();
            int[] result = new int[10];
            for (int i = 0; i < 10; i++)
            {
                result[i] = -1;
            }
            for (int i = 0; i < order.Count; i++)
            {
                result[i] = order[i] & 15;
            }
            return result;
        }

        /// <summary>
        /// Keys come in the dictionary's own order; before the dictionary exists an empty array is
        /// returned.
        /// </summary>
        public IEnumerable<ItemPath> GetPaths(ViewSettings settings)
        {
            if (this.Entries == null)
            {
                return new ItemPath[0];
            }
            return this.Entries.Keys;
        }

        /// <summary>
        /// Zero while no dictionary exists.
        /// </summary>
        public int Count()
        {
            if (this.Entries == null)
            {
                return 0;
            }
            return this.Entries.Count;
        }

        /// <summary>
        /// Builds the path with addMissing true, so new names can enter the level lists, and stores
        /// entry under it through Add.
        /// </summary>
        public KeyValuePair<ItemPath, T0> GetOrAdd(ViewSettings settings, ICollection<string> names, T0 entry)
        {
            ItemPath path = new ItemPath(settings, this.Kind(), names, true);
            return this.Add(settings, path, entry);
        }

        /// <summary>
        /// Stores entry under path and returns the pair as stored. When the lookup in entryPaths
        /// finds a group, its key (group.Key) is stored instead of entry. An existing key keeps its
        /// key object; its value is replaced only when CompareTo reports a difference, and then the
        /// old entry is detached from that path first.
        /// </summary>
        public KeyValuePair<ItemPath, T0> Add(ViewSettings settings, ItemPath path, T0 entry)
        {
            KeyValuePair<T0, List<ItemPath>> group;
            if (!this.entryPaths.__n35973eb032916a7f663dcf3d(entry, out group))
            {
                List<ItemPath> paths = new List<ItemPath>();
                group = new KeyValuePair<T0, List<ItemPath>>(entry, paths);
                this.entryPaths.Add(group);
            }
            // The dictionary is created on first use, after the entry's group is in place.
            if (this.Entries == null)
            {
                this.Initialize(settings);
            }
            KeyValuePair<ItemPath, T0> current;
            if (this.Entries.__n35973eb032916a7f663dcf3d(path, out current))
            {
                if (group.Key.CompareTo(current.Value) != 0)
                {
                    this.Detach(current);
                    this.Entries[current.Key] = group.Key;
                    current = new KeyValuePair<ItemPath, T0>(current.Key, group.Key);
                }
            }
            else
            {
                this.Entries[path] = group.Key;
                current = new KeyValuePair<ItemPath, T0>(path, group.Key);
            }
            return current;
        }

        /// <summary>
        /// Does nothing while the table holds one entry or fewer, so the last entry can never be
        /// removed. The path is built with addMissing false, and a match is detached from its entry
        /// group before it leaves the dictionary.
        /// </summary>
        public void Remove(ViewSettings settings, ICollection<string> names)
        {
            if (this.Entries == null || this.Entries.Count <= 1)
            {
                return;
            }
            ItemPath path = new ItemPath(settings, this.Kind(), names, false);
            KeyValuePair<ItemPath, T0> pair;
            if (this.Entries.__n35973eb032916a7f663dcf3d(path, out pair))
            {
                this.Detach(pair);
                this.Entries.Remove(path);
            }
        }

        /// <summary>
        /// Same as above for a path that is already built.
        /// </summary>
        public void Remove(ItemPath path)
        {
            if (this.Entries == null || this.Entries.Count <= 1)
            {
                return;
            }
            KeyValuePair<ItemPath, T0> pair;
            if (this.Entries.__n35973eb032916a7f663dcf3d(path, out pair))
            {
                this.Detach(pair);
                this.Entries.Remove(path);
            }
        }

        /// <summary>
        /// Removes the pair's path from its entry's list and drops the entry from entryPaths once
        /// no path uses it.
        /// </summary>
        private void Detach(KeyValuePair<ItemPath, T0> pair)
        {
            List<ItemPath> paths;
            if (this.entryPaths.TryGetValue(pair.Value, out paths))
            {
                paths.Remove(pair.Key);
                if (paths.Count == 0)
                {
                    this.entryPaths.Remove(pair.Value);
                }
            }
        }

        /// <summary>
        /// Empties both maps but keeps the dictionary and matcher objects, so afterwards Count
        /// returns 0 through the existing dictionary.
        /// </summary>
        public void Clear2()
        {
            if (this.Entries != null)
            {
                this.Entries.Clear();
            }
            this.entryPaths.Clear();
        }

        /// <summary>
        /// Recreates the matcher and dictionary from the current settings and adds back every
        /// previous pair. Each path's captions go to ieu on the axis's ten level lists, with
        /// EmptyCaption for levels the path lacks: ["A", "B"] sends A and B to lists 0 and 1 and
        /// EmptyCaption to lists 2 to 9. Entries must exist beforehand, since a foreach over null
        /// throws NullReferenceException; entryPaths is not touched.
        /// </summary>
        public void Rebuild(ViewSettings settings)
        {
            ItemList<Caption>[] captionLists = this.GetCaptionLists(settings);
            GroupDictionary<ItemPath, T0> previous = this.Entries;
            this.matcher = new IndexMatcher<T0>(settings, this);
            this.Entries = new GroupDictionary<ItemPath, T0>(new Comparison<ItemPath>(this.matcher.MatchOrdinals));
            foreach (KeyValuePair<ItemPath, T0> pair in previous)
            {
                ItemPath path = pair.Key;
                this.Entries[path] = pair.Value;
                for (int i = 0; i < 10; i++)
                {
                    Caption caption = ViewSettings.EmptyCaption;
                    if (i < path.Count)
                    {
                        caption = path[i];
                    }
                    captionLists[i].ieu(caption);
                }
            }
        }

        /// <summary>
        /// Rebuilds the table from two elements: itemsNode lists entries by ordinal, and levelNode
        /// holds a tree of named levels that refer to those ordinals. The first pass reads the
        /// entries, and the second walks the tree, attaching the entry each node's ordinal names.
        /// Finally, the level lists below the deepest attached path get EmptyCaption.
        /// </summary>
        public void Load(ViewSettings settings, XmlNode itemsNode, XmlNode levelNode)
        {
            ItemList<Caption>[] captionLists = this.GetCaptionLists(settings);
            this.matcher = new IndexMatcher<T0>(settings, this);
            this.Entries = new GroupDictionary<ItemPath, T0>(new Comparison<ItemPath>(this.matcher.MatchOrdinals));
            this.entryPaths.Clear();
            Dictionary<int, T0> entriesByOrdinal = new Dictionary<int, T0>();
            XmlAttributeCollection attributes;
            int ordinal;
            foreach (XmlNode itemNode in itemsNode)
            {
                if (string.Compare(itemNode.Name, StringResourceLoader.LookupString(-622457330), true) != 0)
                {
                    continue;
                }
                attributes = itemNode.Attributes;
                ordinal = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457337)]);
                // Ordinals of zero or less, and repeats of an ordinal already read, are skipped,
                // so the first item with a given ordinal wins.
                if (ordinal <= 0 || entriesByOrdinal.ContainsKey(ordinal))
                {
                    continue;
                }
                T0 entry = this.CreateEntry(settings, itemNode);
                // The sort index is the number of entry groups so far plus one, and it is set
                // before the group lookup. The first item gets 1 and a second, different item 2. A
                // later item that finds the first one's group is replaced by the first object,
                // whose index stays 1.
                entry.SetSortIndex(this.entryPaths.Count + 1);
                KeyValuePair<T0, List<ItemPath>> group;
                if (this.entryPaths.__n35973eb032916a7f663dcf3d(entry, out group))
                {
                    entry = group.Key;
                }
                else
                {
                    this.entryPaths.Add(entry, new List<ItemPath>());
                }
                // Several ordinals can map to one shared entry object.
                entriesByOrdinal.Add(ordinal, entry);
            }
            // The level element's own ordinal names the root entry, which is stored under the
            // empty path and linked into its entry group.
            ItemPath root = new ItemPath(settings, this.Kind());
            attributes = levelNode.Attributes;
            ordinal = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457337)]);
            T0 rootEntry;
            if (entriesByOrdinal.TryGetValue(ordinal, out rootEntry))
            {
                this.Entries.Add(root, rootEntry);
                KeyValuePair<T0, List<ItemPath>> rootGroup;
                if (this.entryPaths.__n35973eb032916a7f663dcf3d(rootEntry, out rootGroup))
                {
                    rootGroup.Value.Add(root);
                }
            }
            // Value children with a non-empty name add that name to the root captions, and every
            // value child is then walked for deeper levels, whether it had a name or not.
            ItemList<Caption> rootCaptions = this.GetRootCaptions(settings);
            int depth = 0;
            foreach (XmlNode child in levelNode)
            {
                if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
                {
                    attributes = child.Attributes;
                    string name = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622457319)], true);
                    if (!string.IsNullOrEmpty(name))
                    {
                        Caption caption = new Caption(name, null, false, false);
                        rootCaptions.ieu(caption);
                    }
                    this.LoadChildren(settings, child, root, entriesByOrdinal, captionLists, ref depth);
                }
            }
            // An axis with no named root gets EmptyCaption, so the root list never stays empty.
            if (rootCaptions.Count == 0)
            {
                rootCaptions.ieu(ViewSettings.EmptyCaption);
            }
            // depth is the length of the deepest path that received an entry; lists from depth to
            // 9 get EmptyCaption, so with depth 2 lists 2 to 9 receive it.
            while (depth < 10)
            {
                captionLists[depth].ieu(ViewSettings.EmptyCaption);
                depth++;
            }
        }

        /// <summary>
        /// Walks value children depth-first. Each named child becomes a path one level deeper than
        /// parent, built with addMissing true, and its last caption goes to ieu on that level's
        /// list. A child with no name is skipped together with its whole subtree, because the
        /// recursion comes after the check.
        /// </summary>
        private void LoadChildren(ViewSettings settings, XmlNode parentNode, ItemPath parent, Dictionary<int, T0> entriesByOrdinal, ItemList<Caption>[] captionLists, ref int depth)
        {
            foreach (XmlNode child in parentNode)
            {
                if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457330), true) != 0)
                {
                    continue;
                }
                XmlAttributeCollection attributes = child.Attributes;
                string name = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622457319)], true);
                if (name == null)
                {
                    continue;
                }
                ItemPath path = new ItemPath(settings, this.Kind(), parent, name, true);
                captionLists[path.Count - 1].ieu(path[path.Count - 1]);
                int ordinal = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457337)]);
                T0 entry;
                // An entry is attached only when its ordinal was read and the path is not yet a
                // key, so the first node with a given path wins. depth grows only for attached
                // paths, while the walk continues either way.
                if (entriesByOrdinal.TryGetValue(ordinal, out entry) && !this.Entries.ContainsKey(path))
                {
                    this.Entries.Add(path, entry);
                    KeyValuePair<T0, List<ItemPath>> group;
                    if (this.entryPaths.__n35973eb032916a7f663dcf3d(entry, out group))
                    {
                        group.Value.Add(path);
                    }
                    if (depth < path.Count)
                    {
                        depth = path.Count;
                    }
                }
                this.LoadChildren(settings, child, path, entriesByOrdinal, captionLists, ref depth);
            }
        }

        /// <summary>
        /// Builds a tree keyed by caption text at each level, with every entry stored at the node
        /// where its path ends; Entries must exist.
        /// </summary>
        public EntryTable<T0>.ValueNode ToTree()
        {
            EntryTable<T0>.ValueNode tree = new EntryTable<T0>.ValueNode();
            foreach (KeyValuePair<ItemPath, T0> pair in this.Entries)
            {
                tree.Insert(pair.Key, 0, pair.Value);
            }
            return tree;
        }

        public sealed class ValueNode
        {
            /// <summary>
            /// default(T0) until a path ends at this node.
            /// </summary>
            public T0 Value;

            /// <summary>
            /// Created on the first child insert; keys are caption texts.
            /// </summary>
            public Dictionary<string, EntryTable<T0>.ValueNode> children;

            public ValueNode()
            {
                this.Value = default(T0);
                this.children = null;
            }

            /// <summary>
            /// Moves down one level per call until level reaches the path length, then stores value
            /// there, overwriting any earlier value. Captions with equal text share a child node,
            /// so the paths ["A", "B"] and ["A", "C"] meet under one "A" node.
            /// </summary>
            public void Insert(ItemPath path, int level, T0 value)
            {
                if (level == path.Count)
                {
                    this.Value = value;
                    return;
                }
                EntryTable<T0>.ValueNode node = null;
                if (this.children == null)
                {
                    this.children = new Dictionary<string, EntryTable<T0>.ValueNode>();
                }
                else if (!this.children.TryGetValue(path[level].ToString(), out node))
                {
                    node = null;
                }
                if (node == null)
                {
                    node = new EntryTable<T0>.ValueNode();
                    this.children.Add(path[level].ToString(), node);
                }
                node.Insert(path, level + 1, value);
            }

            /// <summary>
            /// Shows the stored entry's text, or a fixed resource string for a node that holds no
            /// entry.
            /// </summary>
            public override string ToString()
            {
                if (this.Value != null)
                {
                    return this.Value.ToString();
                }
                return StringResourceLoader.LookupString(-622457288);
            }
        }

        /// <summary>
        /// Same tree shape as ValueNode, but it stores an integer index per node and can write the
        /// tree out as nested value elements.
        /// </summary>
        internal sealed class IndexNode
        {
            public int Index;

            public Dictionary<string, EntryTable<T0>.IndexNode> children;

            public void Insert(ItemPath path, int level, int index)
            {
                if (level == path.Count)
                {
                    this.Index = index;
                    return;
                }
                EntryTable<T0>.IndexNode node = null;
                if (this.children == null)
                {
                    this.children = new Dictionary<string, EntryTable<T0>.IndexNode>();
                }
                else if (!this.children.TryGetValue(path[level].ToString(), out node))
                {
                    node = null;
                }
                if (node == null)
                {
                    node = new EntryTable<T0>.IndexNode();
                    this.children.Add(path[level].ToString(), node);
                }
                node.Insert(path, level + 1, index);
            }

            /// <summary>
            /// Writes the index attribute only when it is non-zero, then one value element per
            /// child, named by the child's key and filled by recursion before it is appended.
            /// Children come out in the dictionary's enumeration order.
            /// </summary>
            public void SaveTo(XmlElement element)
            {
                XmlDocument ownerDocument = element.OwnerDocument;
                if (this.Index != 0)
                {
                    XmlAttributeCollection attributes = element.Attributes;
                    XmlAttribute indexAttribute = ownerDocument.CreateAttribute(StringResourceLoader.LookupString(-622457337));
                    indexAttribute.Value = this.Index.ToString();
                    attributes.Append(indexAttribute);
                }
                if (this.children != null)
                {
                    foreach (KeyValuePair<string, EntryTable<T0>.IndexNode> pair in this.children)
                    {
                        XmlElement childElement = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457330));
                        XmlAttributeCollection childAttributes = childElement.Attributes;
                        XmlAttribute nameAttribute = ownerDocument.CreateAttribute(StringResourceLoader.LookupString(-622457319));
                        nameAttribute.Value = pair.Key;
                        childAttributes.Append(nameAttribute);
                        pair.Value.SaveTo(childElement);
                        element.AppendChild(childElement);
                    }
                }
            }
        }
    }

    public sealed partial class ColumnEntry : IComparable<IEntry>, IComparable<ColumnEntry>, IEntry
    {
        private int row;

        private int column;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        private int sortIndex;

        /// <summary>
        /// Copies every value the comparison uses from data; sortIndex is not set here and stays 0
        /// until SetSortIndex runs.
        /// </summary>
        public ColumnEntry(ColumnEntryData data)
        {
            this.row = data.Row;
            this.column = data.Column;
            this.width = data.GetWidth();
            this.height = data.GetHeight();
            this.shape = data.GetShape();
            this.label = data.GetLabel();
            this.flag1 = data.GetFlag1();
            this.flag2 = data.GetFlag2();
            this.offsetX = data.GetOffsetX();
            this.offsetY = data.GetOffsetY();
            this.weight = data.GetWeight();
        }

        public int CompareTo(IEntry entry)
        {
            return this.CompareTo(entry as ColumnEntry);
        }

        /// <summary>
        /// Orders by row, column, width, height, shape, label, both flags, both offsets and weight,
        /// and returns the first difference; sortIndex is not part of the comparison. A null label
        /// sorts before a non-null one, and String.CompareTo gives a positive result for a non-null
        /// label against a null one.
        /// </summary>
        public int CompareTo(ColumnEntry other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = this.row - other.row;
            if (result != 0)
            {
                return result;
            }
            result = this.column - other.column;
            if (result != 0)
            {
                return result;
            }
            result = this.width - other.width;
            if (result != 0)
            {
                return result;
            }
            result = this.height - other.height;
            if (result != 0)
            {
                return result;
            }
            result = (int)this.shape - (int)other.shape;
            if (result != 0)
            {
                return result;
            }
            if (this.label == null)
            {
                if (other.label != null)
                {
                    return -1;
                }
            }
            else
            {
                result = this.label.CompareTo(other.label);
                if (result != 0)
                {
                    return result;
                }
            }
            result = this.flag1.CompareTo(other.flag1);
            if (result != 0)
            {
                return result;
            }
            result = this.flag2.CompareTo(other.flag2);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetX.CompareTo(other.offsetX);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetY.CompareTo(other.offsetY);
            if (result != 0)
            {
                return result;
            }
            return this.weight - other.weight;
        }

        public override bool Equals(object obj)
        {
            return this.CompareTo(obj as ColumnEntry) == 0;
        }

        /// <summary>
        /// XOR of the compared fields except the two flags, so entries that differ only in a flag
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.row;
            hash ^= this.column;
            hash ^= this.width;
            hash ^= this.height;
            hash ^= (int)this.shape;
            if (this.label != null)
            {
                hash ^= this.label.GetHashCode();
            }
            hash ^= this.offsetX.GetHashCode();
            hash ^= this.offsetY.GetHashCode();
            hash ^= this.weight;
            return hash;
        }
    }

    public sealed partial class ColumnEntryData : IEntryData
    {
        public int Row;

        public int Column;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        /// <summary>
        /// Copies an entry's values back into editable data, the reverse of the ColumnEntry
        /// constructor.
        /// </summary>
        public ColumnEntryData(ColumnEntry entry)
        {
            this.Row = entry.GetRow();
            this.Column = entry.GetColumn();
            this.SetWidth(entry.GetWidth());
            this.SetHeight(entry.GetHeight());
            this.SetShape(entry.GetShape());
            this.SetLabel(entry.GetLabel());
            this.SetFlag1(entry.GetFlag1());
            this.SetFlag2(entry.GetFlag2());
            this.SetOffsetX(entry.GetOffsetX());
            this.SetOffsetY(entry.GetOffsetY());
            this.SetWeight(entry.GetWeight());
        }

        /// <summary>
        /// Equality goes through IsEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.IsEqual(obj as ColumnEntryData);
        }

        public override int GetHashCode()
        {
            int hash = this.Row;
            hash ^= this.Column;
            hash ^= this.GetWidth();
            hash ^= this.GetHeight();
            hash ^= (int)this.GetShape();
            if (this.GetLabel() != null)
            {
                hash ^= this.GetLabel().GetHashCode();
            }
            hash ^= this.GetOffsetX().GetHashCode();
            hash ^= this.GetOffsetY().GetHashCode();
            hash ^= this.GetWeight();
            return hash;
        }
    }

    public sealed partial class Caption : IComparable<Caption>, IComparable
    {
        /// <summary>
        /// Never null after construction: null or empty input is stored as the empty string.
        /// </summary>
        private string text;

        /// <summary>
        /// Null means the alias is the text itself.
        /// </summary>
        private string alias;

        private bool bold;

        private bool italic;

        /// <summary>
        /// Tokens of the text used by CompareTo and GetHashCode; null for empty text.
        /// </summary>
        private CaptionPart[] parts;

        /// <summary>
        /// Produces an empty caption without parts, which compares equal to any other caption
        /// without parts.
        /// </summary>
        public Caption()
        {
            this.text = string.Empty;
            this.parts = null;
            this.alias = null;
            this.bold = false;
            this.italic = false;
        }

        public Caption(string text, string alias, bool bold, bool italic)
        {
            this.parts = null;
            this.Assign(text, alias, bold, italic);
        }

        /// <summary>
        /// Stores the values and splits text into parts in two passes. The first loop cuts it into
        /// runs of text, digits and spaces plus single dots; the second turns digit runs and dotted
        /// forms into Number parts. Alias, bold and italic do not affect the parts, so comparisons
        /// ignore them.
        /// </summary>
        private void Assign(string text, string alias, bool bold, bool italic)
        {
            this.text = text;
            this.alias = alias;
            this.bold = bold;
            this.italic = italic;
            if (string.IsNullOrEmpty(this.text))
            {
                this.text = string.Empty;
                this.parts = null;
                return;
            }
            List<CaptionPart> list = new List<CaptionPart>();
            StringBuilder stringBuilder = new StringBuilder();
            // start is the index where the buffered run began; it becomes the Position of the part
            // flushed from the buffer.
            int start = 0;
            char ch;
            char converted;
            for (int i = 0; i < this.text.Length; i++)
            {
                ch = this.text[i];
                // A dot flushes the buffer (as a Space part when it holds spaces) and is always
                // stored as its own Dot part, whose text comes from the string resources.
                if (ch == '.')
                {
                    if (stringBuilder.Length > 0)
                    {
                        if (stringBuilder[0] == ' ' || stringBuilder[0] == '　')
                        {
                            list.Add(new CaptionPart(start, CaptionPart.PartKind.Space, stringBuilder.ToString()));
                        }
                        else
                        {
                            list.Add(new CaptionPart(start, stringBuilder.ToString()));
                        }
                        stringBuilder.Length = 0;
                    }
                    list.Add(new CaptionPart(i, CaptionPart.PartKind.Dot, StringResourceLoader.LookupString(-622457149)));
                }
                else if (ch == ' ' || ch == '　')
                {
                    // Handles ASCII and ideographic spaces: a buffered word is flushed first, and
                    // spaces are buffered only once some part exists, so leading spaces are
                    // dropped.
                    if (stringBuilder.Length > 0 && stringBuilder[0] != ' ' && stringBuilder[0] != '　')
                    {
                        list.Add(new CaptionPart(start, stringBuilder.ToString()));
                        stringBuilder.Length = 0;
                    }
                    if (list.Count > 0)
                    {
                        if (stringBuilder.Length == 0)
                        {
                            start = i;
                        }
                        stringBuilder.Append(ch);
                    }
                }
                else if (char.IsDigit(ch))
                {
                    // char.IsDigit accepts any Unicode decimal digit, and each one passes through
                    // ToHalfWidthDigit before it is buffered. A buffered space run is flushed as a
                    // Space part and a buffered non-digit run as a text part, while a digit run
                    // keeps growing.
                    if (stringBuilder.Length > 0)
                    {
                        if (stringBuilder[0] == ' ' || stringBuilder[0] == '　')
                        {
                            list.Add(new CaptionPart(start, CaptionPart.PartKind.Space, stringBuilder.ToString()));
                            stringBuilder.Length = 0;
                        }
                        else if (!char.IsDigit(stringBuilder[0]))
                        {
                            list.Add(new CaptionPart(start, stringBuilder.ToString()));
                            stringBuilder.Length = 0;
                        }
                    }
                    if (stringBuilder.Length == 0)
                    {
                        start = i;
                    }
                    stringBuilder.Append(ToHalfWidthDigit(ch, out converted));
                }
                else
                {
                    // Any other character ends a space or digit run. Spaces flushed here go
                    // through the two-argument constructor and so form a Text part, whereas spaces
                    // before a digit or dot form a Space part.
                    if (stringBuilder.Length > 0)
                    {
                        if (stringBuilder[0] == ' ' || stringBuilder[0] == '　')
                        {
                            list.Add(new CaptionPart(start, stringBuilder.ToString()));
                            stringBuilder.Length = 0;
                        }
                        else if (char.IsDigit(stringBuilder[0]))
                        {
                            list.Add(new CaptionPart(start, stringBuilder.ToString()));
                            stringBuilder.Length = 0;
                        }
                    }
                    if (stringBuilder.Length == 0)
                    {
                        start = i;
                    }
                    stringBuilder.Append(ch);
                }
            }
            // A trailing space run is never flushed, so "Item " splits the same as "Item".
            if (stringBuilder.Length > 0 && stringBuilder[0] != ' ' && stringBuilder[0] != '　')
            {
                list.Add(new CaptionPart(start, stringBuilder.ToString()));
            }
            // Second pass: merged receives the final parts, and dottedRun is set while inside a
            // run like 1.2.3 or one started by two dots.
            List<CaptionPart> merged = new List<CaptionPart>();
            bool dottedRun = false;
            for (int i = 0; i < list.Count; i++)
            {
                // Inside a dotted run every digit part becomes its own Number with Length 0, and
                // the run ends at the first part that is neither digits nor a dot. For "1.2.3" the
                // first pass gives Digits 1, Dot, Digits 2, Dot, Digits 3; the 1 stays a Digits
                // part as the run starts, and 2 and 3 become Numbers.
                if (dottedRun)
                {
                    if (list[i].Kind == CaptionPart.PartKind.Digits)
                    {
                        decimal number;
                        if (decimal.TryParse(list[i].Text, out number))
                        {
                            list[i].Number = number;
                        }
                        else
                        {
                            // A digit run too long for decimal.TryParse gets the largest decimal
                            // value, all 96 bits set at scale 0, so it sorts after every number
                            // that parses.
                            list[i].Number = new decimal(-1, -1, -1, false, 0);
                        }
                        list[i].Kind = CaptionPart.PartKind.Number;
                        list[i].Length = 0;
                        merged.Add(list[i]);
                    }
                    else
                    {
                        merged.Add(list[i]);
                        if (list[i].Kind != CaptionPart.PartKind.Dot)
                        {
                            dottedRun = false;
                        }
                    }
                }
                else if (list[i].Kind == CaptionPart.PartKind.Ignored || list[i].Kind == CaptionPart.PartKind.Space)
                {
                    // Space parts pass through unchanged outside a dotted run.
                    merged.Add(list[i]);
                }
                else if (i + 1 < list.Count && list[i].Kind == CaptionPart.PartKind.Dot && list[i + 1].Kind == CaptionPart.PartKind.Dot)
                {
                    // Two dots in a row start a dotted run; the second dot is added on the next
                    // pass.
                    merged.Add(list[i]);
                    dottedRun = true;
                }
                else if (i + 1 < list.Count && list[i].Kind == CaptionPart.PartKind.Dot && list[i + 1].Kind == CaptionPart.PartKind.Digits)
                {
                    // A dot followed by digits and then another dot starts a dotted run. Otherwise
                    // the dot part becomes one Number parsed from the dot text plus the digits,
                    // Length takes the digit count, and i++ consumes the digits part.
                    if (i + 2 < list.Count && list[i + 2].Kind == CaptionPart.PartKind.Dot)
                    {
                        merged.Add(list[i]);
                        dottedRun = true;
                    }
                    else
                    {
                        decimal number;
                        if (decimal.TryParse(StringResourceLoader.LookupString(-622457149) + list[i + 1].Text, out number))
                        {
                            list[i].Number = number;
                        }
                        else
                        {
                            // When that parse fails, a fixed decimal constant is used instead.
                            list[i].Number = new decimal(268435455, 1042612833, 542101086, false, 28);
                        }
                        list[i].Kind = CaptionPart.PartKind.Number;
                        list[i].Length = list[i + 1].Text.Length;
                        merged.Add(list[i]);
                        i++;
                    }
                }
                else if (i + 2 < list.Count && list[i].Kind == CaptionPart.PartKind.Digits && list[i + 1].Kind == CaptionPart.PartKind.Dot && list[i + 2].Kind == CaptionPart.PartKind.Digits)
                {
                    // Digits, dot, digits followed by another dot begin a dotted run, keeping the
                    // first digits as they are. Otherwise the three parts merge into one Number
                    // whose Length is the number of digits after the dot, and i += 2 consumes the
                    // dot and the second digits.
                    if (i + 3 < list.Count && list[i + 3].Kind == CaptionPart.PartKind.Dot)
                    {
                        merged.Add(list[i]);
                        dottedRun = true;
                    }
                    else
                    {
                        decimal number;
                        if (decimal.TryParse(list[i].Text + StringResourceLoader.LookupString(-622457149) + list[i + 2].Text, out number))
                        {
                            list[i].Number = number;
                        }
                        else if (decimal.TryParse(list[i].Text, out number))
                        {
                            // If the joined text fails to parse but the whole-number part does,
                            // the result is that number plus the same constant as above.
                            list[i].Number = number + new decimal(268435455, 1042612833, 542101086, false, 28);
                        }
                        else
                        {
                            list[i].Number = new decimal(-1, -1, -1, false, 0);
                        }
                        list[i].Kind = CaptionPart.PartKind.Number;
                        list[i].Length = list[i + 2].Text.Length;
                        merged.Add(list[i]);
                        i += 2;
                    }
                }
                else if (list[i].Kind == CaptionPart.PartKind.Digits)
                {
                    // A lone digit run becomes a Number with Length 0. One following dot is
                    // consumed by i++, but two following dots start a dotted run and stay in the
                    // parts. decimal.TryParse uses the current culture's number format.
                    decimal number;
                    if (decimal.TryParse(list[i].Text, out number))
                    {
                        list[i].Number = number;
                    }
                    else
                    {
                        list[i].Number = new decimal(-1, -1, -1, false, 0);
                    }
                    list[i].Kind = CaptionPart.PartKind.Number;
                    list[i].Length = 0;
                    merged.Add(list[i]);
                    if (i + 1 < list.Count && list[i + 1].Kind == CaptionPart.PartKind.Dot)
                    {
                        if (i + 2 < list.Count && list[i + 2].Kind == CaptionPart.PartKind.Dot)
                        {
                            dottedRun = true;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                else
                {
                    merged.Add(list[i]);
                }
            }
            this.parts = merged.ToArray();
        }

        /// <summary>
        /// Builds a new Caption from the same values, so its parts are computed again instead of
        /// being shared.
        /// </summary>
        public Caption Clone()
        {
            return new Caption(this.text, this.alias, this.bold, this.italic);
        }

        public string GetText()
        {
            return this.text;
        }

        public string GetAlias()
        {
            if (this.alias == null)
            {
                return this.text;
            }
            return this.alias;
        }

        /// <summary>
        /// A value equal to the text is stored as null, so GetAlias still returns the text and
        /// SaveTo writes no alias attribute.
        /// </summary>
        public void SetAlias(string value)
        {
            if (this.text == value)
            {
                this.alias = null;
                return;
            }
            this.alias = value;
        }

        public bool IsBold()
        {
            return this.bold;
        }

        public void SetBold(bool value)
        {
            this.bold = value;
        }

        public bool IsItalic()
        {
            return this.italic;
        }

        public void SetItalic(bool value)
        {
            this.italic = value;
        }

        /// <summary>
        /// Returns the raw text, not the alias.
        /// </summary>
        public override string ToString()
        {
            return this.text;
        }

        int IComparable.CompareTo(object obj)
        {
            return this.CompareTo(obj as Caption);
        }

        /// <summary>
        /// Compares the units from NextPart one pair at a time. A caption without parts sorts
        /// before any caption with parts, two such captions are equal, and when one runs out first
        /// it sorts first. "Item 2" yields Text "Item " then Number 2 and "Item 10" yields Text
        /// "Item " then Number 10, so "Item 2" sorts first, although a plain string comparison
        /// would put it after.
        /// </summary>
        public int CompareTo(Caption other)
        {
            if (this.parts == null || this.parts.Length == 0)
            {
                if (other == null || other.parts == null || other.parts.Length == 0)
                {
                    return 0;
                }
                return -1;
            }
            if (other == null || other.parts == null || other.parts.Length == 0)
            {
                if (string.IsNullOrEmpty(this.ToString()))
                {
                    return 0;
                }
                return 1;
            }
            int index = 0;
            int otherIndex = 0;
            CaptionPart part;
            CaptionPart otherPart;
            int result;
            do
            {
                part = this.NextPart(ref index);
                otherPart = other.NextPart(ref otherIndex);
                if (part == null)
                {
                    if (otherPart == null)
                    {
                        return 0;
                    }
                    return -1;
                }
                result = part.CompareTo(otherPart);
            }
            while (result == 0);
            return result;
        }

        public override bool Equals(object obj)
        {
            return this.CompareTo(obj as Caption) == 0;
        }

        /// <summary>
        /// XOR of the hashes of the same units CompareTo walks.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            int index = 0;
            CaptionPart part;
            while ((part = this.NextPart(ref index)) != null)
            {
                hash ^= part.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Returns the next unit for comparison and moves index past it. Ignored parts are skipped
        /// and a Number part is returned as it is; any run of other parts is joined into one new
        /// Text part at the run's first position. Kind is set to Text afterwards because the
        /// two-argument constructor picks Digits when the joined text starts with a digit.
        /// </summary>
        private CaptionPart NextPart(ref int index)
        {
            if (this.parts == null)
            {
                return null;
            }
            while (index < this.parts.Length && this.parts[index].Kind == CaptionPart.PartKind.Ignored)
            {
                index++;
            }
            if (this.parts.Length <= index)
            {
                return null;
            }
            CaptionPart part = this.parts[index];
            if (part.Kind == CaptionPart.PartKind.Number)
            {
                do
                {
                    index++;
                }
                while (index < this.parts.Length && this.parts[index].Kind == CaptionPart.PartKind.Ignored);
                return part;
            }
            StringBuilder stringBuilder = new StringBuilder();
            while (index < this.parts.Length && this.parts[index].Kind != CaptionPart.PartKind.Number)
            {
                string partText = this.parts[index].ToString();
                if (!string.IsNullOrEmpty(partText))
                {
                    stringBuilder.Append(partText);
                }
                index++;
            }
            part = new CaptionPart(part.Position, stringBuilder.ToString());
            part.Kind = CaptionPart.PartKind.Text;
            return part;
        }

        internal sealed partial class CaptionPart : IComparable<CaptionPart>, IComparable
        {
            /// <summary>
            /// Index in the caption text where the part starts.
            /// </summary>
            public int Position;

            public PartKind Kind;

            public string Text;

            /// <summary>
            /// Meaningful only when Kind is Number.
            /// </summary>
            public decimal Number;

            /// <summary>
            /// For a number merged from a fractional form, the count of digits after the dot; 0 for
            /// whole numbers and numbers inside dotted runs.
            /// </summary>
            public int Length;

            public CaptionPart(int position, PartKind kind, string text = null)
            {
                this.Position = position;
                this.Kind = kind;
                this.Text = text;
            }

            /// <summary>
            /// text must be non-empty: its first character decides between Digits and Text.
            /// </summary>
            public CaptionPart(int position, string text)
            {
                this.Position = position;
                this.Text = text;
                this.Kind = char.IsDigit(text[0]) ? PartKind.Digits : PartKind.Text;
            }

            public CaptionPart(int position, decimal number)
            {
                this.Position = position;
                this.Number = number;
                this.Kind = PartKind.Number;
            }

            /// <summary>
            /// Number parts print through decimal.ToString in the current culture, so they can
            /// differ from the source text; Ignored returns empty, and the other kinds return their
            /// stored text.
            /// </summary>
            public override string ToString()
            {
                switch (this.Kind)
                {
                    case PartKind.Ignored:
                        return string.Empty;
                    case PartKind.Dot:
                    case PartKind.Space:
                        return this.Text;
                    case PartKind.Number:
                        return this.Number.ToString();
                    case PartKind.Text:
                    case PartKind.Digits:
                        return this.Text;
                    default:
                        break;
                }
                return string.Empty;
            }

            /// <summary>
            /// Number parts sort before all others and compare by value, while other parts compare
            /// their text with culture-sensitive string.Compare; a null other sorts first.
            /// </summary>
            public int CompareTo(CaptionPart other)
            {
                if (other == null)
                {
                    return 1;
                }
                if (this.Kind == PartKind.Number)
                {
                    if (other.Kind != PartKind.Number)
                    {
                        return -1;
                    }
                    if (this.Number != other.Number)
                    {
                        return (this.Number < other.Number) ? -1 : 1;
                    }
                    return 0;
                }
                if (other.Kind == PartKind.Number)
                {
                    return 1;
                }
                return string.Compare(this.ToString(), other.ToString());
            }

            public override bool Equals(object obj)
            {
                return this.CompareTo(obj as CaptionPart) == 0;
            }

            public override int GetHashCode()
            {
                if (this.Kind == PartKind.Number)
                {
                    return this.Number.GetHashCode();
                }
                return this.ToString().GetHashCode();
            }
        }
    }

    /// <summary>
    /// Binds EntryTable to the page axis through the subtitle arrays and SubtitleCaptions, reading
    /// entries into PageEntryData.
    /// </summary>
    public sealed class PageTable2 : EntryTable<PageEntry>
    {
        public override SeriesKind Kind()
        {
            return SeriesKind.Page;
        }

        protected override bool[] GetEnabledFlags(ViewSettings settings)
        {
            return settings.subtitleHasValue;
        }

        protected override int[] GetSortOrders(ViewSettings settings)
        {
            return settings.subtitleSortOrders;
        }

        protected override ItemList<Caption>[] GetCaptionLists(ViewSettings settings)
        {
            return settings.subtitleCaptionLists;
        }

        /// <summary>
        /// ReadFrom starts from PageEntryData's defaults, so any element missing from node keeps
        /// its default.
        /// </summary>
        protected override PageEntry CreateEntry(ViewSettings settings, XmlNode node)
        {
            PageEntryData data = new PageEntryData();
            data.ReadFrom(node);
            return new PageEntry(data);
        }

        /// <summary>
        /// Creates the root list on demand, so Load never receives null.
        /// </summary>
        protected override ItemList<Caption> GetRootCaptions(ViewSettings settings)
        {
            if (settings.SubtitleCaptions == null)
            {
                settings.SubtitleCaptions = new ItemList<Caption>();
            }
            return settings.SubtitleCaptions;
        }
    }

    public sealed class PageEntry : IComparable<IEntry>, IComparable<PageEntry>, IEntry
    {
        private int pageNumber;

        private decimal scale;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        private int sortIndex;

        /// <summary>
        /// Copies the data's values; sortIndex stays 0 until SetSortIndex runs.
        /// </summary>
        public PageEntry(PageEntryData data)
        {
            this.pageNumber = data.PageNumber;
            this.scale = data.Scale;
            this.width = data.GetWidth();
            this.height = data.GetHeight();
            this.shape = data.GetShape();
            this.label = data.GetLabel();
            this.flag1 = data.GetFlag1();
            this.flag2 = data.GetFlag2();
            this.offsetX = data.GetOffsetX();
            this.offsetY = data.GetOffsetY();
            this.weight = data.GetWeight();
        }

        public int GetPageNumber()
        {
            return this.pageNumber;
        }

        public decimal GetScale()
        {
            return this.scale;
        }

        public int GetWidth()
        {
            return this.width;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        /// <summary>
        /// Writes three child elements (page number and scale; size and shape; label, flags,
        /// offsets and weight) under the names PageEntryData.ReadFrom reads. A null label is
        /// written as the same resource string that PageEntryData.ResetDefaults uses as its default
        /// label.
        /// </summary>
        public void WriteTo(XmlElement element)
        {
            XmlDocument ownerDocument = element.OwnerDocument;
            XmlElement child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457141));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457130), this.pageNumber);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457567), this.scale);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457556));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457232), this.width);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457219), this.height);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457255), (int)this.shape);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457597));
            if (this.label == null)
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), StringResourceLoader.LookupString(-622456927));
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), this.label);
            }
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457204), this.flag1);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457191), this.flag2);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457118), this.offsetX);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457107), this.offsetY);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457100), this.weight);
            element.AppendChild(child);
        }

        public int CompareTo(IEntry entry)
        {
            return this.CompareTo(entry as PageEntry);
        }

        /// <summary>
        /// Orders by page number, scale, size, shape, label, flags, offsets and weight, in the same
        /// way as ColumnEntry; sortIndex is not part of the comparison.
        /// </summary>
        public int CompareTo(PageEntry other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = this.pageNumber - other.pageNumber;
            if (result != 0)
            {
                return result;
            }
            result = this.scale.CompareTo(other.scale);
            if (result != 0)
            {
                return result;
            }
            result = this.width - other.width;
            if (result != 0)
            {
                return result;
            }
            result = this.height - other.height;
            if (result != 0)
            {
                return result;
            }
            result = (int)this.shape - (int)other.shape;
            if (result != 0)
            {
                return result;
            }
            if (this.label == null)
            {
                if (other.label != null)
                {
                    return -1;
                }
            }
            else
            {
                result = this.label.CompareTo(other.label);
                if (result != 0)
                {
                    return result;
                }
            }
            result = this.flag1.CompareTo(other.flag1);
            if (result != 0)
            {
                return result;
            }
            result = this.flag2.CompareTo(other.flag2);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetX.CompareTo(other.offsetX);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetY.CompareTo(other.offsetY);
            if (result != 0)
            {
                return result;
            }
            return this.weight - other.weight;
        }

        public int GetSortIndex()
        {
            return this.sortIndex;
        }

        public void SetSortIndex(int index)
        {
            this.sortIndex = index;
        }

        public override bool Equals(object obj)
        {
            return this.CompareTo(obj as PageEntry) == 0;
        }

        public override int GetHashCode()
        {
            int hash = this.pageNumber;
            hash ^= this.scale.GetHashCode();
            hash ^= this.width;
            hash ^= this.height;
            hash ^= (int)this.shape;
            if (this.label != null)
            {
                hash ^= this.label.GetHashCode();
            }
            hash ^= this.offsetX.GetHashCode();
            hash ^= this.offsetY.GetHashCode();
            hash ^= this.weight;
            return hash;
        }
    }

    /// <summary>
    /// Binds EntryTable to the series axis through the footer arrays and FooterCaptions, reading
    /// entries into SeriesEntryData.
    /// </summary>
    public sealed class SeriesTable2 : EntryTable<SeriesEntry>
    {
        public override SeriesKind Kind()
        {
            return SeriesKind.Series;
        }

        protected override bool[] GetEnabledFlags(ViewSettings settings)
        {
            return settings.footerHasValue;
        }

        protected override int[] GetSortOrders(ViewSettings settings)
        {
            return settings.footerSortOrders;
        }

        protected override ItemList<Caption>[] GetCaptionLists(ViewSettings settings)
        {
            return settings.footerCaptionLists;
        }

        /// <summary>
        /// SeriesEntryData.ReadFrom does not reset first, so fields whose elements are missing keep
        /// the values the new data object started with.
        /// </summary>
        protected override SeriesEntry CreateEntry(ViewSettings settings, XmlNode node)
        {
            SeriesEntryData data = new SeriesEntryData();
            data.ReadFrom(node);
            return new SeriesEntry(data);
        }

        protected override ItemList<Caption> GetRootCaptions(ViewSettings settings)
        {
            if (settings.FooterCaptions == null)
            {
                settings.FooterCaptions = new ItemList<Caption>();
            }
            return settings.FooterCaptions;
        }
    }

    public sealed partial class PageEntryData : IEntryData
    {
        public int PageNumber;

        public decimal Scale;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        /// <summary>
        /// Copies an entry's values back into editable data.
        /// </summary>
        public PageEntryData(PageEntry entry)
        {
            this.PageNumber = entry.GetPageNumber();
            this.Scale = entry.GetScale();
            this.SetWidth(entry.GetWidth());
            this.SetHeight(entry.GetHeight());
            this.SetShape(entry.GetShape());
            this.SetLabel(entry.GetLabel());
            this.SetFlag1(entry.GetFlag1());
            this.SetFlag2(entry.GetFlag2());
            this.SetOffsetX(entry.GetOffsetX());
            this.SetOffsetY(entry.GetOffsetY());
            this.SetWeight(entry.GetWeight());
        }

        public int GetWidth()
        {
            return this.width;
        }

        public void SetWidth(int value)
        {
            this.width = value;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public void SetHeight(int value)
        {
            this.height = value;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public void SetShape(HeadShape value)
        {
            this.shape = value;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public void SetLabel(string value)
        {
            this.label = value;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public void SetFlag1(bool value)
        {
            this.flag1 = value;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public void SetFlag2(bool value)
        {
            this.flag2 = value;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public void SetOffsetX(decimal value)
        {
            this.offsetX = value;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public void SetOffsetY(decimal value)
        {
            this.offsetY = value;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        public void SetWeight(int value)
        {
            this.weight = value;
        }

        /// <summary>
        /// ReadFrom calls this first, so any child element the XML lacks leaves these values in
        /// place.
        /// </summary>
        public void ResetDefaults()
        {
            this.PageNumber = 1;
            this.Scale = new decimal(2);
            this.SetWidth(1);
            this.SetHeight(1);
            this.SetShape(HeadShape.Standard);
            this.SetLabel(StringResourceLoader.LookupString(-622456927));
            this.SetFlag1(false);
            this.SetFlag2(false);
            this.SetOffsetX(new decimal(3));
            this.SetOffsetY(new decimal(3));
            this.SetWeight(1);
        }

        /// <summary>
        /// Copies every field into a new object through CopyTo.
        /// </summary>
        public PageEntryData Clone()
        {
            PageEntryData copy = new PageEntryData();
            this.CopyTo(copy);
            return copy;
        }

        public void CopyTo(PageEntryData target)
        {
            target.PageNumber = this.PageNumber;
            target.Scale = this.Scale;
            target.SetWidth(this.GetWidth());
            target.SetHeight(this.GetHeight());
            target.SetShape(this.GetShape());
            target.SetLabel(this.GetLabel());
            target.SetFlag1(this.GetFlag1());
            target.SetFlag2(this.GetFlag2());
            target.SetOffsetX(this.GetOffsetX());
            target.SetOffsetY(this.GetOffsetY());
            target.SetWeight(this.GetWeight());
        }

        /// <summary>
        /// Field-by-field equality, with labels compared by string value; false for null.
        /// </summary>
        public bool IsEqual(PageEntryData other)
        {
            return other != null && other.PageNumber == this.PageNumber && other.Scale == this.Scale && other.GetWidth() == this.GetWidth() && other.GetHeight() == this.GetHeight() && other.GetShape() == this.GetShape() && other.GetLabel() == this.GetLabel() && other.GetFlag1() == this.GetFlag1() && other.GetFlag2() == this.GetFlag2() && other.GetOffsetX() == this.GetOffsetX() && other.GetOffsetY() == this.GetOffsetY() && other.GetWeight() == this.GetWeight();
        }

        /// <summary>
        /// Each recognised child element sets all of its attributes, under the names
        /// PageEntry.WriteTo writes. Element names match without regard to case, and unrecognised
        /// children are ignored.
        /// </summary>
        public void ReadFrom(XmlNode node)
        {
            this.ResetDefaults();
            foreach (XmlNode child in node)
            {
                XmlAttributeCollection attributes = child.Attributes;
                if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457141), true) == 0)
                {
                    this.PageNumber = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457130)]);
                    this.Scale = XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457567)]);
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457556), true) == 0)
                {
                    this.SetWidth(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457232)]));
                    this.SetHeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457219)]));
                    this.SetShape((HeadShape)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457255)]));
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457597), true) == 0)
                {
                    this.SetLabel(XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622457155)], false));
                    this.SetFlag1(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457204)]));
                    this.SetFlag2(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457191)]));
                    this.SetOffsetX(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457118)]));
                    this.SetOffsetY(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457107)]));
                    this.SetWeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457100)]));
                }
            }
        }

        public override bool Equals(object obj)
        {
            return this.IsEqual(obj as PageEntryData);
        }

        public override int GetHashCode()
        {
            int hash = this.PageNumber;
            hash ^= this.Scale.GetHashCode();
            hash ^= this.GetWidth();
            hash ^= this.GetHeight();
            hash ^= (int)this.GetShape();
            if (this.GetLabel() != null)
            {
                hash ^= this.GetLabel().GetHashCode();
            }
            hash ^= this.GetOffsetX().GetHashCode();
            hash ^= this.GetOffsetY().GetHashCode();
            hash ^= this.GetWeight();
            return hash;
        }
    }

    public sealed class SeriesEntry : IComparable<IEntry>, IComparable<SeriesEntry>, IEntry
    {
        private int row;

        private int column;

        private Color color;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        private int sortIndex;

        /// <summary>
        /// Copies the data, colour included; sortIndex stays 0 until SetSortIndex runs.
        /// </summary>
        public SeriesEntry(SeriesEntryData data)
        {
            this.row = data.row;
            this.column = data.column;
            this.color = data.color;
            this.width = data.GetWidth();
            this.height = data.GetHeight();
            this.shape = data.GetShape();
            this.label = data.GetLabel();
            this.flag1 = data.GetFlag1();
            this.flag2 = data.GetFlag2();
            this.offsetX = data.GetOffsetX();
            this.offsetY = data.GetOffsetY();
            this.weight = data.GetWeight();
        }

        public int GetRow()
        {
            return this.row;
        }

        public int GetColumn()
        {
            return this.column;
        }

        public Color GetColor()
        {
            return this.color;
        }

        public int GetWidth()
        {
            return this.width;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        /// <summary>
        /// Same three-element layout as PageEntry.WriteTo, with row, column and colour in the first
        /// element.
        /// </summary>
        public void WriteTo(XmlElement element)
        {
            XmlDocument ownerDocument = element.OwnerDocument;
            XmlElement child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457576));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457232), this.row);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457219), this.column);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457489), this.color);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457473));
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457232), this.width);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457219), this.height);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457255), (int)this.shape);
            element.AppendChild(child);
            child = ownerDocument.CreateElement(StringResourceLoader.LookupString(-622457516));
            if (this.label == null)
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), StringResourceLoader.LookupString(-622456927));
            }
            else
            {
                XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457155), this.label);
            }
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457204), this.flag1);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457191), this.flag2);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457118), this.offsetX);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457107), this.offsetY);
            XmlAttributeWriter2.AppendAttribute(ownerDocument, child.Attributes, StringResourceLoader.LookupString(-622457100), this.weight);
            element.AppendChild(child);
        }

        public int CompareTo(IEntry entry)
        {
            return this.CompareTo(entry as SeriesEntry);
        }

        /// <summary>
        /// Row and column come first, then colour through ColorComparer, then the fields the other
        /// entry kinds also compare; sortIndex is not part of the comparison.
        /// </summary>
        public int CompareTo(SeriesEntry other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = this.GetRow() - other.GetRow();
            if (result != 0)
            {
                return result;
            }
            result = this.GetColumn() - other.GetColumn();
            if (result != 0)
            {
                return result;
            }
            result = ColorComparer.Compare(this.color, other.color);
            if (result != 0)
            {
                return result;
            }
            result = this.width - other.width;
            if (result != 0)
            {
                return result;
            }
            result = this.height - other.height;
            if (result != 0)
            {
                return result;
            }
            result = (int)this.shape - (int)other.shape;
            if (result != 0)
            {
                return result;
            }
            if (this.label == null)
            {
                if (other.label != null)
                {
                    return -1;
                }
            }
            else
            {
                result = this.label.CompareTo(other.label);
                if (result != 0)
                {
                    return result;
                }
            }
            result = this.flag1.CompareTo(other.flag1);
            if (result != 0)
            {
                return result;
            }
            result = this.flag2.CompareTo(other.flag2);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetX.CompareTo(other.offsetX);
            if (result != 0)
            {
                return result;
            }
            result = this.offsetY.CompareTo(other.offsetY);
            if (result != 0)
            {
                return result;
            }
            return this.weight - other.weight;
        }

        public int GetSortIndex()
        {
            return this.sortIndex;
        }

        public void SetSortIndex(int index)
        {
            this.sortIndex = index;
        }

        public override bool Equals(object obj)
        {
            return this.CompareTo(obj as SeriesEntry) == 0;
        }

        /// <summary>
        /// The colour enters the hash through ToArgb; the flags are left out.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.row;
            hash ^= this.column;
            hash ^= this.color.ToArgb();
            hash ^= this.width;
            hash ^= this.height;
            hash ^= (int)this.shape;
            if (this.label != null)
            {
                hash ^= this.label.GetHashCode();
            }
            hash ^= this.offsetX.GetHashCode();
            hash ^= this.offsetY.GetHashCode();
            hash ^= this.weight;
            return hash;
        }
    }

    public sealed partial class SeriesEntryData : IEntryData
    {
        public int row;

        public int column;

        public Color color;

        private int width;

        private int height;

        private HeadShape shape;

        private string label;

        private bool flag1;

        private bool flag2;

        private decimal offsetX;

        private decimal offsetY;

        private int weight;

        /// <summary>
        /// Copies an entry's values back into editable data, colour included.
        /// </summary>
        public SeriesEntryData(SeriesEntry entry)
        {
            this.row = entry.GetRow();
            this.column = entry.GetColumn();
            this.color = entry.GetColor();
            this.SetWidth(entry.GetWidth());
            this.SetHeight(entry.GetHeight());
            this.SetShape(entry.GetShape());
            this.SetLabel(entry.GetLabel());
            this.SetFlag1(entry.GetFlag1());
            this.SetFlag2(entry.GetFlag2());
            this.SetOffsetX(entry.GetOffsetX());
            this.SetOffsetY(entry.GetOffsetY());
            this.SetWeight(entry.GetWeight());
        }

        public int GetWidth()
        {
            return this.width;
        }

        public void SetWidth(int value)
        {
            this.width = value;
        }

        public int GetHeight()
        {
            return this.height;
        }

        public void SetHeight(int value)
        {
            this.height = value;
        }

        public HeadShape GetShape()
        {
            return this.shape;
        }

        public void SetShape(HeadShape value)
        {
            this.shape = value;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public void SetLabel(string value)
        {
            this.label = value;
        }

        public bool GetFlag1()
        {
            return this.flag1;
        }

        public void SetFlag1(bool value)
        {
            this.flag1 = value;
        }

        public bool GetFlag2()
        {
            return this.flag2;
        }

        public void SetFlag2(bool value)
        {
            this.flag2 = value;
        }

        public decimal GetOffsetX()
        {
            return this.offsetX;
        }

        public void SetOffsetX(decimal value)
        {
            this.offsetX = value;
        }

        public decimal GetOffsetY()
        {
            return this.offsetY;
        }

        public void SetOffsetY(decimal value)
        {
            this.offsetY = value;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        public void SetWeight(int value)
        {
            this.weight = value;
        }

        /// <summary>
        /// Colour starts as Color.Empty; the other defaults match PageEntryData.ResetDefaults.
        /// </summary>
        public void ResetDefaults()
        {
            this.row = 1;
            this.column = 1;
            this.color = Color.Empty;
            this.SetWidth(1);
            this.SetHeight(1);
            this.SetShape(HeadShape.Standard);
            this.SetLabel(StringResourceLoader.LookupString(-622456927));
            this.SetFlag1(false);
            this.SetFlag2(false);
            this.SetOffsetX(new decimal(3));
            this.SetOffsetY(new decimal(3));
            this.SetWeight(1);
        }

        public SeriesEntryData Clone()
        {
            SeriesEntryData copy = new SeriesEntryData();
            this.CopyTo(copy);
            return copy;
        }

        public void CopyTo(SeriesEntryData target)
        {
            target.row = this.row;
            target.column = this.column;
            target.color = this.color;
            target.SetWidth(this.GetWidth());
            target.SetHeight(this.GetHeight());
            target.SetShape(this.GetShape());
            target.SetLabel(this.GetLabel());
            target.SetFlag1(this.GetFlag1());
            target.SetFlag2(this.GetFlag2());
            target.SetOffsetX(this.GetOffsetX());
            target.SetOffsetY(this.GetOffsetY());
            target.SetWeight(this.GetWeight());
        }

        /// <summary>
        /// Colours compare through ColorComparer, and labels by string value; false for null.
        /// </summary>
        public bool IsEqual(SeriesEntryData other)
        {
            return other != null && other.row == this.row && other.column == this.column && ColorComparer.Compare(other.color, this.color) == 0 && other.GetWidth() == this.GetWidth() && other.GetHeight() == this.GetHeight() && other.GetShape() == this.GetShape() && other.GetLabel() == this.GetLabel() && other.GetFlag1() == this.GetFlag1() && other.GetFlag2() == this.GetFlag2() && other.GetOffsetX() == this.GetOffsetX() && other.GetOffsetY() == this.GetOffsetY() && other.GetWeight() == this.GetWeight();
        }

        /// <summary>
        /// Unlike PageEntryData.ReadFrom, this does not call ResetDefaults, so fields whose
        /// elements are absent keep their current values.
        /// </summary>
        public void ReadFrom(XmlNode node)
        {
            foreach (XmlNode child in node)
            {
                XmlAttributeCollection attributes = child.Attributes;
                if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457576), true) == 0)
                {
                    this.row = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457232)]);
                    this.column = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457219)]);
                    this.color = XmlAttributeParser.GetColor(attributes[StringResourceLoader.LookupString(-622457489)]);
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457473), true) == 0)
                {
                    this.SetWidth(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457232)]));
                    this.SetHeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457219)]));
                    this.SetShape((HeadShape)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457255)]));
                }
                else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457516), true) == 0)
                {
                    this.SetLabel(XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622457155)], false));
                    this.SetFlag1(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457204)]));
                    this.SetFlag2(XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457191)]));
                    this.SetOffsetX(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457118)]));
                    this.SetOffsetY(XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622457107)]));
                    this.SetWeight(XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622457100)]));
                }
            }
        }

        public override bool Equals(object obj)
        {
            return this.IsEqual(obj as SeriesEntryData);
        }

        public override int GetHashCode()
        {
            int hash = this.row;
            hash ^= this.column;
            hash ^= this.color.GetHashCode();
            hash ^= this.GetWidth();
            hash ^= this.GetHeight();
            hash ^= (int)this.GetShape();
            if (this.GetLabel() != null)
            {
                hash ^= this.GetLabel().GetHashCode();
            }
            hash ^= this.GetOffsetX().GetHashCode();
            hash ^= this.GetOffsetY().GetHashCode();
            hash ^= this.GetWeight();
            return hash;
        }
    }

    /// <summary>
    /// Binds EntryTable to the column axis through the title arrays and TitleCaptions.
    /// </summary>
    public sealed class ColumnTable2 : EntryTable<ColumnEntry>
    {
        public override SeriesKind Kind()
        {
            return SeriesKind.Column;
        }

        protected override bool[] GetEnabledFlags(ViewSettings settings)
        {
            return settings.titleHasValue;
        }

        protected override int[] GetSortOrders(ViewSettings settings)
        {
            return settings.titleSortOrders;
        }

        protected override ItemList<Caption>[] GetCaptionLists(ViewSettings settings)
        {
            return settings.titleCaptionLists;
        }

        /// <summary>
        /// ReadFrom fills the data object before the entry copies its values.
        /// </summary>
        protected override ColumnEntry CreateEntry(ViewSettings settings, XmlNode node)
        {
            ColumnEntryData data = new ColumnEntryData();
            data.ReadFrom(node);
            return new ColumnEntry(data);
        }

        protected override ItemList<Caption> GetRootCaptions(ViewSettings settings)
        {
            if (settings.TitleCaptions == null)
            {
                settings.TitleCaptions = new ItemList<Caption>();
            }
            return settings.TitleCaptions;
        }
    }

    /// <summary>
    /// Contract EntryTable depends on: Load sets sort indexes through it, and Add compares entries
    /// through IComparable&lt;IEntry&gt;.
    /// </summary>
    public interface IEntry : IComparable<IEntry>
    {
        void SetSortIndex(int index);
        int GetWidth();
        int GetHeight();
        HeadShape GetShape();
        string GetLabel();
        bool GetFlag1();
        bool GetFlag2();
        decimal GetOffsetX();
        decimal GetOffsetY();
        int GetWeight();
        void WriteTo(XmlElement element);
    }

    /// <summary>
    /// Setters shared by the three data classes, plus ReadFrom, which each table's CreateEntry
    /// calls before building an entry.
    /// </summary>
    public interface IEntryData
    {
        void SetWidth(int value);
        void SetHeight(int value);
        void SetShape(HeadShape value);
        void SetLabel(string value);
        void SetFlag1(bool value);
        void SetFlag2(bool value);
        void SetOffsetX(decimal value);
        void SetOffsetY(decimal value);
        int GetWeight();
        void SetWeight(int value);
        void ReadFrom(XmlNode node);
    }
}
