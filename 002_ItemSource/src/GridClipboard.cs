/*
 * Copies grid rows to the Windows clipboard as tab-separated text, along with extra formats and an
 * image. Each line gets as many fields as the widest row, so every line has the same number of
 * tabs. FormatWriter and CatalogScope are both prepared before the clipboard is cleared, and all
 * their output goes into one DataObject. The CatalogScope part runs only when
 * SheetSettings.ShowHeader is set. Both helpers are disposable and are released by the using
 * blocks after the data object has been placed on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

internal static partial class GridClipboard
{
    public static void CopyRowsToClipboard(List<GridRow> rows, SheetSettings settings, Graphics graphics, StyleConfig style, int option)
    {
        // columnCount ends up as the largest CellCount of any row, and stays 0 for an empty list;
        // for example, rows with 2 and 3 cells both produce 3 fields separated by 2 tabs.
        int columnCount = 0;
        foreach (GridRow row in rows)
        {
            if (columnCount < row.CellCount())
            {
                columnCount = row.CellCount();
            }
        }
        var text = new System.Text.StringBuilder();
        for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
        {
            var row = rows[rowIndex];
            for (int column = 0; column < columnCount; column++)
            {
                // A tab goes before every column except the first, so each line carries
                // columnCount - 1 tabs even where trailing cells are empty.
                if (column != 0)
                {
                    text.Append('\t');
                }
                // Columns past this row's own cell count, and cells with a null or empty Label,
                // leave the field empty but keep its separator, so the columns stay aligned.
                if (column < row.CellCount() && !string.IsNullOrEmpty(row.GetCell(column).Label))
                {
                    text.Append(row.GetCell(column).Label);
                }
            }
            // Every row, the last included, ends with '\n'.
            text.Append('\n');
        }
        using (var writer = new FormatWriter())
        {
            using (var catalog = new CatalogScope())
            {
                // Both helpers are prepared before Clipboard.Clear. The ShowHeader test here and
                // the one before catalog.WriteFormats below must stay in step, because
                // WriteFormats relies on Prepare having run.
                writer.Prepare(rows, columnCount, settings, graphics, option);
                if (settings.ShowHeader)
                {
                    catalog.Prepare(rows, columnCount, settings);
                }
                Clipboard.Clear();
                // One DataObject carries the plain text, the writer's formats, the optional
                // catalog formats and the image, so they all reach the clipboard together.
                var data = new DataObject();
                data.SetText(text.ToString(), TextDataFormat.Text);
                writer.WriteFormats(data, style);
                if (settings.ShowHeader)
                {
                    catalog.WriteFormats(data);
                }
                writer.WriteImage(data, style, graphics);
                // Passing true as the second argument keeps the data on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(data, true);
            }
        }
    }
    sealed partial class FormatWriter : IDisposable
    {
        List<IShape> writers = new List<IShape>();
        MemoryStream textStream = null;
        MemoryStream htmlStream = null;
        static string scratchText = StringResourceLoader.LookupString(-622425493);
        /// <summary>
        /// Each shape is released first; then each stream is disposed and set to null, so a later
        /// call skips the streams.
        /// </summary>
        public void Dispose()
        {
            foreach (var shape in writers)
            {
                shape.Release();
            }
            if (this.textStream != null)
            {
                this.textStream.Dispose();
                this.textStream = null;
            }
            if (this.htmlStream != null)
            {
                this.htmlStream.Dispose();
                this.htmlStream = null;
            }
        }
    }
    /// <summary>
    /// Pairs a CatalogItem with a name string; CatalogScope keeps these in per-row lists.
    /// </summary>
    sealed class NamedFormat
    {
        public CatalogItem format;
        public string name;
        public NamedFormat(CatalogItem item, string itemName)
        {
            format = item;
            name = itemName;
        }
    }
    sealed partial class CatalogScope : IDisposable
    {
        List<List<NamedFormat>> rows = new List<List<NamedFormat>>();
        ItemList<CatalogItem> formats = new ItemList<CatalogItem>();
        int rowCount = 0;
        System.IO.MemoryStream stream = null;
        public void Dispose()
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }
    /// <summary>
    /// Orders by FillColor, then TextColor, Kind, Name, Order, IsHighlighted and IsBordered, taking
    /// the first field that differs. For both flags, false sorts before true.
    /// </summary>
    sealed class CatalogItem : IComparable<CatalogItem>
    {
        public string Name;
        public int Order;
        public bool IsHighlighted;
        public bool IsBordered;
        public Color FillColor;
        public Color TextColor;
        public SortKey.SortKind Kind;
        public string Notes;
        public CatalogItem(string name, int order, bool isHighlighted, bool isBordered, Color fillColor, Color textColor, SortKey.SortKind kind)
        {
            Name = name;
            Order = order;
            IsHighlighted = isHighlighted;
            IsBordered = isBordered;
            FillColor = fillColor;
            TextColor = textColor;
            Kind = kind;
        }
        public int CompareTo(CatalogItem other)
        {
            int result = ColorComparer.Compare(FillColor, other.FillColor);
            if (result != 0)
            {
                return result;
            }
            result = ColorComparer.Compare(TextColor, other.TextColor);
            if (result != 0)
            {
                return result;
            }
            if (Kind != other.Kind)
            {
                // The enum values are compared by their integer difference, so a lower Kind value
                // sorts first.
                return (int)Kind - (int)other.Kind;
            }
            result = string.Compare(Name, other.Name);
            if (result != 0)
            {
                return result;
            }
            if (Order != other.Order)
            {
                return Order - other.Order;
            }
            if (IsHighlighted != other.IsHighlighted)
            {
                if (IsHighlighted)
                {
                    return 1;
                }
                return -1;
            }
            if (IsBordered != other.IsBordered)
            {
                if (IsBordered)
                {
                    return 1;
                }
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Two items are equal when CompareTo finds no difference in the seven compared fields;
        /// Notes is not part of equality. A non-CatalogItem argument becomes null before it is
        /// passed to CompareTo.
        /// </summary>
        public override bool Equals(object obj)
        {
            return CompareTo(obj as CatalogItem) == 0;
        }
        /// <summary>
        /// XORs the hashes of Name, Order and Kind, plus the ARGB of each colour that is not
        /// Color.Empty; the two flags and Notes are left out.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = Name.GetHashCode();
            hash ^= Order;
            if (!FillColor.IsEmpty)
            {
                hash ^= FillColor.ToArgb();
            }
            if (!TextColor.IsEmpty)
            {
                hash ^= TextColor.ToArgb();
            }
            hash ^= (int)Kind;
            return hash;
        }
    }
}
