/*
 * Arranges an editor's menu, toolbar, sidebar, status strip and strips for project pages around
 * the four docking panels of a tool strip container, with the editor host filling the content
 * area. ComputeLayout reads each strip's saved side and location from the project and sorts them
 * with CompareEntries. ApplyLayout then joins them to panels and positions them, and SaveLayout
 * writes the current sides and locations back. RefreshToolStrips and RemoveHiddenStrips redo part
 * of the layout after the project changes. Panel size events and strip layout events pass the
 * panel's free extent to the toolbar, sidebar and status controls, and several steps take a
 * different path under Mono.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// The container owns the four fixed strips and the list of page strip hosts. The project reached
/// through the host is where every side and location is read from and saved to.
/// </summary>
internal sealed class ToolStripLayoutContainer : ToolStripContainer {
    /// <summary>
    /// One strip to place: the side it docks on, where it sits within that panel, and a priority
    /// used only to break ties between strips saved at the same side and location.
    /// </summary>
    struct StripLayoutEntry {
        public Point Location;
        public Project.ViewAnchor DockSide;
        public ToolStrip Strip;
        /// <summary>
        /// The menu uses 1, the toolbar 2, the sidebar 3 and the status strip 4. Page strips count
        /// up from 10 in the order their hosts are listed.
        /// </summary>
        public int Order;
        public StripLayoutEntry(Point location, Project.ViewAnchor dockSide, ToolStrip strip, int order) {
            this.Location = location; this.DockSide = dockSide; this.Strip = strip; this.Order = order;
        }
    }

    /// <summary>
    /// Supplies the menu items, the hosted controls and the project, and is itself placed in the
    /// content panel.
    /// </summary>
    EditorHost host;
    MenuStrip menuStrip;
    /// <summary>
    /// Holds one host per project page that was not floating when it was added. RefreshToolStrips
    /// keeps this list in step with the project's pages, matching them by identifier.
    /// </summary>
    List<ToolStripHost> stripHosts;
    /// <summary>
    /// Each of these three strips wraps exactly one host control in a table-layout strip, so the
    /// control can be docked like any other strip.
    /// </summary>
    ToolStrip toolbarStrip;
    ToolStrip sidebarStrip;
    ToolStrip statusStrip;

    public ToolStripLayoutContainer(EditorHost editorHost) {
        host = editorHost;
        base.Dock = DockStyle.Fill;
        host.Dock = DockStyle.Fill;
        // Strips still attached to a panel are disposed along with the container's controls;
        // OnDisposed handles the strips that were detached.
        base.Disposed += OnDisposed;

        // The container, all four panels and the three wrapper strips each get a font built from
        // the same looked-up family name at 9 points with character set 128, so the docked strips
        // share one look.
        base.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        base.TopToolStripPanel.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        base.LeftToolStripPanel.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        base.RightToolStripPanel.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        base.BottomToolStripPanel.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        base.TopToolStripPanel.BackColor = SystemColors.Control;
        base.LeftToolStripPanel.BackColor = SystemColors.Control;
        base.RightToolStripPanel.BackColor = SystemColors.Control;
        base.BottomToolStripPanel.BackColor = SystemColors.Control;

        // The host is added before any strip is joined, so it fills whatever space the panels
        // leave.
        base.ContentPanel.Controls.Add(host);
        // Mono sizes an auto-sized side panel to a single row of strips; its own layout then fits
        // the panel to all its rows.
        if (Type.GetType("Mono.Runtime") != null) {
            base.TopToolStripPanel.AutoSize = false;
            base.BottomToolStripPanel.AutoSize = false;
            base.LeftToolStripPanel.AutoSize = false;
            base.RightToolStripPanel.AutoSize = false;
        }

        // These handlers pass panel sizes on to the hosted controls; the note above
        // OnLeftPanelSizeChanged says which panel feeds which control.
        base.LeftToolStripPanel.SizeChanged += OnLeftPanelSizeChanged;
        base.RightToolStripPanel.SizeChanged += OnRightPanelSizeChanged;
        base.TopToolStripPanel.SizeChanged += OnTopPanelSizeChanged;
        base.BottomToolStripPanel.SizeChanged += OnBottomPanelSizeChanged;

        menuStrip = new MenuStrip();
        // With overflow on, menu items that do not fit the strip's length move into its overflow
        // button instead of being cut off.
        menuStrip.CanOverflow = true;
        menuStrip.GripStyle = ToolStripGripStyle.Visible;

        stripHosts = new List<ToolStripHost>();

        toolbarStrip = new ToolStrip();
        sidebarStrip = new ToolStrip();
        statusStrip = new ToolStrip();

        toolbarStrip.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        sidebarStrip.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        statusStrip.Font = new Font(StringResourceLoader.LookupString(-622430585), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        // The five menu items come from the host and show on the strip in the order they are added
        // here.
        menuStrip.Items.Add(host.FileMenuItem);
        menuStrip.Items.Add(host.EditMenuItem);
        menuStrip.Items.Add(host.ViewMenuItem);
        menuStrip.Items.Add(host.ToolMenuItem);
        menuStrip.Items.Add(host.HelpMenuItem);

        // Pages whose mode carries the Floating flag get no docked strip host. Hosts and pages
        // stay linked only through matching identifiers.
        foreach (Project.Page page in host.GetProject().Pages) {
            if ((page.PageMode & Project.ViewAnchor.Floating) != 0) {
                continue;
            }
            ToolStripHost stripHost = new ToolStripHost(page.Id);
            stripHosts.Add(stripHost);
        }

        // The saved toolbar width is restored before the control is put on its strip; SaveLayout
        // reads it back with GetHostWidth.
        host.ToolbarControl.SetHostWidth(host.GetProject().ToolbarWidth);

        toolbarStrip.LayoutStyle = ToolStripLayoutStyle.Table;
        toolbarStrip.AutoSize = true;
        toolbarStrip.Items.Add(host.ToolbarControl);
        // Both side panels are passed here, which matches the rule that only left and right panel
        // sizes reach the toolbar.
        host.cqy.SetLeftPanel(base.LeftToolStripPanel);
        host.cqy.SetRightPanel(base.RightToolStripPanel);
        // Each layout pass of the strip re-derives the toolbar's size from the panel it sits in.
        toolbarStrip.Layout += OnToolbarLayout;

        sidebarStrip.LayoutStyle = ToolStripLayoutStyle.Table;
        sidebarStrip.AutoSize = true;
        sidebarStrip.Items.Add(host.cqi);
        // The sidebar and status helpers get the top and bottom panels, the sides whose size
        // changes they react to.
        host.SidebarDockHelper.SetTopPanel(base.TopToolStripPanel);
        host.SidebarDockHelper.SetBottomPanel(base.BottomToolStripPanel);
        sidebarStrip.Layout += OnSidebarLayout;

        statusStrip.LayoutStyle = ToolStripLayoutStyle.Table;
        statusStrip.AutoSize = true;
        statusStrip.Items.Add(host.StatusControl);
        host.StatusDockHelper.SetTopPanel(base.TopToolStripPanel);
        host.StatusDockHelper.SetBottomPanel(base.BottomToolStripPanel);
        statusStrip.Layout += OnStatusLayout;
        // Mono leaves an auto-sized strip at its old size when its host item is resized, and the
        // item then falls into the overflow; the strip is fitted to its items after each layout.
        if (Type.GetType("Mono.Runtime") != null) {
            toolbarStrip.Layout += OnHostStripLayout;
            sidebarStrip.Layout += OnHostStripLayout;
            statusStrip.Layout += OnHostStripLayout;
        }
    }

    /// <summary>
    /// Builds a fresh layout from the project's saved state. Page strips are created here through
    /// BuildToolStrip, so this relies on the constructor having filled stripHosts.
    /// </summary>
    public void ComputeLayout() {
        // Ten is only an initial capacity for the menu, the three fixed strips and a few pages;
        // the list grows past it.
        List<StripLayoutEntry> entries = new List<StripLayoutEntry>(10);
        Nullable<Project.ViewAnchor> mode;

        entries.Add(new StripLayoutEntry(host.GetProject().ViewLocation, host.GetProject().ViewMode, menuStrip, 1));
        Int32 order = 10;
        // Each host is matched to its page with a linear scan by identifier. A host whose page no
        // longer exists, or whose page mode is not exactly one of the four sides, gets no entry,
        // and no strip is built for it.
        foreach (ToolStripHost stripHost in stripHosts) {
            Project.Page page = null;
            foreach (Project.Page candidate in host.GetProject().Pages) {
                if (stripHost.Identifier.CompareTo(candidate.Id) == 0) {
                    page = candidate; break;
                }
            }
            if (page == null) { continue; }
            mode = page.PageMode;
            if (mode != Project.ViewAnchor.Top && mode != Project.ViewAnchor.Right && mode != Project.ViewAnchor.Left && mode != Project.ViewAnchor.Bottom) { continue; }

            // BuildToolStrip creates the page's strip, and order++ gives each page a distinct
            // tie-break priority starting at 10.
            entries.Add(new StripLayoutEntry(page.Position, page.PageMode, stripHost.BuildToolStrip(host), order++));
        }
        entries.Add(new StripLayoutEntry(host.GetProject().ToolbarLocation, host.GetProject().ToolbarMode, toolbarStrip, 2));
        entries.Add(new StripLayoutEntry(host.GetProject().SidebarLocation, host.GetProject().SidebarMode, sidebarStrip, 3));
        entries.Add(new StripLayoutEntry(host.GetProject().StatusLocation, host.GetProject().StatusMode, statusStrip, 4));

        // After sorting, entries are grouped by side and, within each side, ordered by row and
        // then along the row.
        entries.Sort(CompareEntries);

        ApplyLayout(entries);
    }

    /// <summary>
    /// Copies the live docking state back into the project. The menu's location is always stored,
    /// but its mode is stored only when it is docked, so a floating menu keeps its last docked
    /// side.
    /// </summary>
    public void SaveLayout() {
        Project.ViewAnchor side;
        host.GetProject().ViewLocation = menuStrip.Location;
        side = GetDockSide(menuStrip);
        if (side != Project.ViewAnchor.Floating) { host.GetProject().ViewMode = side; }

        foreach (ToolStripHost stripHost in stripHosts) {
            Project.Page page = null;
            foreach (Project.Page candidate in host.GetProject().Pages) {
                if (stripHost.Identifier.CompareTo(candidate.Id) == 0) {
                    page = candidate; break;
                }
            }

            if (page != null) {
                // A page whose host has no strip is marked Hidden. Otherwise the page takes the
                // strip's location and side, and the side is Floating if the strip sits in no
                // panel.
                ToolStrip toolStrip = stripHost.GetToolStrip();
                if (toolStrip == null) {
                    page.PageMode = Project.ViewAnchor.Hidden;
                } else {
                    page.Position = toolStrip.Location;
                    page.PageMode = GetDockSide(toolStrip);
                }
            }
        }
        // The three fixed strips store nothing when undocked, so their last docked side and
        // location survive. The toolbar also stores its control's width.
        side = GetDockSide(toolbarStrip);
        if (side != Project.ViewAnchor.Floating) {
            host.GetProject().ToolbarLocation = toolbarStrip.Location;
            host.GetProject().ToolbarMode = side;
            host.GetProject().ToolbarWidth = host.ToolbarControl.GetHostWidth();
        }
        side = GetDockSide(sidebarStrip);
        if (side != Project.ViewAnchor.Floating) {
            host.GetProject().SidebarLocation = sidebarStrip.Location;
            host.GetProject().SidebarMode = side;
        }
        side = GetDockSide(statusStrip);
        if (side != Project.ViewAnchor.Floating) {
            host.GetProject().StatusLocation = statusStrip.Location;
            host.GetProject().StatusMode = side;
        }
    }

    /// <summary>
    /// Maps a strip to the panel that is its direct parent; a null parent or any other container
    /// yields Floating.
    /// </summary>
    private Project.ViewAnchor GetDockSide(ToolStrip strip) {
        if (strip.Parent == base.TopToolStripPanel) { return Project.ViewAnchor.Top; }
        else if (strip.Parent == base.LeftToolStripPanel) { return Project.ViewAnchor.Left; }
        else if (strip.Parent == base.RightToolStripPanel) { return Project.ViewAnchor.Right; }
        else if (strip.Parent == base.BottomToolStripPanel) { return Project.ViewAnchor.Bottom; }
        return Project.ViewAnchor.Floating;
    }

    /// <summary>
    /// Orders strips for ApplyLayout. Strips on different sides compare by the numeric difference
    /// of their enum values, so all strips of one side form one run. Two floating-flagged entries
    /// on the same side compare as equal.
    /// </summary>
    private int CompareEntries(ToolStripLayoutContainer.StripLayoutEntry a, ToolStripLayoutContainer.StripLayoutEntry b) {
        if (a.DockSide != b.DockSide) {
            return a.DockSide - b.DockSide;
        }
        /* ドッキングされていない */
        if ((a.DockSide & Project.ViewAnchor.Floating) != 0) { return 0; }

        // When two strips share a spot, the higher Order sorts first. For example, toolbar (2) and
        // menu (1) both saved at (0,0) on top give 1 - 2 = -1, so the toolbar comes before the
        // menu.
        if (a.Location == b.Location) { return b.Order - a.Order; }
        // Top and bottom panels stack their rows vertically, so Y picks the row and X the place
        // within it: (100,0) sorts before (0,25) because 0 < 25. Side panels swap the two axes.
        if (a.DockSide == Project.ViewAnchor.Top || a.DockSide == Project.ViewAnchor.Bottom) {
            if (a.Location.Y != b.Location.Y) { return a.Location.Y - b.Location.Y; }
            return a.Location.X - b.Location.X;
        } else {
            if (a.Location.X != b.Location.X) { return a.Location.X - b.Location.X; }
            return a.Location.Y - b.Location.Y;
        }
        } // * int CompareEntries(StripLayoutEntry a, StripLayoutEntry b)

        /// <summary>
        /// Entries whose side is not one of the four, such as Hidden or floating ones, are neither
        /// joined nor moved.
        /// </summary>
        private void ApplyLayout(List<StripLayoutEntry> entries) {
            // The loop walks backwards, so the last sorted entry is joined first, and every
            // strip's tab index equals its sorted position.
            for (Int32 index = entries.Count - 1; index >= 0; index--) {
                ToolStripLayoutContainer.StripLayoutEntry entry = entries[index];
                // Mono puts a panel's strips into rows by tab index rather than by join order.
                entry.Strip.TabIndex = index;
                switch (entry.DockSide) {
                case Project.ViewAnchor.Top:
                    base.TopToolStripPanel.Join(entry.Strip); break;
                case Project.ViewAnchor.Left:
                    base.LeftToolStripPanel.Join(entry.Strip); break;
                case Project.ViewAnchor.Right:
                    base.RightToolStripPanel.Join(entry.Strip); break;
                case Project.ViewAnchor.Bottom:
                    base.BottomToolStripPanel.Join(entry.Strip); break;
                }
            }
            // Locations are set only after every strip has joined, in sorted order, so each move
            // happens with all of the panel's strips already present.
            foreach (var item in entries) {
                switch (item.DockSide) {
                case Project.ViewAnchor.Top:
                case Project.ViewAnchor.Left:
                case Project.ViewAnchor.Right:
                case Project.ViewAnchor.Bottom:
                    item.Strip.Location = item.Location; break;
                }
            }
            // Mono moves a strip in a side panel to the location given as is, even over the strips of
            // another row; a strip outside its own row goes to the start of that row.
            if (Type.GetType("Mono.Runtime") != null) {
                foreach (var item in entries) {
                    // Strips that ended up without a panel parent are skipped.
                    ToolStripPanel panel = item.Strip.Parent as ToolStripPanel;
                    if (panel == null) { continue; }
                    foreach (ToolStripPanelRow row in panel.Rows) {
                        // A strip belongs to a row when the row's control array holds it; the
                        // check compares the strip's location against that row's bounds.
                        if (Array.IndexOf(row.Controls, item.Strip) >= 0 && !row.Bounds.Contains(item.Strip.Location)) { item.Strip.Location = row.Bounds.Location; }
                    }
                }
            }
        } // * void ApplyLayout(List<StripLayoutEntry> entries)

        /// <summary>
        /// Brings page strips in line with the project after pages are added, removed or change
        /// mode, without moving the fixed strips.
        /// </summary>
        public void RefreshToolStrips() {
            // The first pass gathers hosts whose page is gone or now carries the Floating flag.
            // They are removed from stripHosts only afterwards, because a list cannot change while
            // it is being enumerated.
            List<ToolStripHost> list = new List<ToolStripHost>();
            foreach (ToolStripHost stripHost in stripHosts) {
                Project.Page match = null;
                foreach (Project.Page candidate in host.GetProject().Pages) {
                    if (stripHost.Identifier.CompareTo(candidate.Id) == 0) {
                        match = candidate; break;
                    }
                }
                if (match == null || (match.PageMode & Project.ViewAnchor.Floating) != 0) {
                    list.Add(stripHost);
                }
            }
            foreach (var removed in list) {
                if (removed.GetToolStrip().Parent == base.TopToolStripPanel ||
                    removed.GetToolStrip().Parent == base.LeftToolStripPanel ||
                    removed.GetToolStrip().Parent == base.RightToolStripPanel ||
                    removed.GetToolStrip().Parent == base.BottomToolStripPanel
                ) {
                    // Only a strip docked in one of the four panels is detached from it; the host
                    // is then dropped from the list and disposed.
                    removed.GetToolStrip().Parent.Controls.Remove(removed.GetToolStrip());
                }
                stripHosts.Remove(removed);
                removed.Dispose();
            }

            List<StripLayoutEntry> entries = new List<StripLayoutEntry>(10);
            Int32 order = 10;
            // In the second pass, a page with no host gets a new host and strip and is laid out. A
            // page whose saved mode differs from its strip's current side has its strip rebuilt
            // and laid out again. Any other page only has its strip rebuilt in place, keeping its
            // position.
            foreach (Project.Page page in host.GetProject().Pages) {
                if ((page.PageMode & Project.ViewAnchor.Floating) != 0) { continue; }
                ToolStripHost stripHost = null;
                foreach (ToolStripHost existing in stripHosts) {
                    if (page.Id.CompareTo(existing.Identifier) == 0) { stripHost = existing; break; }
                }
                if (stripHost == null) {
                    stripHost = new ToolStripHost(page.Id);
                    stripHosts.Add(stripHost);
                    entries.Add(new StripLayoutEntry(page.Position, page.PageMode, stripHost.BuildToolStrip(host), order++));

                } else if (page.PageMode != GetDockSide(stripHost.GetToolStrip())) {
                    entries.Add(new StripLayoutEntry(page.Position, page.PageMode, stripHost.BuildToolStrip(host), order++));
                } else {
                    stripHost.BuildToolStrip(host);
                }
            }
            entries.Sort(CompareEntries);

            // ApplyLayout receives only the new or moved page strips, so strips already in place
            // keep their panel and location.
            ApplyLayout(entries);
        } // * void RefreshToolStrips()

        /// <summary>
        /// Lays out the four fixed strips again. Any strip whose saved mode carries the Floating
        /// flag is first detached from its panel, and the rest are rejoined and placed from the
        /// saved state. Page strips are not touched.
        /// </summary>
        public void RemoveHiddenStrips() {
            List<StripLayoutEntry> entries = new List<StripLayoutEntry>();
            entries.Add(new ToolStripLayoutContainer.StripLayoutEntry(host.GetProject().ViewLocation, host.GetProject().ViewMode, menuStrip, 1));
            entries.Add(new ToolStripLayoutContainer.StripLayoutEntry(host.GetProject().ToolbarLocation, host.GetProject().ToolbarMode, toolbarStrip, 2));
            entries.Add(new ToolStripLayoutContainer.StripLayoutEntry(host.GetProject().SidebarLocation, host.GetProject().SidebarMode, sidebarStrip, 3));
            entries.Add(new ToolStripLayoutContainer.StripLayoutEntry(host.GetProject().StatusLocation, host.GetProject().StatusMode, statusStrip, 4));
            entries.Sort(CompareEntries);

            foreach (ToolStripLayoutContainer.StripLayoutEntry entry in entries) {
                // Only floating-flagged entries are acted on in this loop; docked ones are handled
                // by ApplyLayout below.
                if ((entry.DockSide & Project.ViewAnchor.Floating) == 0) { continue; }
                if (entry.Strip.Parent == base.TopToolStripPanel ||
                    entry.Strip.Parent == base.LeftToolStripPanel ||
                    entry.Strip.Parent == base.RightToolStripPanel ||
                    entry.Strip.Parent == base.BottomToolStripPanel
                ) {
                    entry.Strip.Parent.Controls.Remove(entry.Strip);
                }
            }
            ApplyLayout(entries);
        } // * void RemoveHiddenStrips()

        public MenuStrip GetMenuStrip() { return menuStrip; }

        /// <summary>
        /// A panel 10 pixels or less across counts as collapsed and passes nothing on. Otherwise
        /// the toolbar gets the panel height minus the strip's top offset, for example 400 - 3 =
        /// 397.
        /// </summary>
        private void ResizeToolbar(ToolStripPanel panel) {
        if (panel.Height <= 10) { return; }
        host.ToolbarControl.ScheduleResize(panel.Height - toolbarStrip.Top);
    }
    /// <summary>
    /// The sidebar and status strip sit in the top or bottom panel, so they take the panel width
    /// minus their left offset instead.
    /// </summary>
    private void ResizeSidebar(ToolStripPanel panel) {
        if (panel.Width <= 10) { return; }
        host.cqi.SetDeferredWidth(panel.Width - sidebarStrip.Left);
    }
    private void ResizeStatus(ToolStripPanel panel) {
        if (panel.Width <= 10) { return; }
        host.StatusControl.ScheduleResize(panel.Width - statusStrip.Left);
    }

    /// <summary>
    /// Only strips with no parent are disposed here, since a strip in a panel is disposed with the
    /// panel's controls. Each strip disposed here has its field set to null.
    /// </summary>
    private void OnDisposed(Object sender, EventArgs e) {
        if (menuStrip.Parent == null && !menuStrip.IsDisposed) { menuStrip.Dispose(); menuStrip = null; }
        if (toolbarStrip.Parent == null && !toolbarStrip.IsDisposed) { toolbarStrip.Dispose(); toolbarStrip = null; }
        if (sidebarStrip.Parent == null && !sidebarStrip.IsDisposed) { sidebarStrip.Dispose(); sidebarStrip = null; }
        if (statusStrip.Parent == null && !statusStrip.IsDisposed) { statusStrip.Dispose(); statusStrip = null; }
    }

    /// <summary>
    /// Panel resizes reach the toolbar only through the left and right panels, and the sidebar and
    /// the status strip only through the top and bottom panels.
    /// </summary>
    private void OnLeftPanelSizeChanged(Object sender, EventArgs e) {
        // The toolbar's own parent decides which panel matters, so a resize of a panel that does
        // not hold the toolbar is ignored.
        if (LeftToolStripPanel.Equals(toolbarStrip.Parent)) {
            ResizeToolbar(base.LeftToolStripPanel);
        }
    }
    private void OnRightPanelSizeChanged(Object sender, EventArgs e) {
        if (RightToolStripPanel.Equals(toolbarStrip.Parent)) {
            ResizeToolbar(base.RightToolStripPanel);
        }
    }
    /// <summary>
    /// The sidebar and the status strip may share the top panel, so both checks run and each
    /// control is resized independently.
    /// </summary>
    private void OnTopPanelSizeChanged(Object sender, EventArgs e) {
        if (TopToolStripPanel.Equals(sidebarStrip.Parent)) {
            ResizeSidebar(base.TopToolStripPanel);
        }
        if (TopToolStripPanel.Equals(statusStrip.Parent)) { ResizeStatus(base.TopToolStripPanel); }
    }
    private void OnBottomPanelSizeChanged(Object sender, EventArgs e) {
        if (BottomToolStripPanel.Equals(sidebarStrip.Parent)) {
            ResizeSidebar(base.BottomToolStripPanel);
        }
        if (BottomToolStripPanel.Equals(statusStrip.Parent)) { ResizeStatus(base.BottomToolStripPanel); }
    }

    /// <summary>
    /// Runs whenever the toolbar strip lays out; a strip has only one parent, so at most one resize
    /// happens.
    /// </summary>
    private void OnToolbarLayout(Object sender, LayoutEventArgs e) {
        if (LeftToolStripPanel.Equals(toolbarStrip.Parent)) {
            ResizeToolbar(base.LeftToolStripPanel);
            return;
        }
        if (RightToolStripPanel.Equals(toolbarStrip.Parent)) {
            ResizeToolbar(base.RightToolStripPanel);
        }
    }
    private void OnSidebarLayout(Object sender, LayoutEventArgs e) {
        if (TopToolStripPanel.Equals(sidebarStrip.Parent)) {
            ResizeSidebar(base.TopToolStripPanel);
            return;
        }
        if (BottomToolStripPanel.Equals(sidebarStrip.Parent)) {
            ResizeSidebar(base.BottomToolStripPanel);
        }
    }
    /// <summary>
    /// Attached only under Mono, to each of the three wrapper strips. Passing an empty proposed
    /// size asks for the size the strip's items need.
    /// </summary>
    private void OnHostStripLayout(Object sender, LayoutEventArgs e) {
        ToolStrip strip = (ToolStrip)sender;
        strip.Size = strip.GetPreferredSize(Size.Empty);
    }
    /// <summary>
    /// Follows the same pattern as OnSidebarLayout, for the status control.
    /// </summary>
    private void OnStatusLayout(Object sender, LayoutEventArgs e) {
        if (TopToolStripPanel.Equals(statusStrip.Parent)) {
            ResizeStatus(base.TopToolStripPanel);
            return;
        }
        if (BottomToolStripPanel.Equals(statusStrip.Parent)) {
            ResizeStatus(base.BottomToolStripPanel);
        }
    }

} // * sealed class ToolStripLayoutContainer
