using System;
using System.Windows.Forms;

/// <summary>
/// Helpers shared by forms and items: the set-up run on a form's controls after
/// InitializeComponent, and raising an event whose handler may be null.
/// </summary>
internal static class ControlHelper
{
    /// <summary>
    /// Numeric boxes take no IME input, as the numeric grid cells do; child controls are walked
    /// too.
    /// </summary>
    public static void InitializeControls(Control.ControlCollection controls)
    {
        foreach (Control control in controls)
        {
            if (control is NumericUpDown)
            {
                control.ImeMode = ImeMode.Disable;
            }
            InitializeControls(control.Controls);
        }
    }

    public static void hco(EventHandler handler, object sender)
    {
        hco(handler, sender, EventArgs.Empty);
    }

    public static void hco(EventHandler handler, object sender, EventArgs e)
    {
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public static void hco<T>(EventHandler<T> handler, object sender, T e)
    {
        if (handler != null)
        {
            handler(sender, e);
        }
    }
}
