using GrapeCity.Win.ElTabelleSheet;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

/// <summary>
/// A Windows Forms window holding a spreadsheet Sheet control, a button, an array of records and a
/// public 64-bit sequence number.
/// </summary>
public sealed class SpreadsheetForm : Form
{
    private IContainer components;

    private Sheet sheet;

    private Button button;

    private Record[] records;

    public ulong SequenceNumber;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Value type that pairs a title with row and column counts and an enabled flag, all four set
    /// by its constructor.
    /// </summary>
    private struct Record
    {
        public string Title;

        public int Rows;

        public int Columns;

        public bool IsEnabled;

        public Record(string title, int rows, int columns, bool isEnabled)
        {
            this.Title = title;
            this.Rows = rows;
            this.Columns = columns;
            this.IsEnabled = isEnabled;
        }
    }
}
