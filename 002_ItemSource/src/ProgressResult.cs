/// <summary>
/// Outcome of ProgressDialog.Run/RunWith.
/// </summary>
internal enum ProgressResult
{
    Succeeded,
    Failed,
    Cancelled,
    Aborted
}
