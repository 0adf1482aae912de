using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The commands and tools, each created once and reached by command name (CommandTable), by
/// toolbar button (ToolItemRegistry) and by shortcut; undoable execution and notifications.
/// </summary>
internal sealed partial class EditorHost
{
	internal ListEntry col;
	internal ListEntry com;
	internal ListEntry con;
	internal ListEntry coo;
	internal ListEntry cop;
	internal DragController coq;
	internal RecentFilesMenu cor;
	internal ListEntry cos;
	internal ListEntry cot;
	internal ListEntry cou;
	/// <summary>
	/// The select tool (click, crossing and window selection; select by kind from the tree).
	/// </summary>
	internal InteractionTool SelectTool;
	internal ListEntry cow;
	/// <summary>
	/// The count tool (counts shapes by kind from the tree).
	/// </summary>
	internal SelectionTool CountTool;
	internal ListEntry coy;
	internal MapViewLoader coz;
	internal ListEntry cpa;
	internal ListEntry cpb;
	/// <summary>
	/// The pen, line and arc sub-modes shared by the drawing tools.
	/// </summary>
	internal ToolController Tools;
	internal ListEntry cpd;
	internal ListEntry cpe;
	internal ListEntry cpf;
	internal ListEntry cpg;
	internal CanvasInteractionTool cph;
	internal CanvasInteractionTool cpi;
	internal PointEditorTool cpj;
	internal DragSelectionTool cpk;
	internal EditorTool cpl;
	internal ListEntry cpm;
	internal ListEntry cpn;
	internal ListEntry cpo;
	internal ListEntry cpp;
	internal ListEntry cpq;
	internal ListEntry cpr;
	internal ListEntry cps;
	internal ListEntry cpt;
	internal ListEntry cpu;
	internal ListEntry cpv;
	internal ListEntry cpw;
	internal ListEntry cpx;
	internal ListEntry cpy;
	internal ListEntry cpz;
	internal ListEntry cqa;
	internal ListEntry cqb;
	internal ListEntry cqc;
	internal ListEntry cqd;
	internal ListEntry cqe;
	internal ListEntry cqf;
	internal ListEntry cqg;
	internal ListEntry cqh;

	/// <summary>Copy and paste of shapes through the clipboard (Edit menu, Ctrl+C and Ctrl+V).</summary>
	internal ListEntry CopyCommand;
	internal ListEntry PasteCommand;

	/// <summary>
	/// Every tool; selecting one deselects the others.
	/// </summary>
	internal List<ItemBase> cok;
	private ItemBase currentTool;
	private ItemBase lastTool;

	private static string Name(int id)
	{
		return StringResourceLoader.LookupString(id);
	}

	/// <summary>
	/// Creates the commands and tools. cos, cqd and cqf to cqh stay null: no command class of the
	/// program is theirs, so their buttons and shortcuts do nothing.
	/// </summary>
	private void CreateCommands()
	{
		this.cok = new List<ItemBase>();
		this.Tools = new ToolController(this);
		this.col = new ModeSwitchOne(this, Name(-622429518));
		this.com = new ModeSwitchTwo(this, Name(-622429565));
		this.con = new DialogLauncher(this, Name(-622429556));
		this.coo = new CommandRouter(this, Name(-622429537));
		this.cop = new DialogCommand(this, Name(-622429452));
		this.coq = new DragController(this);
		this.cor = new RecentFilesMenu(this);
		this.cot = new ViewComponent(this, Name(-622458600));
		this.cou = new RunCommandNode(this, Name(-622458523));
		this.SelectTool = new InteractionTool(this);
		this.cow = new ToggleCommand(this, Name(-622450680));
		this.CountTool = new SelectionTool(this);
		this.coy = new ZoomToFitCommand(this, Name(-622458221));
		this.coz = new MapViewLoader(this);
		this.cpa = new CommandStateGate(this, Name(-622429908));
		this.cpb = new ApplyCommand(this, Name(-622429949));
		this.cpd = new RefreshCommand(this, Name(-622458135));
		this.cpe = new DetailsDialogCommand(this, Name(-622429855));
		this.cpf = new StatusCommand(this, Name(-622458346));
		this.cpg = new ModeToggle(this, Name(-622429840));
		this.cph = new SegmentModeTool(this);
		this.cpi = new LineModeTool(this);
		this.cpj = new PointEditorTool(this);
		this.cpk = new DragSelectionTool(this);
		this.cpl = new EditorTool(this);
		this.cpm = new ShowDialogAction(this, Name(-622436163));
		this.cpn = new OptionsCommand(this, Name(-622436681));
		this.cpo = new ShortcutEditorCommand(this, Name(-622429881));
		this.cpp = new OptionsDialogCommand3(this, Name(-622455004));
		this.cpq = new ShowPropertiesCommand(this, Name(-622454987));
		this.cpr = new OptionsDialogCommand(this, Name(-622429790));
		this.cps = new OptionsDialogCommand2(this, Name(-622429771));
		this.cpt = new ShowOptionsCommand(this, Name(-622429818));
		this.cpu = new ShowSearchCommand(this, Name(-622429795));
		this.cpv = new SyncStateAction(this, Name(-622443720));
		this.cpw = new ShowSelectionDialog(this, Name(-622459337));
		this.cpx = new ConfirmExitAction(this, Name(-622429710));
		this.cpy = new ApplyStateAction(this, Name(-622443655));
		this.cpz = new SetAwaitingAction(this, Name(-622443017));
		this.cqa = new ResetStateAction(this, Name(-622443704));
		this.cqb = new RefreshCommand2(this, Name(-622459350));
		this.cqc = new ResultDialog(this, Name(-622446792));
		this.cqe = new ApplyOptionsState(this, Name(-622429753));
		this.CopyCommand = new ShapeCopyCommand(this, "コピー(&C)");
		this.PasteCommand = new ShapePasteCommand(this, "貼り付け(&P)");
		this.cok.Add(this.coq);
		this.cok.Add(this.SelectTool);
		this.cok.Add(this.CountTool);
		this.cok.Add(this.coz);
		this.cok.Add(this.cph);
		this.cok.Add(this.cpi);
		this.cok.Add(this.cpj);
		this.cok.Add(this.cpk);
		this.cok.Add(this.cpl);
		foreach (ItemBase tool in this.cok)
		{
			tool.AddSelectionChanged(this.OnToolSelectionChanged);
		}
	}

	/// <summary>
	/// Redraws as much of the view as the change needs: the tree as well for structural changes.
	/// </summary>
	internal void cru(ActionKind kind)
	{
		switch (kind)
		{
		case ActionKind.Full:
		case ActionKind.RedrawAll:
		case ActionKind.TreeView:
		case ActionKind.Refresh:
			this.cqy.Refresh();
			break;
		}
		this.Invalidate();
	}

	/// <summary>
	/// Moves the cursor point to a drawing point and redraws the overlays there.
	/// </summary>
	internal void cru(PointF point)
	{
		this.jgk(point);
		this.cru(ActionKind.Overlay);
	}

	/// <summary>
	/// Runs an undoable command and records it for undo.
	/// </summary>
	internal void crt(IRenderSink operation)
	{
		this.history.Push(operation);
	}

	/// <summary>
	/// Records a command whose change is already made, for undo, without running it.
	/// </summary>
	internal void RecordCommand(IRenderSink operation)
	{
		this.history.Add(operation);
	}

	/// <summary>
	/// Option-strip events posted to the running tool; its DragMonitor listens while started.
	/// </summary>
	internal event EventHandler<SelectionEventArgs2> SelectionPosted;

	/// <summary>
	/// Asks the running tool to drop its current step; its DragMonitor listens while started.
	/// </summary>
	internal event EventHandler CancelPosted;

	/// <summary>
	/// Posts an option-strip event to the running tool.
	/// </summary>
	internal void crt(SelectionEventArgs2 e)
	{
		EventHandler<SelectionEventArgs2> handler = this.SelectionPosted;
		if (handler != null)
		{
			handler(this, e);
		}
	}

	/// <summary>
	/// Posts a cancel to the running tool and refreshes.
	/// </summary>
	internal void crt(EventArgs e)
	{
		EventHandler handler = this.CancelPosted;
		if (handler != null)
		{
			handler(this, e);
		}
		this.cru(ActionKind.Refresh);
	}

	/// <summary>
	/// Takes a new style source for the drawing (a settings entry key, or a file when shared); the
	/// drawing is modified, which its title shows.
	/// </summary>
	internal void crt(string title, bool isSharedStyle, string styleSource)
	{
		ItemSequence document = this.GetItemSequence();
		document.IsSharedStyle = isSharedStyle;
		document.StyleFilePath = styleSource;
		document.MarkModified();
		this.UpdateTitle(title, document.FilePath, document.IsModified);
	}

	/// <summary>
	/// Selects a tool again: lastOther is the tool that was selected before the current one.
	/// </summary>
	internal void crt(iu kind)
	{
		ItemBase previous = this.lastTool;
		if (previous != null && previous != this.currentTool)
		{
			previous.SetSelected(true);
		}
	}

	private void OnToolSelectionChanged(object sender, EventArgs e)
	{
		ItemBase tool = (ItemBase)sender;
		if (tool.IsItemSelected() && tool != this.currentTool)
		{
			this.lastTool = this.currentTool;
			this.currentTool = tool;
		}
	}

	/// <summary>
	/// The state of the document views changed: refresh the undo-dependent views.
	/// </summary>
	internal void UpdateView()
	{
		this.cqy.Refresh();
		this.UpdateTitle(this.GetItemSequence().Title, this.GetItemSequence().FilePath, this.IsModified());
		this.Invalidate();
	}

	/// <summary>
	/// The undo command offered to the running tool: first asked (Cancelled blocks it, Handled
	/// claims it), then run (Handled means the tool did its own undo step, such as dropping the
	/// last vertex).
	/// </summary>
	internal event EventHandler<CommandEventArgs> BeforeUndo;
	internal event EventHandler<CommandEventArgs> BeforeRedo;

	/// <summary>
	/// The redo command offered to the running tool, in the same two steps as undo.
	/// </summary>
	internal event EventHandler<CommandEventArgs> BeforeCut;
	internal event EventHandler<CommandEventArgs> BeforePaste;

	/// <summary>
	/// Offers a command to the running tool: asked, then run. Returns true when the host is to
	/// run it itself.
	/// </summary>
	private bool OfferToTool(EventHandler<CommandEventArgs> ask, EventHandler<CommandEventArgs> run)
	{
		CommandEventArgs query = new CommandEventArgs();
		if (ask != null)
		{
			ask(this, query);
		}
		if (query.Cancelled && !query.Handled)
		{
			return false;
		}
		CommandEventArgs request = new CommandEventArgs();
		if (run != null)
		{
			run(this, request);
		}
		return !query.Handled && !request.Handled && !request.Cancelled;
	}

	/// <summary>
	/// Undo (the Ctrl+Z / Esc command): the running tool first, then the last recorded command.
	/// </summary>
	internal void jgc()
	{
		if (!this.OfferToTool(this.BeforeUndo, this.BeforeRedo))
		{
			this.cru(ActionKind.Overlay);
			return;
		}
		ItemBase.DisposeSelected(this);
		this.history.Undo();
		this.cru(ActionKind.Full);
	}

	/// <summary>
	/// Redo (the Ctrl+Y / Shift+Esc command): the running tool first, then the next recorded
	/// command.
	/// </summary>
	internal void Run()
	{
		if (!this.OfferToTool(this.BeforeCut, this.BeforePaste))
		{
			this.cru(ActionKind.Overlay);
			return;
		}
		ItemBase.DisposeSelected(this);
		this.history.Redo();
		this.cru(ActionKind.Full);
	}
}
