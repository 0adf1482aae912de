/*
 * Lets code on any thread drive a ProgressDialog2 by setting its progress value, message text,
 * abort-on-close flag and error message, and by reading its cancel state. Each accessor checks
 * InvokeRequired; off the dialog's thread it calls Invoke with a delegate that re-enters the same
 * property, and on the dialog's thread it calls the matching dialog method directly. Invoke waits
 * for the UI thread, so calls made from a worker block until the dialog has handled them.
 */
using System;

internal sealed class FormInvoker
{
    /// <summary>
    /// Every accessor reads or updates this dialog, so it must already exist when the accessors are
    /// used.
    /// </summary>
    private readonly ProgressDialog2 _main;

    internal FormInvoker(ProgressDialog2 main)
    {
        this._main = main;
    }

    public int ProgressBarValue
    {
        set
        {
            if (_main.InvokeRequired == true)
            {
                // The lambda re-runs this setter on the UI thread, where InvokeRequired is false,
                // so it stops after one hop.
                _main.Invoke(new Action<int>(v => this.ProgressBarValue = v), new object[] { value });
            }
            else
            {
                _main.SetProgressValue(value);
            }

        }
    }

    public string MessageText
    {
        set
        {
            if (_main.InvokeRequired == true)
            {
                _main.Invoke(new Action<string>(v => this.MessageText = v), new object[] { value });
            }
            else
            {
                _main.SetMessageText(value);
            }
        }
    }

    public bool IsCancelIsAbort
    {
        set
        {
            if (_main.InvokeRequired == true)
            {
                _main.Invoke(new Action<bool>(v => this.IsCancelIsAbort = v), new object[] { value });
            }
            else
            {
                _main.SetAbortOnClose(value);
            }
        }
        get
        {
            if (_main.InvokeRequired == true)
            {
                // Invoke returns object, so the dialog's bool comes back boxed and is unboxed
                // here.
                return (bool)_main.Invoke(new Func<bool>(() => this.IsCancelIsAbort));
            }
            else
            {
                return _main.GetAbortOnClose();
            }
        }
    }

    public bool IsCancel
    {
        get
        {
            if (_main.InvokeRequired == true)
            {
                return (bool)_main.Invoke(new Func<bool>(() => this.IsCancel));
            }
            else
            {
                return _main.IsCancelled();
            }
        }
    }

    public string ErrorMessage
    {
        get
        {
            if (_main.InvokeRequired == true)
            {
                // The Func result comes back as object and is turned into a string with ToString.
                return _main.Invoke(new Func<string>(() => this.ErrorMessage)).ToString();
            }
            else
            {
                return _main.GetMessage();
            }
        }
        set
        {
            if (_main.InvokeRequired == true)
            {
                _main.Invoke(new Action<string>(v => this.ErrorMessage = v), new object[] { value });
            }
            else
            {
                _main.SetMessage(value);
            }
        }
    }
}
