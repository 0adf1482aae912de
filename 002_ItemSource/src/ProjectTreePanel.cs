/// <summary>
/// Hosts a tree of item folders in a panel that can be docked, moved and resized between two
/// ToolStripPanels, and turns right-click menus on tree nodes into editor actions. The constructor
/// builds three context menus and wires them to handlers, and ReloadTree then fills the tree with a
/// single TreeItemSource root built from the host. The panel's mouse handlers share the resizing
/// and moving flags and their reversible frames. MouseDown picks a drag mode, MouseMove redraws the
/// frame or re-docks the owning strip, and MouseUp ends the drag and applies the new width.
/// SetDockState, SetLeftPanel and SetRightPanel must be called before the user drags the panel,
/// because those handlers read hostControl and both panels directly. Clicks store the clicked node
/// in selectedRoot or selectedNode, which each menu Click handler acts on; the TreeView's own
/// selection is cancelled and HandleDrawNode paints the highlight instead.
/// </summary>
internal sealed class ProjectTreePanel : System.Windows.Forms.UserControl {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TreeView treeView;
	private System.Windows.Forms.ImageList nodeImages;
	private System.Windows.Forms.PictureBox gripPicture;
	private System.Windows.Forms.ContextMenuStrip rootMenu;
	private System.Windows.Forms.ToolStripMenuItem rootNewItem;
	private System.Windows.Forms.ToolStripSeparator rootSeparator1;
	private System.Windows.Forms.ToolStripMenuItem rootRenameItem;
	private System.Windows.Forms.ToolStripSeparator rootSeparator2;
	private System.Windows.Forms.ToolStripMenuItem rootSelectMenu;
	private System.Windows.Forms.ToolStripMenuItem rootSelectAllItem;
	private System.Windows.Forms.ToolStripMenuItem rootSelectLinesAndAreasItem;
	private System.Windows.Forms.ToolStripMenuItem rootSelectLinesItem;
	private System.Windows.Forms.ToolStripMenuItem rootSelectAreasItem;
	private System.Windows.Forms.ToolStripMenuItem rootSelectAreaExtraItem;
	private System.Windows.Forms.ToolStripMenuItem rootSelectLineExtraItem;
	private System.Windows.Forms.ToolStripMenuItem rootCountMenu;
	private System.Windows.Forms.ToolStripMenuItem rootCountLinesAndAreasItem;
	private System.Windows.Forms.ToolStripMenuItem rootCountLinesItem;
	private System.Windows.Forms.ToolStripMenuItem rootCountAreasItem;
	private System.Windows.Forms.ToolStripSeparator rootCountSeparator;
	private System.Windows.Forms.ToolStripMenuItem rootCountAreaExtraItem;
	private System.Windows.Forms.ToolStripSeparator rootSeparator3;
	private System.Windows.Forms.ToolStripMenuItem rootLockItem;
	private System.Windows.Forms.ContextMenuStrip nodeMenu;
	private System.Windows.Forms.ToolStripMenuItem nodeNewItem;
	private System.Windows.Forms.ToolStripSeparator nodeSeparator1;
	private System.Windows.Forms.ToolStripMenuItem nodeActivateItem;
	private System.Windows.Forms.ToolStripMenuItem nodeMoveItem;
	private System.Windows.Forms.ToolStripMenuItem nodeRenameItem;
	private System.Windows.Forms.ToolStripSeparator nodeSeparator2;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectMenu;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectAllItem;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectLinesAndAreasItem;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectLinesItem;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectAreasItem;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectAreaExtraItem;
	private System.Windows.Forms.ToolStripMenuItem nodeSelectLineExtraItem;
	private System.Windows.Forms.ToolStripMenuItem nodeCountMenu;
	private System.Windows.Forms.ToolStripMenuItem nodeCountLinesAndAreasItem;
	private System.Windows.Forms.ToolStripMenuItem nodeCountLinesItem;
	private System.Windows.Forms.ToolStripMenuItem nodeCountAreasItem;
	private System.Windows.Forms.ToolStripSeparator nodeCountSeparator;
	private System.Windows.Forms.ToolStripMenuItem nodeCountAreaExtraItem;
	private System.Windows.Forms.ToolStripSeparator nodeSeparator3;
	private System.Windows.Forms.ToolStripMenuItem nodeShowItem;
	private System.Windows.Forms.ToolStripMenuItem nodeHideItem;
	private System.Windows.Forms.ToolStripMenuItem nodeLockItem;
	private System.Windows.Forms.ToolStripMenuItem nodeUnlockItem;
	private System.Windows.Forms.ToolStripSeparator nodeSeparator4;
	private System.Windows.Forms.ToolStripMenuItem nodeSheetItem;
	private System.Windows.Forms.ContextMenuStrip shapeMenu;
	private System.Windows.Forms.ToolStripMenuItem shapeMoveItem;
	private System.Windows.Forms.ToolStripSeparator shapeSeparator;
	private System.Windows.Forms.ToolStripMenuItem shapeShowItem;
	private System.Windows.Forms.ToolStripMenuItem shapeHideItem;

	/// <summary>
	/// Editor that supplies the item sequence, style config, select and count tools, and command
	/// recording. It is set only by the host constructor, so ReloadTree and the drawing of
	/// non-folder nodes depend on that constructor having run.
	/// </summary>
	protected EditorHost host;
	/// <summary>
	/// Label given to a folder whose label edit is cancelled while it has no pendingName (see
	/// HandleAfterLabelEdit). Being static, it is looked up once when the type is initialized, not
	/// per panel.
	/// </summary>
	internal static string defaultNodeLabel = StringResourceLoader.LookupString(-622432473);
	/// <summary>
	/// Bold copy of the panel's Font, made once in the constructor; HandleDrawNode uses it for
	/// containers whose IsChecked() returns true.
	/// </summary>
	private System.Drawing.Font boldFont;
	/// <summary>
	/// Dock state given by SetDockState. Its Owner is the ToolStrip that carries this panel, and
	/// every resize and move branch reads Owner, so it must be set before the first drag.
	/// </summary>
	private ResizableHostControl hostControl;
	/// <summary>
	/// True from a left press on the resize edge until a release that includes the left button.
	/// </summary>
	private bool resizing;
	/// <summary>
	/// Screen rectangle of the thick frame drawn during a resize. DrawReversibleFrame inverts
	/// pixels, so drawing the same rectangle again erases it; a Width of 0 means no frame is on
	/// screen and there is nothing to erase.
	/// </summary>
	private System.Drawing.Rectangle resizeFrame;
	/// <summary>
	/// True from a left press on the strip above the tree until a release that includes the left
	/// button.
	/// </summary>
	private bool moving;
	/// <summary>
	/// Dashed frame drawn while the strip is dragged outside both panels; Width 0 marks that none
	/// is on screen.
	/// </summary>
	private System.Drawing.Rectangle moveFrame;

	/// <summary>
	/// Folder that holds the active mark. SetActiveValue and ClearTree unmark the previous node
	/// before replacing or dropping it, so at most this node carries the mark set from here.
	/// </summary>
	private FilterableTreeNode activeNode;
	/// <summary>
	/// Root under the pointer at the last left or right click, or null when that click hit anything
	/// else. The root menu handlers act on it, and HandleDrawNode highlights it.
	/// </summary>
	private TreeItemSource selectedRoot;
	/// <summary>
	/// Folder under the pointer at the last click, or null. The node menu handlers and the
	/// Select/Count submenu scans act on it, and HandleDrawNode highlights it.
	/// </summary>
	private FilterableTreeNode selectedNode;
	/// <summary>
	/// Panels that the strip can dock into, set from outside. HandleMouseDown and HandleMouseMove
	/// read both of them to find where the strip sits and where it may dock.
	/// </summary>
	private System.Windows.Forms.ToolStripPanel leftPanel;
	private System.Windows.Forms.ToolStripPanel rightPanel;

	/// <summary>
	/// The menus are built after InitializeComponent because each ContextMenuStrip is registered
	/// with the components container that it creates, and Dispose later releases them through that
	/// container.
	/// </summary>
	public ProjectTreePanel()
	{
		this.InitializeComponent();
		rootMenu = new System.Windows.Forms.ContextMenuStrip(components);
		rootNewItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		rootRenameItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		rootSelectMenu = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectLinesAndAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectLinesItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectAreaExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSelectLineExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		rootCountMenu = new System.Windows.Forms.ToolStripMenuItem();
		rootCountLinesAndAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		rootCountLinesItem = new System.Windows.Forms.ToolStripMenuItem();
		rootCountAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		rootCountSeparator = new System.Windows.Forms.ToolStripSeparator();
		rootCountAreaExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		rootSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		rootLockItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeMenu = new System.Windows.Forms.ContextMenuStrip(components);
		nodeNewItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		nodeActivateItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeMoveItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeRenameItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		nodeSelectMenu = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectLinesAndAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectLinesItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectAreaExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSelectLineExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeCountMenu = new System.Windows.Forms.ToolStripMenuItem();
		nodeCountLinesAndAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeCountLinesItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeCountAreasItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeCountSeparator = new System.Windows.Forms.ToolStripSeparator();
		nodeCountAreaExtraItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		nodeShowItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeHideItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeLockItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeUnlockItem = new System.Windows.Forms.ToolStripMenuItem();
		nodeSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		nodeSheetItem = new System.Windows.Forms.ToolStripMenuItem();
		shapeMenu = new System.Windows.Forms.ContextMenuStrip(components);
		shapeMoveItem = new System.Windows.Forms.ToolStripMenuItem();
		shapeSeparator = new System.Windows.Forms.ToolStripSeparator();
		shapeShowItem = new System.Windows.Forms.ToolStripMenuItem();
		shapeHideItem = new System.Windows.Forms.ToolStripMenuItem();
		// The order of this array is the order shown in the root menu; the separators group New,
		// Rename, the Select/Count submenus and Lock.
		rootMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
rootNewItem,
rootSeparator1,
rootRenameItem,
rootSeparator2,
rootSelectMenu,
rootCountMenu,
rootSeparator3,
rootLockItem});
		rootMenu.Name = StringResourceLoader.LookupString(-622438405);
		// Menu and item sizes are fixed layout values; names and texts come from the same resource
		// lookup as the rest of the panel.
		rootMenu.Size = new System.Drawing.Size(153, 154);
		rootNewItem.Name = StringResourceLoader.LookupString(-622438445);
		rootNewItem.Size = new System.Drawing.Size(152, 22);
		rootNewItem.Text = StringResourceLoader.LookupString(-622438858);
		rootNewItem.Click += this.OnRootNewClick;

		rootSeparator1.Name = StringResourceLoader.LookupString(-622438901);
		rootSeparator1.Size = new System.Drawing.Size(149, 6);
		rootRenameItem.Name = StringResourceLoader.LookupString(-622438811);
		rootRenameItem.Size = new System.Drawing.Size(152, 22);
		rootRenameItem.Text = StringResourceLoader.LookupString(-622438840);
		rootRenameItem.Click += this.OnRootRenameClick;

		rootSeparator2.Name = StringResourceLoader.LookupString(-622438819);
		rootSeparator2.Size = new System.Drawing.Size(149, 6);
		// The Select submenu lists All first, then the combined, line, area and the two extra
		// kinds, matching the ShapeKind values its handlers pass.
		rootSelectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
rootSelectAllItem,
rootSelectLinesAndAreasItem,
rootSelectLinesItem,
rootSelectAreasItem,
rootSelectAreaExtraItem,
rootSelectLineExtraItem});
		rootSelectMenu.Name = StringResourceLoader.LookupString(-622438729);
		rootSelectMenu.Size = new System.Drawing.Size(152, 22);
		rootSelectMenu.Text = StringResourceLoader.LookupString(-622458263);
		// The submenu re-scans the root each time it drops down, because the items may have
		// changed since the right-click that enabled the parent entry.
		rootSelectMenu.DropDownOpening += this.OnRootSelectMenuOpening;

		rootSelectAllItem.Name = StringResourceLoader.LookupString(-622438766);
		rootSelectAllItem.Size = new System.Drawing.Size(113, 22);
		rootSelectAllItem.Text = StringResourceLoader.LookupString(-622438667);
		rootSelectAllItem.Click += this.OnRootSelectAllClick;

		rootSelectLinesAndAreasItem.Name = StringResourceLoader.LookupString(-622438658);
		rootSelectLinesAndAreasItem.Size = new System.Drawing.Size(113, 22);
		rootSelectLinesAndAreasItem.Text = StringResourceLoader.LookupString(-622439131);
		rootSelectLinesAndAreasItem.Click += this.OnRootSelectLinesAndAreasClick;

		rootSelectLinesItem.Name = StringResourceLoader.LookupString(-622439118);
		rootSelectLinesItem.Size = new System.Drawing.Size(113, 22);
		rootSelectLinesItem.Text = StringResourceLoader.LookupString(-622446792);
		rootSelectLinesItem.Click += this.OnRootSelectLinesClick;

		rootSelectAreasItem.Name = StringResourceLoader.LookupString(-622439145);
		rootSelectAreasItem.Size = new System.Drawing.Size(113, 22);
		rootSelectAreasItem.Text = StringResourceLoader.LookupString(-622439048);
		rootSelectAreasItem.Click += this.OnRootSelectAreasClick;

		rootSelectAreaExtraItem.Name = StringResourceLoader.LookupString(-622439097);
		rootSelectAreaExtraItem.Size = new System.Drawing.Size(113, 22);
		rootSelectAreaExtraItem.Text = StringResourceLoader.LookupString(-622458294);
		rootSelectAreaExtraItem.Click += this.OnRootSelectAreaExtraClick;

		rootSelectLineExtraItem.Name = StringResourceLoader.LookupString(-622439002);
		rootSelectLineExtraItem.Size = new System.Drawing.Size(113, 22);
		rootSelectLineExtraItem.Text = StringResourceLoader.LookupString(-622458281);
		rootSelectLineExtraItem.Click += this.OnRootSelectLineExtraClick;

		// The Count submenu has no line-extra entry and no All entry, unlike the Select submenu.
		rootCountMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
rootCountLinesAndAreasItem,
rootCountLinesItem,
rootCountAreasItem,
rootCountSeparator,
rootCountAreaExtraItem});
		rootCountMenu.Name = StringResourceLoader.LookupString(-622439029);
		rootCountMenu.Size = new System.Drawing.Size(152, 22);
		rootCountMenu.Text = StringResourceLoader.LookupString(-622458193);
		rootCountMenu.DropDownOpening += this.OnRootCountMenuOpening;

		rootCountLinesAndAreasItem.Name = StringResourceLoader.LookupString(-622438938);
		rootCountLinesAndAreasItem.Size = new System.Drawing.Size(113, 22);
		// Count items reuse the text keys of the matching Select items, so both submenus show the
		// same labels.
		rootCountLinesAndAreasItem.Text = StringResourceLoader.LookupString(-622439131);
		rootCountLinesAndAreasItem.Click += this.OnRootCountLinesAndAreasClick;

		rootCountLinesItem.Name = StringResourceLoader.LookupString(-622438963);
		rootCountLinesItem.Size = new System.Drawing.Size(113, 22);
		rootCountLinesItem.Text = StringResourceLoader.LookupString(-622446792);
		rootCountLinesItem.Click += this.OnRootCountLinesClick;

		rootCountAreasItem.Name = StringResourceLoader.LookupString(-622439378);
		rootCountAreasItem.Size = new System.Drawing.Size(113, 22);
		rootCountAreasItem.Text = StringResourceLoader.LookupString(-622439048);
		rootCountAreasItem.Click += this.OnRootCountAreasClick;

		rootCountSeparator.Name = StringResourceLoader.LookupString(-622439405);
		rootCountSeparator.Size = new System.Drawing.Size(110, 6);
		rootCountAreaExtraItem.Name = StringResourceLoader.LookupString(-622439315);
		rootCountAreaExtraItem.Size = new System.Drawing.Size(113, 22);
		rootCountAreaExtraItem.Text = StringResourceLoader.LookupString(-622458294);
		rootCountAreaExtraItem.Click += this.OnRootCountAreaExtraClick;

		rootSeparator3.Name = StringResourceLoader.LookupString(-622439348);
		rootSeparator3.Size = new System.Drawing.Size(149, 6);
		rootLockItem.Name = StringResourceLoader.LookupString(-622439258);
		rootLockItem.Size = new System.Drawing.Size(152, 22);
		rootLockItem.Text = StringResourceLoader.LookupString(-622439289);
		rootLockItem.Click += this.OnRootLockClick;

		// The node menu adds Activate, Move, Show/Hide, Unlock and the sheet entry to what the
		// root menu offers; HandleTreeMouseClick enables its entries before showing it.
		nodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
nodeNewItem,
nodeSeparator1,
nodeActivateItem,
nodeMoveItem,
nodeRenameItem,
nodeSeparator2,
nodeSelectMenu,
nodeCountMenu,
nodeSeparator3,
nodeShowItem,
nodeHideItem,
nodeLockItem,
nodeUnlockItem,
nodeSeparator4,
nodeSheetItem});
		nodeMenu.Name = StringResourceLoader.LookupString(-622439278);
		nodeMenu.Size = new System.Drawing.Size(182, 292);
		nodeNewItem.Name = StringResourceLoader.LookupString(-622439190);
		nodeNewItem.Size = new System.Drawing.Size(181, 22);
		nodeNewItem.Text = StringResourceLoader.LookupString(-622438858);
		nodeNewItem.Click += this.OnNodeNewClick;

		nodeSeparator1.Name = StringResourceLoader.LookupString(-622439215);
		nodeSeparator1.Size = new System.Drawing.Size(178, 6);
		nodeActivateItem.Name = StringResourceLoader.LookupString(-622439637);
		nodeActivateItem.Size = new System.Drawing.Size(181, 22);
		nodeActivateItem.Text = StringResourceLoader.LookupString(-622439664);
		nodeActivateItem.Click += this.OnNodeActivateClick;

		nodeMoveItem.Name = StringResourceLoader.LookupString(-622439575);
		nodeMoveItem.Size = new System.Drawing.Size(181, 22);
		nodeMoveItem.Text = StringResourceLoader.LookupString(-622454468);
		nodeMoveItem.Click += this.OnNodeMoveClick;

		nodeRenameItem.Name = StringResourceLoader.LookupString(-622439612);
		nodeRenameItem.Size = new System.Drawing.Size(181, 22);
		nodeRenameItem.Text = StringResourceLoader.LookupString(-622439511);
		nodeRenameItem.Click += this.OnNodeRenameClick;

		nodeSeparator2.Name = StringResourceLoader.LookupString(-622439496);
		nodeSeparator2.Size = new System.Drawing.Size(178, 6);
		// Same submenu layout as the root's Select menu, wired to the node handlers that act on
		// selectedNode.
		nodeSelectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
nodeSelectAllItem,
nodeSelectLinesAndAreasItem,
nodeSelectLinesItem,
nodeSelectAreasItem,
nodeSelectAreaExtraItem,
nodeSelectLineExtraItem});
		nodeSelectMenu.Name = StringResourceLoader.LookupString(-622439534);
		nodeSelectMenu.Size = new System.Drawing.Size(181, 22);
		nodeSelectMenu.Text = StringResourceLoader.LookupString(-622458263);
		nodeSelectMenu.DropDownOpening += this.OnNodeSelectMenuOpening;

		nodeSelectAllItem.Name = StringResourceLoader.LookupString(-622439439);
		nodeSelectAllItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectAllItem.Text = StringResourceLoader.LookupString(-622438667);
		nodeSelectAllItem.Click += this.OnNodeSelectAllClick;

		nodeSelectLinesAndAreasItem.Name = StringResourceLoader.LookupString(-622439472);
		nodeSelectLinesAndAreasItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectLinesAndAreasItem.Text = StringResourceLoader.LookupString(-622439131);
		nodeSelectLinesAndAreasItem.Click += this.OnNodeSelectLinesAndAreasClick;

		nodeSelectLinesItem.Name = StringResourceLoader.LookupString(-622439881);
		nodeSelectLinesItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectLinesItem.Text = StringResourceLoader.LookupString(-622446792);
		nodeSelectLinesItem.Click += this.OnNodeSelectLinesClick;

		nodeSelectAreasItem.Name = StringResourceLoader.LookupString(-622439912);
		nodeSelectAreasItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectAreasItem.Text = StringResourceLoader.LookupString(-622439048);
		nodeSelectAreasItem.Click += this.OnNodeSelectAreasClick;

		nodeSelectAreaExtraItem.Name = StringResourceLoader.LookupString(-622439811);
		nodeSelectAreaExtraItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectAreaExtraItem.Text = StringResourceLoader.LookupString(-622458294);
		nodeSelectAreaExtraItem.Click += this.OnNodeSelectAreaExtraClick;

		nodeSelectLineExtraItem.Name = StringResourceLoader.LookupString(-622439844);
		nodeSelectLineExtraItem.Size = new System.Drawing.Size(113, 22);
		nodeSelectLineExtraItem.Text = StringResourceLoader.LookupString(-622458281);
		nodeSelectLineExtraItem.Click += this.OnNodeSelectLineExtraClick;

		nodeCountMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
nodeCountLinesAndAreasItem,
nodeCountLinesItem,
nodeCountAreasItem,
nodeCountSeparator,
nodeCountAreaExtraItem});
		nodeCountMenu.Name = StringResourceLoader.LookupString(-622439807);
		nodeCountMenu.Size = new System.Drawing.Size(181, 22);
		nodeCountMenu.Text = StringResourceLoader.LookupString(-622458193);
		nodeCountMenu.DropDownOpening += this.OnNodeCountMenuOpening;

		nodeCountLinesAndAreasItem.Name = StringResourceLoader.LookupString(-622439780);
		nodeCountLinesAndAreasItem.Size = new System.Drawing.Size(113, 22);
		nodeCountLinesAndAreasItem.Text = StringResourceLoader.LookupString(-622439131);
		nodeCountLinesAndAreasItem.Click += this.OnNodeCountLinesAndAreasClick;

		nodeCountLinesItem.Name = StringResourceLoader.LookupString(-622439741);
		nodeCountLinesItem.Size = new System.Drawing.Size(113, 22);
		nodeCountLinesItem.Text = StringResourceLoader.LookupString(-622446792);
		nodeCountLinesItem.Click += this.OnNodeCountLinesClick;

		nodeCountAreasItem.Name = StringResourceLoader.LookupString(-622440156);
		nodeCountAreasItem.Size = new System.Drawing.Size(113, 22);
		nodeCountAreasItem.Text = StringResourceLoader.LookupString(-622439048);
		nodeCountAreasItem.Click += this.OnNodeCountAreasClick;

		nodeCountSeparator.Name = StringResourceLoader.LookupString(-622440183);
		nodeCountSeparator.Size = new System.Drawing.Size(110, 6);
		nodeCountAreaExtraItem.Name = StringResourceLoader.LookupString(-622440093);
		nodeCountAreaExtraItem.Size = new System.Drawing.Size(113, 22);
		nodeCountAreaExtraItem.Text = StringResourceLoader.LookupString(-622458294);
		nodeCountAreaExtraItem.Click += this.OnNodeCountAreaExtraClick;

		nodeSeparator3.Name = StringResourceLoader.LookupString(-622440126);
		nodeSeparator3.Size = new System.Drawing.Size(178, 6);
		nodeShowItem.Name = StringResourceLoader.LookupString(-622440100);
		nodeShowItem.Size = new System.Drawing.Size(181, 22);
		nodeShowItem.Text = StringResourceLoader.LookupString(-622440005);
		nodeShowItem.Click += this.OnNodeShowClick;

		nodeHideItem.Name = StringResourceLoader.LookupString(-622440060);
		nodeHideItem.Size = new System.Drawing.Size(181, 22);
		nodeHideItem.Text = StringResourceLoader.LookupString(-622439963);
		nodeHideItem.Click += this.OnNodeHideClick;

		nodeLockItem.Name = StringResourceLoader.LookupString(-622439952);
		nodeLockItem.Size = new System.Drawing.Size(181, 22);
		nodeLockItem.Text = StringResourceLoader.LookupString(-622439289);
		nodeLockItem.Click += this.OnNodeLockClick;

		nodeUnlockItem.Name = StringResourceLoader.LookupString(-622439983);
		nodeUnlockItem.Size = new System.Drawing.Size(181, 22);
		nodeUnlockItem.Text = StringResourceLoader.LookupString(-622440400);
		nodeUnlockItem.Click += this.OnNodeUnlockClick;

		nodeSeparator4.Name = StringResourceLoader.LookupString(-622440447);
		nodeSeparator4.Size = new System.Drawing.Size(178, 6);
		nodeSheetItem.Name = StringResourceLoader.LookupString(-622440422);
		nodeSheetItem.Size = new System.Drawing.Size(181, 22);
		nodeSheetItem.Text = StringResourceLoader.LookupString(-622440321);
		nodeSheetItem.Click += this.OnNodeSheetClick;

		// The shape menu reuses the node menu's texts for move, show and hide.
		shapeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
shapeMoveItem,
shapeSeparator,
shapeShowItem,
shapeHideItem});
		shapeMenu.Name = StringResourceLoader.LookupString(-622440358);
		shapeMenu.Size = new System.Drawing.Size(107, 76);
		shapeMoveItem.Name = StringResourceLoader.LookupString(-622440270);
		shapeMoveItem.Size = new System.Drawing.Size(106, 22);
		shapeMoveItem.Text = StringResourceLoader.LookupString(-622454468);
		shapeSeparator.Name = StringResourceLoader.LookupString(-622440303);
		shapeSeparator.Size = new System.Drawing.Size(103, 6);
		shapeShowItem.Name = StringResourceLoader.LookupString(-622440213);
		shapeShowItem.Size = new System.Drawing.Size(106, 22);
		shapeShowItem.Text = StringResourceLoader.LookupString(-622440005);
		shapeHideItem.Name = StringResourceLoader.LookupString(-622440250);
		shapeHideItem.Size = new System.Drawing.Size(106, 22);
		shapeHideItem.Text = StringResourceLoader.LookupString(-622439963);
		ControlHelper.InitializeControls(this.Controls);
		this.boldFont = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
		// The rename handlers call BeginEdit, which needs LabelEdit on; HandleAfterLabelEdit then
		// applies the result.
		treeView.LabelEdit = true;
		// Both the panel and the tree get the same Escape handling, so the key works whichever of
		// them has focus.
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandlePanelKeyDown);
		this.GetTreeView().KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleTreeKeyDown);
	}

	/// <summary>
	/// host is stored before ReloadTree because the root node is built from it.
	/// </summary>
	public ProjectTreePanel(EditorHost host) : this()
	{
		this.host = host;
		this.ReloadTree();
	}

	/// <summary>
	/// Disposing the container also releases the image list and the three context menus registered
	/// with it.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Places a 14-pixel grip picture at the top and the tree below it at Y 13; that Y is the
	/// boundary the mouse handlers use, where a press at or above it starts a move. The tree draws
	/// node text itself (OwnerDrawText), cancels selection in BeforeSelect and reports label edits
	/// and clicks to this panel; its image list holds four keyed images loaded from the resources.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTreePanel));
		treeView = new System.Windows.Forms.TreeView();
		nodeImages = new System.Windows.Forms.ImageList(components);
		gripPicture = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)gripPicture).BeginInit();
		this.SuspendLayout();
		treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
		treeView.ImageIndex = 0;
		treeView.ImageList = nodeImages;
		treeView.Location = new System.Drawing.Point(5, 13);
		treeView.Name = StringResourceLoader.LookupString(-622432506);
		treeView.SelectedImageIndex = 0;
		treeView.Size = new System.Drawing.Size(140, 511);
		treeView.TabIndex = 0;
		treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.HandleAfterLabelEdit);
		treeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.HandleDrawNode);
		treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.HandleBeforeSelect);
		treeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleTreeMouseClick);
		nodeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringResourceLoader.LookupString(-622453859))));
		nodeImages.TransparentColor = System.Drawing.Color.Transparent;
		nodeImages.Images.SetKeyName(0, StringResourceLoader.LookupString(-622432490));
		nodeImages.Images.SetKeyName(1, StringResourceLoader.LookupString(-622432401));
		nodeImages.Images.SetKeyName(2, StringResourceLoader.LookupString(-622432430));
		nodeImages.Images.SetKeyName(3, StringResourceLoader.LookupString(-622432327));
		gripPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		gripPicture.Enabled = false;
		gripPicture.Image = ((System.Drawing.Image)(resources.GetObject(StringResourceLoader.LookupString(-622445659))));
		gripPicture.Location = new System.Drawing.Point(5, -1);
		gripPicture.Name = StringResourceLoader.LookupString(-622456860);
		gripPicture.Size = new System.Drawing.Size(140, 14);
		gripPicture.TabIndex = 3;
		gripPicture.TabStop = false;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(gripPicture);
		this.Controls.Add(treeView);
		this.Name = StringResourceLoader.LookupString(-622432374);
		this.Size = new System.Drawing.Size(150, 539);
		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleMouseDown);
		this.MouseLeave += new System.EventHandler(this.HandleMouseLeave);
		this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleMouseMove);
		this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandleMouseUp);
		((System.ComponentModel.ISupportInitialize)gripPicture).EndInit();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// ClearTree releases the old roots first, so after the Add the tree holds one new
	/// TreeItemSource built from host.
	/// </summary>
	public void ReloadTree()
	{
		this.ClearTree();
		this.GetTreeView().Nodes.Add(new TreeItemSource(host));
	}

	/// <summary>
	/// The active mark is cleared first so no folder keeps it after its tree is gone. Each root is
	/// then detached and released before the node collection is emptied.
	/// </summary>
	internal void ClearTree()
	{
		if (activeNode != null)
		{
			activeNode.SetMarked(false);
			activeNode = null;
		}
		// The node walk is skipped once the TreeView is disposed.
		if (!this.GetTreeView().IsDisposed)
		{
			foreach (IElementContainer container in this.GetTreeView().Nodes)
			{
				if (container == null)
				{
					continue;
				}
				// DetachAndFindActive runs on each root before Release, and both run before
				// Nodes.Clear removes the roots from the view.
				container.DetachAndFindActive();
				container.Release();
			}
			this.GetTreeView().Nodes.Clear();
		}
	}

	internal System.Windows.Forms.TreeView GetTreeView()
	{
		return treeView;
	}

	/// <summary>
	/// Must be called before any drag, since every resize and move branch reads hostControl.Owner.
	/// </summary>
	internal void SetDockState(ResizableHostControl control)
	{
		hostControl = control;
	}

	public System.Windows.Forms.ToolStripPanel GetLeftPanel()
	{
		return leftPanel;
	}

	/// <summary>
	/// Set both panels before the panel is shown: HandleMouseDown and the drag branches of
	/// HandleMouseMove read them directly.
	/// </summary>
	public void SetLeftPanel(System.Windows.Forms.ToolStripPanel panel)
	{
		leftPanel = panel;
	}

	public System.Windows.Forms.ToolStripPanel GetRightPanel()
	{
		return rightPanel;
	}

	public void SetRightPanel(System.Windows.Forms.ToolStripPanel panel)
	{
		rightPanel = panel;
	}

	/// <summary>
	/// Returns the first root when it is a TreeItemSource; returns null when the tree is empty or
	/// the first root is some other node type.
	/// </summary>
	internal TreeItemSource GetFirstFolder()
	{
		if (this.GetTreeView().Nodes.Count > 0)
		{
			return this.GetTreeView().Nodes[0] as TreeItemSource;
		}
		return null;
	}

	/// <summary>
	/// Works in three modes chosen by the shared flags. While resizing it redraws the edge frame,
	/// while moving it tries to re-dock the strip into a panel or else shows a dashed drag frame,
	/// and otherwise it only sets the cursor for the hot zones. Each drag branch erases the
	/// previous reversible frame before it draws a new one.
	/// </summary>
	private void HandleMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (resizing)
		{
			// Erase the frame left by the last call, or by HandleMouseDown, by drawing it a second
			// time.
			if (resizeFrame.Width != 0)
			{
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(resizeFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Thick);
			}
			// Docked in the left panel, the right edge is dragged, so the frame runs from the
			// strip's left side to the pointer. Example: e.X 200 on a strip 300 high gives a 200
			// by 300 frame at the strip's screen origin.
			if (this.GetLeftPanel().Controls.Contains(hostControl.Owner))
			{
				resizeFrame = hostControl.Owner.RectangleToScreen(new System.Drawing.Rectangle(0, 0, e.X, hostControl.Owner.Height));
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(resizeFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Thick);
			}
			else if (this.GetRightPanel().Controls.Contains(hostControl.Owner))
			{
				// Docked in the right panel, the left edge is dragged, so the frame runs from the
				// pointer to the strip's right side. Example: e.X 40 on a strip 150 wide gives a
				// frame 110 wide that starts 40 pixels in.
				resizeFrame = hostControl.Owner.RectangleToScreen(new System.Drawing.Rectangle(e.X, 0, hostControl.Owner.Width - e.X, hostControl.Owner.Height));
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(resizeFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Thick);
			}
			else
			{
				// The strip is in neither panel, so no frame is drawn; Width 0 tells the next move
				// and the release not to erase one.
				resizeFrame.Width = 0;
			}
		}
		else if (moving)
		{
			// The dashed frame is erased on every move and is drawn again at the end only when the
			// pointer lies outside both panels.
			if (moveFrame.Width != 0)
			{
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(moveFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Dashed);
			}
			moveFrame.Width = 0;
			// The panel that holds the strip now. The docking tests compare against it so that a
			// drop where the strip already sits does not re-dock it.
			System.Windows.Forms.ToolStripPanel ownerPanel = hostControl.Owner.Parent as System.Windows.Forms.ToolStripPanel;
			System.Windows.Forms.Control source = sender as System.Windows.Forms.Control;
			// Going through screen coordinates lets one pointer position be tested against both
			// panels, whichever control raised the event.
			System.Drawing.Point screenPoint = source.PointToScreen(e.Location);
			bool docked = false;
			System.Drawing.Point panelPoint = this.GetLeftPanel().PointToClient(screenPoint);
			// The pointer counts as over the left panel with a 2-pixel horizontal tolerance on
			// both sides, but it must be inside vertically. Example: a panel 100 wide accepts X
			// from -2 to 102.
			if (-2 <= panelPoint.X
				&& panelPoint.X <= this.GetLeftPanel().Width + 2
				&& 0 <= panelPoint.Y
				&& panelPoint.Y <= this.GetLeftPanel().Height)
			{
				// Look for another strip whose left edge lies within 2 pixels of the pointer;
				// docking there inserts this strip just before it.
				foreach (System.Windows.Forms.Control item in this.GetLeftPanel().Controls)
				{
					if (item.Equals(hostControl.Owner))
					{
						continue;
					}
					if (item.Left - 2 <= panelPoint.X
						&& panelPoint.X <= item.Left + 2)
					{
						// Docking is skipped only when it is the same panel and the pointer is on
						// this strip's own right edge, which means the strip already sits right
						// before that item.
						if (!this.GetLeftPanel().Equals(ownerPanel)
							|| hostControl.Owner.Right - 2 > panelPoint.X
							|| panelPoint.X > hostControl.Owner.Right + 2)
						{
							this.DockInto(this.GetLeftPanel(), item);
							docked = true;
							break;
						}
					}
				}
				// With no strip edge hit, a pointer within 2 pixels of the panel's right end
				// appends the strip at the end. In its own panel this happens only when the
				// pointer is more than 2 pixels past the strip's right edge, so a strip that is
				// already last stays put.
				if (!docked
					&& this.GetLeftPanel().Width - 2 <= panelPoint.X)
				{
					if (!this.GetLeftPanel().Equals(ownerPanel)
						|| hostControl.Owner.Right + 2 < panelPoint.X)
					{
						this.DockInto(this.GetLeftPanel(), null);
						docked = true;
					}
				}
			}
			// The right panel gets the same tests, but only when the left panel did not take the
			// strip.
			panelPoint = this.GetRightPanel().PointToClient(screenPoint);
			if (!docked
				&& -2 <= panelPoint.X
				&& panelPoint.X <= this.GetRightPanel().Width + 2
				&& 0 <= panelPoint.Y
				&& panelPoint.Y <= this.GetRightPanel().Height)
			{
				foreach (System.Windows.Forms.Control item in this.GetRightPanel().Controls)
				{
					if (!item.Equals(hostControl.Owner)
						&& item.Left - 2 <= panelPoint.X
						&& panelPoint.X <= item.Left + 2)
					{
						if (!this.GetRightPanel().Equals(ownerPanel)
							|| hostControl.Owner.Right - 2 > panelPoint.X
							|| panelPoint.X > hostControl.Owner.Right + 2)
						{
							this.DockInto(this.GetRightPanel(), item);
							docked = true;
							break;
						}
					}
				}
				if (!docked
					&& this.GetRightPanel().Width - 2 <= panelPoint.X)
				{
					if (!this.GetRightPanel().Equals(ownerPanel)
						|| hostControl.Owner.Right + 2 < panelPoint.X)
					{
						this.DockInto(this.GetRightPanel(), null);
						docked = true;
					}
				}
			}
			// After a re-dock the cursor's X moves to the horizontal centre of the strip at its
			// new place, keeping Y, so the pointer stays over the strip that moved.
			if (docked)
			{
				System.Drawing.Point ownerCenter = hostControl.Owner.PointToScreen(new System.Drawing.Point(hostControl.Owner.Width / 2, 0));
				System.Windows.Forms.Cursor.Position = new System.Drawing.Point(ownerCenter.X, System.Windows.Forms.Cursor.Position.Y);
			}
			else
			{
				// Not docked: build a frame the size of the strip, centred horizontally on the
				// pointer and raised by half the tree's top offset. With the tree at Y 13 that is
				// 6 pixels (integer division). Example: a strip 150 wide with e.X 100 gives frameX
				// 25.
				System.Drawing.Point pointerScreen = hostControl.Owner.PointToScreen(new System.Drawing.Point(e.X, e.Y));
				System.Windows.Forms.ToolStrip owner = hostControl.Owner;
				int frameX = e.X - hostControl.Owner.Width / 2;
				int frameY = e.Y;
				System.Drawing.Point treeLocation = treeView.Location;
				System.Drawing.Rectangle frame = owner.RectangleToScreen(new System.Drawing.Rectangle(frameX, frameY - treeLocation.Y / 2, hostControl.Owner.Width, hostControl.Owner.Height));
				System.Drawing.Rectangle panelBounds = this.GetLeftPanel().RectangleToScreen(new System.Drawing.Rectangle(0, 0, this.GetLeftPanel().Width, this.GetLeftPanel().Height));
				// The dashed frame is drawn only when the pointer is outside both panels; over a
				// panel, moveFrame keeps Width 0 and nothing is drawn.
				if (pointerScreen.X < panelBounds.Left
					|| pointerScreen.X > panelBounds.Right
					|| pointerScreen.Y < panelBounds.Top
					|| pointerScreen.Y > panelBounds.Bottom)
				{
					panelBounds = this.GetRightPanel().RectangleToScreen(new System.Drawing.Rectangle(0, 0, this.GetRightPanel().Width, this.GetRightPanel().Height));
					if (pointerScreen.X < panelBounds.Left
						|| pointerScreen.X > panelBounds.Right
						|| pointerScreen.Y < panelBounds.Top
						|| pointerScreen.Y > panelBounds.Bottom)
					{
						moveFrame = frame;
						System.Windows.Forms.ControlPaint.DrawReversibleFrame(moveFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Dashed);
					}
				}
			}
		}
		else if (this.GetLeftPanel() != null
				&& this.GetRightPanel() != null)
		{
			// With no drag in progress, only the cursor changes. This is the same hot-zone test as
			// HandleMouseDown, so the cursor matches what a press there would start. Example:
			// docked left with the tree at X 5 and 140 wide, any e.X of 145 or more is the resize
			// zone.
			if (this.GetRightPanel().Controls.Contains(hostControl.Owner)
				&& e.X <= treeView.Location.X
				|| (this.GetLeftPanel().Controls.Contains(hostControl.Owner)
				&& e.X >= treeView.Location.X + treeView.Width))
			{
				this.Cursor = System.Windows.Forms.Cursors.SizeWE;
			}
			else if (e.Y <= treeView.Location.Y)
			{
				this.Cursor = System.Windows.Forms.Cursors.SizeAll;
			}
			else
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Rebuilds the order of the strips in the panel. The other strips are taken out, packed to the
	/// left without gaps, and joined back, with this strip placed before target, or after the last
	/// strip when target is null or matches no strip's X.
	/// </summary>
	private void DockInto(System.Windows.Forms.ToolStripPanel panel, System.Windows.Forms.Control target)
	{
		System.Collections.Generic.List<System.Windows.Forms.Control> strips = new System.Collections.Generic.List<System.Windows.Forms.Control>();
		foreach (System.Windows.Forms.Control control in panel.Controls)
		{
			// The moving strip is left out of the list so that it can be joined again at its new
			// place.
			if (hostControl.Owner.Equals(control))
			{
				continue;
			}
			strips.Add(control);
		}
		// Clearing before the Join calls lets every strip be placed again in the computed order.
		panel.Controls.Clear();
		// An empty panel simply receives the strip at the origin.
		if (strips.Count == 0)
		{
			panel.Join(hostControl.Owner, 0, 0);
		}
		else
		{
			// Sort by X, and by Y among strips with equal X, so the packing walks them from left
			// to right. Example: strips at (50,0), (0,25) and (0,0) come out as (0,0), (0,25),
			// (50,0).
			strips.Sort((first, second) =>
				first.Location.X == second.Location.X ? first.Location.Y - second.Location.Y : first.Location.X - second.Location.X);
			// shift sums the gaps removed so far, and rightEdge is the furthest right edge placed
			// so far. Each strip moves left by shift, then snaps to rightEdge if a gap remains.
			// Example: strips at X 0 (width 100) and X 130 (width 80): the second strip moves to
			// 100, shift becomes 30 and rightEdge becomes 180.
			int shift = 0;
			int rightEdge = 0;
			foreach (System.Windows.Forms.Control strip in strips)
			{
				strip.Location = new System.Drawing.Point(strip.Location.X - shift, strip.Location.Y);
				if (rightEdge < strip.Location.X)
				{
					shift += strip.Location.X - rightEdge;
					strip.Location = new System.Drawing.Point(rightEdge, strip.Location.Y);
				}
				if (rightEdge < strip.Right)
				{
					rightEdge = strip.Right;
				}
			}
			// Second pass: the first strip whose packed X equals target's X triggers the insertion
			// of this strip at that X on row 0.
			bool inserted = false;
			rightEdge = 0;
			foreach (System.Windows.Forms.Control strip in strips)
			{
				if (!inserted
					&& target != null)
				{
					if (strip.Location.X == target.Location.X)
					{
						panel.Join(hostControl.Owner, target.Location.X, 0);
						inserted = true;
					}
				}
				// From the insertion on, that strip and every later one is joined shifted right by
				// this strip's width to make room for it.
				if (inserted)
				{
					panel.Join(strip as System.Windows.Forms.ToolStrip, strip.Location.X + hostControl.Owner.Width, strip.Location.Y);
				}
				else
				{
					// Before the insertion, rightEdge tracks where the row ends, which gives the
					// append position used when no insertion happens.
					if (rightEdge < strip.Right)
					{
						rightEdge = strip.Right;
					}
					panel.Join(strip as System.Windows.Forms.ToolStrip, strip.Location.X, strip.Location.Y);
				}
			}
			// When no strip matched or target was null, the strip goes at the right end of the
			// strips joined so far, on row 0.
			if (!inserted)
			{
				panel.Join(hostControl.Owner, rightEdge, 0);
			}
		}
	}

	/// <summary>
	/// A left press picks the drag mode. On the resize edge (the same test as HandleMouseMove)
	/// resizing starts and the first frame is drawn, which the next move erases. On or above the
	/// tree's top, moving starts with no frame yet. Other buttons and presses elsewhere change
	/// nothing.
	/// </summary>
	private void HandleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Button == System.Windows.Forms.MouseButtons.Left)
		{
			if ((this.GetRightPanel().Controls.Contains(hostControl.Owner)
				&& e.X <= treeView.Location.X)
				|| (this.GetLeftPanel().Controls.Contains(hostControl.Owner)
				&& e.X >= treeView.Location.X + treeView.Width))
			{
				this.Cursor = System.Windows.Forms.Cursors.SizeWE;
				resizing = true;
				// The frame starts at the pointer, on the side that matches the panel the strip is
				// docked in, exactly as HandleMouseMove computes it.
				if (this.GetLeftPanel().Controls.Contains(hostControl.Owner))
				{
					resizeFrame = hostControl.Owner.RectangleToScreen(new System.Drawing.Rectangle(0, 0, e.X, hostControl.Owner.Height));
				}
				else
				{
					resizeFrame = hostControl.Owner.RectangleToScreen(new System.Drawing.Rectangle(e.X, 0, hostControl.Owner.Width - e.X, hostControl.Owner.Height));
				}
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(resizeFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Thick);
			}
			else if (e.Y <= treeView.Location.Y)
			{
				this.Cursor = System.Windows.Forms.Cursors.SizeAll;
				moving = true;
				// Width 0 tells the first move that there is no dashed frame to erase.
				moveFrame.Width = 0;
			}
		}
	}

	/// <summary>
	/// Ends the drag that HandleMouseDown started when the release includes the left button, and
	/// erases any frame still on screen.
	/// </summary>
	private void HandleMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (resizing)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				if (resizeFrame.Width != 0)
				{
					System.Windows.Forms.ControlPaint.DrawReversibleFrame(resizeFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Thick);
				}
				resizing = false;
				// Docked left, the release X becomes the new width; docked right, the width
				// shrinks by the distance the left edge moved. Example: a width of 150 released at
				// e.X 30 gives 30 on the left, or 120 on the right; released at -20 on the right
				// it gives 170.
				if (this.GetLeftPanel().Controls.Contains(hostControl.Owner))
				{
					this.Width = e.X;
				}
				else if (this.GetRightPanel().Controls.Contains(hostControl.Owner))
				{
					this.Width -= e.X;
				}
				// The dock host takes the same width so that the strip follows the panel.
				hostControl.Width = this.Width;
			}
		}
		else if (moving)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				moving = false;
				if (moveFrame.Width != 0)
				{
					System.Windows.Forms.ControlPaint.DrawReversibleFrame(moveFrame, System.Drawing.Color.LightGray, System.Windows.Forms.FrameStyle.Dashed);
				}
			}
		}
	}

	public void SetPanelHeight(int height)
	{
		this.Height = height;
	}

	public void SetPanelWidth(int width)
	{
		this.Width = width;
	}

	/// <summary>
	/// Leaving the panel resets the resize or move cursor set by the hot-zone logic.
	/// </summary>
	private void HandleMouseLeave(object sender, System.EventArgs e)
	{
		this.Cursor = System.Windows.Forms.Cursors.Default;
	}

	/// <summary>
	/// Every TreeView selection is cancelled, so the built-in highlight never appears. selectedRoot
	/// and selectedNode, set on click, take its place and HandleDrawNode paints them.
	/// </summary>
	private void HandleBeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
	{
		e.Cancel = true;
	}

	/// <summary>
	/// Only container nodes whose state holds nothing beyond Default and Focused are painted here,
	/// as the node's text followed by a width and a height, with the panel's own highlight behind
	/// it.
	/// </summary>
	private void HandleDrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
	{
		IElementContainer container = e.Node as IElementContainer;
		// Mono passes plain nodes as Default, and the node clicked last as Focused.
		if (container != null
			&& (e.State & ~(System.Windows.Forms.TreeNodeStates.Default | System.Windows.Forms.TreeNodeStates.Focused)) == 0)
		{
			System.Drawing.Rectangle bounds = e.Node.Bounds;
			// A node with an empty bounds height is not laid out, so nothing is drawn for it.
			if (bounds.Height > 0)
			{
				// The highlight follows the panel's click tracking, not the TreeView's selection,
				// which is cancelled.
				bool highlighted = selectedRoot == e.Node || selectedNode == e.Node;
				System.Drawing.Font font;
				// Containers whose IsChecked() returns true are drawn in boldFont. All others use the
				// node's own font, or the tree's font when the node has none.
				if (container.IsChecked())
				{
					font = boldFont;
				}
				else
				{
					font = e.Node.NodeFont;
					if (font == null)
					{
						font = ((System.Windows.Forms.TreeView)sender).Font;
					}
				}
				// Folders show their own width and height; other containers show the item
				// sequence's default size, which needs host to be set.
				FilterableTreeNode folder = e.Node as FilterableTreeNode;
				int width;
				int height;
				if (folder == null)
				{
					width = host.GetItemSequence().DefaultWidth;
					height = host.GetItemSequence().DefaultHeight;
				}
				else
				{
					width = folder.Width;
					height = folder.Height;
				}
				// The text, width and height are combined through a format string from the
				// resources, and TextRenderer measures the result with the same font and padding
				// that are used to draw it.
				string text = string.Format(StringResourceLoader.LookupString(-622432283), e.Node.ToString(), width, height);
				System.Drawing.Size textSize = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics, text
					, font
					, e.Node.Bounds.Size
					, System.Windows.Forms.TextFormatFlags.LeftAndRightPadding);
				System.Drawing.Rectangle textBounds;
				// When the row is taller than the text, the text sits at the bottom of the row.
				// Example: a row 20 high with text 16 high starts the text 4 pixels below the row
				// top.
				if (e.Node.Bounds.Height > textSize.Height)
				{
					textBounds = new System.Drawing.Rectangle(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + e.Node.Bounds.Height - textSize.Height, textSize.Width, textSize.Height);
				}
				else
				{
					textBounds = new System.Drawing.Rectangle(e.Node.Bounds.Location, textSize);
				}
				// The highlight covers the full row height but only the measured text width.
				System.Drawing.Rectangle backBounds = new System.Drawing.Rectangle(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y, textSize.Width, e.Node.Bounds.Height);
				if (highlighted)
				{
					e.Graphics.FillRectangle(System.Drawing.Brushes.LightSkyBlue, backBounds);
				}
				// Containers whose IsBusy() is true get black text and the rest gray; the same
				// IsBusy() value picks Hide rather than Show in the node menu.
				e.Graphics.DrawString(text, font, container.IsBusy() ? System.Drawing.Brushes.Black : System.Drawing.Brushes.Gray, textBounds);
			}
		}
	}

	internal FilterableTreeNode GetActiveValue()
	{
		return activeNode;
	}

	/// <summary>
	/// Moves the active mark: the old node is unmarked, then the given node is marked, or for null
	/// the first child of the first root. The style config is flagged and notified and the tree
	/// repainted so both views reflect the change.
	/// </summary>
	internal void SetActiveValue(FilterableTreeNode node)
	{
		if (activeNode != null)
		{
			activeNode.SetMarked(false);
		}
		if (node == null)
		{
			// Fallback for null: the first folder under the first root. If either level is empty,
			// or that child is not a FilterableTreeNode, no folder is active.
			if (treeView.Nodes.Count > 0
				&& treeView.Nodes[0].Nodes.Count > 0)
			{
				activeNode = treeView.Nodes[0].Nodes[0] as FilterableTreeNode;
			}
			else
			{
				activeNode = null;
			}
		}
		else
		{
			activeNode = node;
		}
		if (activeNode != null)
		{
			activeNode.SetMarked(true);
		}
		// The ActiveFolder flag and the change notice are raised even when the active node did not
		// change.
		host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.ActiveFolder);
		host.GetStyleConfig().RaiseChanged();
		treeView.Refresh();
	}

	/// <summary>
	/// A right click records the node under the pointer and opens the matching menu after setting
	/// which entries are enabled; a left click only updates the tracked node. Both fields are
	/// overwritten on each click, so a click on empty space clears them.
	/// </summary>
	private void HandleTreeMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Button == System.Windows.Forms.MouseButtons.Right)
		{
			System.Windows.Forms.TreeNode node = treeView.GetNodeAt(e.Location);
			selectedRoot = node as TreeItemSource;
			if (selectedRoot != null)
			{
				// TryGetState reports through its return value and its two out/ref flags; Lock is
				// enabled when it returns false.
				bool mixedState = false;
				bool otherState;
				rootLockItem.Enabled = !selectedRoot.TryGetState(out otherState, ref mixedState);
				bool hasShapes = false;
				bool hasCountable = false;
				// Any secondary item enables both submenus at once, and the loop stops at the
				// first one.
				foreach (IShape shape in selectedRoot.QuerySecondary(ItemFilter.All))
				{
					hasShapes = true;
					hasCountable = true;
					break;
				}
				// Primary items enable Select, but Count needs a LineA or LineB item; the scan
				// stops at the first such item.
				foreach (IShape shape in selectedRoot.Query(ItemFilter.All))
				{
					hasShapes = true;
					if (shape.GetKind() == ShapeKind.LineA || shape.GetKind() == ShapeKind.LineB)
					{
						hasCountable = true;
						break;
					}
				}
				rootSelectMenu.Enabled = hasShapes;
				rootCountMenu.Enabled = hasCountable;
				rootMenu.Show(treeView.PointToScreen(e.Location));
			}

			// Checked separately from the root test, so each menu opens only for its own node
			// type.
			selectedNode = node as FilterableTreeNode;
			if (selectedNode != null)
			{
				// The depth counts the node and each ancestor, the root included, and New is
				// allowed only below depth 7. Example: a folder directly under the root has depth
				// 2.
				int depth = 0;
				for (System.Windows.Forms.TreeNode current = selectedNode; current != null; current = current.Parent)
				{
					depth++;
				}
				nodeNewItem.Enabled = depth < 7;
				// Show and Hide exclude each other; the one enabled depends on IsBusy().
				nodeShowItem.Enabled = !((TreeItemBase)selectedNode).IsBusy();
				nodeHideItem.Enabled = ((TreeItemBase)selectedNode).IsBusy();
				bool mixedState = false;
				bool otherState;
				// Lock needs TryGetState to return false and no mixed state; Unlock depends only
				// on otherState.
				nodeLockItem.Enabled = !selectedNode.TryGetState(out otherState, ref mixedState) && !mixedState;
				nodeUnlockItem.Enabled = !otherState;
				// The folder that is already active cannot be activated again.
				nodeActivateItem.Enabled = !(selectedNode == activeNode);
				bool hasShapes = false;
				bool hasCountable = false;
				foreach (IShape shape in selectedNode.QuerySecondary(ItemFilter.All))
				{
					hasShapes = true;
					hasCountable = true;
					break;
				}
				foreach (IShape shape in selectedNode.Query(ItemFilter.All))
				{
					hasShapes = true;
					if (shape.GetKind() == ShapeKind.LineA || shape.GetKind() == ShapeKind.LineB)
					{
						hasCountable = true;
						break;
					}
				}
				nodeSelectMenu.Enabled = hasShapes;
				nodeCountMenu.Enabled = hasCountable;
				nodeMenu.Show(treeView.PointToScreen(e.Location));
			}
			// Repaint so that HandleDrawNode moves the highlight to the clicked node.
			treeView.Refresh();
		}
		if (e.Button == System.Windows.Forms.MouseButtons.Left)
		{
			System.Windows.Forms.TreeNode clicked = treeView.GetNodeAt(e.Location);
			selectedRoot = clicked as TreeItemSource;
			selectedNode = clicked as FilterableTreeNode;
			// Left clicks open no menu but still move the highlight.
			treeView.Refresh();
		}
	}

	/// <summary>
	/// Root New hands the work to the root's Reset.
	/// </summary>
	private void OnRootNewClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			selectedRoot.Reset();
		}
	}

	/// <summary>
	/// Puts the plain label into Text for the editor and keeps it in displayText, which
	/// HandleAfterLabelEdit passes as the old value of the recorded command.
	/// </summary>
	private void OnRootRenameClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			selectedRoot.Text = selectedRoot.GetLabel();
			selectedRoot.displayText = selectedRoot.GetLabel();
			selectedRoot.BeginEdit();
		}
	}

	/// <summary>
	/// The host selection is disposed first. A TreeItemSelection is then handed to host.crt; its
	/// flags (true, root, true) match the pattern the node Lock handler uses, and Unlock passes
	/// false last.
	/// </summary>
	private void OnRootLockClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(true, selectedRoot, true));
		}
	}

	/// <summary>
	/// Same as the Lock handler with the last flag false.
	/// </summary>
	private void OnRootUnlockClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(true, selectedRoot, false));
		}
	}

	/// <summary>
	/// Switches the select tool on before selecting the root's items of the given kind; the other
	/// root Select handlers differ only in the ShapeKind they pass.
	/// </summary>
	private void OnRootSelectAllClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.All);
		}
	}

	private void OnRootSelectLinesAndAreasClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.LinesAndAreas);
		}
	}

	private void OnRootSelectLinesClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.Lines);
		}
	}

	private void OnRootSelectAreasClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.Areas);
		}
	}

	private void OnRootSelectAreaExtraClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.AreaExtra);
		}
	}

	private void OnRootSelectLineExtraClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedRoot, ShapeKind.LineExtra);
		}
	}

	/// <summary>
	/// The Count handlers mirror the Select ones, using host.CountTool and CountByKind on the root.
	/// </summary>
	private void OnRootCountLinesAndAreasClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedRoot, ShapeKind.LinesAndAreas);
		}
	}

	private void OnRootCountLinesClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedRoot, ShapeKind.Lines);
		}
	}

	private void OnRootCountAreasClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedRoot, ShapeKind.Areas);
		}
	}

	private void OnRootCountAreaExtraClick(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedRoot, ShapeKind.AreaExtra);
		}
	}

	/// <summary>
	/// Re-scans the root each time it opens: primary items set the line flags and secondary items
	/// the area flags. The combined entry is enabled by a LineA/LineB or AreaA/AreaB item, and All
	/// stays enabled whenever a root is tracked.
	/// </summary>
	private void OnRootSelectMenuOpening(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			bool anyKind = false;
			bool hasLines = false;
			bool hasAreas = false;
			bool hasAreaExtra = false;
			bool hasLineExtra = false;
			foreach (IShape shape in selectedRoot.Query(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.LineA:
					case ShapeKind.LineB:
						anyKind = true;
						hasLines = true;
						break;
					case ShapeKind.LineExtra:
						hasLineExtra = true;
						break;
				}
				// Each scan stops early once both of its flags are set; otherwise it reads every
				// item.
				if (hasLines)
				{
					if (hasLineExtra)
					{
						break;
					}
				}
			}
			foreach (IShape shape in selectedRoot.QuerySecondary(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.AreaA:
					case ShapeKind.AreaB:
						anyKind = true;
						hasAreas = true;
						break;
					case ShapeKind.AreaExtra:
						hasAreaExtra = true;
						break;
				}
				if (hasAreas)
				{
					if (hasAreaExtra)
					{
						break;
					}
				}
			}
			rootSelectAllItem.Enabled = true;
			rootSelectLinesAndAreasItem.Enabled = anyKind;
			rootSelectLinesItem.Enabled = hasLines;
			rootSelectAreasItem.Enabled = hasAreas;
			rootSelectAreaExtraItem.Enabled = hasAreaExtra;
			rootSelectLineExtraItem.Enabled = hasLineExtra;
		}
	}

	/// <summary>
	/// Count version of the scan: the primary loop stops at the first LineA or LineB item because
	/// the Count submenu has no line-extra entry.
	/// </summary>
	private void OnRootCountMenuOpening(object sender, System.EventArgs e)
	{
		if (selectedRoot != null)
		{
			bool anyKind = false;
			bool hasLines = false;
			bool hasAreas = false;
			bool hasAreaExtra = false;
			foreach (IShape shape in selectedRoot.Query(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.LineA:
					case ShapeKind.LineB:
						anyKind = true;
						hasLines = true;
						break;
				}
				if (hasLines)
				{
					break;
				}
			}
			foreach (IShape shape in selectedRoot.QuerySecondary(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.AreaA:
					case ShapeKind.AreaB:
						anyKind = true;
						hasAreas = true;
						break;
					case ShapeKind.AreaExtra:
						hasAreaExtra = true;
						break;
				}
				if (hasAreas)
				{
					if (hasAreaExtra)
					{
						break;
					}
				}
			}
			rootCountLinesAndAreasItem.Enabled = anyKind;
			rootCountLinesItem.Enabled = hasLines;
			rootCountAreasItem.Enabled = hasAreas;
			rootCountAreaExtraItem.Enabled = hasAreaExtra;
		}
	}

	/// <summary>
	/// Node New hands the work to the folder's Reset.
	/// </summary>
	private void OnNodeNewClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			selectedNode.Reset();
		}
	}

	/// <summary>
	/// Disposes the host selection, makes the folder active and expands its parent so that the
	/// active folder can be seen.
	/// </summary>
	private void OnNodeActivateClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			this.SetActiveValue(selectedNode);
			selectedNode.Parent.Expand();
		}
	}

	/// <summary>
	/// After disposing the selection, the move is handed to host.crt as a TreeNodeMover for the
	/// folder.
	/// </summary>
	private void OnNodeMoveClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeNodeMover(selectedNode));
		}
	}

	/// <summary>
	/// A non-null pendingName marks a rename of an existing folder. HandleAfterLabelEdit puts it
	/// back on cancel, or records a TextChangeCommand from it, and then clears it.
	/// </summary>
	private void OnNodeRenameClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			selectedNode.Text = selectedNode.GetName();
			selectedNode.pendingName = selectedNode.GetName();
			selectedNode.Rename(string.Empty);
			selectedNode.BeginEdit();
		}
	}

	/// <summary>
	/// The four node state handlers share one pattern: dispose the host selection, then hand a
	/// TreeItemSelection to host.crt. The first flag is false for Show/Hide and true for
	/// Lock/Unlock, and the last is true for Show/Lock.
	/// </summary>
	private void OnNodeShowClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(false, selectedNode, true));
		}
	}

	private void OnNodeHideClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(false, selectedNode, false));
		}
	}

	private void OnNodeLockClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(true, selectedNode, true));
		}
	}

	private void OnNodeUnlockClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			ItemBase.DisposeSelected(host);
			host.crt((IRenderSink)new TreeItemSelection(true, selectedNode, false));
		}
	}

	/// <summary>
	/// Node Select handlers match the root ones, acting on selectedNode.
	/// </summary>
	private void OnNodeSelectAllClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.All);
		}
	}

	private void OnNodeSelectLinesAndAreasClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.LinesAndAreas);
		}
	}

	private void OnNodeSelectLinesClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.Lines);
		}
	}

	private void OnNodeSelectAreasClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.Areas);
		}
	}

	private void OnNodeSelectAreaExtraClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.AreaExtra);
		}
	}

	private void OnNodeSelectLineExtraClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.SelectTool.SetSelected(true);
			host.SelectTool.SelectByKind(selectedNode, ShapeKind.LineExtra);
		}
	}

	/// <summary>
	/// Node Count handlers match the root ones, acting on selectedNode.
	/// </summary>
	private void OnNodeCountLinesAndAreasClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedNode, ShapeKind.LinesAndAreas);
		}
	}

	private void OnNodeCountLinesClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedNode, ShapeKind.Lines);
		}
	}

	private void OnNodeCountAreasClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedNode, ShapeKind.Areas);
		}
	}

	private void OnNodeCountAreaExtraClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			host.CountTool.SetSelected(true);
			host.CountTool.CountByKind(selectedNode, ShapeKind.AreaExtra);
		}
	}

	/// <summary>
	/// Same scan as the root Select submenu, applied to the tracked folder.
	/// </summary>
	private void OnNodeSelectMenuOpening(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			bool anyKind = false;
			bool hasLines = false;
			bool hasAreas = false;
			bool hasAreaExtra = false;
			bool hasLineExtra = false;
			foreach (IShape shape in selectedNode.Query(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.LineA:
					case ShapeKind.LineB:
						anyKind = true;
						hasLines = true;
						break;
					case ShapeKind.LineExtra:
						hasLineExtra = true;
						break;
				}
				if (hasLines)
				{
					if (hasLineExtra)
					{
						break;
					}
				}
			}
			foreach (IShape shape in selectedNode.QuerySecondary(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.AreaA:
					case ShapeKind.AreaB:
						anyKind = true;
						hasAreas = true;
						break;
					case ShapeKind.AreaExtra:
						hasAreaExtra = true;
						break;
				}
				if (hasAreas)
				{
					if (hasAreaExtra)
					{
						break;
					}
				}
			}
			nodeSelectAllItem.Enabled = true;
			nodeSelectLinesAndAreasItem.Enabled = anyKind;
			nodeSelectLinesItem.Enabled = hasLines;
			nodeSelectAreasItem.Enabled = hasAreas;
			nodeSelectAreaExtraItem.Enabled = hasAreaExtra;
			nodeSelectLineExtraItem.Enabled = hasLineExtra;
		}
	}

	/// <summary>
	/// Same scan as the root Count submenu, applied to the tracked folder.
	/// </summary>
	private void OnNodeCountMenuOpening(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			bool anyKind = false;
			bool hasLines = false;
			bool hasAreas = false;
			bool hasAreaExtra = false;
			foreach (IShape shape in selectedNode.Query(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.LineA:
					case ShapeKind.LineB:
						anyKind = true;
						hasLines = true;
						break;
				}
				if (hasLines)
				{
					break;
				}
			}
			foreach (IShape shape in selectedNode.QuerySecondary(ItemFilter.All))
			{
				switch (shape.GetKind())
				{
					case ShapeKind.AreaA:
					case ShapeKind.AreaB:
						anyKind = true;
						hasAreas = true;
						break;
					case ShapeKind.AreaExtra:
						hasAreaExtra = true;
						break;
				}
				if (hasAreas)
				{
					if (hasAreaExtra)
					{
						break;
					}
				}
			}
			nodeCountLinesAndAreasItem.Enabled = anyKind;
			nodeCountLinesItem.Enabled = hasLines;
			nodeCountAreasItem.Enabled = hasAreas;
			nodeCountAreaExtraItem.Enabled = hasAreaExtra;
		}
	}

	/// <summary>
	/// Opens the sheet editor modally for the folder. The finally block disposes the form even when
	/// the dialog or the redraw throws.
	/// </summary>
	private void OnNodeSheetClick(object sender, System.EventArgs e)
	{
		if (selectedNode != null)
		{
			SheetEditorForm2 form = new SheetEditorForm2(host, selectedNode);
			try
			{
				form.ShowDialog();
				// The host redraws and the tree repaints once the dialog closes, since the sheet
				// may have changed what the folder shows.
				host.cru(EditorHost.ActionKind.Redraw);
				treeView.Refresh();
			}
			finally
			{
				((System.IDisposable)form).Dispose();
			}
		}
	}

	public void RefreshTree()
	{
		treeView.Refresh();
	}

	private void HandleAfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
	{
		// The edit is always cancelled, so the TreeView never writes the typed label into Text.
		// The name reaches the model only through the Title, Rename and recorded commands below,
		// and Text is emptied again at the end.
		// The change is already made when it is recorded, so RecordCommand only adds it to the
		// undo history and does not run it.
		e.CancelEdit = true;
		// Folders and roots are handled apart; any other node type ends the edit with no change.
		FilterableTreeNode folder = e.Node as FilterableTreeNode;
		if (folder == null)
		{
			TreeItemSource root = e.Node as TreeItemSource;
			if (root == null)
			{
				return;
			}
			// A null Label means the user cancelled, and the title is left as it was; otherwise
			// root.displayText, set by the rename handler, supplies the old value for undo.
			if (e.Label != null)
			{
				host.GetItemSequence().Title = e.Label;
				ItemBase.DisposeSelected(host);
				host.RecordCommand((IRenderSink)new FieldTextCommand(root, root.displayText, e.Label));
			}
			// Both branches reset the rename state and Text, so the next edit starts clean.
			root.displayText = null;
			e.Node.Text = string.Empty;
		}
		else
		{
			// Cancelled edit: without a pendingName the folder gets the default label and a
			// TreeNodeController for it and its parent is recorded; with one, the old name is put
			// back and nothing is recorded.
			if (e.Label == null)
			{
				if (folder.pendingName == null)
				{
					folder.Rename(defaultNodeLabel);
					ItemBase.DisposeSelected(host);
					host.RecordCommand((IRenderSink)new TreeNodeController(folder.Parent, folder));
				}
				else
				{
					folder.Rename(folder.pendingName);
				}
			}
			else
			{
				// Committed edit: with a pendingName it is a rename and a TextChangeCommand holds
				// the old and new names; without one, a TreeNodeController is recorded, as in the
				// cancelled case.
				folder.Rename(e.Label);
				ItemBase.DisposeSelected(host);
				if (folder.pendingName == null)
				{
					host.RecordCommand((IRenderSink)new TreeNodeController(folder.Parent, folder));
				}
				else
				{
					host.RecordCommand((IRenderSink)new TextChangeCommand(folder, folder.pendingName, e.Label));
				}
			}
			folder.pendingName = null;
			e.Node.Text = string.Empty;
		}
	}

	/// <summary>
	/// Escape hands focus back to the host, but only while the host lacks focus and the pointer
	/// lies inside its client area. Example: a pointer at host client point (-3, 10) leaves the
	/// focus where it is.
	/// </summary>
	private void HandlePanelKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (host != null)
		{
			if (!host.Focused)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Escape)
				{
					System.Drawing.Point cursorPoint = host.PointToClient(System.Windows.Forms.Cursor.Position);
					if (0 <= cursorPoint.X)
					{
						if (cursorPoint.X < host.Width
							&& 0 <= cursorPoint.Y
							&& cursorPoint.Y < host.Height)
						{
							host.Focus();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same Escape handling for key presses that reach the TreeView.
	/// </summary>
	private void HandleTreeKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (host != null)
		{
			if (!host.Focused)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Escape)
				{
					System.Drawing.Point cursorPoint = host.PointToClient(System.Windows.Forms.Cursor.Position);
					if (0 <= cursorPoint.X)
					{
						if (cursorPoint.X < host.Width
							&& 0 <= cursorPoint.Y
							&& cursorPoint.Y < host.Height)
						{
							host.Focus();
						}
					}
				}
			}
		}
	}
}
