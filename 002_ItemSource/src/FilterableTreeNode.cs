/*
 * Lazily enumerates shapes stored on a tree node and, recursively, on its descendant nodes, with
 * one iterator per collection: secondaryShapes, primaryShapes and markerShapes. All three walk the
 * tree the same way under the ItemFilter flags. With Reverse, children come from last to first
 * before the node's own shapes; otherwise the node's own shapes come first and children follow in
 * order. Shallow keeps the walk to this node, and EnabledOnly drops a node's own shapes when its
 * IsBusy() returns false. Only shapes whose GetOwner() is the visited node are yielded, and
 * nothing runs until the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed partial class FilterableTreeNode : TreeItemBase
{
    #region IEnumerable

    /// <summary>
    /// このノードとその子孫が持つ二次図形を巡回する反復子
    /// </summary>
    public override IEnumerable<IShape> QuerySecondary(ItemFilter filter)
    {
        // With Reverse, a node A with children B and C yields C's subtree, then B's, then A's own
        // shapes; without it the order is A, B, C.
        if ((filter & ItemFilter.Reverse) != 0)
        {
            if ((filter & ItemFilter.Shallow) == 0)
            {
                // Counts down by index so the last child and its subtree come out first; the same
                // filter, Reverse included, is passed down, so every level is reversed.
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    FilterableTreeNode child = Nodes[i] as FilterableTreeNode;
                    // Child nodes of another TreeNode type are skipped, and so is everything
                    // beneath them.
                    if (child == null)
                        continue;
                    foreach (IShape shape in child.QuerySecondary(filter))
                        yield return shape;
                }
            }
            // Breaking here is fine because the children are already done. EnabledOnly hides only
            // this node's shapes; each child checks its own IsBusy.
            if ((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy())
                yield break;
            foreach (IShape shape in secondaryShapes)
            {
                // A shape in this collection whose owner is another object is left out here.
                if (shape.GetOwner() == this)
                    yield return shape;
            }
        }
        else
        {
            // In forward order the EnabledOnly test wraps only the node's own shapes, so a node
            // that fails it still goes on to its children below.
            if (!((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy()))
            {
                foreach (IShape shape in secondaryShapes)
                {
                    if (shape.GetOwner() == this)
                        yield return shape;
                }
            }
            // Shallow stops after the node's own shapes; in reverse order the same flag skips the
            // child loop instead.
            if ((filter & ItemFilter.Shallow) != 0)
                yield break;
            foreach (TreeNode node in Nodes)
            {
                FilterableTreeNode child = node as FilterableTreeNode;
                if (child == null)
                    continue;
                foreach (IShape shape in child.QuerySecondary(filter))
                    yield return shape;
            }
        }
    }

    /// <summary>
    /// このノードとその子孫が持つ一次図形を巡回する反復子
    /// </summary>
    public override IEnumerable<IShape> Query(ItemFilter filter)
    {
        // Same walk as QuerySecondary, over primaryShapes.
        if ((filter & ItemFilter.Reverse) != 0)
        {
            if ((filter & ItemFilter.Shallow) == 0)
            {
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    FilterableTreeNode child = Nodes[i] as FilterableTreeNode;
                    if (child == null)
                        continue;
                    foreach (IShape shape in child.Query(filter))
                        yield return shape;
                }
            }
            if ((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy())
                yield break;
            foreach (IShape shape in primaryShapes)
            {
                if (shape.GetOwner() == this)
                    yield return shape;
            }
        }
        else
        {
            if (!((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy()))
            {
                foreach (IShape shape in primaryShapes)
                {
                    if (shape.GetOwner() == this)
                        yield return shape;
                }
            }
            if ((filter & ItemFilter.Shallow) != 0)
                yield break;
            // Children are yielded in Nodes order, each subtree finished before the next one
            // starts.
            foreach (TreeNode node in Nodes)
            {
                FilterableTreeNode child = node as FilterableTreeNode;
                if (child == null)
                    continue;
                foreach (IShape shape in child.Query(filter))
                    yield return shape;
            }
        }
    }

    /// <summary>
    /// このノードとその子孫が持つマーカー図形を巡回する反復子
    /// </summary>
    public override IEnumerable<IShape> QueryFiltered(ItemFilter filter)
    {
        // Same walk as QuerySecondary, over markerShapes.
        if ((filter & ItemFilter.Reverse) != 0)
        {
            if ((filter & ItemFilter.Shallow) == 0)
            {
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    FilterableTreeNode child = Nodes[i] as FilterableTreeNode;
                    if (child == null)
                        continue;
                    foreach (IShape shape in child.QueryFiltered(filter))
                        yield return shape;
                }
            }
            if ((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy())
                yield break;
            foreach (IShape shape in markerShapes)
            {
                if (shape.GetOwner() == this)
                    yield return shape;
            }
        }
        else
        {
            if (!((filter & ItemFilter.EnabledOnly) != 0 && !IsBusy()))
            {
                foreach (IShape shape in markerShapes)
                {
                    if (shape.GetOwner() == this)
                        yield return shape;
                }
            }
            if ((filter & ItemFilter.Shallow) != 0)
                yield break;
            foreach (TreeNode node in Nodes)
            {
                FilterableTreeNode child = node as FilterableTreeNode;
                if (child == null)
                    continue;
                foreach (IShape shape in child.QueryFiltered(filter))
                    yield return shape;
            }
        }
    }

    #endregion
}
