/*
 * Holds the editor's user settings and page layout in one object, fills it with built-in defaults,
 * and stores it as an XML settings file that is either plain or run through StreamCodec. Reading
 * goes through ReadSettings, which resets to defaults and then overwrites only the values it finds
 * and accepts. Writing goes through WriteSettings, which takes window and tool settings from this
 * instance but pages, images and entries from a second instance. Each public load or save method
 * takes a shared named lock through LockScope, rereads the file into a fresh Project, changes that
 * copy, writes it back and then swaps the Entries, Pages and Images lists into this instance.
 * Hotkeys store command names that GetCommand resolves lazily through a CommandTable built from
 * the host.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

internal sealed partial class Project
{
	/// <summary>
	/// Passed on to every Project that the copy and save methods create and to the CommandTable, so
	/// they all work against the same host.
	/// </summary>
	private EditorHost host;

	/// <summary>
	/// Set once by the static constructor to the common application data folder plus two subfolder
	/// names; the work folder and new entry files are placed under it.
	/// </summary>
	public static string DataFolder;

	/// <summary>
	/// Full settings file path. ReadSettings and WriteSettings keep its folder and base name but
	/// replace its extension with the plain or the encrypted one.
	/// </summary>
	private static string settingsPath;

	/// <summary>
	/// Main window size. ReadSettings accepts a stored size only when both width and height are
	/// positive, otherwise the ResetDefaults size stays.
	/// </summary>
	public Size WindowSize;

	public bool WindowMaximized;

	public Point ViewLocation;

	/// <summary>
	/// Anchor of the view panel. The stored value may include the Floating flag; loaders mask that
	/// flag off and require the rest to be Top, Bottom, Left or Right.
	/// </summary>
	public ViewAnchor ViewMode;

	/// <summary>
	/// Pictures keyed by the positive ids read from the settings file. TextItem.ImageId refers to
	/// these keys and uses -1 for no picture.
	/// </summary>
	public Dictionary<int, PageImage> Images = new Dictionary<int, PageImage>();

	/// <summary>
	/// The save methods replace this list by swapping references, so code that keeps the old list
	/// object holds a detached list after a save.
	/// </summary>
	public List<Page> Pages = new List<Page>();

	public Point ToolbarLocation;

	/// <summary>
	/// After ReadSettings only Left or Right survive here, with or without Floating; any other
	/// value resets the toolbar to Right at 0,0.
	/// </summary>
	public ViewAnchor ToolbarMode;

	/// <summary>
	/// Defaults to 150; a stored width of zero or less keeps that default.
	/// </summary>
	public int ToolbarWidth;

	public Point SidebarLocation;

	/// <summary>
	/// Only Top or Bottom are accepted on read; anything else resets to Top at 0,25.
	/// </summary>
	public ViewAnchor SidebarMode;

	public Point StatusLocation;

	/// <summary>
	/// Only Top or Bottom are accepted on read; anything else resets to Bottom at 0,0.
	/// </summary>
	public ViewAnchor StatusMode;

	/// <summary>
	/// Key code with modifier flags mapped to a binding. Reading assigns through the indexer, so
	/// when two stored items use the same key code the later one wins.
	/// </summary>
	internal Dictionary<Keys, KeyBinding> Hotkeys = new Dictionary<Keys, KeyBinding>();

	/// <summary>
	/// Created by the first GetCommand call that has to resolve a name, then reused for later
	/// lookups.
	/// </summary>
	private CommandTable commandTable;

	/// <summary>
	/// On read, the header, footer, subtitle and notes texts fall back to this title whenever their
	/// own attribute is empty.
	/// </summary>
	public string PrintTitle;

	public string PrintHeader;

	public string PrintFooter;

	public string PrintSubtitle;

	public string PrintNotes;

	/// <summary>
	/// When true, GetDisplayTitle shows CurrentKey itself; when false, it shows the value of the
	/// entry whose key is CurrentKey.
	/// </summary>
	public bool CurrentKeyIsTitle;

	/// <summary>
	/// Key of the selected entry. If it is empty when writing and entries exist, WriteSettings
	/// stores the first entry's key instead.
	/// </summary>
	public string CurrentKey;

	/// <summary>
	/// Sorted by Order right after reading. WriteSettings numbers them 1, 2, 3 in list order, so
	/// the saved order is the list order.
	/// </summary>
	public List<Entry> Entries = new List<Entry>();

	/// <summary>
	/// Saved as an attribute of the entries element, which is written only when there is a current
	/// key, so without one this flag is not stored.
	/// </summary>
	public bool SortOrdered;

	/// <summary>
	/// Read back only when between 1.01 and 5; otherwise the default of 1.5 stays.
	/// </summary>
	public float ZoomFactor;

	/// <summary>
	/// Accepted on read from 2 to 10000, the same range as GridHeight; default 50.
	/// </summary>
	public int GridWidth;

	public int GridHeight;

	/// <summary>
	/// Read only when its attribute is present and then only from 1 to 99; default 2.
	/// </summary>
	public int LineWidth;

	/// <summary>
	/// Accepted on read from 1 to 1000; default 100.
	/// </summary>
	public int GridSpacing;

	public bool ShowRulers;

	public bool ShowGrid;

	/// <summary>
	/// Ten recent-file slots filled from the front. A null FileName marks the end of the list for
	/// WriteSettings, and InsertSlot shifts entries toward the back.
	/// </summary>
	public Slot[] Slots = new Slot[10];

	public bool SnapToGrid;

	/// <summary>
	/// Read values of zero or less become 1; CopiesDown follows the same rule.
	/// </summary>
	public int CopiesAcross;

	public int CopiesDown;

	/// <summary>
	/// Cast straight from the stored integer without a range check; default is the enum's zero
	/// value.
	/// </summary>
	public PaperLayout Layout;

	/// <summary>
	/// Preset list. Reading drops zeros and duplicates, and WriteSettings stores at most ten items.
	/// </summary>
	public List<decimal> Angles = new List<decimal>(10);

	public List<decimal> Scales = new List<decimal>(10);

	/// <summary>
	/// The default list holds 0, but ReadSettings skips any zero it reads; the 0 preset reappears
	/// only when no nonzero rotation was read and the defaults are refilled.
	/// </summary>
	public List<decimal> Rotations = new List<decimal>(10);

	public bool IsGrayscale;

	public int OffsetX;

	public int OffsetY;

	public bool ShowLegend;

	/// <summary>
	/// Initial capacity 100 matches the most items WriteSettings stores for this list.
	/// </summary>
	public List<int> Thresholds = new List<int>(100);

	public List<int> Steps = new List<int>(10);

	public List<string> Notes = new List<string>(100);

	public string Comment;

	/// <summary>
	/// Defaults to 3 by 3. Reading takes the stored size, spacing and count without range checks.
	/// </summary>
	public SizeF CellSize;

	public string CellLabel;

	public bool ShowCellBorders;

	public bool ShowCellNumbers;

	public float CellSpacingX;

	public float CellSpacingY;

	public int CellCount;

	public bool ShowStatusBar;

	public bool ShowSidebar;

	public int SidebarWidth;

	/// <summary>
	/// Child window size, chosen like WindowSize but against 750 by 500, and likewise only positive
	/// stored sizes are accepted.
	/// </summary>
	public Size ChildWindowSize;

	public bool ChildWindowMaximized;

	public bool ShowHints;

	public bool ShowTooltips;

	public bool ShowPrintHints;

	public bool ShowPrintTooltips;

	/// <summary>
	/// Accepted on read from 1 to 4, otherwise 1. ScaleY allows 0.1 to 4, so a stored 0.5 is kept
	/// for Y but reset to 1 for X.
	/// </summary>
	public float ScaleX;

	public float ScaleY;

	/// <summary>
	/// Accepted on read from 100 to 1000, otherwise 600; ImageHeight uses the same range and
	/// fallback.
	/// </summary>
	public int ImageWidth;

	public int ImageHeight;

	/// <summary>
	/// Created by the first load or save call. If IsClosed reports true right after creation, the
	/// lock is disposed and set back to null, so the next call tries again.
	/// </summary>
	private SingleInstanceLock settingsLock;

	/// <summary>
	/// Builds DataFolder from the common application data folder and two resource names, then
	/// settingsPath inside it. The runtime runs this once, before any static member or instance is
	/// used.
	/// </summary>
	static Project()
	{
		DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringResourceLoader.LookupString(-622457868));
		DataFolder = Path.Combine(DataFolder, StringResourceLoader.LookupString(-622457858));
		settingsPath = Path.Combine(DataFolder, StringResourceLoader.LookupString(-622457905));
	}

	/// <summary>
	/// Stores the host and applies ResetDefaults, so every new Project starts from the built-in
	/// settings, including the temporary copies the save methods read into.
	/// </summary>
	public Project(EditorHost host)
	{
		this.host = host;

		this.ResetDefaults();
	}

	/// <summary>
	/// Returns true at once when the work subfolder under DataFolder exists. Otherwise it starts a
	/// setup program named by a resource string, blocks the calling thread until that program
	/// exits, and then reports whether DataFolder exists. The first check looks at the work
	/// subfolder, the last one at DataFolder itself.
	/// </summary>
	public static bool EnsureDataFolder()
	{
		if (Directory.Exists(Path.Combine(DataFolder, StringResourceLoader.LookupString(-622458326))))
		{
			return true;
		}
		Process setup = Process.Start(StringResourceLoader.LookupString(-622458314));
		setup.WaitForExit();
		return Directory.Exists(DataFolder);
	}

	/// <summary>
	/// Overwrites the settings fields and lists with built-in values. Lists are cleared and
	/// refilled rather than replaced, so other code holding the same list objects sees the new
	/// contents.
	/// </summary>
	public void ResetDefaults()
	{
		int screenWidth = Screen.PrimaryScreen.Bounds.Width;
		int screenHeight = Screen.PrimaryScreen.Bounds.Height;
		// Example: on a 1366 by 768 screen both sides are large enough, so the window is 900 by
		// 600; on an 800 by 600 screen the width is below 900, so the window takes the whole
		// screen, 800 by 600.
		if (screenWidth < 900 || screenHeight < 600)
		{
			this.WindowSize = new Size(screenWidth, screenHeight);
		}
		else
		{
			this.WindowSize = new Size(900, 600);
		}
		this.WindowMaximized = false;
		if (screenWidth < 750 || screenHeight < 500)
		{
			this.ChildWindowSize = new Size(screenWidth, screenHeight);
		}
		else
		{
			this.ChildWindowSize = new Size(750, 500);
		}
		this.ChildWindowMaximized = false;
		this.ViewLocation = new Point(0, 0);
		this.ViewMode = ViewAnchor.Top;
		this.Pages.Clear();
		// Builds a single default page with sixteen text items at the default 46 by 36 size. Three
		// items carry a caption with no font and image -1, and three use the same label string.
		Page page = new Page(StringResourceLoader.LookupString(-622458346));
		page.Texts.Clear();
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458263)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458254)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458241)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458294)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458281)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458206)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458193)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458236)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458221)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458212)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458236)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458135), StringResourceLoader.LookupString(-622458122), null, -1));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458165)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458236)));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458156), StringResourceLoader.LookupString(-622458587), null, -1));
		page.Texts.Add(new TextItem(StringResourceLoader.LookupString(-622458570), StringResourceLoader.LookupString(-622458617), null, -1));
		this.Pages.Add(page);
		// Cleared so that nothing in the default page refers to a picture.
		this.Images.Clear();
		this.Hotkeys.Clear();
		// Ctrl+Z and Escape use the same command name, as do Ctrl+Y and Shift+Escape. Bindings
		// hold only names here; GetCommand resolves them later.
		this.Hotkeys.Add(Keys.Z | Keys.Control, new KeyBinding(StringResourceLoader.LookupString(-622458600)));
		this.Hotkeys.Add(Keys.Y | Keys.Control, new KeyBinding(StringResourceLoader.LookupString(-622458523)));
		this.Hotkeys.Add(Keys.Escape, new KeyBinding(StringResourceLoader.LookupString(-622458600)));
		this.Hotkeys.Add(Keys.F1, new KeyBinding(StringResourceLoader.LookupString(-622458514)));
		this.Hotkeys.Add(Keys.Escape | Keys.Shift, new KeyBinding(StringResourceLoader.LookupString(-622458523)));
		this.ToolbarLocation = new Point(0, 0);
		this.ToolbarMode = ViewAnchor.Right;
		this.ToolbarWidth = 150;
		this.SidebarLocation = new Point(0, 25);
		this.SidebarMode = ViewAnchor.Top;
		this.StatusLocation = new Point(0, 0);
		this.StatusMode = ViewAnchor.Bottom;
		this.CurrentKeyIsTitle = false;
		this.CurrentKey = null;
		this.Entries.Clear();
		this.SortOrdered = false;
		this.ZoomFactor = 1.5f;
		this.GridSpacing = 100;
		this.GridWidth = 50;
		this.GridHeight = 50;
		this.LineWidth = 2;
		this.ShowRulers = true;
		this.ShowGrid = true;
		// Only FileName is cleared; each Kind keeps its old value, but WriteSettings stops at the
		// first null FileName, so those kinds are not saved.
		for (int i = 0; i < this.Slots.Length; i++)
		{
			this.Slots[i].FileName = null;
		}
		this.SnapToGrid = true;
		this.Layout = default(PaperLayout);
		this.IsGrayscale = false;
		this.OffsetX = 0;
		this.OffsetY = 0;
		this.Comment = string.Empty;
		this.ShowLegend = false;
		this.CopiesAcross = 1;
		this.CopiesDown = 1;
		this.Thresholds.Clear();
		// The same five thresholds that ReadSettings refills when the stored list holds no usable
		// value.
		this.Thresholds.Add(100000);
		this.Thresholds.Add(150000);
		this.Thresholds.Add(200000);
		this.Thresholds.Add(250000);
		this.Thresholds.Add(300000);
		this.Steps.Clear();
		this.Steps.Add(1000);
		this.Steps.Add(1500);
		this.Steps.Add(2000);
		this.Notes.Clear();
		this.Angles.Clear();
		this.Angles.Add(45m);
		this.Angles.Add(-45m);
		this.Angles.Add(90m);
		this.Angles.Add(-90m);
		this.Angles.Add(180m);
		this.Scales.Clear();
		this.Scales.Add(1.25m);
		this.Scales.Add(1.5m);
		this.Scales.Add(1.75m);
		this.Scales.Add(2m);
		this.Scales.Add(0.5m);
		this.Scales.Add(0.57143m);
		this.Scales.Add(0.66667m);
		this.Scales.Add(0.8m);
		this.Rotations.Clear();
		this.Rotations.Add(0m);
		this.Rotations.Add(45m);
		this.Rotations.Add(-45m);
		this.Rotations.Add(90m);
		this.CellSize = new SizeF(3f, 3f);
		this.CellLabel = StringResourceLoader.LookupString(-622456927);
		this.ShowCellBorders = false;
		this.ShowCellNumbers = false;
		this.CellSpacingX = 0f;
		this.CellSpacingY = 0f;
		this.CellCount = 1;
		this.ShowStatusBar = true;
		this.ShowSidebar = true;
		this.SidebarWidth = 0;
		this.ShowHints = false;
		this.ShowTooltips = false;
		this.ShowPrintHints = false;
		this.ShowPrintTooltips = false;
		this.ScaleX = 1f;
		this.ScaleY = 1f;
		this.ImageWidth = 600;
		this.ImageHeight = 600;
	}

	/// <summary>
	/// The new Project first runs ResetDefaults, then the settings are copied over it. Pages are
	/// cloned deeply, while PageImage objects are shared between both projects. Hotkeys get new
	/// bindings, and Entries and Slots are structs copied by value. The command table and the lock
	/// are not carried over; the copy builds its own when needed.
	/// </summary>
	public Project CreateCopy()
	{
		Project copy = new Project(this.host);
		copy.WindowSize = this.WindowSize;
		copy.WindowMaximized = this.WindowMaximized;
		copy.ChildWindowSize = this.ChildWindowSize;
		copy.ChildWindowMaximized = this.ChildWindowMaximized;
		copy.ViewLocation = this.ViewLocation;
		copy.ViewMode = this.ViewMode;
		// Removes the default page that the constructor put in, so the copy holds only clones of
		// this project's pages.
		copy.Pages.Clear();
		foreach (Page page in this.Pages)
		{
			copy.Pages.Add(page.Clone());
		}
		copy.Images.Clear();
		// PageImage is a class, so both projects now refer to the same image objects and pictures.
		foreach (KeyValuePair<int, PageImage> image in this.Images)
		{
			copy.Images.Add(image.Key, image.Value);
		}
		copy.ToolbarLocation = this.ToolbarLocation;
		copy.ToolbarMode = this.ToolbarMode;
		copy.ToolbarWidth = this.ToolbarWidth;
		copy.SidebarLocation = this.SidebarLocation;
		copy.SidebarMode = this.SidebarMode;
		copy.StatusLocation = this.StatusLocation;
		copy.StatusMode = this.StatusMode;
		copy.Hotkeys.Clear();
		foreach (KeyValuePair<Keys, KeyBinding> hotkey in this.Hotkeys)
		{
			// A new binding per key means a later lazy resolve in one project does not write into
			// the other's binding; a command already resolved is shared.
			copy.Hotkeys.Add(hotkey.Key, new KeyBinding(hotkey.Value.CommandName, hotkey.Value.Command, hotkey.Value.Options));
		}
		copy.PrintTitle = this.PrintTitle;
		copy.PrintHeader = this.PrintHeader;
		copy.PrintFooter = this.PrintFooter;
		copy.PrintSubtitle = this.PrintSubtitle;
		copy.PrintNotes = this.PrintNotes;
		copy.CurrentKeyIsTitle = this.CurrentKeyIsTitle;
		copy.CurrentKey = this.CurrentKey;
		copy.Entries.Clear();
		foreach (Entry entry in this.Entries)
		{
			// Entry is a struct, so each entry is copied by value; its strings are shared, which
			// is harmless because strings cannot change.
			copy.Entries.Add(entry);
		}
		copy.SortOrdered = this.SortOrdered;
		copy.ZoomFactor = this.ZoomFactor;
		copy.GridSpacing = this.GridSpacing;
		copy.GridWidth = this.GridWidth;
		copy.GridHeight = this.GridHeight;
		copy.LineWidth = this.LineWidth;
		copy.ShowRulers = this.ShowRulers;
		copy.ShowGrid = this.ShowGrid;
		// The copy keeps its own array; each Slot struct is copied into it, so later InsertSlot
		// calls on one project do not affect the other.
		for (int i = 0; i < this.Slots.Length; i++)
		{
			copy.Slots[i] = this.Slots[i];
		}
		copy.SnapToGrid = this.SnapToGrid;
		copy.Layout = this.Layout;
		copy.IsGrayscale = this.IsGrayscale;
		copy.OffsetX = this.OffsetX;
		copy.OffsetY = this.OffsetY;
		copy.Comment = this.Comment;
		copy.ShowLegend = this.ShowLegend;
		copy.CopiesAcross = this.CopiesAcross;
		copy.CopiesDown = this.CopiesDown;
		copy.Thresholds.Clear();
		foreach (int threshold in this.Thresholds)
		{
			copy.Thresholds.Add(threshold);
		}
		copy.Steps.Clear();
		foreach (int step in this.Steps)
		{
			copy.Steps.Add(step);
		}
		copy.Notes.Clear();
		foreach (string note in this.Notes)
		{
			copy.Notes.Add(note);
		}
		copy.Angles.Clear();
		foreach (decimal angle in this.Angles)
		{
			copy.Angles.Add(angle);
		}
		copy.Scales.Clear();
		foreach (decimal scale in this.Scales)
		{
			copy.Scales.Add(scale);
		}
		copy.Rotations.Clear();
		foreach (decimal rotation in this.Rotations)
		{
			copy.Rotations.Add(rotation);
		}
		copy.CellSize = this.CellSize;
		copy.CellLabel = this.CellLabel;
		copy.ShowCellBorders = this.ShowCellBorders;
		copy.ShowCellNumbers = this.ShowCellNumbers;
		copy.CellSpacingX = this.CellSpacingX;
		copy.CellSpacingY = this.CellSpacingY;
		copy.CellCount = this.CellCount;
		copy.ShowStatusBar = this.ShowStatusBar;
		copy.ShowSidebar = this.ShowSidebar;
		copy.SidebarWidth = this.SidebarWidth;
		copy.ShowHints = this.ShowHints;
		copy.ShowTooltips = this.ShowTooltips;
		copy.ShowPrintHints = this.ShowPrintHints;
		copy.ShowPrintTooltips = this.ShowPrintTooltips;
		copy.ScaleX = this.ScaleX;
		copy.ScaleY = this.ScaleY;
		copy.ImageWidth = this.ImageWidth;
		copy.ImageHeight = this.ImageHeight;
		return copy;
	}

	/// <summary>
	/// The same subfolder that EnsureDataFolder probes; ReadSettings loads image files relative to
	/// this path.
	/// </summary>
	public static string GetWorkFolderPath()
	{
		return Path.Combine(DataFolder, StringResourceLoader.LookupString(-622458326));
	}

	/// <summary>
	/// Returns null when the key has no binding or the name is not in the command table. After the
	/// first successful lookup the command is stored in the binding's own Command field through the
	/// out argument, so later presses of the same key skip the table.
	/// </summary>
	public ITransaction GetCommand(Keys key)
	{
		KeyBinding binding;
		if (!this.Hotkeys.TryGetValue(key, out binding))
		{
			return null;
		}
		if (binding.Command == null)
		{
			if (this.commandTable == null)
			{
				this.commandTable = new CommandTable(this.host);
			}
			if (!this.commandTable.commandMap.TryGetValue(binding.CommandName, out binding.Command))
			{
				return null;
			}
		}
		return binding.Command;
	}

	/// <summary>
	/// Puts the new slot first and pushes the displaced slots back one place each. The loop runs
	/// the first step unconditionally and then continues only while the displaced slot has a name
	/// different from the new one. It stops at an empty slot or at the older copy of the same name,
	/// which is dropped. Example: with A, B, C stored, inserting B gives B, A, C. With all ten
	/// slots filled and a new name, the tenth entry falls off.
	/// </summary>
	public void InsertSlot(string fileName, SlotKind kind)
	{
		Slot current = new Slot(fileName, kind);
		for (int i = 0; i < this.Slots.Length && (i == 0 || (current.FileName != null && current.FileName != fileName)); i++)
		{
			Slot previous = this.Slots[i];
			this.Slots[i] = current;
			current = previous;
		}
	}

	/// <summary>
	/// Returns CurrentKey unchanged when it is itself the title or when it is null or empty;
	/// otherwise returns the value of the matching entry, or an empty string when no entry has that
	/// key.
	/// </summary>
	public string GetDisplayTitle()
	{
		if (this.CurrentKeyIsTitle)
		{
			return this.CurrentKey;
		}
		if (string.IsNullOrEmpty(this.CurrentKey))
		{
			return this.CurrentKey;
		}
		return this.LookupValue(this.CurrentKey);
	}

	/// <summary>
	/// Linear search with ordinal string equality; the first matching entry wins. A missing key
	/// yields an empty string, not null, which CreateEntryFile checks with IsNullOrEmpty.
	/// </summary>
	public string LookupValue(string key)
	{
		foreach (Entry entry in this.Entries)
		{
			if (entry.Key == key)
			{
				return entry.Value;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns false when the lock cannot be created or taken in time; otherwise returns what
	/// ReadSettings returns. The using block releases the lock even if reading throws.
	/// </summary>
	public bool OpenDocument(bool encrypted)
	{
		if (this.settingsLock == null)
		{
			// Every load and save method uses the same lock name, so they exclude one another
			// while the file is read and written.
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			// A lock that reports closed right after creation is thrown away, which leaves
			// settingsLock null so the next call tries again.
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return false;
			}
		}
		// LockScope waits for the lock in its constructor; if the wait ends without it, nothing is
		// read.
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return false;
			}
			return this.ReadSettings(encrypted);
		}
	}

	/// <summary>
	/// Returns false only when the file cannot be loaded or decrypted, and in that case the fields
	/// are left as they were, since ResetDefaults runs only after a successful load. After that the
	/// result is true. Element names are matched without regard to case, and elements with unknown
	/// names are ignored.
	/// </summary>
	private bool ReadSettings(bool encrypted)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, XmlDocument does not fetch external DTDs or entities while loading.
		document.XmlResolver = null;
		string path;
		// The encrypted flag picks which of two extensions replaces the one on settingsPath.
		if (encrypted)
		{
			path = Path.Combine(Path.GetDirectoryName(settingsPath), Path.GetFileNameWithoutExtension(settingsPath) + StringResourceLoader.LookupString(-622458462));
		}
		else
		{
			path = Path.Combine(Path.GetDirectoryName(settingsPath), Path.GetFileNameWithoutExtension(settingsPath) + StringResourceLoader.LookupString(-622458448));
		}
		try
		{
			// The choice between a direct load and decryption follows the extension of the chosen
			// path, not the flag: the plain extension loads directly, any other goes through
			// StreamCodec into memory.
			if (string.Compare(Path.GetExtension(path), StringResourceLoader.LookupString(-622458448), true) == 0)
			{
				document.Load(path);
			}
			else
			{
				using (MemoryStream stream = new MemoryStream())
				{
					// A false result from decryption ends the read before any field changes.
					if (!StreamCodec.DecryptFile(path, stream, StringResourceLoader.LookupString(-622458435)))
					{
						return false;
					}
					document.Load(stream);
				}
			}
		}
		catch
		{
			return false;
		}
		// Resetting only after a successful load means any setting missing from the file takes its
		// built-in value, not whatever was in memory before.
		this.ResetDefaults();
		// The pages element is only remembered here and handled after the loop. Text items keep an
		// image id only if Images already contains it, and the images element may come after the
		// pages element in the file.
		XmlNode pagesNode = null;
		foreach (XmlNode node in document.DocumentElement)
		{
			XmlAttributeCollection attributes = node.Attributes;
			if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458490), true) == 0)
			{
				Size size = XmlAttributeParser.GetSize(attributes[StringResourceLoader.LookupString(-622458473)]);
				// A size of zero or less in either dimension keeps the default chosen by
				// ResetDefaults for this screen.
				if (size.Width > 0 && size.Height > 0)
				{
					this.WindowSize = size;
				}
				this.WindowMaximized = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458400)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458384), true) == 0)
			{
				Size size = XmlAttributeParser.GetSize(attributes[StringResourceLoader.LookupString(-622458473)]);
				if (size.Width > 0 && size.Height > 0)
				{
					this.ChildWindowSize = size;
				}
				this.ChildWindowMaximized = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458400)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458426), true) == 0)
			{
				this.ViewLocation = XmlAttributeParser.GetPoint(attributes[StringResourceLoader.LookupString(-622458410)]);
				this.ViewMode = (ViewAnchor)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458841)]);
				// Example: a stored value of Left combined with Floating masks to Left and is kept
				// with its location; a value that masks to none of the four sides resets both
				// location and mode to Top at 0,0.
				ViewAnchor anchor = this.ViewMode & ~ViewAnchor.Floating;
				if (anchor != ViewAnchor.Top && anchor != ViewAnchor.Bottom && anchor != ViewAnchor.Left && anchor != ViewAnchor.Right)
				{
					this.ViewLocation = new Point(0, 0);
					this.ViewMode = ViewAnchor.Top;
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458829), true) == 0)
			{
				// Stored image paths are relative to this folder.
				string workFolder = GetWorkFolderPath();
				foreach (XmlNode item in node)
				{
					if (string.Compare(item.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
					{
						int id = XmlAttributeParser.GetInt(item.Attributes[StringResourceLoader.LookupString(-622457337)]);
						// Ids of zero or less are skipped, so -1 never becomes a key and keeps
						// meaning no image.
						if (id > 0)
						{
							PageImage image = new PageImage();
							image.SourcePath = XmlAttributeParser.GetTrimmedValue(item.Attributes[StringResourceLoader.LookupString(-622458878)], false);
							try
							{
								// A file that cannot be opened as an image is skipped without a
								// trace. Dictionary.Add throws on a repeated id, and that
								// exception is caught the same way, so the first image with a
								// given id wins.
								image.Picture = Image.FromFile(Path.Combine(workFolder, image.SourcePath));
								this.Images.Add(id, image);
							}
							catch
							{
							}
						}
					}
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458861), true) == 0)
			{
				pagesNode = node;
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458772), true) == 0)
			{
				// The presence of this element replaces the default bindings entirely, even when
				// none of its items turns out valid.
				this.Hotkeys.Clear();
				foreach (XmlNode item in node)
				{
					if (string.Compare(item.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
					{
						int keyCode = XmlAttributeParser.GetInt(item.Attributes[StringResourceLoader.LookupString(-622457319)]);
						string commandName = XmlAttributeParser.GetTrimmedValue(item.Attributes[StringResourceLoader.LookupString(-622458098)], false);
						// Items with a key code of zero or less or with an empty command name are
						// ignored.
						if (keyCode > 0 && !string.IsNullOrEmpty(commandName))
						{
							this.Hotkeys[(Keys)keyCode] = new KeyBinding(commandName);
						}
					}
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458815), true) == 0)
			{
				this.ToolbarLocation = XmlAttributeParser.GetPoint(attributes[StringResourceLoader.LookupString(-622458410)]);
				this.ToolbarMode = (ViewAnchor)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458841)]);
				int width = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458795)]);
				if (width > 0)
				{
					this.ToolbarWidth = width;
				}
				ViewAnchor anchor = this.ToolbarMode & ~ViewAnchor.Floating;
				// Only Left or Right are valid for the toolbar once Floating is masked off.
				if (anchor != ViewAnchor.Left && anchor != ViewAnchor.Right)
				{
					this.ToolbarLocation = new Point(0, 0);
					this.ToolbarMode = ViewAnchor.Right;
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458719), true) == 0)
			{
				this.SidebarLocation = XmlAttributeParser.GetPoint(attributes[StringResourceLoader.LookupString(-622458410)]);
				this.SidebarMode = (ViewAnchor)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458841)]);
				ViewAnchor anchor = this.SidebarMode & ~ViewAnchor.Floating;
				if (anchor != ViewAnchor.Top && anchor != ViewAnchor.Bottom)
				{
					this.SidebarLocation = new Point(0, 25);
					this.SidebarMode = ViewAnchor.Top;
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458705), true) == 0)
			{
				this.StatusLocation = XmlAttributeParser.GetPoint(attributes[StringResourceLoader.LookupString(-622458410)]);
				this.StatusMode = (ViewAnchor)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458841)]);
				ViewAnchor anchor = this.StatusMode & ~ViewAnchor.Floating;
				if (anchor != ViewAnchor.Top && anchor != ViewAnchor.Bottom)
				{
					this.StatusLocation = new Point(0, 0);
					this.StatusMode = ViewAnchor.Bottom;
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622458689), true) == 0)
			{
				// Each item needs a key; items whose key reads as null are skipped, and the rest
				// keep their stored Order for sorting.
				this.CurrentKeyIsTitle = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458730)]);
				this.CurrentKey = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458639)], false);
				foreach (XmlNode item in node)
				{
					if (string.Compare(item.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
					{
						Entry entry = default(Entry);
						entry.Order = XmlAttributeParser.GetInt(item.Attributes[StringResourceLoader.LookupString(-622457337)]);
						entry.Key = XmlAttributeParser.GetTrimmedValue(item.Attributes[StringResourceLoader.LookupString(-622458676)], false);
						if (entry.Key != null)
						{
							entry.Value = XmlAttributeParser.GetTrimmedValue(item.Attributes[StringResourceLoader.LookupString(-622458878)], false);
							this.Entries.Add(entry);
						}
					}
				}
				// Sorts ascending by Order through CompareEntries. List.Sort is not stable, so
				// entries with equal Order may come out in any relative order.
				this.Entries.Sort(CompareEntries);
				this.SortOrdered = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459102)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459073), true) == 0)
			{
				this.PrintTitle = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622459125)], false);
				this.PrintHeader = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622459112)], false);
				// Example: a title of "Report" with an empty header attribute gives a header of
				// "Report"; the footer, subtitle and notes below follow the same rule.
				if (string.IsNullOrEmpty(this.PrintHeader))
				{
					this.PrintHeader = this.PrintTitle;
				}
				this.PrintFooter = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622459026)], false);
				if (string.IsNullOrEmpty(this.PrintFooter))
				{
					this.PrintFooter = this.PrintTitle;
				}
				this.PrintSubtitle = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622458326)], false);
				if (string.IsNullOrEmpty(this.PrintSubtitle))
				{
					this.PrintSubtitle = this.PrintTitle;
				}
				this.PrintNotes = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622459016)], false);
				if (string.IsNullOrEmpty(this.PrintNotes))
				{
					this.PrintNotes = this.PrintTitle;
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459047), true) == 0)
			{
				// Example: a stored zoom of 1 is below 1.01, so the default 1.5 stays; 2.5 is
				// accepted.
				float zoom = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622458972)]);
				if (1.01f <= zoom && zoom <= 5f)
				{
					this.ZoomFactor = zoom;
				}
				int value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458953)]);
				if (1 <= value && value <= 1000)
				{
					this.GridSpacing = value;
				}
				value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459001)]);
				if (2 <= value && value <= 10000)
				{
					this.GridWidth = value;
				}
				value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458986)]);
				if (2 <= value && value <= 10000)
				{
					this.GridHeight = value;
				}
				// Line width, rulers and grid are read only when their attributes exist, so a
				// missing one keeps its default of 2, true and true. The values after them are
				// read whether or not their attributes are present.
				if (attributes[StringResourceLoader.LookupString(-622458903)] != null)
				{
					value = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622458903)]);
					if (1 <= value && value < 100)
					{
						this.LineWidth = value;
					}
				}
				if (attributes[StringResourceLoader.LookupString(-622458890)] != null)
				{
					this.ShowRulers = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458890)]);
				}
				if (attributes[StringResourceLoader.LookupString(-622458931)] != null)
				{
					this.ShowGrid = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622458931)]);
				}
				this.SnapToGrid = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459350)]);
				this.Layout = (PaperLayout)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459337)]);
				this.IsGrayscale = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459388)]);
				this.OffsetX = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459369)]);
				this.OffsetY = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459296)]);
				// Example: a stored 0 or -2 gives 1; a stored 3 is kept.
				this.CopiesAcross = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459279)]);
				if (this.CopiesAcross <= 0)
				{
					this.CopiesAcross = 1;
				}
				this.CopiesDown = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459266)]);
				if (this.CopiesDown <= 0)
				{
					this.CopiesDown = 1;
				}
				this.ScaleX = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622459313)]);
				// Example: a stored 0.5 is below 1, so ScaleX becomes 1; 4 is still accepted.
				if (this.ScaleX < 1f || 4f < this.ScaleX)
				{
					this.ScaleX = 1f;
				}
				this.ScaleY = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622459230)]);
				if (this.ScaleY < 0.1f || 4f < this.ScaleY)
				{
					this.ScaleY = 1f;
				}
				this.ImageWidth = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459201)]);
				if (this.ImageWidth < 100 || 1000 < this.ImageWidth)
				{
					this.ImageWidth = 600;
				}
				this.ImageHeight = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459239)]);
				if (this.ImageHeight < 100 || 1000 < this.ImageHeight)
				{
					this.ImageHeight = 600;
				}
				// Clearing first lets the stored lists replace the defaults; a list that ends up
				// empty gets its defaults back below.
				this.Thresholds.Clear();
				this.Steps.Clear();
				this.Angles.Clear();
				this.Scales.Clear();
				this.Rotations.Clear();
				foreach (XmlNode child in node)
				{
					XmlAttributeCollection childAttributes = child.Attributes;
					// Thresholds can come either from item elements directly under this element or
					// from items inside the list element; WriteSettings uses the list element.
					if (string.Compare(child.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
					{
						int threshold = XmlAttributeParser.GetInt(childAttributes[StringResourceLoader.LookupString(-622459149)]);
						// Zeros and values already present are skipped, so the list keeps the
						// first occurrence of each value in file order.
						if (threshold != 0 && !this.Thresholds.Contains(threshold))
						{
							this.Thresholds.Add(threshold);
						}
					}
					else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622459137), true) == 0)
					{
						foreach (XmlNode item in child)
						{
							XmlAttributeCollection itemAttributes = item.Attributes;
							int threshold = XmlAttributeParser.GetInt(itemAttributes[StringResourceLoader.LookupString(-622459149)]);
							if (threshold != 0 && !this.Thresholds.Contains(threshold))
							{
								this.Thresholds.Add(threshold);
							}
						}
					}
					else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622459184), true) == 0)
					{
						foreach (XmlNode item in child)
						{
							XmlAttributeCollection itemAttributes = item.Attributes;
							int step = XmlAttributeParser.GetInt(itemAttributes[StringResourceLoader.LookupString(-622459149)]);
							if (step != 0 && !this.Steps.Contains(step))
							{
								this.Steps.Add(step);
							}
						}
					}
					else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622459607), true) == 0)
					{
						foreach (XmlNode item in child)
						{
							XmlAttributeCollection itemAttributes = item.Attributes;
							decimal angle = XmlAttributeParser.GetDecimal(itemAttributes[StringResourceLoader.LookupString(-622459149)]);
							if (angle != 0m && !this.Angles.Contains(angle))
							{
								this.Angles.Add(angle);
							}
						}
					}
					else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622459588), true) == 0)
					{
						foreach (XmlNode item in child)
						{
							XmlAttributeCollection itemAttributes = item.Attributes;
							decimal scale = XmlAttributeParser.GetDecimal(itemAttributes[StringResourceLoader.LookupString(-622459149)]);
							if (scale != 0m && !this.Scales.Contains(scale))
							{
								this.Scales.Add(scale);
							}
						}
					}
					else if (string.Compare(child.Name, StringResourceLoader.LookupString(-622459631), true) == 0)
					{
						foreach (XmlNode item in child)
						{
							XmlAttributeCollection itemAttributes = item.Attributes;
							decimal rotation = XmlAttributeParser.GetDecimal(itemAttributes[StringResourceLoader.LookupString(-622459149)]);
							if (rotation != 0m && !this.Rotations.Contains(rotation))
							{
								this.Rotations.Add(rotation);
							}
						}
					}
				}
				// Refills each list with its ResetDefaults values when no usable item was read for
				// it.
				if (this.Thresholds.Count == 0)
				{
					this.Thresholds.Add(100000);
					this.Thresholds.Add(150000);
					this.Thresholds.Add(200000);
					this.Thresholds.Add(250000);
					this.Thresholds.Add(300000);
				}
				if (this.Steps.Count == 0)
				{
					this.Steps.Add(1000);
					this.Steps.Add(1500);
					this.Steps.Add(2000);
				}
				if (this.Angles.Count == 0)
				{
					this.Angles.Add(45m);
					this.Angles.Add(-45m);
					this.Angles.Add(90m);
					this.Angles.Add(-90m);
					this.Angles.Add(180m);
				}
				if (this.Scales.Count == 0)
				{
					this.Scales.Add(1.25m);
					this.Scales.Add(1.5m);
					this.Scales.Add(1.75m);
					this.Scales.Add(2m);
					this.Scales.Add(0.5m);
					this.Scales.Add(0.57143m);
					this.Scales.Add(0.66667m);
					this.Scales.Add(0.8m);
				}
				if (this.Rotations.Count == 0)
				{
					this.Rotations.Add(0m);
					this.Rotations.Add(45m);
					this.Rotations.Add(-45m);
					this.Rotations.Add(90m);
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459548), true) == 0)
			{
				this.ShowLegend = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459529)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459584), true) == 0)
			{
				// Cell values are taken as read, without range checks or fallbacks.
				this.CellSize = XmlAttributeParser.GetSizeF(attributes[StringResourceLoader.LookupString(-622458473)]);
				this.CellLabel = XmlAttributeParser.GetTrimmedValue(attributes[StringResourceLoader.LookupString(-622459566)], false);
				this.ShowCellBorders = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457204)]);
				this.ShowCellNumbers = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622457191)]);
				this.CellSpacingX = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622459485)]);
				this.CellSpacingY = (float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622459474)]);
				this.CellCount = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459458)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459510), true) == 0)
			{
				this.ShowStatusBar = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459491)]);
				this.ShowSidebar = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459414)]);
				this.SidebarWidth = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622459397)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459448), true) == 0)
			{
				foreach (XmlNode item in node)
				{
					if (string.Compare(item.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
					{
						int index = XmlAttributeParser.GetInt(item.Attributes[StringResourceLoader.LookupString(-622457337)]);
						// Slot indexes in the file start at 1, matching i + 1 in WriteSettings;
						// only 1 to 10 are used, anything else is ignored.
						if (0 < index && index <= this.Slots.Length)
						{
							this.Slots[index - 1].FileName = XmlAttributeParser.GetTrimmedValue(item.Attributes[StringResourceLoader.LookupString(-622458878)], false);
							this.Slots[index - 1].Kind = (SlotKind)XmlAttributeParser.GetInt(item.Attributes[StringResourceLoader.LookupString(-622459430)]);
						}
					}
				}
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459865), true) == 0)
			{
				this.ShowHints = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459896)]);
				this.ShowTooltips = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459883)]);
			}
			else if (string.Compare(node.Name, StringResourceLoader.LookupString(-622459807), true) == 0)
			{
				this.ShowPrintHints = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459896)]);
				this.ShowPrintTooltips = XmlAttributeParser.GetBool(attributes[StringResourceLoader.LookupString(-622459883)]);
			}
		}
		// Pages are replaced only when the file has a pages element; without one, the default page
		// from ResetDefaults stays.
		if (pagesNode != null)
		{
			this.Pages.Clear();
			foreach (XmlNode pageNode in pagesNode)
			{
				if (string.Compare(pageNode.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
				{
					string title = XmlAttributeParser.GetTrimmedValue(pageNode.Attributes[StringResourceLoader.LookupString(-622459792)], false);
					// A page without a title is skipped together with all its items.
					if (!string.IsNullOrEmpty(title))
					{
						Guid id = Guid.Empty;
						// A missing or unparsable id leaves Guid.Empty, and the page then gets a
						// fresh random id through the one-argument constructor.
						if (pageNode.Attributes[StringResourceLoader.LookupString(-622459779)] != null)
						{
							try
							{
								id = new Guid(XmlAttributeParser.GetTrimmedValue(pageNode.Attributes[StringResourceLoader.LookupString(-622459779)], false));
							}
							catch
							{
								id = Guid.Empty;
							}
						}
						Page page;
						if (id.CompareTo(Guid.Empty) == 0)
						{
							page = new Page(title);
						}
						else
						{
							page = new Page(title, id);
						}
						page.Position = XmlAttributeParser.GetPoint(pageNode.Attributes[StringResourceLoader.LookupString(-622458410)]);
						page.PageMode = (ViewAnchor)XmlAttributeParser.GetInt(pageNode.Attributes[StringResourceLoader.LookupString(-622458841)]);
						page.Texts.Clear();
						foreach (XmlNode textNode in pageNode)
						{
							if (string.Compare(textNode.Name, StringResourceLoader.LookupString(-622457330), true) == 0)
							{
								string label = XmlAttributeParser.GetTrimmedValue(textNode.Attributes[StringResourceLoader.LookupString(-622459834)], false);
								string caption = XmlAttributeParser.GetTrimmedValue(textNode.Attributes[StringResourceLoader.LookupString(-622459820)], false);
								Font font = null;
								string fontName = XmlAttributeParser.GetTrimmedValue(textNode.Attributes[StringResourceLoader.LookupString(-622459742)], false);
								// A font is built only when a font name is stored. The character
								// set keeps only the low 8 bits of the stored number.
								if (!string.IsNullOrEmpty(fontName))
								{
									float fontSize = (float)XmlAttributeParser.GetDecimal(textNode.Attributes[StringResourceLoader.LookupString(-622459725)]);
									FontStyle fontStyle = (FontStyle)XmlAttributeParser.GetInt(textNode.Attributes[StringResourceLoader.LookupString(-622459776)]);
									GraphicsUnit fontUnit = (GraphicsUnit)XmlAttributeParser.GetInt(textNode.Attributes[StringResourceLoader.LookupString(-622459760)]);
									byte charSet = (byte)(XmlAttributeParser.GetInt(textNode.Attributes[StringResourceLoader.LookupString(-622459679)]) & 255);
									bool verticalFont = XmlAttributeParser.GetBool(textNode.Attributes[StringResourceLoader.LookupString(-622459665)]);
									font = new Font(fontName, fontSize, fontStyle, fontUnit, charSet, verticalFont);
								}
								// An item starts with no image; an id that names no loaded image
								// is reset to -1, so no item points at a missing picture.
								int imageId = -1;
								if (textNode.Attributes[StringResourceLoader.LookupString(-622459652)] != null)
								{
									imageId = XmlAttributeParser.GetInt(textNode.Attributes[StringResourceLoader.LookupString(-622459652)]);
								}
								if (!this.Images.ContainsKey(imageId))
								{
									imageId = -1;
								}
								// Without a stored extent the item gets the default 46 by 36 size
								// through the label-only constructor.
								if (textNode.Attributes[StringResourceLoader.LookupString(-622458473)] == null)
								{
									page.Texts.Add(new TextItem(label, caption, font, imageId));
								}
								else
								{
									Size extent = XmlAttributeParser.GetSize(textNode.Attributes[StringResourceLoader.LookupString(-622458473)]);
									page.Texts.Add(new TextItem(label, extent, caption, font, imageId));
								}
							}
						}
						this.Pages.Add(page);
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Reads the file into a temporary Project, writes it back with this instance's window and tool
	/// settings, and on success takes the pages, images and entries read from disk. Returns false
	/// when the lock or the write fails; the read result is not checked.
	/// </summary>
	public bool ReloadFromFile(bool encrypted)
	{
		if (this.settingsLock == null)
		{
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return false;
			}
		}
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return false;
			}
			Project loaded = new Project(this.host);
			// If the read fails, loaded keeps its constructor defaults; WriteSettings then saves
			// that default page and uses this.Entries, because loaded.Entries is empty.
			loaded.ReadSettings(encrypted);
			if (this.WriteSettings(encrypted, loaded))
			{
				// Swapping gives this instance the lists from disk and hands the old ones to the
				// temporary Project, which is then dropped; nothing is copied.
				List<Entry> entries = this.Entries;
				this.Entries = loaded.Entries;
				loaded.Entries = entries;
				List<Page> pages = this.Pages;
				this.Pages = loaded.Pages;
				loaded.Pages = pages;
				Dictionary<int, PageImage> images = this.Images;
				this.Images = loaded.Images;
				loaded.Images = images;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Sets the current key on the copy read from disk, writes it, and changes this instance only
	/// after the write succeeds, so a failed save leaves it as it was.
	/// </summary>
	public bool SaveWithName(bool encrypted, bool keyIsTitle, string key)
	{
		if (this.settingsLock == null)
		{
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return false;
			}
		}
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return false;
			}
			Project loaded = new Project(this.host);
			loaded.ReadSettings(encrypted);
			loaded.CurrentKeyIsTitle = keyIsTitle;
			loaded.CurrentKey = key;
			if (this.WriteSettings(encrypted, loaded))
			{
				this.CurrentKeyIsTitle = keyIsTitle;
				this.CurrentKey = key;
				List<Entry> entries = this.Entries;
				this.Entries = loaded.Entries;
				loaded.Entries = entries;
				List<Page> pages = this.Pages;
				this.Pages = loaded.Pages;
				loaded.Pages = pages;
				Dictionary<int, PageImage> images = this.Images;
				this.Images = loaded.Images;
				loaded.Images = images;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Returns the stored file path for the key, creating an entry with a new file name when there
	/// is none. Returns null when the lock cannot be taken or the new entry cannot be written.
	/// </summary>
	public string CreateEntryFile(bool encrypted, string key)
	{
		if (this.settingsLock == null)
		{
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return null;
			}
		}
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return null;
			}
			Project loaded = new Project(this.host);
			loaded.ReadSettings(encrypted);
			// When the file has no current key, the key asked for becomes current, as a key rather
			// than a title.
			if (string.IsNullOrEmpty(loaded.CurrentKey))
			{
				loaded.CurrentKey = key;
				loaded.CurrentKeyIsTitle = false;
			}
			// An empty string here means the key has no entry yet.
			string fileName = loaded.LookupValue(key);
			if (string.IsNullOrEmpty(fileName))
			{
				string[] existing;
				// The probe below reads DataFolder, which the setup program creates.
				EnsureDataFolder();
				// Draws random GUID names until none of the files in DataFolder matches the name
				// plus the probe suffix. The loop then ends, since GetFiles returns an empty array
				// when nothing matches.
				do
				{
					fileName = Guid.NewGuid().ToString();
					existing = Directory.GetFiles(DataFolder, fileName + StringResourceLoader.LookupString(-622459702));
				}
				while (existing != null && existing.Length > 0);
				// The stored path uses its own suffix and includes DataFolder, so the entry's
				// value is a full path.
				fileName = Path.Combine(DataFolder, fileName + StringResourceLoader.LookupString(-622459691));
				// Order 0 is only a placeholder; WriteSettings numbers the entries by list
				// position.
				loaded.Entries.Add(new Entry(0, key, fileName));
				if (!this.WriteSettings(encrypted, loaded))
				{
					return null;
				}
			}
			// An empty current key in memory is also set to the new key, matching what was written
			// to disk.
			if (string.IsNullOrEmpty(this.CurrentKey))
			{
				this.CurrentKey = key;
				this.CurrentKeyIsTitle = false;
			}
			List<Entry> entries = this.Entries;
			this.Entries = loaded.Entries;
			loaded.Entries = entries;
			List<Page> pages = this.Pages;
			this.Pages = loaded.Pages;
			loaded.Pages = pages;
			Dictionary<int, PageImage> images = this.Images;
			this.Images = loaded.Images;
			loaded.Images = images;
			return fileName;
		}
	}

	/// <summary>
	/// Removes the first entry with the key and writes the file. With no match nothing is written,
	/// yet the lists are still swapped from disk and the result is true.
	/// </summary>
	public bool RemoveEntry(bool encrypted, string key)
	{
		if (this.settingsLock == null)
		{
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return false;
			}
		}
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return false;
			}
			Project loaded = new Project(this.host);
			loaded.ReadSettings(encrypted);
			// This default current key only reaches the file if an entry is removed and the file
			// is written.
			if (string.IsNullOrEmpty(loaded.CurrentKey))
			{
				loaded.CurrentKey = key;
				loaded.CurrentKeyIsTitle = false;
			}
			int found = -1;
			for (int i = 0; i < loaded.Entries.Count; i++)
			{
				if (loaded.Entries[i].Key == key)
				{
					found = i;
					break;
				}
			}
			if (found >= 0)
			{
				loaded.Entries.RemoveAt(found);
				if (!this.WriteSettings(encrypted, loaded))
				{
					return false;
				}
			}
			List<Entry> entries = this.Entries;
			this.Entries = loaded.Entries;
			loaded.Entries = entries;
			List<Page> pages = this.Pages;
			this.Pages = loaded.Pages;
			loaded.Pages = pages;
			Dictionary<int, PageImage> images = this.Images;
			this.Images = loaded.Images;
			loaded.Images = images;
			return true;
		}
	}

	/// <summary>
	/// Writes the caller's pages and images together with the entries from disk. After success
	/// this.Pages and this.Images are those very objects passed in, not copies.
	/// </summary>
	public bool SaveContents(bool encrypted, List<Page> pages, Dictionary<int, PageImage> images)
	{
		if (this.settingsLock == null)
		{
			this.settingsLock = new SingleInstanceLock(StringResourceLoader.LookupString(-622458559), true);
			if (this.settingsLock.IsClosed())
			{
				this.settingsLock.Dispose();
				this.settingsLock = null;
				return false;
			}
		}
		using (LockScope scope = new LockScope(this.settingsLock))
		{
			if (scope.IsNotAcquired())
			{
				return false;
			}
			Project loaded = new Project(this.host);
			loaded.ReadSettings(encrypted);
			loaded.Pages = pages;
			loaded.Images = images;
			if (!this.WriteSettings(encrypted, loaded))
			{
				return false;
			}
			List<Entry> entries = this.Entries;
			this.Entries = loaded.Entries;
			loaded.Entries = entries;
			List<Page> oldPages = this.Pages;
			this.Pages = loaded.Pages;
			loaded.Pages = oldPages;
			Dictionary<int, PageImage> oldImages = this.Images;
			this.Images = loaded.Images;
			loaded.Images = oldImages;
			return true;
		}
	}

	/// <summary>
	/// Builds the whole document from scratch, using the same element and attribute names that
	/// ReadSettings reads. Window, panel, hotkey, print, grid, list, cell, status, slot and hint
	/// settings come from this instance; images, pages, entries and the current key come from
	/// source. Returns false on a failed encryption or any exception while saving.
	/// </summary>
	private bool WriteSettings(bool encrypted, Project source)
	{
		XmlDocument document = new XmlDocument();
		// The root markup comes from a resource string and supplies DocumentElement for the child
		// elements below.
		document.LoadXml(StringResourceLoader.LookupString(-622460125));
		XmlElement element = document.CreateElement(StringResourceLoader.LookupString(-622458490));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458473), this.WindowSize);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458400), this.WindowMaximized);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458384));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458473), this.ChildWindowSize);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458400), this.ChildWindowMaximized);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458426));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458410), this.ViewLocation);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458841), (int)this.ViewMode);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458829));
		// Only the id and relative source path are stored; the picture is loaded again from the
		// work folder on read.
		foreach (KeyValuePair<int, PageImage> image in source.Images)
		{
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622457337), image.Key);
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622458878), image.Value.SourcePath);
			element.AppendChild(item);
		}
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458861));
		foreach (Page page in source.Pages)
		{
			XmlElement pageElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622459792), page.Title);
			XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622459779), page.Id.ToString());
			bool matched = false;
			// A page with the same Id in this instance supplies position and mode, so the current
			// session's placement wins over the copy read from disk; pages without a match keep
			// their own.
			foreach (Page current in this.Pages)
			{
				if (page.Id.CompareTo(current.Id) == 0)
				{
					XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622458410), current.Position);
					XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622458841), (int)current.PageMode);
					matched = true;
					break;
				}
			}
			if (!matched)
			{
				XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622458410), page.Position);
				XmlAttributeWriter2.AppendAttribute(document, pageElement.Attributes, StringResourceLoader.LookupString(-622458841), (int)page.PageMode);
			}
			foreach (TextItem text in page.Texts)
			{
				XmlElement textElement = document.CreateElement(StringResourceLoader.LookupString(-622457330));
				XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459834), text.Label);
				// The extent is always written, so on read each item takes the constructor that
				// keeps the stored size.
				XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622458473), text.Extent);
				// An empty caption is omitted; reading a missing caption yields whatever the
				// attribute parser returns for a missing attribute.
				if (!string.IsNullOrEmpty(text.Caption))
				{
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459820), text.Caption);
				}
				if (text.TextFont != null)
				{
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459742), text.TextFont.Name);
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459725), (decimal)text.TextFont.Size);
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459776), (int)text.TextFont.Style);
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459760), (int)text.TextFont.Unit);
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459679), (int)text.TextFont.GdiCharSet);
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459665), text.TextFont.GdiVerticalFont);
				}
				// Only positive ids are stored; -1 is omitted and read back as -1.
				if (text.ImageId > 0)
				{
					XmlAttributeWriter2.AppendAttribute(document, textElement.Attributes, StringResourceLoader.LookupString(-622459652), text.ImageId);
				}
				pageElement.AppendChild(textElement);
			}
			element.AppendChild(pageElement);
		}
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458772));
		foreach (KeyValuePair<Keys, KeyBinding> hotkey in this.Hotkeys)
		{
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622457319), (int)hotkey.Key);
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622458098), hotkey.Value.CommandName);
			element.AppendChild(item);
		}
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458815));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458410), this.ToolbarLocation);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458841), (int)this.ToolbarMode);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458795), this.ToolbarWidth);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458719));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458410), this.SidebarLocation);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458841), (int)this.SidebarMode);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622458705));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458410), this.StatusLocation);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458841), (int)this.StatusMode);
		document.DocumentElement.AppendChild(element);
		// Example: if source has no entries but this instance has two, those two are written.
		List<Entry> entries = source.Entries;
		if (entries.Count == 0)
		{
			entries = this.Entries;
		}
		bool keyIsTitle = source.CurrentKeyIsTitle;
		string currentKey = source.CurrentKey;
		// Example: with an empty current key and entries a and b, key a is written as current, not
		// as a title.
		if (string.IsNullOrEmpty(currentKey) && entries.Count > 0)
		{
			keyIsTitle = false;
			currentKey = entries[0].Key;
		}
		// Without any key the entries element is skipped entirely, so on the next read CurrentKey
		// stays null and Entries stays empty.
		if (!string.IsNullOrEmpty(currentKey))
		{
			element = document.CreateElement(StringResourceLoader.LookupString(-622458689));
			XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458730), keyIsTitle);
			XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458639), currentKey);
			XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459102), this.SortOrdered);
			// Numbering from 1 in list order means sorting by Order on read reproduces this order.
			int order = 1;
			foreach (Entry entry in entries)
			{
				XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
				XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622457337), order++);
				XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622458676), entry.Key);
				XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622458878), entry.Value);
				element.AppendChild(item);
			}
			document.DocumentElement.AppendChild(element);
		}
		element = document.CreateElement(StringResourceLoader.LookupString(-622459073));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459125), this.PrintTitle);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459112), this.PrintHeader);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459026), this.PrintFooter);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458326), this.PrintSubtitle);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459016), this.PrintNotes);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459047));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458972), (decimal)this.ZoomFactor);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458953), this.GridSpacing);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459001), this.GridWidth);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458986), this.GridHeight);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458903), this.LineWidth);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458890), this.ShowRulers);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458931), this.ShowGrid);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459350), this.SnapToGrid);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459337), (int)this.Layout);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459388), this.IsGrayscale);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459369), this.OffsetX);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459296), this.OffsetY);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459279), this.CopiesAcross);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459266), this.CopiesDown);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459313), (decimal)this.ScaleX);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459230), (decimal)this.ScaleY);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459201), this.ImageWidth);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459239), this.ImageHeight);
		// Thresholds are written up to 100 items; angles, scales and rotations each reset the
		// counter and are written up to 10 items.
		int count = 0;
		XmlElement list = document.CreateElement(StringResourceLoader.LookupString(-622459137));
		foreach (int threshold in this.Thresholds)
		{
			if (count++ >= 100)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459149), threshold);
			list.AppendChild(item);
		}
		element.AppendChild(list);
		list = document.CreateElement(StringResourceLoader.LookupString(-622459184));
		foreach (int step in this.Steps)
		{
			if (count++ >= 100)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459149), step);
			list.AppendChild(item);
		}
		element.AppendChild(list);
		count = 0;
		list = document.CreateElement(StringResourceLoader.LookupString(-622459607));
		foreach (decimal angle in this.Angles)
		{
			if (count++ >= 10)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459149), angle);
			list.AppendChild(item);
		}
		element.AppendChild(list);
		count = 0;
		list = document.CreateElement(StringResourceLoader.LookupString(-622459588));
		foreach (decimal scale in this.Scales)
		{
			if (count++ >= 10)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459149), scale);
			list.AppendChild(item);
		}
		element.AppendChild(list);
		count = 0;
		list = document.CreateElement(StringResourceLoader.LookupString(-622459631));
		foreach (decimal rotation in this.Rotations)
		{
			if (count++ >= 10)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459149), rotation);
			list.AppendChild(item);
		}
		element.AppendChild(list);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459548));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459529), this.ShowLegend);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459584));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622458473), this.CellSize);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459566), this.CellLabel);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457204), this.ShowCellBorders);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622457191), this.ShowCellNumbers);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459485), (decimal)this.CellSpacingX);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459474), (decimal)this.CellSpacingY);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459458), this.CellCount);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459510));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459491), this.ShowStatusBar);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459414), this.ShowSidebar);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459397), this.SidebarWidth);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459448));
		// Writing stops at the first slot without a file name; stored indexes start at 1.
		for (int i = 0; i < this.Slots.Length; i++)
		{
			if (this.Slots[i].FileName == null)
			{
				break;
			}
			XmlElement item = document.CreateElement(StringResourceLoader.LookupString(-622457330));
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622457337), i + 1);
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622458878), this.Slots[i].FileName);
			XmlAttributeWriter2.AppendAttribute(document, item.Attributes, StringResourceLoader.LookupString(-622459430), (int)this.Slots[i].Kind);
			element.AppendChild(item);
		}
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459865));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459896), this.ShowHints);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459883), this.ShowTooltips);
		document.DocumentElement.AppendChild(element);
		element = document.CreateElement(StringResourceLoader.LookupString(-622459807));
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459896), this.ShowPrintHints);
		XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622459883), this.ShowPrintTooltips);
		document.DocumentElement.AppendChild(element);
		// Picks the same path that ReadSettings uses for the same flag.
		string path;
		if (encrypted)
		{
			path = Path.Combine(Path.GetDirectoryName(settingsPath), Path.GetFileNameWithoutExtension(settingsPath) + StringResourceLoader.LookupString(-622458462));
		}
		else
		{
			path = Path.Combine(Path.GetDirectoryName(settingsPath), Path.GetFileNameWithoutExtension(settingsPath) + StringResourceLoader.LookupString(-622458448));
		}
		try
		{
			// Makes sure the data folder is there before saving; its result is not checked, and a
			// failing save is caught below.
			EnsureDataFolder();
			if (!encrypted)
			{
				document.Save(path);
			}
			else
			{
				using (MemoryStream stream = new MemoryStream())
				{
					document.Save(stream);
					if (!StreamCodec.EncryptToFile(stream, path, StringResourceLoader.LookupString(-622458435), true, true))
					{
						return false;
					}
				}
			}
		}
		catch
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Comparison for List.Sort: negative when first has the smaller Order. Example: orders 2 and 5
	/// give -3, so 2 sorts first.
	/// </summary>
	private static int CompareEntries(Entry first, Entry second)
	{
		return first.Order - second.Order;
	}

	public sealed partial class Page
	{
		/// <summary>
		/// ReadSettings skips pages whose title is empty.
		/// </summary>
		public string Title;

		/// <summary>
		/// WriteSettings matches pages on this id to take the on-screen position from the current
		/// session.
		/// </summary>
		public Guid Id;

		public Point Position = new Point(0, 0);

		public ViewAnchor PageMode = ViewAnchor.Left;

		public List<TextItem> Texts = new List<TextItem>();

		public static readonly Point Unbounded = new Point(int.MaxValue, int.MaxValue);

		/// <summary>
		/// Gives the page a fresh random id.
		/// </summary>
		public Page(string title)
		{
			this.Title = title;

			this.Id = Guid.NewGuid();
		}

		/// <summary>
		/// Keeps the given id, as ReadSettings does for stored pages and Clone does for copies.
		/// </summary>
		public Page(string title, Guid id)
		{
			this.Title = title;

			this.Id = id;
		}

		/// <summary>
		/// A copy with the same Id and copies of the items.
		/// </summary>
		public Page Clone()
		{
			Page copy = new Page(this.Title, this.Id);
			copy.Position = this.Position;
			copy.PageMode = this.PageMode;
			foreach (TextItem text in this.Texts)
			{
				// TextItem.Clone makes a new item but keeps the same Font object, so the fonts are
				// shared between the original and the copy.
				copy.Texts.Add(text.Clone());
			}
			return copy;
		}
	}

	private sealed partial class LockScope : IDisposable
	{
		/// <summary>
		/// Non-null only while this scope holds the lock.
		/// </summary>
		private SingleInstanceLock heldLock;

		/// <summary>
		/// A null lock, or one that cannot be taken within the wait passed to TryAcquire, leaves
		/// the scope without a lock.
		/// </summary>
		public LockScope(SingleInstanceLock instanceLock)
		{
			if (instanceLock != null && instanceLock.TryAcquire(10000))
			{
				this.heldLock = instanceLock;
			}
		}

		/// <summary>
		/// Releases the lock only if it was taken, and then clears the field, so a second Dispose
		/// does nothing.
		/// </summary>
		public void Dispose()
		{
			if (this.heldLock != null)
			{
				this.heldLock.Release();

				this.heldLock = null;
			}
		}

		/// <summary>
		/// True when the lock could not be taken within the wait.
		/// </summary>
		public bool IsNotAcquired()
		{
			return this.heldLock == null;
		}
	}

	public sealed partial class TextItem
	{
		public string Label;

		public Size Extent;

		public string Caption;

		public Font TextFont;

		/// <summary>
		/// -1 means no image. Only positive ids are written, and the label-and-size constructor
		/// leaves this at 0.
		/// </summary>
		public int ImageId;

		/// <summary>
		/// Leaves Caption and TextFont null and ImageId at 0.
		/// </summary>
		public TextItem(string label, Size extent)
		{
			this.Label = label;

			this.Extent = extent;
		}

		/// <summary>
		/// An item at the default button size of 46 x 36 with no caption, font or image.
		/// </summary>
		public TextItem(string label) : this(label, new Size(46, 36))
		{
			this.ImageId = -1;
		}

		/// <summary>
		/// Copies all fields into a new item; the Font object is shared, not duplicated.
		/// </summary>
		public TextItem Clone()
		{
			return new TextItem(this.Label, this.Extent, this.Caption, this.TextFont, this.ImageId);
		}

		/// <summary>
		/// The picture of ImageId in images, or null when the item has none.
		/// </summary>
		public Image GetImage(Dictionary<int, PageImage> images)
		{
			PageImage image;
			if (images != null && images.TryGetValue(this.ImageId, out image))
			{
				return image.Picture;
			}
			return null;
		}

		/// <summary>
		/// Starts from the default 46 by 36 item, then sets caption, font and image id.
		/// </summary>
		public TextItem(string label, string text, Font font, int foreKeyId) : this(label)
		{
			this.Caption = text;

			this.TextFont = font;

			this.ImageId = foreKeyId;
		}

		/// <summary>
		/// Same as the constructor above but with a stored extent in place of the default size.
		/// </summary>
		public TextItem(string label, Size size, string text, Font font, int foreKeyId) : this(label, size)
		{
			this.Caption = text;

			this.TextFont = font;

			this.ImageId = foreKeyId;
		}
	}

	/// <summary>
	/// A class, so the command GetCommand caches in Command stays with the binding inside the
	/// Hotkeys dictionary.
	/// </summary>
	internal sealed class KeyBinding
	{
		public string CommandName;

		/// <summary>
		/// Null until GetCommand resolves CommandName through the command table.
		/// </summary>
		public ITransaction Command;

		public int Options;

		public KeyBinding(string commandName)
		{
			this.CommandName = commandName;

			this.Command = null;
		}

		public KeyBinding(string commandName, ITransaction command, int options)
		{
			this.CommandName = commandName;

			this.Command = command;

			this.Options = options;
		}

		/// <summary>
		/// Shows the resolved command when there is one, otherwise the stored command name.
		/// </summary>
		public override string ToString()
		{
			if (this.Command != null)
			{
				return this.Command.ToString();
			}
			return this.CommandName;
		}
	}

	/// <summary>
	/// Kept by value in the Slots array; code assigns Slots[i].FileName directly, which changes the
	/// element in place.
	/// </summary>
	public struct Slot
	{
		public string FileName;

		public SlotKind Kind;

		public Slot(string fileName, SlotKind kind)
		{
			this.FileName = fileName;

			this.Kind = kind;
		}
	}

	public struct Entry
	{
		/// <summary>
		/// Used only to sort entries after reading; WriteSettings renumbers it.
		/// </summary>
		public int Order;

		public string Key;

		public string Value;

		public Entry(int order, string key, string value)
		{
			this.Order = order;

			this.Key = key;

			this.Value = value;
		}
	}

	public sealed class PageImage
	{
		/// <summary>
		/// Path relative to the work folder; Picture is loaded from it on read and only this path
		/// is written back.
		/// </summary>
		public string SourcePath;

		public Image Picture;

		public byte[] Data;
	}

	/// <summary>
	/// Value strip of the line and point tools: the chosen value (0 = none; Thresholds holds its
	/// history), the values of its first and print cells, and its text mode.
	/// </summary>
	public int amf;

	public bool ame;

	public bool amh;

	public bool alx;

	/// <summary>
	/// Chosen value of the number strip (0 = none); Steps holds its history.
	/// </summary>
	public int discodeKeieikeitaiRecentItem;

	/// <summary>
	/// Layer properties dialog: the automatic calculation mode it suspends while open, and its
	/// choices of applying sizes to the children (alu) and to both sides (alv).
	/// </summary>
	public int als;

	public bool alu;

	public bool alv;

	/// <summary>
	/// Zoom of the key-combination dialog's grid.
	/// </summary>
	public float ane = 1f;
}
