// Stand-in for the spreadsheet control library (GrapeCity.Win.ElTabelleSheet.Editors), written from the program's calls:
// the cell editors the forms assign, and the painter base the program derives from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.ElTabelleSheet.Editors
{
    /// <summary>Base of every cell editor. A sheet keeps a copy of an assigned editor.</summary>
    public abstract class EditorBase : ICloneable
    {
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>An editor that paints its cell itself.</summary>
    public abstract class CustomEditor : EditorBase
    {
        protected virtual void Draw(Graphics graphics, Rectangle clipBounds, CellPackage cellPackage)
        {
        }

        internal void Paint(Graphics graphics, Rectangle clipBounds, CellPackage cellPackage)
        {
            Draw(graphics, clipBounds, cellPackage);
        }
    }

    /// <summary>What a custom editor paints: the cell's value, colours and font.</summary>
    public class CellPackage
    {
        private readonly object value;
        private readonly Color backColor;
        private readonly Color foreColor;
        private readonly Font font;

        public CellPackage(object value, Color backColor, Color foreColor, Font font)
        {
            this.value = value;
            this.backColor = backColor;
            this.foreColor = foreColor;
            this.font = font;
        }

        public object Value { get { return value; } }

        public Color BackColor { get { return backColor; } }

        public Color ForeColor { get { return foreColor; } }

        public Font Font { get { return font; } }
    }

    /// <summary>A read-only cell showing its Text, or the cell value when Text is null.</summary>
    public class LabelEditor : EditorBase
    {
        public bool ClassicAlignment { get; set; }
        public string Text { get; set; }
        public bool WordWrap { get; set; }
        public AttachAlignment ImageAlignment { get; set; }
        public bool UseAmpersand { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
    }

    /// <summary>A check box; a click toggles the value between 0 and 1 (false counts as 0).</summary>
    public class CheckBoxEditor : EditorBase
    {
        public CheckBoxEditor()
        {
        }

        public CheckBoxEditor(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public bool ClassicAlignment { get; set; }
        public bool WordWrap { get; set; }
        public ImageList ImageList { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public Appearance Appearance { get; set; }
        public bool ThreeState { get; set; }
        public AttachAlignment CheckAlignment { get; set; }
        public ContentAlignment CheckAlign { get; set; }
    }

    /// <summary>A push button; a click raises CellNotify Click.</summary>
    public class ButtonEditor : EditorBase
    {
    }

    /// <summary>A decimal number between MinValue and MaxValue.</summary>
    public class NumberEditor : EditorBase
    {
        public NumberEditor()
        {
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
        }

        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public EditMode EditMode { get; set; }
        public char DecimalPoint { get; set; }
        public NumberFormat Format { get; set; }
        public NumberFormat DisplayFormat { get; set; }
        public Color NegativeColor { get; set; }
        public char Separator { get; set; }
        public Visibility ShowDropDown { get; set; }
        public Visibility ShowSpin { get; set; }
        public decimal SpinIncrement { get; set; }
        public SpinPosition SpinPosition { get; set; }
        public LeftRightAlignment DropDownAlignment { get; set; }
        public LeftRightAlignment PopUpAlignment { get; set; }
        public string CurrencySymbol { get; set; }
        public bool ShowContextMenu { get; set; }
        public ClearAction ClearAction { get; set; }
        public ClipContent ClipContent { get; set; }
        public ValueSign ValueSign { get; set; }
        public bool DropDownShadow { get; set; }
        public bool ReadOnly { get; set; }
        public bool SpinOnKeys { get; set; }
    }

    public class NumberFormat
    {
        public NumberFormat(string positivePattern, string positivePrefix, string positiveSuffix, string negativePattern,
            string negativePrefix, string negativeSuffix, string zeroPattern)
        {
        }
    }

    /// <summary>The items an editor offers; the cell value is the index of the chosen item.</summary>
    public class EditorItems : List<object>
    {
    }

    /// <summary>A drop-down list whose cell value is the index of the chosen item.</summary>
    public class ComboBoxEditor : EditorBase
    {
        private EditorItems items = new EditorItems();

        public EditorItems Items { get { return items; } }

        public int DropDownWidth { get; set; }
        public bool Editable { get; set; }
        public EditMode EditMode { get; set; }
        public bool HighlightText { get; set; }
        public bool LengthAsByte { get; set; }
        public int MaxDropDownItems { get; set; }
        public int MaxLength { get; set; }
        public Visibility ShowDropDown { get; set; }
        public bool Sorted { get; set; }
        public GrapeCity.Win.ElTabelleSheet.SortOrder SortOrder { get; set; }
        public bool AutoConvert { get; set; }
        public AllowSpace AllowSpace { get; set; }
        public bool DropDownShadow { get; set; }
        public bool ShowContextMenu { get; set; }
        public string Format { get; set; }

        public override object Clone()
        {
            ComboBoxEditor copy = (ComboBoxEditor)MemberwiseClone();
            copy.items = new EditorItems();
            copy.items.AddRange(items);
            return copy;
        }
    }

    /// <summary>A drop-down list of ComboItems; with ValueAsIndex the cell value is the chosen item's index.</summary>
    public class SuperiorComboEditor : EditorBase
    {
        private ComboItems items = new ComboItems();

        public ComboItems Items { get { return items; } }

        public bool AutoConvert { get; set; }
        public bool AutoDropDown { get; set; }
        public bool AutoSelect { get; set; }
        public ClipContent ClipContent { get; set; }
        public int CursorPosition { get; set; }
        public int DescriptionWidth { get; set; }
        public DropDownItemsStyle DropDownItemsStyle { get; set; }
        public int DropDownWidth { get; set; }
        public bool Editable { get; set; }
        public EditMode EditMode { get; set; }
        public MaskFormat Format { get; set; }
        public HighlightText HighlightText { get; set; }
        public int ImageWidth { get; set; }
        public int ItemHeight { get; set; }
        public int MaxDropDownItems { get; set; }
        public char PromptChar { get; set; }
        public bool ShowContextMenu { get; set; }
        public Visibility ShowDropDown { get; set; }
        public Visibility ShowSpin { get; set; }
        public bool ShowStatusBar { get; set; }
        public System.Windows.Forms.SortOrder SortOrder { get; set; }
        public int SpinIncrement { get; set; }
        public SpinPosition SpinPosition { get; set; }
        public TextBoxStyle TextBoxStyle { get; set; }
        public bool DropDownShadow { get; set; }
        public bool ItemTip { get; set; }
        public bool OverflowTip { get; set; }
        public Color LiteralColor { get; set; }
        public GrapeCity.Win.ElTabelleSheet.ScrollBarMode ScrollBarMode { get; set; }
        public bool ValueAsIndex { get; set; }

        public override object Clone()
        {
            SuperiorComboEditor copy = (SuperiorComboEditor)MemberwiseClone();
            copy.items = new ComboItems();
            copy.items.AddRange(items);
            return copy;
        }
    }

    public class ComboItems : List<ComboItem>
    {
    }

    public class ListItemBase
    {
        private readonly object content;

        protected ListItemBase(object content)
        {
            this.content = content;
        }

        public object Content { get { return content; } }
    }

    /// <summary>An item of a SuperiorComboEditor; a disabled item (a heading) cannot be chosen.</summary>
    public class ComboItem : ListItemBase
    {
        public ComboItem(string text) : base(text)
        {
            Enabled = true;
        }

        public ComboItem(int imageIndex, string description, object content, object tag) : base(content)
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public override string ToString()
        {
            return Content == null ? string.Empty : Content.ToString();
        }
    }

    public class MaskFormat
    {
        public MaskFormat(string pattern, string prefix, string suffix)
        {
        }
    }

    public enum EditMode
    {
        Overwrite = 0,
        Insert = 1,
        AlwaysEdit = 2,
    }

    public enum Visibility
    {
        NotShown = 0,
        Show = 1,
        ShowAlways = 2,
    }

    public enum AllowSpace
    {
        None = 0,
        Both = 1,
        BothEndsRemoved = 2,
    }

    public enum SpinPosition
    {
        Right = 0,
        Left = 1,
    }

    public enum ClipContent
    {
        Value = 0,
        FormattedValue = 1,
    }

    public enum ClearAction
    {
        ClearAll = 0,
    }

    public enum ValueSign
    {
        Numeric = 0,
    }

    public enum DropDownItemsStyle
    {
        Standard = 0,
    }

    public enum HighlightText
    {
        None = 0,
        Field = 1,
        All = 2,
    }

    public enum TextBoxStyle
    {
        Standard = 0,
    }
}
