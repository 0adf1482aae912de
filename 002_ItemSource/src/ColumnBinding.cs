using System.Windows.Forms;

internal sealed class ColumnBinding
{
    public PointHandle Column;

    public ViewSettings.PathSelection Binding;

    public ColumnBinding(PointHandle column, ViewSettings.PathSelection binding)
    {
        // Resets these settings on the given column before pairing it with its binding.
        column.__n8f58363207dafafd4f168474(false);
        column.SetMode(default(Bounds2));
        column.__na426e153f68ae3fcbe2e33e5(default(float?));
        Column = column;
        Binding = binding;
    }
}
