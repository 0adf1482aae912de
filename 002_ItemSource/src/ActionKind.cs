/// <summary>
/// Outcome of a drawing import or expansion.
/// </summary>
internal enum ActionKind
{
	None = 0,
	Succeeded = 1,
	Compleate = Succeeded,
	ForegroundTabChanged = Succeeded,
	Cancelled = 2,
	Cancel = Cancelled,
	SucceedMessageShown = Cancelled,
	/// <summary>The drawing's file is missing.</summary>
	IG_File = 3,
	GlobalCancelButtonClicked = IG_File,
	/// <summary>The drawing has a version that cannot be read.</summary>
	Failed = 4,
	Version = Failed,
	InfoButtonClicked = Failed,
}
