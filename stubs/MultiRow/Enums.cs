// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
// The enumerations, with only the values the program names (plus the unset default where a
// property needs one).
namespace GrapeCity.Win.MultiRow
{
    /// <summary>Which part of the grid a cell event comes from.</summary>
    public enum CellScope
    {
        Row,
        ColumnHeader,
        ColumnFooter,
    }

    /// <summary>When typing starts an edit. Kept as a plain setting.</summary>
    public enum EditMode
    {
        EditOnKeystroke,
        EditOnKeystrokeOrShortcutKey,
    }

    /// <summary>Line style of the current-cell outline; None hides it.</summary>
    public enum LineStyle
    {
        None,
    }

    /// <summary>Look of a ThreeDBorder.</summary>
    public enum ThreeDEffect
    {
        Flat,
        Raised,
        Lowered,
    }

    /// <summary>DropDownList picks from the list only; DropDown also takes typed text.</summary>
    public enum MultiRowComboBoxStyle
    {
        DropDownList,
        DropDown,
    }

    /// <summary>Text placement in a cell; MiddleLeft is the default.</summary>
    public enum MultiRowContentAlignment
    {
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
    }

    public enum MultiRowSelectionMode
    {
        None,
    }

    public enum ResizeMode
    {
        None,
        Horizontal,
    }

    public enum SortMode
    {
        Programmatic,
    }

    public enum CellButtonVisibility
    {
        ShowForCurrentCell,
    }
}
