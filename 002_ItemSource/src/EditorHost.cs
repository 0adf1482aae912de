using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The program's presenter and the drawing's view: it owns the settings, the drawing, the view
/// transform, the commands and tools, the docked panels, and paints the drawing.
/// </summary>
internal sealed partial class EditorHost : UserControl, IRefreshable
{
	/// <summary>
	/// What changed, and so how much of the view has to be redrawn.
	/// </summary>
	internal enum ActionKind
	{
		Redraw,
		Overlay,
		Refresh,
		Full,
		TreeView,
		Canvas,
		Modify,
		app描,
		app操,
		DialogClosed,
		Finished,
		RedrawAll,
		anp,
		viz,
		Aborted,
		Active,
		Drag,
		Idle,
		Line,
		Polygon,
		Select,
		Started,
		SucceedMessageShown,
		ail,
		angleReset,
		Repaint = Overlay,
		高速再描画 = Overlay,
		Reload = Full,
		描画 = Full,
		redraw = Redraw,
	}

	/// <summary>
	/// How a shape follows a transform.
	/// </summary>
	internal enum MoveMode
	{
		Move,
		Translate,
		Equal,
		ORTHOGONAL,
		Portrait,
		Preview,
	}

	/// <summary>
	/// The canvas cursor, which also picks the cursor hub a tool waits on.
	/// </summary>
	internal enum CursorMode
	{
		Normal,
		Drag,
		Cross,
		Placing,
		ぎ,
		さ,
		け,
		き,
		Default = Normal,
	}

	/// <summary>
	/// Colour or monochrome drawing of the print pass.
	/// </summary>
	internal enum ColorMode
	{
		Color,
		Monochrome,
	}

	internal enum iu
	{
		lastOther,
	}

	/// <summary>
	/// The window settings MainForm reads: colour, size, state, title and shortcuts.
	/// </summary>
	internal sealed class ScreenInfo
	{
		private readonly EditorHost host;

		public ScreenInfo(EditorHost host)
		{
			this.host = host;
		}

		public Color Backcolor
		{
			get { return this.host.GetStyleConfig().BackgroundColor; }
		}

		public Size Size
		{
			get { return this.host.GetProject().WindowSize; }
		}

		public bool Maximize
		{
			get { return this.host.GetProject().WindowMaximized; }
		}

		public string タイトル
		{
			get { return this.host.GetProject().PrintTitle; }
		}

		public string DocumentID
		{
			get { return this.host.GetProject().GetDisplayTitle(); }
		}

		public bool DocumentIDは図面名なのか
		{
			get { return this.host.GetProject().CurrentKeyIsTitle; }
		}

		public ITransaction Find(Keys keys)
		{
			return this.host.GetProject().GetCommand(keys);
		}
	}

	private readonly MainForm owner;
	private readonly Project project;
	private readonly StyleConfig styleConfig;
	private readonly ItemSequence itemSequence;
	private readonly ViewportTransform view;
	private readonly DisposableRingBuffer history;
	private readonly ScreenInfo screenInfo;
	private readonly System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix();
	private Color lastBackColor;
	private Size lastSize;
	private bool lastMaximize;

	internal ToolStripLayoutContainer MenuGenerator;
	internal ToolStripMenuItem FileMenuItem;
	internal ToolStripMenuItem EditMenuItem;
	internal ToolStripMenuItem ViewMenuItem;
	internal ToolStripMenuItem ToolMenuItem;
	internal ToolStripMenuItem HelpMenuItem;
	internal ToolStripMenuItem mnu短縮モード;
	internal ToolStripMenuItem mnu右クリックメニュー;
	/// <summary>
	/// The recent-file items of the recent-files popup, filled by RecentFilesMenu.
	/// </summary>
	internal ToolStripMenuItem[] cmu;

	/// <summary>
	/// Raised when the window colour, state or size setting changes (not on control resizes).
	/// </summary>
	public new event EventHandler BackColorChanged;
	public event EventHandler MaximizeChanged;
	public new event EventHandler SizeChanged;

	public EditorHost(MainForm owner, string fileToOpen)
	{
		this.owner = owner;
		this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
		this.screenInfo = new ScreenInfo(this);
		this.AngleSettings = new AngleStep(this);
		this.Sound = new GroupSound(this);
		this.project = new Project(this);
		this.project.OpenDocument(true);
		this.styleConfig = new StyleConfig(this);
		// The empty drawing has no style file: the panels below read the default style set.
		this.styleConfig.LoadDefaults(true);
		this.styleConfig.FlagsChanged += this.OnStyleFlagsChanged;
		this.itemSequence = new ItemSequence(this);
		this.view = new ViewportTransform(new Size(100, 100), this.project, this.styleConfig, this.itemSequence);
		this.history = new DisposableRingBuffer(this, 100);
		this.lastBackColor = this.screenInfo.Backcolor;
		this.lastSize = this.screenInfo.Size;
		this.lastMaximize = this.screenInfo.Maximize;
		this.BackColor = SystemColors.AppWorkspace;
		this.CreatePanels();
		this.CreateCommands();
		this.CreateMenus();
		if (!string.IsNullOrEmpty(fileToOpen))
		{
			this.OpenFile(fileToOpen);
		}
	}

	/// <summary>
	/// The window settings, read by MainForm.
	/// </summary>
	internal ScreenInfo info画面情報
	{
		get { return this.screenInfo; }
	}

	public Project Project
	{
		get { return this.project; }
	}

	public StyleConfig Style
	{
		get { return this.styleConfig; }
	}

	public ItemSequence Items
	{
		get { return this.itemSequence; }
	}

	/// <summary>
	/// Scratch matrix for computing points; Refresh resets it.
	/// </summary>
	public System.Drawing.Drawing2D.Matrix Transform
	{
		get { return this.transform; }
	}

	public ViewportTransform Viewport
	{
		get { return this.view; }
	}

	/// <summary>
	/// The drawing's paper in drawing coordinates.
	/// </summary>
	internal RectangleF DocumentBounds
	{
		get { return this.view.GetPageBounds(); }
	}

	/// <summary>
	/// Resets the scratch matrix only: MatrixScope calls this while the view paints.
	/// </summary>
	public override void Refresh()
	{
		this.transform.Reset();
	}

	internal Project GetProject()
	{
		return this.project;
	}

	internal StyleConfig GetStyleConfig()
	{
		return this.styleConfig;
	}

	internal ItemSequence GetItemSequence()
	{
		return this.itemSequence;
	}

	/// <summary>
	/// The view transform between the window and the drawing.
	/// </summary>
	internal ViewportTransform GetDocument()
	{
		return this.view;
	}

	/// <summary>
	/// Saves the settings and the strip layout when the main window closes.
	/// </summary>
	public void OnClosed(object sender, FormClosedEventArgs e)
	{
		this.StopSequence();
		Project p = this.GetProject();
		if (this.owner != null)
		{
			p.WindowMaximized = this.owner.WindowState == FormWindowState.Maximized;
			if (this.owner.WindowState == FormWindowState.Normal)
			{
				p.WindowSize = this.owner.Size;
			}
		}
		if (this.MenuGenerator != null)
		{
			this.MenuGenerator.SaveLayout();
		}
		p.SaveContents(true, p.Pages, p.Images);
		this.history.Dispose();
	}

	/// <summary>
	/// Zooms the drawing about the pointer; the event is already in this control's coordinates.
	/// </summary>
	public new void OnMouseWheel(MouseEventArgs e)
	{
		ViewportTransform v = this.GetDocument();
		PointF before = v.ViewPointToDocument(e.Location);
		float step = this.GetProject().ZoomFactor;
		v.MultiplyZoom(e.Delta > 0 ? step : 1f / step);
		PointF after = v.ViewPointToDocument(e.Location);
		PointF origin = v.GetOrigin();
		v.SetOrigin(new PointF(origin.X + before.X - after.X, origin.Y + before.Y - after.Y));
		this.cru(ActionKind.Full);
		HandledMouseEventArgs handled = e as HandledMouseEventArgs;
		if (handled != null)
		{
			handled.Handled = true;
		}
	}

	/// <summary>
	/// Shows the drawing's title, path and modified mark in the status strip.
	/// </summary>
	internal void UpdateTitle(string title, string path, bool modified)
	{
		string text = string.IsNullOrEmpty(title) ? System.IO.Path.GetFileName(path) : title;
		if (modified)
		{
			text += " *";
		}
		this.StatusDockHelper.SetTitleText(text);
	}

	/// <summary>
	/// Raises the window events for the settings that changed since the last call.
	/// </summary>
	private void RaiseWindowSettingEvents()
	{
		if (this.screenInfo.Backcolor != this.lastBackColor)
		{
			this.lastBackColor = this.screenInfo.Backcolor;
			if (this.BackColorChanged != null)
			{
				this.BackColorChanged(this, EventArgs.Empty);
			}
		}
		if (this.screenInfo.Maximize != this.lastMaximize)
		{
			this.lastMaximize = this.screenInfo.Maximize;
			if (this.MaximizeChanged != null)
			{
				this.MaximizeChanged(this, EventArgs.Empty);
			}
		}
		if (this.screenInfo.Size != this.lastSize)
		{
			this.lastSize = this.screenInfo.Size;
			if (this.SizeChanged != null)
			{
				this.SizeChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// The style settings changed: the labels take their categories' entries as they now stand,
	/// then follow the window colour and redraw.
	/// </summary>
	private void OnStyleFlagsChanged(StyleConfig.StyleFlags flags)
	{
		foreach (IShape shape in this.itemSequence.GetItems(ItemFilter.All))
		{
			shape.Validate(this.styleConfig);
		}
		foreach (IShape shape in this.itemSequence.GetSecondaryItems(ItemFilter.All))
		{
			shape.Validate(this.styleConfig);
		}
		this.RaiseWindowSettingEvents();
		this.Invalidate();
	}

	private void CreateMenus()
	{
		this.FileMenuItem = new ToolStripMenuItem("ファイル(&F)");
		this.EditMenuItem = new ToolStripMenuItem("編集(&E)");
		this.ViewMenuItem = new ToolStripMenuItem("表示(&V)");
		this.ToolMenuItem = new ToolStripMenuItem("ツール(&T)");
		this.HelpMenuItem = new ToolStripMenuItem("ヘルプ(&H)");
		this.AddMenuItems(this.FileMenuItem, new ITransaction[] { this.cor, this.cqc, this.cpf, this.cpn, this.cpw, this.cpz, this.cqa });
		this.FileMenuItem.DropDownItems.Insert(0, new ToolStripMenuItem("保存(&S)", null, this.OnSaveClick));
		this.AddMenuItems(this.EditMenuItem, new ITransaction[] { this.cot, this.cou, this.coy });
		// Added with their keys: Mono runs a menu item's shortcut only if the item had it when added.
		this.EditMenuItem.DropDownItems.Add(new ToolStripMenuItem(this.CopyCommand.ToString(), null, (sender, e) => this.CopyCommand.Commit()) { ShortcutKeys = Keys.Control | Keys.C });
		this.EditMenuItem.DropDownItems.Add(new ToolStripMenuItem(this.PasteCommand.ToString(), null, (sender, e) => this.PasteCommand.Commit()) { ShortcutKeys = Keys.Control | Keys.V });
		this.AddMenuItems(this.ViewMenuItem, new ITransaction[] { this.cpd, this.cpm, this.cpp, this.cpq, this.cpr, this.cps, this.cpt, this.cpu, this.cop, this.con });
		this.AddMenuItems(this.ToolMenuItem, new ITransaction[] { this.SelectTool, this.cph, this.cpi, this.cpj, this.cpk, this.cpl, this.CountTool, this.coz, this.coq, this.cpe, this.cpo });
		this.AddMenuItems(this.HelpMenuItem, new ITransaction[] { this.cqd });
		this.mnu短縮モード = new ToolStripMenuItem("短縮モード");
		this.mnu短縮モード.Click += this.OnShortModeClick;
		this.mnu右クリックメニュー = new ToolStripMenuItem("右クリックメニュー");
		this.mnu右クリックメニュー.Click += this.OnMenuAtCursorClick;
		this.cmu = new ToolStripMenuItem[10];
		for (int i = 0; i < this.cmu.Length; i++)
		{
			this.cmu[i] = new ToolStripMenuItem();
			this.cmu[i].Click += this.OnRecentFileClick;
		}
	}

	/// <summary>
	/// Short mode hides the docked strips around the drawing, or shows them again.
	/// </summary>
	private void OnShortModeClick(object sender, EventArgs e)
	{
		bool shortMode = !this.mnu短縮モード.Checked;
		this.mnu短縮モード.Checked = shortMode;
		if (this.MenuGenerator != null)
		{
			this.MenuGenerator.TopToolStripPanelVisible = !shortMode;
			this.MenuGenerator.LeftToolStripPanelVisible = !shortMode;
			this.MenuGenerator.RightToolStripPanelVisible = !shortMode;
			this.MenuGenerator.BottomToolStripPanelVisible = !shortMode;
		}
	}

	/// <summary>
	/// Shows the main menus as a popup at the cursor.
	/// </summary>
	private void OnMenuAtCursorClick(object sender, EventArgs e)
	{
		ContextMenuStrip menu = new ContextMenuStrip();
		foreach (ToolStripMenuItem top in new ToolStripMenuItem[] { this.FileMenuItem, this.EditMenuItem, this.ViewMenuItem, this.ToolMenuItem, this.HelpMenuItem })
		{
			ToolStripMenuItem copy = new ToolStripMenuItem(top.Text);
			foreach (ToolStripItem item in top.DropDownItems)
			{
				ToolStripItem source = item;
				copy.DropDownItems.Add(source.Text, null, (s, args) => source.PerformClick());
			}
			menu.Items.Add(copy);
		}
		menu.Closed += (s, args) => menu.BeginInvoke(new MethodInvoker(menu.Dispose));
		menu.Show(Cursor.Position);
	}

	private void AddMenuItems(ToolStripMenuItem menu, ITransaction[] commands)
	{
		foreach (ITransaction command in commands)
		{
			if (command == null)
			{
				continue;
			}
			ITransaction target = command;
			ToolStripMenuItem item = new ToolStripMenuItem(target.ToString());
			item.Click += (sender, e) => target.Commit();
			menu.DropDownItems.Add(item);
		}
	}

	/// <summary>
	/// Opens the file a recent-files item holds in its Tag.
	/// </summary>
	private void OnRecentFileClick(object sender, EventArgs e)
	{
		ToolStripMenuItem item = sender as ToolStripMenuItem;
		if (item != null && item.Tag is Project.Slot)
		{
			this.OpenFile(((Project.Slot)item.Tag).FileName);
		}
	}

	/// <summary>
	/// Loads a drawing into the layers and puts it at the front of the recent files.
	/// </summary>
	internal void OpenFile(string fileName)
	{
		ItemBase.DisposeSelected(this);
		this.ClearSelection();
		this.history.Clear();
		ItemSequence document = this.GetItemSequence();
		switch (document.Open(fileName))
		{
		case global::ActionKind.Compleate:
			this.GetProject().InsertSlot(fileName, Project.SlotKind.Drawing);
			break;
		case global::ActionKind.IG_File:
			MessageBox.Show(StringResourceLoader.LookupString(-622425841), StringResourceLoader.LookupString(-622425790), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			break;
		default:
			MessageBox.Show(StringResourceLoader.LookupString(-622425769), StringResourceLoader.LookupString(-622425718), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			break;
		}
		this.UpdateTitle(document.Title, document.FilePath, document.IsModified);
		this.GetDocument().ResetView();
		this.cru(ActionKind.Full);
	}

	/// <summary>
	/// Saves the drawing to the file the user picks; the dialog starts at the drawing's own file.
	/// </summary>
	private void OnSaveClick(object sender, EventArgs e)
	{
		using (SaveFileDialog dialog = new SaveFileDialog())
		{
			dialog.FileName = this.GetItemSequence().FilePath;
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			this.SaveFile(dialog.FileName);
		}
	}

	/// <summary>
	/// Saves the drawing to fileName: the unchanged state is now, and the file goes to the front of
	/// the recent files.
	/// </summary>
	internal bool SaveFile(string fileName)
	{
		ItemSequence document = this.GetItemSequence();
		if (!document.Save(fileName))
		{
			return false;
		}
		this.history.SetMark(false);
		this.GetProject().InsertSlot(fileName, Project.SlotKind.Drawing);
		this.UpdateTitle(document.Title, document.FilePath, false);
		return true;
	}

	/// <summary>
	/// Whether the drawing changed since it was opened or saved: a change marked on it, or a
	/// recorded command that changes something since the unchanged state.
	/// </summary>
	internal bool IsModified()
	{
		return this.GetItemSequence().IsModified || this.history.CanDequeue();
	}
}
