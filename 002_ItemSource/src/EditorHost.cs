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
		this.project = new Project(this);
		this.project.OpenDocument(false);
		this.styleConfig = new StyleConfig(this);
		this.styleConfig.LoadDefaults(true);
		this.itemSequence = new ItemSequence(this);
		this.view = new ViewportTransform(this.itemSequence.PaperSize, this.project, this.styleConfig, this.itemSequence);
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
		else
		{
			this.cqy.ReloadTree();
		}
	}

	/// <summary>
	/// The window settings, read by MainForm.
	/// </summary>
	internal ScreenInfo info画面情報
	{
		get { return this.screenInfo; }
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
	/// Undo and redo of the undoable commands run through crt.
	/// </summary>
	internal DisposableRingBuffer GetHistory()
	{
		return this.history;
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
		p.SaveContents(false, p.Pages, p.Images);
		this.history.Dispose();
	}

	/// <summary>
	/// Zooms the drawing about the pointer; the event is already in this control's coordinates.
	/// </summary>
	public new void OnMouseWheel(MouseEventArgs e)
	{
		ViewportTransform v = this.GetDocument();
		PointF before = v.ViewPointToDocument(e.Location);
		v.MultiplyZoom(e.Delta > 0 ? 1.25f : 0.8f);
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
	internal void RedrawWindow()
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
		this.cru(ActionKind.Full);
	}

	private void CreateMenus()
	{
		this.FileMenuItem = new ToolStripMenuItem(StringResourceLoader.LookupString(-622429518));
		this.EditMenuItem = new ToolStripMenuItem(StringResourceLoader.LookupString(-622458600));
		this.ViewMenuItem = new ToolStripMenuItem(StringResourceLoader.LookupString(-622436681));
		this.ToolMenuItem = new ToolStripMenuItem(StringResourceLoader.LookupString(-622458263));
		this.HelpMenuItem = new ToolStripMenuItem(StringResourceLoader.LookupString(-622429795));
		this.AddMenuItems(this.FileMenuItem, new ITransaction[] { this.cor, this.cpn, this.cpp, this.cpm });
		this.AddMenuItems(this.EditMenuItem, new ITransaction[] { this.cot, this.cou });
		this.AddMenuItems(this.ViewMenuItem, new ITransaction[] { this.cpd, this.cpq, this.cpo });
		this.AddMenuItems(this.ToolMenuItem, new ITransaction[] { this.SelectTool, this.cph, this.cpi, this.cpj, this.cpk, this.cpl, this.CountTool, this.coz, this.coq });
		this.AddMenuItems(this.HelpMenuItem, new ITransaction[] { this.cpe });
		this.mnu短縮モード = new ToolStripMenuItem(StringResourceLoader.LookupString(-622429908));
		this.mnu短縮モード.Click += (sender, e) => this.cpa.Commit();
		this.mnu右クリックメニュー = new ToolStripMenuItem(StringResourceLoader.LookupString(-622429949));
		this.mnu右クリックメニュー.Click += (sender, e) => this.cpb.Commit();
		this.cmu = new ToolStripMenuItem[10];
		for (int i = 0; i < this.cmu.Length; i++)
		{
			this.cmu[i] = new ToolStripMenuItem();
			this.cmu[i].Click += this.OnRecentFileClick;
		}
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
		if (item != null && item.Tag is string)
		{
			this.OpenFile((string)item.Tag);
		}
	}

	/// <summary>
	/// Loads a drawing and its layers, and puts it at the front of the recent files.
	/// </summary>
	internal void OpenFile(string fileName)
	{
		ItemBase.DisposeSelected(this);
		this.ClearSelection();
		this.history.Clear();
		this.cqy.ReloadTree();
		ArrayBackedStore store = new ArrayBackedStore();
		string message;
		if (store.LookupWithFlag(fileName, false, null) != 0 || !store.IsReady())
		{
			message = string.Format(StringResourceLoader.LookupString(-622454012), fileName);
			MessageBox.Show(message, StringResourceLoader.LookupString(-622460362), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		string title = System.IO.Path.GetFileNameWithoutExtension(fileName);
		using (PageLayoutBuilder builder = new PageLayoutBuilder(store, this, title))
		{
			if (!builder.BuildDocument(title, out message))
			{
				MessageBox.Show(message, StringResourceLoader.LookupString(-622460362), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		}
		this.GetItemSequence().FilePath = fileName;
		this.GetProject().InsertSlot(fileName, default(Project.SlotKind));
		this.GetDocument().ResetView();
		this.cru(ActionKind.Full);
	}
}
