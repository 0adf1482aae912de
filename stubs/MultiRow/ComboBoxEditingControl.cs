// Stand-in for the MultiRow grid library (GrapeCity.Win.MultiRow), written from the program's calls.
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
    /// <summary>The combo box the grid places over a ComboBoxCell while it is edited.</summary>
    public class ComboBoxEditingControl : ComboBox
    {
    }
}
