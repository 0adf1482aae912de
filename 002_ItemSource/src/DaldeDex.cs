// ここから第1クラス
using System;

internal sealed class ValueEventArgs : EventArgs
{
	/// <summary>
	/// Holds the style flags given to the constructor, exposed as a public field that handlers can
	/// read or overwrite.
	/// </summary>
	public StyleConfig.StyleFlags Payload;

	public ValueEventArgs(StyleConfig.StyleFlags a)
	{
		Payload = a;
	}
}
// ここまで

// ここから第2クラス
internal sealed class PrimaryAction : ContainerItemBase
{
	private ToolController _tool;

	/// <summary>
	/// The caption comes from a string resource lookup by numeric key; the same tool goes to the
	/// base and is kept in _tool for ApplySelection.
	/// </summary>
	public PrimaryAction(EditorHost host, ToolController tool) : base(host, StringResourceLoader.LookupString(-622430841), 0, tool)
	{
		_tool = tool;
	}

	/// <summary>
	/// The selected argument is ignored, so selecting or deselecting both make the controller
	/// refresh its active tool.
	/// </summary>
	protected override sealed void ApplySelection(bool selected)
	{
		_tool.UpdateActiveTool();
	}
}
// ここまで

// ここから第3クラス
internal class ColumnHelper : ImageButtonControl
{
	public ColumnHelper(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetColumnCollection(host), caption, font, img)
	{
	}

	/// <summary>
	/// Static so the constructor can call it while building the arguments for the base constructor.
	/// </summary>
	public static ListEntry GetColumnCollection(EditorHost host)
	{
		return host.col;
	}
}
// ここまで

// ここから第4クラス
internal sealed class SecondaryAction : ContainerItemBase
{
	private ToolController _tool;

	public SecondaryAction(EditorHost host, ToolController tool) : base(host, StringResourceLoader.LookupString(-622430820), 0, tool)
	{
		_tool = tool;
	}

	/// <summary>
	/// As in PrimaryAction, either selection state just refreshes the active tool.
	/// </summary>
	protected override sealed void ApplySelection(bool selected)
	{
		_tool.UpdateActiveTool();
	}
}
// ここまで
