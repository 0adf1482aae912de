// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// The cell kinds the program creates.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>Shows its value as text.</summary>
    public class LabelCell : Cell
    {
    }

    /// <summary>A push button captioned with its value; a click raises CellContentClick.</summary>
    public class ButtonCell : Cell
    {
        internal override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            ControlPaint.DrawButton(e.Graphics, e.CellBounds, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            DrawText(e, FormatValue(Value), e.CellBounds, MultiRowContentAlignment.MiddleCenter);
        }

        internal override void OnUserClick(GcMultiRow grid, int rowIndex, Point point)
        {
            grid.RaiseCellContentClick(this, rowIndex);
        }
    }

    /// <summary>Text edited in a TextBox.</summary>
    public class TextBoxCell : Cell
    {
        public override Type EditType
        {
            get { return typeof(TextBox); }
        }

        internal override Color DefaultBackColor
        {
            get { return SystemColors.Window; }
        }

        protected override void InitializeEditingControl(int rowIndex, object formattedValue, CellStyle style)
        {
            GcMultiRow.EditingControl.Text = FormatValue(formattedValue);
        }

        internal override object GetEditedValue(Control editor)
        {
            return editor.Text;
        }
    }

    /// <summary>A decimal edited in a NumericUpDown within Minimum..Maximum.</summary>
    public class NumericUpDownCell : Cell
    {
        public int DecimalPlaces { get; set; }
        public decimal Maximum { get; set; } = 100m;
        public decimal Minimum { get; set; }
        public CellButtonVisibility ShowSpinButton { get; set; }

        public override Type EditType
        {
            get { return typeof(NumericUpDown); }
        }

        internal override Color DefaultBackColor
        {
            get { return SystemColors.Window; }
        }

        protected override void InitializeEditingControl(int rowIndex, object formattedValue, CellStyle style)
        {
            NumericUpDown editor = (NumericUpDown)GcMultiRow.EditingControl;
            editor.DecimalPlaces = DecimalPlaces;
            editor.Minimum = Minimum;
            editor.Maximum = Maximum;
            decimal number;
            if (formattedValue != null && decimal.TryParse(formattedValue.ToString(), out number))
            {
                editor.Value = Math.Min(Maximum, Math.Max(Minimum, number));
            }
        }

        internal override object GetEditedValue(Control editor)
        {
            return ((NumericUpDown)editor).Value;
        }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            string text = Value is decimal ? ((decimal)Value).ToString("F" + DecimalPlaces) : FormatValue(Value);
            DrawText(e, text, e.CellBounds, InheritedStyle.TextAlign);
        }
    }

    /// <summary>A check box with a caption; the value is a bool that a click toggles.</summary>
    public class CheckBoxCell : Cell
    {
        public string Text { get; set; }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            Rectangle bounds = e.CellBounds;
            int side = Math.Min(13, bounds.Height);
            Rectangle box = new Rectangle(bounds.X + 2, bounds.Y + (bounds.Height - side) / 2, side, side);
            ButtonState state = (Value is bool && (bool)Value) ? ButtonState.Checked : ButtonState.Normal;
            if (!Enabled)
            {
                state |= ButtonState.Inactive;
            }
            ControlPaint.DrawCheckBox(e.Graphics, box, state | ButtonState.Flat);
            Rectangle textBounds = Rectangle.FromLTRB(box.Right + 3, bounds.Top, bounds.Right, bounds.Bottom);
            DrawText(e, Text, textBounds, MultiRowContentAlignment.MiddleLeft);
        }

        internal override void OnUserClick(GcMultiRow grid, int rowIndex, Point point)
        {
            grid.CommitUserValue(this, rowIndex, !(Value is bool && (bool)Value));
        }
    }

    /// <summary>Radio buttons for Items in ColumnCount columns; the value is the chosen index.</summary>
    public class RadioGroupCell : Cell
    {
        private List<object> items = new List<object>();

        public List<object> Items
        {
            get { return items; }
        }

        public int ColumnCount { get; set; } = 1;

        public override object Clone()
        {
            RadioGroupCell clone = (RadioGroupCell)base.Clone();
            clone.items = new List<object>(items);
            return clone;
        }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Rectangle item = ItemBounds(e.CellBounds, i);
                int side = Math.Min(13, item.Height);
                Rectangle circle = new Rectangle(item.X + 2, item.Y + (item.Height - side) / 2, side, side);
                ButtonState state = (Value is int && (int)Value == i) ? ButtonState.Checked : ButtonState.Normal;
                if (!Enabled)
                {
                    state |= ButtonState.Inactive;
                }
                ControlPaint.DrawRadioButton(e.Graphics, circle, state | ButtonState.Flat);
                Rectangle textBounds = Rectangle.FromLTRB(circle.Right + 2, item.Top, item.Right, item.Bottom);
                DrawText(e, FormatValue(items[i]), textBounds, MultiRowContentAlignment.MiddleLeft);
            }
        }

        internal override void OnUserClick(GcMultiRow grid, int rowIndex, Point point)
        {
            Rectangle bounds = new Rectangle(Point.Empty, Size);
            for (int i = 0; i < items.Count; i++)
            {
                if (ItemBounds(bounds, i).Contains(point))
                {
                    grid.CommitUserValue(this, rowIndex, i);
                    return;
                }
            }
        }

        // Items fill the cell left to right, then top to bottom.
        private Rectangle ItemBounds(Rectangle bounds, int i)
        {
            int columns = Math.Max(1, ColumnCount);
            int rows = Math.Max(1, (items.Count + columns - 1) / columns);
            int width = bounds.Width / columns;
            int height = bounds.Height / rows;
            return new Rectangle(bounds.X + (i % columns) * width, bounds.Y + (i / columns) * height, width, height);
        }
    }

    /// <summary>
    /// A drop-down list of Items. With DropDownList the value is the chosen item; with DropDown it
    /// can also be typed text. Edited in a ComboBoxEditingControl.
    /// </summary>
    public class ComboBoxCell : Cell
    {
        private List<object> items = new List<object>();

        public List<object> Items
        {
            get { return items; }
        }

        public MultiRowComboBoxStyle DropDownStyle { get; set; }
        public FlatStyle FlatStyle { get; set; }
        public int MaxDropDownItems { get; set; } = 8;

        public override Type EditType
        {
            get { return typeof(ComboBoxEditingControl); }
        }

        internal override Color DefaultBackColor
        {
            get { return SystemColors.Window; }
        }

        public override object Clone()
        {
            ComboBoxCell clone = (ComboBoxCell)base.Clone();
            clone.items = new List<object>(items);
            return clone;
        }

        /// <summary>Fills the combo from Items and selects the current value.</summary>
        protected override void InitializeEditingControl(int rowIndex, object formattedValue, CellStyle style)
        {
            ComboBox editor = (ComboBox)GcMultiRow.EditingControl;
            editor.DropDownStyle = DropDownStyle == MultiRowComboBoxStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            editor.FlatStyle = FlatStyle;
            editor.MaxDropDownItems = Math.Max(1, MaxDropDownItems);
            editor.Items.Clear();
            editor.Items.AddRange(items.ToArray());
            int selected = items.IndexOf(formattedValue);
            if (selected < 0 && formattedValue != null)
            {
                selected = items.FindIndex(item => item != null && item.ToString() == formattedValue.ToString());
            }
            if (selected >= 0)
            {
                editor.SelectedIndex = selected;
            }
            else if (DropDownStyle == MultiRowComboBoxStyle.DropDown)
            {
                editor.Text = FormatValue(formattedValue);
            }
        }

        internal override object GetEditedValue(Control editor)
        {
            ComboBox combo = (ComboBox)editor;
            object item = combo.SelectedIndex >= 0 ? combo.SelectedItem : null;
            if (DropDownStyle == MultiRowComboBoxStyle.DropDown
                && (item == null || FormatValue(item) != combo.Text))
            {
                return combo.Text;
            }
            return item ?? Value;
        }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            Rectangle bounds = e.CellBounds;
            int buttonWidth = Math.Min(SystemInformation.HorizontalScrollBarThumbWidth, bounds.Width);
            Rectangle text = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - buttonWidth - 2, bounds.Height);
            DrawText(e, FormatValue(Value), text, InheritedStyle.TextAlign);
            Rectangle button = new Rectangle(bounds.Right - buttonWidth, bounds.Y + 1, buttonWidth - 1, bounds.Height - 2);
            if (button.Width > 0 && button.Height > 0)
            {
                ControlPaint.DrawComboButton(e.Graphics, button, Enabled ? ButtonState.Flat : ButtonState.Inactive | ButtonState.Flat);
            }
        }
    }

    /// <summary>A column caption; a click raises CellClick with CellScope.ColumnHeader.</summary>
    public class ColumnHeaderCell : Cell
    {
        public SortOrder SortGlyphDirection { get; set; }
        public SortMode SortMode { get; set; }

        internal override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }

        internal override void PaintDefaultBorder(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
        }

        protected override void PaintCellForeground(CellPaintingEventArgs e)
        {
            Rectangle bounds = e.CellBounds;
            if (SortGlyphDirection != SortOrder.None && bounds.Width > 20)
            {
                int x = bounds.Right - 12;
                int y = bounds.Y + bounds.Height / 2;
                Point[] glyph = SortGlyphDirection == SortOrder.Ascending
                    ? new[] { new Point(x, y + 3), new Point(x + 8, y + 3), new Point(x + 4, y - 3) }
                    : new[] { new Point(x, y - 3), new Point(x + 8, y - 3), new Point(x + 4, y + 3) };
                e.Graphics.FillPolygon(SystemBrushes.ControlDark, glyph);
                bounds.Width -= 14;
            }
            DrawText(e, FormatValue(Value), bounds, InheritedStyle.TextAlign);
        }
    }

    /// <summary>The header at the start of a row; shows its value (the row number).</summary>
    public class RowHeaderCell : Cell
    {
        public bool ShowIndicator { get; set; }

        internal override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }

        internal override void PaintDefaultBorder(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
        }
    }

    /// <summary>The header cell above the row headers.</summary>
    public class CornerHeaderCell : Cell
    {
        internal override Color DefaultBackColor
        {
            get { return SystemColors.Control; }
        }

        internal override void PaintDefaultBorder(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
        }
    }
}
