using System.Collections.Generic;

/// <summary>
/// Undo record that points point annotations at the path of an AlignmentOption and gives them its
/// alignment.
/// </summary>
internal sealed class AlternateApplyAction : ShapeStateRecord<PointHandle>
{
    public AlternateApplyAction(EditorHost host, ICollection<PointHandle> items, AlignmentOption option, bool doDispose, bool merge)
        : base(items, handle =>
        {
            handle.Bind(host.GetStyleConfig(), option.Source);
            handle.Alignment = option.Alignment;
        }, doDispose, merge)
    {
    }
}
