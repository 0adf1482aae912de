// Stand-in for the spreadsheet control library (GrapeCity.Win.ElTabelleSheet), written from the program's calls:
// the saved layout of a sheet, which the forms read from their resources into Sheet.Data.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using GrapeCity.Win.ElTabelleSheet.Editors;

namespace GrapeCity.Win.ElTabelleSheet
{
    /// <summary>
    /// A sheet layout, read from text with one entry a line:
    /// "rows N", "columnheader HEIGHT", "rowheader WIDTH" (0 hides a header), "scrollbars None|Horizontal|Vertical|Both",
    /// and one "column WIDTH EDITOR" per column, where EDITOR is
    /// Text, Label, Number, Button, CheckBox or ComboBox, or the type name of a CustomEditor ("Name, Assembly").
    /// </summary>
    [TypeConverter(typeof(SheetDataConverter))]
    public class SheetData
    {
        internal int Rows = -1;
        internal int ColumnHeaderHeight = -1;
        internal int RowHeaderWidth = -1;
        internal System.Windows.Forms.ScrollBars? ScrollBars;
        internal readonly List<int> Widths = new List<int>();
        internal readonly List<EditorBase> Editors = new List<EditorBase>();

        public static SheetData Parse(string text)
        {
            SheetData data = new SheetData();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "scrollbars")
                {
                    data.ScrollBars = (System.Windows.Forms.ScrollBars)Enum.Parse(typeof(System.Windows.Forms.ScrollBars), parts[1]);
                    continue;
                }
                int number = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0;
                switch (parts[0])
                {
                    case "rows": data.Rows = number; break;
                    case "columnheader": data.ColumnHeaderHeight = number; break;
                    case "rowheader": data.RowHeaderWidth = number; break;
                    case "column":
                        data.Widths.Add(number);
                        data.Editors.Add(parts.Length > 2 ? CreateEditor(parts[2].Trim()) : null);
                        break;
                    default:
                        throw new FormatException("Unknown sheet layout entry: " + line);
                }
            }
            return data;
        }

        private static EditorBase CreateEditor(string name)
        {
            switch (name)
            {
                case "Text": return null;
                case "Label": return new LabelEditor();
                case "Number": return new NumberEditor();
                case "Button": return new ButtonEditor();
                case "CheckBox": return new CheckBoxEditor();
                case "ComboBox": return new ComboBoxEditor();
            }
            Type type = Type.GetType(name, true);
            return (EditorBase)Activator.CreateInstance(type, true);
        }
    }

    public class SheetDataConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            return text != null ? SheetData.Parse(text) : base.ConvertFrom(context, culture, value);
        }
    }
}
