// Stand-in for the spreadsheet control library (GrapeCity.Win.ElTabelleSheet), written from the program's calls:
// positions, ranges, cell handles, header and row objects, key actions, event arguments and enums.
using System;
using System.Drawing;
using GrapeCity.Win.ElTabelleSheet.Editors;

namespace GrapeCity.Win.ElTabelleSheet
{
    public struct Position
    {
        private readonly int column;
        private readonly int row;

        public Position(int column, int row)
        {
            this.column = column;
            this.row = row;
        }

        public int Column { get { return column; } }

        public int Row { get { return row; } }
    }

    /// <summary>A block of cells; Row, Column, Columns and ColumnHeading styles take whole rows or columns.</summary>
    public struct Range
    {
        internal readonly int FirstColumn, FirstRow, LastColumn, LastRow;
        internal readonly RangeStyle Style;

        public Range(int firstColumn, int firstRow, int lastColumn, int lastRow)
            : this(firstColumn, firstRow, lastColumn, lastRow, RangeStyle.Individual)
        {
        }

        public Range(int firstColumn, int firstRow, int lastColumn, int lastRow, RangeStyle style)
        {
            FirstColumn = Math.Min(firstColumn, lastColumn);
            LastColumn = Math.Max(firstColumn, lastColumn);
            FirstRow = Math.Min(firstRow, lastRow);
            LastRow = Math.Max(firstRow, lastRow);
            Style = style;
        }

        internal bool WholeColumns
        {
            get { return Style == RangeStyle.Column || Style == RangeStyle.Columns || Style == RangeStyle.ColumnHeading; }
        }

        internal bool Contains(int column, int row)
        {
            return column >= FirstColumn && column <= LastColumn && row >= FirstRow && row <= LastRow;
        }
    }

    public enum RangeStyle
    {
        Individual = 0,
        Row = 1,
        Column = 2,
        Columns = 3,
        ColumnHeading = 4,
    }

    /// <summary>A handle on one cell of a sheet; it reads and writes the sheet's store.</summary>
    public class Cell
    {
        private readonly Sheet sheet;
        private readonly int column;
        private readonly int row;

        internal Cell(Sheet sheet, int column, int row)
        {
            this.sheet = sheet;
            this.column = column;
            this.row = row;
        }

        private Sheet.CellData Data { get { return sheet.GetData(column, row, false); } }

        private Sheet.CellData Writable { get { return sheet.GetData(column, row, true) ?? new Sheet.CellData(); } }

        public object Value
        {
            get { Sheet.CellData d = Data; return d == null ? null : d.Value; }
            set { Writable.Value = value; sheet.Invalidate(); }
        }

        /// <summary>The value as text; setting it stores the string as the value.</summary>
        public string Text
        {
            get { object v = Value; return v == null ? string.Empty : v.ToString(); }
            set { Value = value; }
        }

        public object Tag
        {
            get { Sheet.CellData d = Data; return d == null ? null : d.Tag; }
            set { Writable.Tag = value; }
        }

        public bool Enabled
        {
            get { return sheet.IsEnabled(column, row); }
            set { Writable.Enabled = value; sheet.Invalidate(); }
        }

        public Color ForeColor
        {
            get { return sheet.ForeColorOf(column, row); }
            set { Writable.ForeColor = value; sheet.Invalidate(); }
        }

        public Color BackColor
        {
            get { return sheet.BackColorOf(column, row); }
            set { Writable.BackColor = value; sheet.Invalidate(); }
        }

        /// <summary>The editor of this cell; a copy of the given editor is kept.</summary>
        public EditorBase Editor
        {
            get { return sheet.EditorOf(column, row); }
            set { Writable.Editor = value == null ? null : (EditorBase)value.Clone(); sheet.Invalidate(); }
        }
    }

    public class SheetColumn
    {
        internal int width = 80;
        internal EditorBase Editor;
        internal Color? ForeColor, BackColor;
        internal bool? CanActivate;
        internal PatternStyle? Pattern;
        internal string Caption;
        internal Sheet Owner;

        /// <summary>Width in pixels; 0 hides the column.</summary>
        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); if (Owner != null) Owner.LayoutChanged(); }
        }
    }

    public class SheetRowItem
    {
        internal int height = 20;
        internal readonly System.Collections.Generic.List<Sheet.CellData> Cells = new System.Collections.Generic.List<Sheet.CellData>();
        internal readonly RowHeadersRow Header = new RowHeadersRow();
        internal Sheet Owner;

        public int Height
        {
            get { return height; }
            set { height = Math.Max(1, value); if (Owner != null) Owner.LayoutChanged(); }
        }

        public object Tag { get; set; }
    }

    public class SheetColumns
    {
        private readonly Sheet sheet;

        internal SheetColumns(Sheet sheet) { this.sheet = sheet; }

        public SheetColumn this[int column] { get { return sheet.ColumnAt(column); } }
    }

    public class SheetRows
    {
        private readonly Sheet sheet;

        internal SheetRows(Sheet sheet) { this.sheet = sheet; }

        public SheetRowItem this[int row] { get { return sheet.RowAt(row); } }
    }

    public class ColumnHeaderItem
    {
        private readonly SheetColumn column;

        internal ColumnHeaderItem(SheetColumn column) { this.column = column; }

        public string Caption
        {
            get { return column.Caption; }
            set { column.Caption = value; if (column.Owner != null) column.Owner.Invalidate(); }
        }
    }

    public class ColumnHeadersColumn
    {
        public bool AllowResize { get; set; }
    }

    public class ColumnHeaders
    {
        private readonly Sheet sheet;

        internal ColumnHeaders(Sheet sheet) { this.sheet = sheet; }

        public ColumnHeaderItem this[int column, int row] { get { return new ColumnHeaderItem(sheet.ColumnAt(column)); } }

        public ColumnHeadersColumn GetColumn(int column) { return new ColumnHeadersColumn(); }

        /// <summary>Header captions are drawn per column, so a merge is only recorded.</summary>
        public void Merge(Range range) { }
    }

    public class RowHeadersRow
    {
        public bool AllowResize { get; set; }

        public bool HideSplitLine { get; set; }
    }

    public class RowHeaders
    {
        private readonly Sheet sheet;

        internal RowHeaders(Sheet sheet) { this.sheet = sheet; }

        public RowHeadersRow GetRow(int row) { return sheet.RowAt(row).Header; }
    }

    public class ShortCuts
    {
        internal readonly System.Collections.Generic.Dictionary<System.Windows.Forms.Keys, KeyAction[]> Map =
            new System.Collections.Generic.Dictionary<System.Windows.Forms.Keys, KeyAction[]>();

        /// <summary>Sets the actions of a key, replacing those it had.</summary>
        public void Add(System.Windows.Forms.Keys key, KeyAction[] actions) { Map[key] = actions; }
    }

    /// <summary>What a shortcut key does: a fixed action (7 moves to the next cell) or a move by Key plus a method.</summary>
    public class KeyAction
    {
        internal readonly int Code;
        internal readonly Key Key;
        internal readonly KeyMethodRunner Runner;

        private KeyAction(int code) { Code = code; }

        public KeyAction(Key key, KeyActionType type, KeyMethodRunner runner)
        {
            Code = -1;
            Key = key;
            Runner = runner;
        }

        public static readonly KeyAction ActivateNextCell = new KeyAction(7);

        public static readonly KeyAction LeaveEditMode = new KeyAction(8);

        public static explicit operator KeyAction(int code)
        {
            return code == 7 ? ActivateNextCell : code == 8 ? LeaveEditMode : new KeyAction(code);
        }
    }

    public enum Key
    {
        Enter = 0,
        RowNext = 1,
    }

    public enum KeyActionType
    {
        Method = 0,
    }

    public delegate void KeyMethodRunner(Sheet sheet);

    /// <summary>Methods a key action may run after its move; the sheet's own move and edit handling does the work.</summary>
    public static class KeyMethods
    {
        public static void EnableInCellEditingCompleteInner(Sheet sheet) { }

        public static void CancelInCellEditingCompleteInner(Sheet sheet) { }
    }

    public enum CellNotifyEvents
    {
        ValueChanged = 0,
        ActiveCellMoved = 1,
        BeforeEdit = 2,
        ValidateEdit = 3,
        DoubleClick = 4,
        PickerSpawning = 5,
        Click = 10,
        CheckedChanged = 11,
    }

    public class CellNotifyEventArgs : EventArgs
    {
        private readonly CellNotifyEvents name;
        private readonly Position position;

        public CellNotifyEventArgs(CellNotifyEvents name, Position position)
        {
            this.name = name;
            this.position = position;
        }

        public CellNotifyEvents Name { get { return name; } }

        public Position Position { get { return position; } }
    }

    public delegate void CellNotifyEventHandler(object sender, CellNotifyEventArgs e);

    public class ValueChangedEventArgs : EventArgs
    {
        private readonly Position position;

        public ValueChangedEventArgs(Position position) { this.position = position; }

        public Position Position { get { return position; } }
    }

    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    public class EnterEditEventArgs : EventArgs
    {
    }

    public delegate void EnterEditEventHandler(object sender, EnterEditEventArgs e);

    public class LeaveEditEventArgs : EventArgs
    {
    }

    public delegate void LeaveEditEventHandler(object sender, LeaveEditEventArgs e);

    public enum ClippingAction
    {
        Copy = 0,
        Cut = 1,
        Paste = 2,
        Delete = 3,
    }

    public class ClippingDataEventArgs : EventArgs
    {
        private readonly ClippingAction action;

        public ClippingDataEventArgs(ClippingAction action) { this.action = action; }

        public ClippingAction ClippingAction { get { return action; } }

        public bool Cancel { get; set; }
    }

    public delegate void ClippingDataEventHandler(object sender, ClippingDataEventArgs e);

    public enum SortOrder
    {
        Ascending = 0,
        Descending = 1,
    }

    public enum PatternStyle
    {
        Checkered = 1,
    }

    public enum ScrollBarMode
    {
        Automatic = 0,
    }

    public enum AttachAlignment
    {
        Standard = 0,
    }
}
