internal sealed partial class SelectionEventArgs2
{
	/// <summary>
	/// Command or state an event carries; the same values key the enabled state of tool buttons.
	/// </summary>
	public enum ItemInfo
	{
		None = 0,
		Add,
		Angle,
		Cancel,
		Commit,
		Completed,
		Filter,
		LabelPlacement,
		LoadImage,
		Options,
		PathChanged,
		Redraw,
		Refresh,
		Remove,
		Replace,
		Reverse,
		Select,
		SnapChanged,
		Style,
		Symmetry,
		ToggleMode,
		ToolChanged,
		Update,
		forcedDraw,
		nowFontAdapt,
		nowFontTurn,
		singleLayer,
		started,
		stoped,
		OSModeBar,
		STATION_NAME,
		ANALYSE_LIST_CUMULATIVE,
		MANAGE_LOOP,
		DiscodeKeieikeitaiChanged1,
		描画目的 = Commit,
		PRINT_CUMULATIVE = Commit,
		図形更新 = Update,
		completed = Completed,
		// The select strip's "settings changed" (layout, direction) is the select tool's confirm.
		Confirm = Redraw,
		// The command that confirms a strip's input asks for and posts the same value.
		Apply = Redraw,
		// The select strip's two buttons, in the order every caller lists them: the select tool's
		// Duplicate and Rotate, which a pick enables as Move and Lock (Move and Hide on the other strip).
		Duplicate = Add,
		Move = Add,
		Rotate = Remove,
		Lock = Remove,
		Hide = Replace,
	}
}
