/*
 * Owns the pen, line and arc sub-tool buttons, which are created disabled and kept in fixed slots
 * 0 to 2 that GetChildren exposes. UpdateActiveTool derives the active kind from which button is
 * selected and sends a ToolChanged event to the host when it differs. SetActiveTool selects a
 * button and then runs that update.
 */
using System.Collections.Generic;

internal sealed partial class ToolController : IChildProvider
{
    // Fields
    private EditorHost host;
    private ContainerItemBase[] tools;
    public RefreshViewCommand penTool;
    public PrimaryAction lineTool;
    public SecondaryAction arcTool;
    private ActiveToolKind activeTool;
    /// <summary>
    /// Guards against re-entry while ToolChanged is being dispatched: a nested UpdateActiveTool in
    /// that window neither changes activeTool nor sends another event.
    /// </summary>
    private bool updating;

    // Methods
    public ToolController(EditorHost host)
    {
        this.host = host;
        this.tools = new ContainerItemBase[3];
        this.penTool = new RefreshViewCommand(host, this);
        this.penTool.SetEnabled(false);
        this.tools[0] = this.penTool;
        this.lineTool = new PrimaryAction(host, this);
        this.lineTool.SetEnabled(false);
        this.tools[1] = this.lineTool;
        this.arcTool = new SecondaryAction(host, this);
        this.arcTool.SetEnabled(false);
        this.tools[2] = this.arcTool;
    }
    public ICollection<ContainerItemBase> GetChildren()
    {
        return this.tools;
    }

    public ActiveToolKind GetActiveTool()
    {
        return this.activeTool;
    }
    /// <summary>
    /// If more than one button is selected, the first in pen, line, arc order wins.
    /// </summary>
    internal void UpdateActiveTool()
    {
        ActiveToolKind kind = ActiveToolKind.None;
        if (this.penTool.IsItemSelected())
        {
            kind = ActiveToolKind.Pen;
        }
        else if (this.lineTool.IsItemSelected())
        {
            kind = ActiveToolKind.Line;
        }
        else if (this.arcTool.IsItemSelected())
        {
            kind = ActiveToolKind.Arc;
        }
        if (!this.updating && (this.activeTool != kind))
        {
            // activeTool is stored before the event is sent, so handlers that call GetActiveTool
            // see the new kind.
            this.activeTool = kind;
            try
            {
                this.updating = true;
                this.host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.ToolChanged));
            }
            finally
            {
                this.updating = false;
            }
        }
    }
    /// <summary>
    /// Makes kind the active sub-mode: its button is selected and the others cleared; None clears
    /// all three without running their actions.
    /// </summary>
    public void SetActiveTool(ActiveToolKind kind)
    {
        switch (kind)
        {
            case ActiveToolKind.Pen:
                this.penTool.SetSelected(true);
                break;
            case ActiveToolKind.Line:
                this.lineTool.SetSelected(true);
                break;
            case ActiveToolKind.Arc:
                this.arcTool.SetSelected(true);
                break;
            default:
                foreach (ContainerItemBase tool in this.tools)
                {
                    tool.jpu();
                }
                break;
        }
        this.UpdateActiveTool();
    }

    /// <summary>
    /// The three sub-modes of the drawing tools: pick in the tree, apply the current style,
    /// highlight shapes with the current style.
    /// </summary>
    public enum ActiveToolKind
    {
        None = 0,
        Pen = 1,
        /// <summary>
        /// Each alias shares its value with the name above it.
        /// </summary>
        Parameter = Pen,
        Line = 2,
        Placement = Line,
        Arc = 3,
        General = Arc,
    }

    /// <summary>
    /// Reports whether the pen button is enabled, not whether it is selected.
    /// </summary>
    public bool IsPenActive()
    {
        return this.penTool.IsEnabled();
    }

    public void SetToolsEnabled(bool enabled)
    {
        this.penTool.SetEnabled(enabled);
        this.lineTool.SetEnabled(enabled);
        this.arcTool.SetEnabled(enabled);
    }
}
