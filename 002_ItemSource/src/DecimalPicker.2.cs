using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class DecimalPicker : UserControl
{
    /// <summary>
    /// Conversion is lazy; every int converts to decimal exactly, and values is enumerated again on
    /// each pass.
    /// </summary>
    private static IEnumerable<decimal> ToDecimals(IEnumerable<int> values)
    {
        foreach (int value in values)
        {
            yield return (decimal)value;
        }
    }
}
