using System;
using System.Windows.Forms;

/// <summary>
/// One step of a tool's interaction. While started it passes the canvas's mouse and key events,
/// the option-strip events and the host commands to the handlers the tool added (with itself as
/// sender), and signals the step done on a left click, so the host resumes the tool's sequence.
/// </summary>
internal sealed class DragMonitor : IEventHub
{
	private readonly ItemBase owner;

	private ValueChangedHandler signalled;

	private MouseEventHandler mouseMove;
	private MouseEventHandler mouseUp;
	private MouseEventHandler mouseDown;
	private KeyEventHandler keyDown;
	private KeyEventHandler keyUp;
	private EventHandler<SelectionEventArgs2> keyInput;
	private EventHandler<CommandEventArgs> beforeUndo;
	private EventHandler<CommandEventArgs> beforeRedo;
	private EventHandler<CommandEventArgs> beforeCut;
	private EventHandler<CommandEventArgs> beforePaste;
	private EventHandler deselect;

	private MouseEventArgs mouseArgs = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
	private MouseEventArgs pressArgs = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);

	public DragMonitor(ItemBase owner)
	{
		this.owner = owner;
	}

	public void AddMouseMove(MouseEventHandler handler) { mouseMove += handler; }
	public void AddMouseUp(MouseEventHandler handler) { mouseUp += handler; }
	public void AddMouseDown(MouseEventHandler handler) { mouseDown += handler; }
	public void AddKeyDown(KeyEventHandler handler) { keyDown += handler; }
	public void AddKeyUp(KeyEventHandler handler) { keyUp += handler; }
	/// <summary>Option-strip events posted to the tool.</summary>
	public void AddKeyInput(EventHandler<SelectionEventArgs2> handler) { keyInput += handler; }
	public void AddBeforeUndo(EventHandler<CommandEventArgs> handler) { beforeUndo += handler; }
	public void AddBeforeRedo(EventHandler<CommandEventArgs> handler) { beforeRedo += handler; }
	public void AddBeforeCut(EventHandler<CommandEventArgs> handler) { beforeCut += handler; }
	public void AddBeforePaste(EventHandler<CommandEventArgs> handler) { beforePaste += handler; }
	/// <summary>The step is dropped (the tool is left or cancelled).</summary>
	public void AddDeselect(EventHandler handler) { deselect += handler; }

	/// <summary>
	/// The last mouse event seen: the click that ended the step once it is resumed.
	/// </summary>
	public MouseEventArgs GetMouseArgs()
	{
		return mouseArgs;
	}

	/// <summary>
	/// The last mouse-button press.
	/// </summary>
	public MouseEventArgs GetPressEvent()
	{
		return pressArgs;
	}

	/// <summary>
	/// Ends the step as a left click would, so the tool's sequence goes on with the last mouse
	/// event.
	/// </summary>
	public void Resume()
	{
		if (signalled != null)
		{
			signalled((int)MouseButtons.Left);
		}
	}

	public void Subscribe(ValueChangedHandler handler)
	{
		signalled += handler;
	}

	public void ClearHandlers()
	{
		signalled = null;
	}

	public void Start()
	{
		EditorHost host = owner.Host;
		host.MouseMove += OnMouseMove;
		host.MouseUp += OnMouseUp;
		host.MouseDown += OnMouseDown;
		host.KeyDown += OnKeyDown;
		host.KeyUp += OnKeyUp;
		host.SelectionPosted += OnKeyInput;
		host.BeforeUndo += OnBeforeUndo;
		host.BeforeRedo += OnBeforeRedo;
		host.BeforeCut += OnBeforeCut;
		host.BeforePaste += OnBeforePaste;
		host.CancelPosted += OnDeselect;
	}

	public void Stop()
	{
		EditorHost host = owner.Host;
		host.MouseMove -= OnMouseMove;
		host.MouseUp -= OnMouseUp;
		host.MouseDown -= OnMouseDown;
		host.KeyDown -= OnKeyDown;
		host.KeyUp -= OnKeyUp;
		host.SelectionPosted -= OnKeyInput;
		host.BeforeUndo -= OnBeforeUndo;
		host.BeforeRedo -= OnBeforeRedo;
		host.BeforeCut -= OnBeforeCut;
		host.BeforePaste -= OnBeforePaste;
		host.CancelPosted -= OnDeselect;
	}

	private void OnMouseMove(object sender, MouseEventArgs e)
	{
		mouseArgs = e;
		if (mouseMove != null) mouseMove(this, e);
	}

	private void OnMouseDown(object sender, MouseEventArgs e)
	{
		mouseArgs = e;
		pressArgs = e;
		if (mouseDown != null) mouseDown(this, e);
	}

	/// <summary>
	/// A left release ends the step; other buttons only reach the handlers.
	/// </summary>
	private void OnMouseUp(object sender, MouseEventArgs e)
	{
		mouseArgs = e;
		if (mouseUp != null) mouseUp(this, e);
		if (e.Button == MouseButtons.Left && signalled != null)
		{
			signalled((int)e.Button);
		}
	}

	private void OnKeyDown(object sender, KeyEventArgs e)
	{
		if (keyDown != null) keyDown(this, e);
	}

	private void OnKeyUp(object sender, KeyEventArgs e)
	{
		if (keyUp != null) keyUp(this, e);
	}

	private void OnKeyInput(object sender, SelectionEventArgs2 e)
	{
		if (keyInput != null) keyInput(this, e);
	}

	private void OnBeforeUndo(object sender, CommandEventArgs e)
	{
		if (beforeUndo != null) beforeUndo(this, e);
	}

	private void OnBeforeRedo(object sender, CommandEventArgs e)
	{
		if (beforeRedo != null) beforeRedo(this, e);
	}

	private void OnBeforeCut(object sender, CommandEventArgs e)
	{
		if (beforeCut != null) beforeCut(this, e);
	}

	private void OnBeforePaste(object sender, CommandEventArgs e)
	{
		if (beforePaste != null) beforePaste(this, e);
	}

	private void OnDeselect(object sender, EventArgs e)
	{
		if (deselect != null) deselect(this, e);
	}
}
