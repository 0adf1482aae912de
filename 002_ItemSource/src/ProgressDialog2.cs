/// <summary>
/// A progress window whose layout and text come from a shared ProgressDialog settings object. The
/// constructor builds the controls: a message label always, a progress bar only when
/// showProgressText is set, and a cancel button only when autoSize is set. They are stacked in a
/// one-column table, and the window is sized from measured text. The settings object also carries
/// state back out: the cancel button sets cancelled, and errorMessage is read and written through
/// accessors. When the title is empty, the window can be dragged with the left mouse button.
/// </summary>
internal sealed class ProgressDialog2 : System.Windows.Forms.Form
{
    private readonly ProgressDialog settings;
    private readonly System.Threading.Thread workerThread;
    private System.Windows.Forms.TableLayoutPanel layoutPanel;
    private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Button cancelButton;
    private int dragStartX;
    private int dragStartY;
    private bool dragging;
    private bool abortOnClose;

    public ProgressDialog2(ProgressDialog dialogSettings, System.Threading.Thread thread)
    {
        settings = dialogSettings;
        workerThread = thread;

        InitializeComponent();
    }

    /// <summary>
    /// progressBar is null when showProgressText is off, so the value is then dropped.
    /// </summary>
    public void SetProgressValue(int value)
    {
        if (progressBar != null)
        {
            progressBar.Value = value;
        }
    }

    public void SetMessageText(string text)
    {
        if (messageLabel != null)
        {
            messageLabel.Text = text;
        }
    }

    public bool GetAbortOnClose()
    {
        return abortOnClose;
    }

    public void SetAbortOnClose(bool value)
    {
        abortOnClose = value;
    }

    public bool IsCancelled()
    {
        return settings.cancelled;
    }

    public string GetMessage()
    {
        return settings.errorMessage;
    }

    public void SetMessage(string message)
    {
        settings.errorMessage = message;
    }

    /// <summary>
    /// Example: a 200x15 label with spacing 2 becomes 200x30, and a 75x23 button gives a client
    /// size of 220 by (30+30)+(23+35)=118.
    /// </summary>
    private void InitializeComponent()
    {
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnFormClosedHandler);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDownDrag);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMoveDrag);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUpDrag);
        this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.layoutPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDownDrag);
        this.layoutPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMoveDrag);
        this.layoutPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUpDrag);
        this.layoutPanel.SuspendLayout();
        this.SuspendLayout();
        //
        // label
        //
        this.messageLabel = new System.Windows.Forms.Label();
        this.messageLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDownDrag);
        this.messageLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMoveDrag);
        this.messageLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUpDrag);
        if (settings.messageFont != null)
        {
            this.messageLabel.Font = settings.messageFont;
        }
        var labelSize = System.Windows.Forms.TextRenderer.MeasureText(new string('あ', settings.updateInterval), this.messageLabel.Font);
        labelSize.Height *= settings.spacing;
        if (settings.showProgressText || settings.autoSize)
        {
            this.messageLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        }
        else
        {
            this.messageLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
        }
        this.messageLabel.AutoEllipsis = true;
        this.messageLabel.Margin = new System.Windows.Forms.Padding(10);
        this.messageLabel.Size = labelSize;
        this.messageLabel.TextAlign = settings.textAlignment;
        if (string.IsNullOrEmpty(settings.message))
        {
            this.messageLabel.Text = string.Empty;
        }
        else
        {
            this.messageLabel.Text = settings.message;
        }
        var buttonSize = new System.Drawing.Size(0, 0);
        //
        // button
        //
        if (settings.autoSize)
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.cancelButton.Click += new System.EventHandler(OnCancelButtonClick);
            if (settings.font != null)
            {
                this.cancelButton.Font = settings.font;
            }
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cancelButton.Margin = new System.Windows.Forms.Padding(10);
            buttonSize = new System.Drawing.Size(75, 23);
            if (!string.IsNullOrEmpty(settings.heading))
            {
                buttonSize = System.Windows.Forms.TextRenderer.MeasureText(settings.heading, this.cancelButton.Font);
                buttonSize.Width += 30;
                buttonSize.Height += 12;
            }
            this.cancelButton.Size = buttonSize;
            if (string.IsNullOrEmpty(settings.heading))
            {
                this.cancelButton.Text = string.Empty;
            }
            else
            {
                this.cancelButton.Text = settings.heading;
            }
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.TabStop = false;
            this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
        }
        var barSize = new System.Drawing.Size(0, 0);
        //
        // ProgressBar
        //
        if (settings.showProgressText)
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDownDrag);
            this.progressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMoveDrag);
            this.progressBar.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUpDrag);
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Margin = new System.Windows.Forms.Padding(10);
            this.progressBar.Style = settings.style;
            if (settings.barColor != System.Drawing.Color.Empty)
            {
                this.progressBar.ForeColor = settings.barColor;
            }
            if (settings.style == System.Windows.Forms.ProgressBarStyle.Marquee)
            {
                this.progressBar.MarqueeAnimationSpeed = settings.maximum;
            }
            else
            {
                this.progressBar.Minimum = settings.minimum;
                this.progressBar.Maximum = settings.maximum;
                this.progressBar.Value = settings.minimum;
            }
            barSize = new System.Drawing.Size((labelSize.Width > buttonSize.Width) ? labelSize.Width : buttonSize.Width, settings.height);
            this.progressBar.Size = barSize;
        }

        this.layoutPanel.BackColor = System.Drawing.Color.Transparent;
        this.layoutPanel.ColumnCount = 1;
        this.layoutPanel.ColumnStyles.Clear();
        this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.layoutPanel.Controls.Clear();
        var rn = 0;
        this.layoutPanel.Controls.Add(this.messageLabel, 0, rn++);
        //
        // add control
        //
        if (settings.showProgressText)
        {
            this.layoutPanel.Controls.Add(this.progressBar, 0, rn++);
        }
        if (settings.autoSize)
        {
            this.layoutPanel.Controls.Add(this.cancelButton, 0, rn++);
        }

        this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutPanel.Margin = new System.Windows.Forms.Padding(0);
        this.layoutPanel.RowCount = rn;
        this.layoutPanel.RowStyles.Clear();
        var size = new System.Drawing.Size(((labelSize.Width > buttonSize.Width) ? labelSize.Width : buttonSize.Width) + 20, 0);
        this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, labelSize.Height + 30));
        size.Height += labelSize.Height + 30;
        if (settings.showProgressText)
        {
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, barSize.Height + 20));
            size.Height += barSize.Height + 20;
        }
        if (settings.autoSize)
        {
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, buttonSize.Height + 35));
            size.Height += buttonSize.Height + 35;
        }
        //
        // background image
        //
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        if (settings.icon != null)
        {
            this.BackgroundImage = settings.icon;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            size.Width = (size.Width > settings.icon.Width) ? size.Width : settings.icon.Width;
            size.Height = (size.Height > settings.icon.Height) ? size.Height : settings.icon.Height;
        }
        this.ClientSize = size;
        this.ControlBox = false;
        this.Controls.Clear();
        this.Controls.Add(this.layoutPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        if (string.IsNullOrEmpty(settings.title))
        {
            this.Text = string.Empty;
        }
        else
        {
            this.Text = settings.title;
        }
        this.layoutPanel.ResumeLayout(false);
        this.layoutPanel.PerformLayout();
        this.ResumeLayout(false);
        abortOnClose = settings.allowClose;
    }

    private void OnFormClosedHandler(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
    }

    private void OnMouseDownDrag(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Dragging is enabled only for a window without a title.
        if (string.IsNullOrEmpty(settings.title))
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                dragging = true;
                dragStartX = e.X;
                dragStartY = e.Y;
            }
        }
    }

    private void OnMouseMoveDrag(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (dragging)
        {
            this.Left += e.X - dragStartX;
            this.Top += e.Y - dragStartY;
        }
    }

    private void OnMouseUpDrag(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        dragging = false;
    }

    private void OnCancelButtonClick(object sender, System.EventArgs e)
    {
        // cancelled is set before any abort, so IsCancelled reports true afterwards.
        settings.cancelled = true;
        if (abortOnClose)
        {
            workerThread.Abort(StringResourceLoader.LookupString(-622407932));
        }
        Close();
    }
}
