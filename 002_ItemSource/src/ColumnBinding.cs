using System.Windows.Forms;

internal sealed class ColumnBinding
{
    public PointHandle Column;

    public ViewSettings.PathSelection Binding;

    public ColumnBinding(PointHandle column, ViewSettings.PathSelection binding)
    {
        // Resets these settings on the given column before pairing it with its binding.
        column.SetEditing(false);
        column.SetMode(default(Bounds2));
        column.SetOpacity(default(float?));
        Column = column;
        Binding = binding;
    }
}
