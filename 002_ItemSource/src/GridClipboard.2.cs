using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal static partial class GridClipboard
{
    /// <summary>
    /// Writes the rows as an HTML table, as comma-separated text and as a picture of the table.
    /// Header rows take the settings' header style, the other rows its second style.
    /// </summary>
    sealed partial class FormatWriter
    {
        List<GridRow> sourceRows;
        int[] columnWidths;
        int rowHeight;
        Font headerFont;
        Font bodyFont;
        SheetSettings.TextStyle headerStyle;
        SheetSettings.TextStyle bodyStyle;

        /// <summary>
        /// Builds the text formats and measures the columns. Columns from tallyColumn on (when not
        /// -1) are tally slots and share one width.
        /// </summary>
        public void Prepare(List<GridRow> rows, int columnCount, SheetSettings settings, Graphics graphics, int tallyColumn)
        {
            sourceRows = rows;
            headerStyle = settings.HeaderStyle;
            bodyStyle = settings.SecondaryHeaderStyle;
            headerFont = CreateFont(headerStyle);
            bodyFont = CreateFont(bodyStyle);
            columnWidths = new int[columnCount];
            rowHeight = Math.Max(headerFont.Height, bodyFont.Height) + 4;
            var html = new StringBuilder();
            var csv = new StringBuilder();
            html.Append("<table border=\"1\" cellspacing=\"0\">");
            foreach (GridRow row in rows)
            {
                bool header = row.Style == GridRow.RowKind.Header;
                SheetSettings.TextStyle style = header ? headerStyle : bodyStyle;
                html.Append("<tr>");
                for (int column = 0; column < columnCount; column++)
                {
                    SortKey cell = column < row.CellCount() ? row.GetCell(column) : new SortKey(null);
                    string label = cell.Label ?? string.Empty;
                    bool numeric = cell.Kind != SortKey.SortKind.Invalid;
                    html.Append(header ? "<th" : "<td");
                    html.Append(" style=\"").Append(HtmlStyle(style, numeric)).Append("\">");
                    html.Append(System.Net.WebUtility.HtmlEncode(label));
                    html.Append(header ? "</th>" : "</td>");
                    if (column != 0)
                    {
                        csv.Append(',');
                    }
                    csv.Append('"').Append(label.Replace("\"", "\"\"")).Append('"');
                    int width = (int)Math.Ceiling(graphics.MeasureString(label.Length == 0 ? scratchText : label, header ? headerFont : bodyFont).Width) + 6;
                    if (columnWidths[column] < width)
                    {
                        columnWidths[column] = width;
                    }
                }
                html.Append("</tr>");
                csv.Append("\r\n");
            }
            html.Append("</table>");
            if (tallyColumn >= 0 && tallyColumn < columnCount)
            {
                int widest = 0;
                for (int column = tallyColumn; column < columnCount; column++)
                {
                    widest = Math.Max(widest, columnWidths[column]);
                }
                for (int column = tallyColumn; column < columnCount; column++)
                {
                    columnWidths[column] = widest;
                }
            }
            htmlStream = new MemoryStream(Encoding.UTF8.GetBytes(ToClipboardHtml(html.ToString())));
            textStream = new MemoryStream(Encoding.Default.GetBytes(csv.ToString()));
        }

        public void WriteFormats(DataObject data, StyleConfig style)
        {
            data.SetData(DataFormats.Html, htmlStream);
            data.SetData(DataFormats.CommaSeparatedValue, textStream);
        }

        /// <summary>
        /// Draws the table on the drawing's background colour with its grid colour for the lines.
        /// </summary>
        public void WriteImage(DataObject data, StyleConfig style, Graphics graphics)
        {
            int width = 1;
            foreach (int column in columnWidths)
            {
                width += column;
            }
            int height = Math.Max(1, sourceRows.Count * rowHeight + 1);
            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            using (Pen line = new Pen(style.GridColor.IsEmpty ? Color.Black : style.GridColor))
            {
                g.Clear(style.BackgroundColor.IsEmpty ? Color.White : style.BackgroundColor);
                int y = 0;
                foreach (GridRow row in sourceRows)
                {
                    bool header = row.Style == GridRow.RowKind.Header;
                    SheetSettings.TextStyle textStyle = header ? headerStyle : bodyStyle;
                    int x = 0;
                    for (int column = 0; column < columnWidths.Length; column++)
                    {
                        Rectangle bounds = new Rectangle(x, y, columnWidths[column], rowHeight);
                        if (!textStyle.BackColor.IsEmpty)
                        {
                            using (Brush back = new SolidBrush(textStyle.BackColor))
                            {
                                g.FillRectangle(back, bounds);
                            }
                        }
                        g.DrawRectangle(line, bounds);
                        if (column < row.CellCount() && !string.IsNullOrEmpty(row.GetCell(column).Label))
                        {
                            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
                            flags |= row.GetCell(column).Kind != SortKey.SortKind.Invalid ? TextFormatFlags.Right : TextFormatFlags.Left;
                            TextRenderer.DrawText(g, row.GetCell(column).Label, header ? headerFont : bodyFont, bounds, textStyle.ForeColor.IsEmpty ? Color.Black : textStyle.ForeColor, flags);
                        }
                        x += columnWidths[column];
                    }
                    y += rowHeight;
                }
            }
            data.SetImage(image);
        }

        static Font CreateFont(SheetSettings.TextStyle style)
        {
            FontStyle fontStyle = (style.IsBold ? FontStyle.Bold : FontStyle.Regular) | (style.IsItalic ? FontStyle.Italic : FontStyle.Regular);
            return new Font(style.FontName, style.FontSize > 0 ? style.FontSize : 9, fontStyle);
        }

        static string HtmlStyle(SheetSettings.TextStyle style, bool numeric)
        {
            var css = new StringBuilder();
            if (!string.IsNullOrEmpty(style.FontName))
            {
                css.Append("font-family:").Append(style.FontName).Append(';');
            }
            if (style.FontSize > 0)
            {
                css.Append("font-size:").Append(style.FontSize.ToString(CultureInfo.InvariantCulture)).Append("pt;");
            }
            css.Append(style.IsBold ? "font-weight:bold;" : string.Empty);
            css.Append(style.IsItalic ? "font-style:italic;" : string.Empty);
            if (!style.ForeColor.IsEmpty)
            {
                css.Append("color:").Append(ColorTranslator.ToHtml(style.ForeColor)).Append(';');
            }
            if (!style.BackColor.IsEmpty)
            {
                css.Append("background-color:").Append(ColorTranslator.ToHtml(style.BackColor)).Append(';');
            }
            css.Append(numeric ? "text-align:right;" : "text-align:left;");
            return css.ToString();
        }

        /// <summary>
        /// Wraps an HTML fragment in the clipboard's HTML header, whose offsets count UTF-8 bytes.
        /// </summary>
        static string ToClipboardHtml(string fragment)
        {
            const string header = "Version:0.9\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
            const string start = "<html><body>\r\n<!--StartFragment-->";
            const string end = "<!--EndFragment-->\r\n</body></html>";
            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            int startFragment = headerLength + Encoding.UTF8.GetByteCount(start);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(end);
            return string.Format(header, headerLength, endHtml, startFragment, endFragment) + start + fragment + end;
        }
    }

    /// <summary>
    /// The spreadsheet form of the rows: each cell refers to one entry of a style table, equal
    /// styles sharing an entry.
    /// </summary>
    sealed partial class CatalogScope
    {
        public void Prepare(List<GridRow> sourceRows, int columnCount, SheetSettings settings)
        {
            rowCount = sourceRows.Count;
            foreach (GridRow row in sourceRows)
            {
                SheetSettings.TextStyle style = row.Style == GridRow.RowKind.Header ? settings.HeaderStyle : settings.SecondaryHeaderStyle;
                var cells = new List<NamedFormat>(columnCount);
                for (int column = 0; column < columnCount; column++)
                {
                    SortKey cell = column < row.CellCount() ? row.GetCell(column) : new SortKey(null);
                    CatalogItem item = new CatalogItem(style.FontName ?? string.Empty, style.FontSize, style.IsBold, true, style.BackColor, style.ForeColor, cell.Kind);
                    CatalogItem known;
                    if (formats.ier(item, out known))
                    {
                        item = known;
                    }
                    else
                    {
                        formats.ieu(item);
                    }
                    cells.Add(new NamedFormat(item, cell.Label ?? string.Empty));
                }
                rows.Add(cells);
            }
        }

        /// <summary>
        /// Adds the rows as an XML spreadsheet; a style's id is its position in the style table.
        /// </summary>
        public void WriteFormats(DataObject data)
        {
            var xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n<Styles>\r\n");
            var ids = new Dictionary<CatalogItem, string>();
            int index = 0;
            foreach (CatalogItem item in GetItems())
            {
                string id = item.Notes ?? "s" + index.ToString(CultureInfo.InvariantCulture);
                if (item.Notes == null)
                {
                    ids[item] = id;
                }
                index++;
                xml.Append("<Style ss:ID=\"").Append(Escape(id)).Append("\">");
                xml.Append(item.Kind != SortKey.SortKind.Invalid ? "<Alignment ss:Horizontal=\"Right\"/>" : "<Alignment ss:Horizontal=\"Left\"/>");
                if (item.IsBordered)
                {
                    xml.Append("<Borders><Border ss:Position=\"Bottom\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/><Border ss:Position=\"Left\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/><Border ss:Position=\"Right\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/><Border ss:Position=\"Top\" ss:LineStyle=\"Continuous\" ss:Weight=\"1\"/></Borders>");
                }
                xml.Append("<Font ss:FontName=\"").Append(Escape(item.Name)).Append("\" ss:Size=\"").Append(item.Order.ToString(CultureInfo.InvariantCulture)).Append('"');
                if (item.IsHighlighted)
                {
                    xml.Append(" ss:Bold=\"1\"");
                }
                if (!item.TextColor.IsEmpty)
                {
                    xml.Append(" ss:Color=\"").Append(ColorTranslator.ToHtml(item.TextColor)).Append('"');
                }
                xml.Append("/>");
                if (!item.FillColor.IsEmpty)
                {
                    xml.Append("<Interior ss:Color=\"").Append(ColorTranslator.ToHtml(item.FillColor)).Append("\" ss:Pattern=\"Solid\"/>");
                }
                xml.Append("</Style>\r\n");
            }
            xml.Append("</Styles>\r\n<Worksheet ss:Name=\"Sheet1\">\r\n<Table ss:ExpandedRowCount=\"").Append(rowCount.ToString(CultureInfo.InvariantCulture)).Append("\">\r\n");
            foreach (List<NamedFormat> cells in rows)
            {
                xml.Append("<Row>");
                foreach (NamedFormat cell in cells)
                {
                    xml.Append("<Cell ss:StyleID=\"").Append(Escape(ids[cell.format])).Append('"');
                    if (cell.name.Length == 0)
                    {
                        xml.Append("/>");
                        continue;
                    }
                    decimal number;
                    bool numeric = cell.format.Kind != SortKey.SortKind.Invalid && decimal.TryParse(cell.name, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
                    xml.Append("><Data ss:Type=\"").Append(numeric ? "Number" : "String").Append("\">").Append(Escape(cell.name)).Append("</Data></Cell>");
                }
                xml.Append("</Row>\r\n");
            }
            xml.Append("</Table>\r\n</Worksheet>\r\n</Workbook>\r\n");
            stream = new MemoryStream(Encoding.UTF8.GetBytes(xml.ToString()));
            data.SetData("XML Spreadsheet", stream);
        }

        static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }
    }
}
