/*
 * Runs a caller-supplied work delegate on the calling thread while a progress form runs modally on
 * a second thread that this class creates. RunWith starts that dialog thread and waits until it
 * holds syncLock, which it takes only after the form's handle exists. It then calls the work with
 * a FormInvoker over the form, closes the form through Invoke, and maps errors and cancellation to
 * a ProgressResult. The Set methods only store fields whose defaults come from Initialize, and the
 * form is constructed with this object.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 0618

/// <summary>
/// ワーカースレッドクラス
/// </summary>
internal sealed class ProgressDialog : IDisposable
{
    /// <summary>
    /// Each run creates a new lock object; the dialog thread holds it for as long as the form
    /// exists, which is how the caller knows the form is ready.
    /// </summary>
    internal object syncLock;

    internal ProgressDialog2 Form;
    internal ItemActionHandler work;
    internal NotifyHandler completed;
    internal String title;
    internal bool showProgressText;
    internal System.Windows.Forms.ProgressBarStyle style;
    internal Color barColor;
    internal int maximum;
    internal int minimum;
    internal int currentValue;

    internal int height;

    internal bool autoSize;

    internal System.Drawing.Font font;
    internal String heading;
    internal String message;

    internal System.Drawing.Font messageFont;

    internal int updateInterval;
    internal int spacing;
    internal System.Drawing.ContentAlignment textAlignment;

    internal System.Drawing.Image icon;

    internal bool allowClose;

    /// <summary>
    /// Reset by each run; when it is true after the work returns, the completed handler runs and
    /// the result is Cancelled.
    /// </summary>
    internal bool cancelled;

    internal String errorMessage;

    internal bool showErrorDialog;

    public ProgressDialog (ItemActionHandler work, NotifyHandler completed)
    {
        showErrorDialog = true;
        Initialize (work, completed);
    }

    public ProgressDialog (ItemActionHandler work) : this (work, null)
    {
    }
    public void Dispose ()
    {
    }


    ///  <summary>
    /// <para>任意データなしでワーカースレッドを実行する。</para>
    /// </summary>
    public ProgressResult Run ()
    {
        return RunWith (null);
    }

    /// <summary>
    /// ワーカースレッドを実行する。
    /// </summary>
    /// <param name="state">
    /// ワーカースレッドに渡す任意データ。
    /// 不要な場合は <ref class="symconst">null/Nothing</ref> を指定します。
    /// </param>
    /// <returns>
    /// ワーカースレッドの実行結果。
    /// </returns>
    public ProgressResult RunWith (object state)
    {
        if (work == null)
            return ProgressResult.Failed;
        // A non-null Form means a run is already in progress; RunDialogThread clears it when its
        // form closes.
        if (Form != null)
            return ProgressResult.Failed;

        ParameterizedThreadStart start =  new  ParameterizedThreadStart (RunDialogThread);
        Thread dialogThread =  new  Thread (start);
        Thread callerThread = Thread.CurrentThread;
        try {
            errorMessage = null;
            syncLock =  new  object ();
            cancelled = false;
            // The caller thread is passed to the dialog thread, which hands it to the form.
            dialogThread.Start (callerThread);
            // Spins, yielding with Sleep(0), while the lock is still free; the first failed
            // TryEnter means the dialog thread has created the form's handle and is about to show
            // it, so Invoke on the form can work.
            while (Monitor.TryEnter (syncLock)) {
                Monitor.Exit (syncLock);
                Thread.Sleep (0);
            }
            Guard.Assert (Form != null);
            // The work runs on this calling thread, not on the form's thread, and reaches the form
            // only through the FormInvoker.
            work (new FormInvoker (Form), state);
            if (cancelled) {
                Guard.Assert (StringResourceLoader.LookupString (-622407897));
                if (completed != null)
                    completed (state);
            }
            // The form may already be gone if it closed during the work; otherwise Close is
            // marshalled to the form's own thread.
            if (Form != null)
                Form.Invoke ( (CloseFormHandler)Form.Close);
            // An error message takes priority over cancellation when the result is chosen.
            if (!String.IsNullOrEmpty (errorMessage)) {
                if (showErrorDialog)
                    MessageBox.Show (errorMessage, StringResourceLoader.LookupString (-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ProgressResult.Failed;
            }
            if (cancelled)
                return ProgressResult.Cancelled;
            return ProgressResult.Succeeded;
        }
        catch (ThreadAbortException ex) {
            // ExceptionState is the object given to Thread.Abort; ResetAbort cancels the pending
            // abort so that this method can return normally.
            String abortState = ex.ExceptionState as String;
            Thread.ResetAbort ();
            // Only an abort whose state equals this resource string counts as a cancellation and
            // runs the completed handler; any other abort reports Aborted.
            if (String.Compare (abortState, StringResourceLoader.LookupString (-622407932)) == 0) {
                if (completed != null)
                    completed (state);
                if (!String.IsNullOrEmpty (errorMessage)) {
                    if (showErrorDialog)
                        MessageBox.Show (errorMessage, StringResourceLoader.LookupString (-622460626), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return ProgressResult.Failed;
                }
                return ProgressResult.Cancelled;
            }
            else
                return ProgressResult.Aborted;
        }
    }

    public void SetWork (ItemActionHandler handler)
    {
        work = handler;
    }

    public void SetCompleted (NotifyHandler handler)
    {
        completed = handler;
    }

    public void SetAllowClose (bool allow)
    {
        allowClose = allow;
    }

    public void SetTitle (String text)
    {
        title = text;
    }

    public void SetShowProgressText (bool show)
    {
        showProgressText = show;
    }

    public void SetStyle (System.Windows.Forms.ProgressBarStyle barStyle)
    {
        style = barStyle;
    }

    public void SetBarColor (Color color)
    {
        barColor = color;
    }

    public void SetMaximum (int max)
    {
        maximum = max;
    }

    public void SetMinimum (int min)
    {
        minimum = min;
    }

    public void SetValue (int newValue)
    {
        currentValue = newValue;
    }

    public void SetHeight (int newHeight)
    {
        height = newHeight;
    }

    public void SetAutoSize (bool enabled)
    {
        autoSize = enabled;
    }

    public void SetFont (System.Drawing.Font newFont)
    {
        font = newFont;
    }

    public void SetHeading (String text)
    {
        heading = text;
    }

    public void SetMessage (String text)
    {
        message = text;
    }

    public void SetMessageFont (System.Drawing.Font newFont)
    {
        messageFont = newFont;
    }

    /// <summary>
    /// 更新間隔を設定する。10 ～ 100 の範囲外の値は無視されます。
    /// </summary>
    public void SetUpdateInterval (int interval)
    {
        if (interval >= 10 && interval <= 100)
            updateInterval = interval;
    }

    public void SetSpacing (int newSpacing)
    {
        spacing = newSpacing;
    }

    public void SetTextAlignment (System.Drawing.ContentAlignment alignment)
    {
        textAlignment = alignment;
    }

    public void SetIcon (System.Drawing.Image image)
    {
        icon = image;
    }

    public void SetShowErrorDialog (bool show)
    {
        showErrorDialog = show;
    }

    public String GetErrorMessage ()
    {
        return errorMessage;
    }

    internal void Initialize (ItemActionHandler work, NotifyHandler completed)
    {
        Form = null;
        this.work = work;
        this.completed = completed;
        title = null;
        showProgressText = true;
        style = ProgressBarStyle.Blocks;
        barColor = Color.Empty;
        maximum = 100;
        minimum = 0;
        // With maximum set to 100, the bar starts full.
        currentValue = 100;
        height = 23;
        autoSize = true;
        font = null;
        heading = StringResourceLoader.LookupString (-622407917);
        message = string.Empty;
        messageFont = null;
        // This default lies inside the 10 to 100 range that SetUpdateInterval accepts.
        updateInterval = 20;
        spacing = 3;
        textAlignment = ContentAlignment.MiddleCenter;
        icon = null;
        allowClose = true;
    }

    /// <summary>
    /// Runs on the dialog thread started by RunWith and receives the caller's Thread as its
    /// argument.
    /// </summary>
    internal void RunDialogThread (object callerState)
    {
        Thread caller = default;
        try {
            Thread thread = callerState as Thread;
            caller = thread;
            Guard.Assert (caller != null);
            Form =  new  ProgressDialog2 (this, caller);
            // The handle is made here, so the caller thread can Invoke on the form as soon as it
            // sees the lock taken.
            IntPtr handle = Form.Handle;
            // A timeout of -1 waits without limit, so this blocks until the lock is held; it stays
            // held until the form has closed.
            Monitor.TryEnter (syncLock, -1);
            Form.ShowDialog ();
        }
        finally {
            // Form is disposed and cleared before the lock is released, so RunWith can accept a
            // new run once the form has closed.
            if (Form != null) {
                Form.Dispose ();
                Form = null;
                Monitor.Exit (syncLock);
            }
        }
    }

    private delegate void CloseFormHandler ();
}
