using System;
using System.Windows.Forms;

/// <summary>
/// Selects a control's whole text just after it gets the focus. Started from an Enter handler;
/// the selection is deferred to a timer tick because the mouse click that gave the focus would
/// otherwise reset it. Stops and disposes itself after one tick.
/// </summary>
internal sealed class ControlRefreshTimer
{
    private readonly Control target;

    private readonly Timer timer;

    public ControlRefreshTimer(Control target)
    {
        this.target = target;
        timer = new Timer();
        timer.Interval = 1;
        timer.Tick += OnTick;
        timer.Start();
    }

    private void OnTick(object sender, EventArgs e)
    {
        timer.Stop();
        timer.Dispose();
        if (target.IsDisposed)
        {
            return;
        }
        UpDownBase upDown = target as UpDownBase;
        if (upDown != null)
        {
            upDown.Select(0, upDown.Text.Length);
            return;
        }
        TextBoxBase textBox = target as TextBoxBase;
        if (textBox != null)
        {
            textBox.SelectAll();
            return;
        }
        ComboBox comboBox = target as ComboBox;
        if (comboBox != null)
        {
            comboBox.SelectAll();
        }
    }
}
