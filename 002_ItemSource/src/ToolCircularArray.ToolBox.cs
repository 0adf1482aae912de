using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Toolbar host whose size changes only through the deferred setters.
/// </summary>
internal sealed class AutoSizeHost : ToolStripControlHost
{
    private ToolStripDockHost ctl_;
    private EditorHost editorHost_;
    // 処理用
    private Timer refreshTimer_;

    // set値
    private int setStatusStripWidth_;
    /// <summary>
    /// Holds the pending height from SetDeferredHeight.
    /// </summary>
    private int setworkViewWidth_;

    public AutoSizeHost(EditorHost editorHost, ToolStripDockHost ctl) : base(ctl)
    {
        ctl_ = ctl;
        editorHost_ = editorHost;

        // サイズ
        ctl_.Location = new Point(0, 0);
        ctl_.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right));
        this.Size = ctl_.Size;
        // 細かい事
        this.AutoSize = false;
        this.BackColor = SystemColors.Control;

        // 親を登録する
        ctl_.SetOwner(this);

        // タイマに登録しておく
        this.refreshTimer_ = new Timer();
        this.refreshTimer_.Tick += OnRefreshTimer;
    }
    public void SetContent(IDisplayState state)
    {
        ctl_.SetContent(state);
    }
    /// <summary>
    /// The strip lays the host out at its set size, not at the hosted panel's measured size.
    /// </summary>
    public override Size GetPreferredSize(Size constrainingSize)
    {
        return this.Size;
    }
    /// <summary>
    /// Keeps the owner strip at least as tall as the host; under Mono a horizontal strip does not
    /// grow to a hosted control by itself.
    /// </summary>
    protected override void OnOwnerChanged(EventArgs e)
    {
        base.OnOwnerChanged(e);
        if (this.Owner != null)
        {
            this.Owner.MinimumSize = new Size(0, this.Height + this.Margin.Vertical + this.Owner.Padding.Vertical);
        }
    }
    /// <summary>
    /// 幅を後からセットする
    /// </summary>
    public void SetDeferredWidth(int toolWidth)
    {
        if (this.refreshTimer_ != null)
        {
            setStatusStripWidth_ = toolWidth;
            // The new size is applied on a later timer tick, not inside the caller. Calls made
            // before that tick merge, and the last value wins.
            this.refreshTimer_.Interval = 1;
            this.refreshTimer_.Start();
        }
    }
    public void SetDeferredHeight(int toolHeight)
    {
        if (this.refreshTimer_ != null)
        {
            this.setworkViewWidth_ = toolHeight;
            this.refreshTimer_.Interval = 1;
            this.refreshTimer_.Start();
        }
    }
    private void OnRefreshTimer(object sender, EventArgs e)
    {
        this.refreshTimer_.Stop();
        // Zero means nothing is pending, and values of zero or below are never applied.
        if (setStatusStripWidth_ > 0)
        {
            ctl_.SetWidth(setStatusStripWidth_);
            this.Width = setStatusStripWidth_;
            setStatusStripWidth_ = 0;
        }
        if (setworkViewWidth_ > 0)
        {
            ctl_.SetHeight(setworkViewWidth_);
            this.Height = setworkViewWidth_;
            setworkViewWidth_ = 0;
        }
    }

}
