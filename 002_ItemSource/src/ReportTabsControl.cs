/*
 * A user control that shows collected report data in two sets of bottom-aligned tabs, switched by
 * an owner-drawn vertical tab strip on the left. Initialize must run first because every other
 * step reads the dialog, host or settings it stores. RunWithProgress runs CollectData under a
 * progress dialog. CollectData reads the label arrays and fills records and alerts through the
 * dialog's settings model, then rebuilds every page through BuildTabs. Painting and window
 * messages are passed on to the view on the selected page of whichever side tab is active. The
 * getters return the same list and array instances that the grid views were built with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class ReportTabsControl : UserControl
{
    SheetSettings settings;
    StyleConfig styleConfig;
    EditorHost host;
    PropertiesDialog dialog;
    /// <summary>
    /// Filled in place by CollectData, and passed by reference to each TallyGridControl.
    /// </summary>
    List<DetailRow> records = new List<DetailRow>();
    /// <summary>
    /// Filled in place by CollectData, and passed by reference to each CategoryGridControl.
    /// </summary>
    List<ReportColumn> alerts = new List<ReportColumn>();
    /// <summary>
    /// Set through the out parameter of CollectItems; read by ShowLimitWarning.
    /// </summary>
    bool isOverLimit = false;
    string[] firstLabels;
    string[] secondLabels;

    private IContainer components;
    private TabControl primaryTabs;
    private TabPage primaryPage1;
    private TabPage primaryPage2;
    private TabPage primaryPage3;
    private TabPage primaryPage4;
    private TabPage primaryPage5;
    private TabPage primaryPage6;
    private TabPage primaryPage7;
    private TabControl sideTabs;
    private TabPage primarySideTab;
    private TabPage secondarySideTab;
    private TabControl secondaryTabs;
    private TabPage secondaryPage1;
    private TabPage secondaryPage2;
    private TabPage secondaryPage3;
    private TabPage secondaryPage4;

    public ReportTabsControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Must be called before RunWithProgress, BuildTabs or PaintActivePage, which dereference
    /// dialog, settings and styleConfig.
    /// </summary>
    internal void Initialize(EditorHost editorHost, PropertiesDialog propertiesDialog, SheetSettings sheetSettings)
    {
        host = editorHost;
        dialog = propertiesDialog;
        styleConfig = host.GetStyleConfig();
        settings = sheetSettings;
    }

    internal void ApplyChanges()
    {
        settings.SaveConfig(true);
    }

    internal void ClearPending()
    {
    }

    /// <summary>
    /// Only the first child of each page is refreshed, and only when it implements IControlWindow;
    /// empty pages are skipped.
    /// </summary>
    internal void RefreshPages()
    {
        foreach (TabPage page in this.primaryTabs.Controls)
        {
            if (page.Controls.Count > 0)
            {
                IControlWindow view = page.Controls[0] as IControlWindow;
                if (view != null)
                {
                    view.RefreshView();
                }
            }
        }
        foreach (TabPage page in this.secondaryTabs.Controls)
        {
            if (page.Controls.Count > 0)
            {
                IControlWindow view = page.Controls[0] as IControlWindow;
                if (view != null)
                {
                    view.RefreshView();
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the dialog was not cancelled and at least one record or alert was
    /// collected. An empty result shows an information message and returns false.
    /// </summary>
    internal bool RunWithProgress()
    {
        ProgressDialog progress = new ProgressDialog(new ItemActionHandler(CollectData));
        progress.SetStyle(ProgressBarStyle.Marquee);
        progress.SetHeight(10);
        if (progress.Run() != ProgressResult.Cancelled)
        {
            if (records.Count == 0 && alerts.Count == 0)
            {
                string message = StringResourceLoader.LookupString(-622415095);
                MessageBox.Show(message, StringResourceLoader.LookupString(-622450618), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        return false;
    }

    internal void ShowLimitWarning()
    {
        if (isOverLimit)
        {
            // 30 is passed as the format argument of the looked-up message. When the limit was
            // exceeded, the method returns here and AccessCheck.Verify is not called.
            string message = string.Format(StringResourceLoader.LookupString(-622415034), 30);
            MessageBox.Show(message, StringResourceLoader.LookupString(-622444922), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        AccessCheck.Verify();
    }

    public List<DetailRow> GetRecords()
    {
        return records;
    }

    public List<ReportColumn> GetAlerts()
    {
        return alerts;
    }

    public string[] GetFirstLabels()
    {
        return firstLabels;
    }

    public string[] GetSecondLabels()
    {
        return secondLabels;
    }

    /// <summary>
    /// Runs as the progress dialog's action, so it sets the dialog message first and replaces every
    /// collected list and page on each call.
    /// </summary>
    void CollectData(FormInvoker invoker, object state)
    {
        invoker.MessageText = StringResourceLoader.LookupString(-622426821);
        records.Clear();
        alerts.Clear();
        int tallyMode = dialog.settingsModel.Options.RowCount;
        int count = 0;
        // Counts the leading run of true flags, at most 10, and the first false flag ends it; for
        // example, flags true, true, false, true give 2 labels.
        for (; count < 10 && dialog.settingsModel.Options.titleHasValue[count]; count++)
        {
        }
        firstLabels = new string[count];
        for (int i = 0; i < count; i++)
        {
            firstLabels[i] = dialog.settingsModel.Options.titleTexts[i];
        }
        count = 0;
        for (; count < 10 && dialog.settingsModel.Options.subtitleHasValue[count]; count++)
        {
        }
        secondLabels = new string[count];
        for (int i = 0; i < count; i++)
        {
            secondLabels[i] = dialog.settingsModel.Options.subtitleTexts[i];
        }
        // Fills records and alerts and sets isOverLimit, using the RowCount option as the tally
        // mode.
        dialog.settingsModel.CollectItems(dialog.settingsModel.Options, out isOverLimit, records, alerts, tallyMode);
        // Clearing both tab sets leaves BuildTabs no old pages to reuse, so it creates a fresh
        // view for every table.
        primaryTabs.Controls.Clear();
        secondaryTabs.Controls.Clear();
        // Raising IsLoaded and IsStale makes BuildTabs rebuild both tab sets. They are reset
        // afterward so that later BuildTabs calls rebuild only what the settings themselves flag.
        settings.IsLoaded = true;
        settings.IsStale = true;
        BuildTabs();
        settings.IsLoaded = false;
        settings.IsStale = false;
    }

    /// <summary>
    /// Returns true whatever force is.
    /// </summary>
    internal bool CanRefresh(bool force)
    {
        return true;
    }

    /// <summary>
    /// Side tab 0 routes to the primary tab set and side tab 1 to the secondary. The temporary
    /// Graphics is disposed after the view paints.
    /// </summary>
    internal void PaintActivePage()
    {
        if (sideTabs.SelectedIndex == 0)
        {
            var page = primaryTabs.SelectedTab;
            if (page != null && page.Controls.Count > 0)
            {
                var view = page.Controls[0] as IControlWindow;
                if (view != null)
                {
                    using (var graphics = this.CreateGraphics())
                    {
                        view.PaintContent(graphics, styleConfig);
                    }
                }
            }
        }
        if (sideTabs.SelectedIndex == 1)
        {
            var page = secondaryTabs.SelectedTab;
            if (page != null && page.Controls.Count > 0)
            {
                var view = page.Controls[0] as IControlWindow;
                if (view != null)
                {
                    using (var graphics = this.CreateGraphics())
                    {
                        view.PaintContent(graphics, styleConfig);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same routing as PaintActivePage. The message is passed by ref, so the view's
    /// changes reach the caller.
    /// </summary>
    internal void ForwardMessage(ref Message message)
    {
        if (sideTabs.SelectedIndex == 0)
        {
            var page = primaryTabs.SelectedTab;
            if (page != null)
            {
                if (page.Controls.Count > 0)
                {
                    var view = page.Controls[0] as IControlWindow;
                    if (view != null)
                    {
                        view.ProcessMessage(ref message);
                    }
                }
            }
        }
        if (sideTabs.SelectedIndex == 1)
        {
            var page = secondaryTabs.SelectedTab;
            if (page != null)
            {
                if (page.Controls.Count > 0)
                {
                    var view = page.Controls[0] as IControlWindow;
                    if (view != null)
                    {
                        view.ProcessMessage(ref message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Owner-drawn handler for the left-aligned side tabs. It fills the tab bounds with the page's
    /// BackColor and draws the page text vertically, centred both ways; LineLimit leaves out any
    /// line that would be only partly visible.
    /// </summary>
    void DrawSideTab(object sender, DrawItemEventArgs e)
    {
        var tabControl = ((TabControl)sender);
        var page = tabControl.TabPages[e.Index];
        string text = page.Text;
        var format = new StringFormat();
        format.FormatFlags = StringFormatFlags.DirectionVertical;
        format.LineAlignment = StringAlignment.Center;
        format.Alignment = StringAlignment.Center;
        format.FormatFlags |= StringFormatFlags.LineLimit;
        var backBrush = new SolidBrush(page.BackColor);
        e.Graphics.FillRectangle(backBrush, e.Bounds);
        backBrush.Dispose();
        var foreBrush = new SolidBrush(page.ForeColor);
        e.Graphics.DrawString(text, page.Font, foreBrush, e.Bounds, format);
        foreBrush.Dispose();
    }

    /// <summary>
    /// Primary pages are rebuilt when IsLoaded or IsModified is set, and secondary pages only when
    /// IsStale is set. Tables whose Kind is eなし get no page, and index counts only the tables that
    /// do get one.
    /// </summary>
    public void BuildTabs()
    {
        int tallyMode = dialog.settingsModel.Options.RowCount;
        if (settings.IsLoaded || settings.IsModified)
        {
            // The current pages are kept before clearing so that views already built for a table
            // can be moved back instead of recreated.
            var oldPages = new TabPage[primaryTabs.Controls.Count];
            int i;
            for (i = 0; i < oldPages.Length; i++)
            {
                oldPages[i] = primaryTabs.Controls[i] as TabPage;
            }
            primaryTabs.Controls.Clear();
            int index = -1;
            foreach (SheetSettings.SummaryTable table in settings.PrimaryTables)
            {
                if (table.Kind == SheetSettings.SummaryTable.ColumnKind.eなし)
                {
                    continue;
                }
                index++;
                // Reuse is skipped for an e拾い集計表 table while IsModified is set, so that table
                // always gets a new TallyGridControl. A page that is moved back is set to null so
                // no later table can claim it.
                if (!(table.TableType == SheetSettings.SummaryTable.ELandaniaShuukeiType.e拾い集計表 && settings.IsModified))
                {
                    for (int j = 0; j < oldPages.Length; j++)
                    {
                        if (oldPages[j] != null && oldPages[j].Controls.Count > 0)
                        {
                            IControlWindow view = oldPages[j].Controls[0] as IControlWindow;
                            if (view != null && view.IsFor(table))
                            {
                                oldPages[j].Text = table.Name;
                                primaryTabs.Controls.Add(oldPages[j]);
                                oldPages[j] = null;
                                break;
                            }
                        }
                    }
                    // After a reuse, Count is index + 1, so no new page is created; for example,
                    // with index 2 a reused page makes Count 3.
                    if (primaryTabs.Controls.Count > index)
                    {
                        continue;
                    }
                }
                // Pages that were not reused are not added back. Each new page holds a single
                // TallyGridControl built from the current labels and records.
                TabPage page = new System.Windows.Forms.TabPage();
                page.Location = new System.Drawing.Point(4, 4);
                page.Padding = new System.Windows.Forms.Padding(3);
                page.TabIndex = index;
                page.Text = table.Name;
                page.UseVisualStyleBackColor = true;
                primaryTabs.Controls.Add(page);
                page.Controls.Add(new TallyGridControl(table, settings, firstLabels, records, tallyMode));
            }
        }
        if (settings.IsStale)
        {
            var oldPages = new TabPage[secondaryTabs.Controls.Count];
            int i;
            for (i = 0; i < oldPages.Length; i++)
            {
                oldPages[i] = secondaryTabs.Controls[i] as TabPage;
            }
            secondaryTabs.Controls.Clear();
            int index = -1;
            foreach (SheetSettings.SummaryTable table in settings.SecondaryTables)
            {
                if (table.Kind != SheetSettings.SummaryTable.ColumnKind.eなし)
                {
                    index++;
                    for (int j = 0; j < oldPages.Length; j++)
                    {
                        if (oldPages[j] != null && oldPages[j].Controls.Count > 0)
                        {
                            IControlWindow view = oldPages[j].Controls[0] as IControlWindow;
                            if (view != null && view.IsFor(table))
                            {
                                oldPages[j].Text = table.Name;
                                secondaryTabs.Controls.Add(oldPages[j]);
                                oldPages[j] = null;
                                break;
                            }
                        }
                    }
                    // Count <= index means no old page matched this table, so a new
                    // CategoryGridControl page is created for it.
                    if (secondaryTabs.Controls.Count <= index)
                    {
                        TabPage page = new System.Windows.Forms.TabPage();
                        page.Location = new System.Drawing.Point(4, 4);
                        page.Padding = new System.Windows.Forms.Padding(3);
                        page.TabIndex = index;
                        page.Text = table.Name;
                        page.UseVisualStyleBackColor = true;
                        secondaryTabs.Controls.Add(page);
                        page.Controls.Add(new CategoryGridControl(table, settings, secondLabels, alerts));
                    }
                }
            }
        }
        // Selects the first primary page if there is one, otherwise the first secondary page, and
        // focuses its view. This relies on every page holding at least one child control.
        if (primaryTabs.Controls.Count > 0)
        {
            sideTabs.SelectedIndex = 0;
            primaryTabs.SelectedIndex = 0;
            primaryTabs.Controls[0].Controls[0].Select();
        }
        else
        {
            if (secondaryTabs.Controls.Count > 0)
            {
                sideTabs.SelectedIndex = 1;
                secondaryTabs.SelectedIndex = 0;
                secondaryTabs.Controls[0].Controls[0].Select();
            }
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Designer layout. The fixed pages added here remain only until CollectData clears both tab
    /// sets. Names and captions come from StringResourceLoader lookups.
    /// </summary>
    void InitializeComponent()
    {
        this.primaryTabs = new System.Windows.Forms.TabControl();
        this.primaryPage1 = new System.Windows.Forms.TabPage();
        this.primaryPage2 = new System.Windows.Forms.TabPage();
        this.primaryPage3 = new System.Windows.Forms.TabPage();
        this.primaryPage4 = new System.Windows.Forms.TabPage();
        this.primaryPage5 = new System.Windows.Forms.TabPage();
        this.primaryPage6 = new System.Windows.Forms.TabPage();
        this.primaryPage7 = new System.Windows.Forms.TabPage();
        this.sideTabs = new System.Windows.Forms.TabControl();
        this.primarySideTab = new System.Windows.Forms.TabPage();
        this.secondarySideTab = new System.Windows.Forms.TabPage();
        this.secondaryTabs = new System.Windows.Forms.TabControl();
        this.secondaryPage1 = new System.Windows.Forms.TabPage();
        this.secondaryPage2 = new System.Windows.Forms.TabPage();
        this.secondaryPage3 = new System.Windows.Forms.TabPage();
        this.secondaryPage4 = new System.Windows.Forms.TabPage();
        this.primaryTabs.SuspendLayout();
        this.sideTabs.SuspendLayout();
        this.primarySideTab.SuspendLayout();
        this.secondarySideTab.SuspendLayout();
        this.secondaryTabs.SuspendLayout();
        this.SuspendLayout();
        // primaryTabs
        this.primaryTabs.Alignment = System.Windows.Forms.TabAlignment.Bottom;
        this.primaryTabs.Controls.Add(this.primaryPage1);
        this.primaryTabs.Controls.Add(this.primaryPage2);
        this.primaryTabs.Controls.Add(this.primaryPage3);
        this.primaryTabs.Controls.Add(this.primaryPage4);
        this.primaryTabs.Controls.Add(this.primaryPage5);
        this.primaryTabs.Controls.Add(this.primaryPage6);
        this.primaryTabs.Controls.Add(this.primaryPage7);
        this.primaryTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        this.primaryTabs.ItemSize = new System.Drawing.Size(93, 22);
        this.primaryTabs.Location = new System.Drawing.Point(3, 3);
        this.primaryTabs.Name = StringResourceLoader.LookupString(-622412729);
        this.primaryTabs.SelectedIndex = 0;
        this.primaryTabs.Size = new System.Drawing.Size(538, 220);
        this.primaryTabs.TabIndex = 1;
        // primaryPage1
        this.primaryPage1.Location = new System.Drawing.Point(4, 4);
        this.primaryPage1.Name = StringResourceLoader.LookupString(-622414891);
        this.primaryPage1.Padding = new System.Windows.Forms.Padding(3);
        this.primaryPage1.Size = new System.Drawing.Size(530, 190);
        this.primaryPage1.TabIndex = 0;
        this.primaryPage1.Text = StringResourceLoader.LookupString(-622416276);
        this.primaryPage1.UseVisualStyleBackColor = true;
        // primaryPage2
        this.primaryPage2.Location = new System.Drawing.Point(4, 4);
        this.primaryPage2.Name = StringResourceLoader.LookupString(-622415316);
        this.primaryPage2.Padding = new System.Windows.Forms.Padding(3);
        this.primaryPage2.Size = new System.Drawing.Size(530, 190);
        this.primaryPage2.TabIndex = 1;
        this.primaryPage2.Text = StringResourceLoader.LookupString(-622416220);
        this.primaryPage2.UseVisualStyleBackColor = true;
        // primaryPage3
        this.primaryPage3.Location = new System.Drawing.Point(4, 4);
        this.primaryPage3.Name = StringResourceLoader.LookupString(-622415353);
        this.primaryPage3.Padding = new System.Windows.Forms.Padding(3);
        this.primaryPage3.Size = new System.Drawing.Size(530, 190);
        this.primaryPage3.TabIndex = 0;
        this.primaryPage3.Text = StringResourceLoader.LookupString(-622416199);
        this.primaryPage3.UseVisualStyleBackColor = true;
        // primaryPage4
        this.primaryPage4.Location = new System.Drawing.Point(4, 4);
        this.primaryPage4.Name = StringResourceLoader.LookupString(-622415330);
        this.primaryPage4.Size = new System.Drawing.Size(530, 190);
        this.primaryPage4.TabIndex = 2;
        this.primaryPage4.Text = StringResourceLoader.LookupString(-622415239);
        this.primaryPage4.UseVisualStyleBackColor = true;
        // primaryPage5
        this.primaryPage5.Location = new System.Drawing.Point(4, 4);
        this.primaryPage5.Name = StringResourceLoader.LookupString(-622415286);
        this.primaryPage5.Size = new System.Drawing.Size(530, 190);
        this.primaryPage5.TabIndex = 3;
        this.primaryPage5.Text = StringResourceLoader.LookupString(-622415195);
        this.primaryPage5.UseVisualStyleBackColor = true;
        // primaryPage6
        this.primaryPage6.Location = new System.Drawing.Point(4, 4);
        this.primaryPage6.Name = StringResourceLoader.LookupString(-622415182);
        this.primaryPage6.Size = new System.Drawing.Size(530, 190);
        this.primaryPage6.TabIndex = 4;
        this.primaryPage6.Text = StringResourceLoader.LookupString(-622415219);
        this.primaryPage6.UseVisualStyleBackColor = true;
        // primaryPage7
        this.primaryPage7.Location = new System.Drawing.Point(4, 4);
        this.primaryPage7.Name = StringResourceLoader.LookupString(-622415206);
        this.primaryPage7.Size = new System.Drawing.Size(530, 190);
        this.primaryPage7.TabIndex = 5;
        this.primaryPage7.Text = StringResourceLoader.LookupString(-622415115);
        this.primaryPage7.UseVisualStyleBackColor = true;
        // sideTabs
        this.sideTabs.Alignment = System.Windows.Forms.TabAlignment.Left;
        this.sideTabs.Controls.Add(this.primarySideTab);
        this.sideTabs.Controls.Add(this.secondarySideTab);
        this.sideTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        this.sideTabs.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
        this.sideTabs.Location = new System.Drawing.Point(0, 0);
        this.sideTabs.Multiline = true;
        this.sideTabs.Name = StringResourceLoader.LookupString(-622412509);
        this.sideTabs.SelectedIndex = 0;
        this.sideTabs.Size = new System.Drawing.Size(570, 234);
        this.sideTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
        this.sideTabs.TabIndex = 2;
        this.sideTabs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawSideTab);
        // primarySideTab
        this.primarySideTab.Controls.Add(this.primaryTabs);
        this.primarySideTab.Location = new System.Drawing.Point(22, 4);
        this.primarySideTab.Name = StringResourceLoader.LookupString(-622412491);
        this.primarySideTab.Padding = new System.Windows.Forms.Padding(3);
        this.primarySideTab.Size = new System.Drawing.Size(544, 226);
        this.primarySideTab.TabIndex = 0;
        this.primarySideTab.Text = StringResourceLoader.LookupString(-622415166);
        this.primarySideTab.UseVisualStyleBackColor = true;
        // secondarySideTab
        this.secondarySideTab.Controls.Add(this.secondaryTabs);
        this.secondarySideTab.Location = new System.Drawing.Point(22, 4);
        this.secondarySideTab.Name = StringResourceLoader.LookupString(-622412445);
        this.secondarySideTab.Padding = new System.Windows.Forms.Padding(3);
        this.secondarySideTab.Size = new System.Drawing.Size(544, 226);
        this.secondarySideTab.TabIndex = 1;
        this.secondarySideTab.Text = StringResourceLoader.LookupString(-622458294);
        this.secondarySideTab.UseVisualStyleBackColor = true;
        // secondaryTabs
        this.secondaryTabs.Alignment = System.Windows.Forms.TabAlignment.Bottom;
        this.secondaryTabs.Controls.Add(this.secondaryPage1);
        this.secondaryTabs.Controls.Add(this.secondaryPage2);
        this.secondaryTabs.Controls.Add(this.secondaryPage3);
        this.secondaryTabs.Controls.Add(this.secondaryPage4);
        this.secondaryTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        this.secondaryTabs.ItemSize = new System.Drawing.Size(93, 22);
        this.secondaryTabs.Location = new System.Drawing.Point(3, 3);
        this.secondaryTabs.Name = StringResourceLoader.LookupString(-622414039);
        this.secondaryTabs.SelectedIndex = 0;
        this.secondaryTabs.Size = new System.Drawing.Size(538, 220);
        this.secondaryTabs.TabIndex = 2;
        // secondaryPage1
        this.secondaryPage1.Location = new System.Drawing.Point(4, 4);
        this.secondaryPage1.Name = StringResourceLoader.LookupString(-622415155);
        this.secondaryPage1.Padding = new System.Windows.Forms.Padding(3);
        this.secondaryPage1.Size = new System.Drawing.Size(530, 190);
        this.secondaryPage1.TabIndex = 0;
        this.secondaryPage1.Text = StringResourceLoader.LookupString(-622416276);
        this.secondaryPage1.UseVisualStyleBackColor = true;
        // secondaryPage2
        this.secondaryPage2.Location = new System.Drawing.Point(4, 4);
        this.secondaryPage2.Name = StringResourceLoader.LookupString(-622415578);
        this.secondaryPage2.Padding = new System.Windows.Forms.Padding(3);
        this.secondaryPage2.Size = new System.Drawing.Size(530, 190);
        this.secondaryPage2.TabIndex = 1;
        this.secondaryPage2.Text = StringResourceLoader.LookupString(-622416261);
        this.secondaryPage2.UseVisualStyleBackColor = true;
        // secondaryPage3
        this.secondaryPage3.Location = new System.Drawing.Point(4, 4);
        this.secondaryPage3.Name = StringResourceLoader.LookupString(-622415613);
        this.secondaryPage3.Size = new System.Drawing.Size(530, 190);
        this.secondaryPage3.TabIndex = 3;
        this.secondaryPage3.Text = StringResourceLoader.LookupString(-622416312);
        this.secondaryPage3.UseVisualStyleBackColor = true;
        // secondaryPage4
        this.secondaryPage4.Location = new System.Drawing.Point(4, 4);
        this.secondaryPage4.Name = StringResourceLoader.LookupString(-622415588);
        this.secondaryPage4.Size = new System.Drawing.Size(530, 190);
        this.secondaryPage4.TabIndex = 4;
        this.secondaryPage4.Text = StringResourceLoader.LookupString(-622415115);
        this.secondaryPage4.UseVisualStyleBackColor = true;
        // ReportTabsControl
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.sideTabs);
        this.Name = StringResourceLoader.LookupString(-622415495);
        this.Size = new System.Drawing.Size(570, 234);
        this.primaryTabs.ResumeLayout(false);
        this.sideTabs.ResumeLayout(false);
        this.primarySideTab.ResumeLayout(false);
        this.secondarySideTab.ResumeLayout(false);
        this.secondaryTabs.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
