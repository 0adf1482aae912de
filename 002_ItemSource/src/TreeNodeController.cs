/*
 * Moves a tree node under a parent node as a reversible edit. Undo detaches the node and remembers
 * the active node that went with it. Release attaches the node to the parent again and restores
 * that active node. Reference counts taken on these nodes are held until Dispose.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 169
#pragma warning disable 649

internal sealed class TreeNodeController : System.IDisposable, IRenderSink
{
    System.Windows.Forms.TreeNode parentNode;
    /// <summary>
    /// The node being moved, and the active node found when it was last detached; each one holds a
    /// reference while it is set.
    /// </summary>
    FilterableTreeNode movingNode,linkedNode;

    /// <summary>
    /// Adds a reference to the parent only when it is a container; Dispose uses the same test to
    /// release it.
    /// </summary>
    public TreeNodeController( System.Windows.Forms.TreeNode parent, FilterableTreeNode node )
    {
        parentNode = parent;
        if ( parentNode is IElementContainer t0 )
        {
            t0.AddRef();
        }

        movingNode = node;
        movingNode.AddRef();
        linkedNode = null;
    }
    public void Dispose()
    {
        if ( parentNode is IElementContainer t )
        {
            t.Release();
        }

        parentNode = null;

        if ( null != movingNode )
        {
            movingNode.Release();
            movingNode = null;
        }

        if ( null != linkedNode )
        {
            linkedNode.Release();
            linkedNode = null;
        }
    }
    /// <summary>
    /// Always false, so this edit is never combined with a neighbouring one.
    /// </summary>
    [SpecialName]
    public bool GetMergeable()
    {
        return false;
    }
    //先ずは開始
    public void Undo( EditorHost host )
    {
        if ( movingNode != null )
        {
            // Drops the reference from an earlier Undo before storing the new active node, so only
            // one reference is held.
            if ( linkedNode != null )
            {
                linkedNode.Release();
            }
            linkedNode = movingNode.DetachAndFindActive();
            movingNode.RemoveSelf();
            if ( linkedNode != null )
            {
                linkedNode.AddRef();
                // Clears the host's active value while the moved node is out of the tree.
                host.cqy.SetActiveValue( (FilterableTreeNode)null );
            }
        }
    }
    public void Release( EditorHost host )
    {
        // A parent that is not a container does not adopt the node, but the node's shapes are
        // still attached and the parent is still expanded.
        if ( parentNode != null && movingNode != null )
        {
            if ( parentNode is IElementContainer t )
            {
                t.Adopt( movingNode );
            }

            movingNode.AttachShapes();
            if ( linkedNode != null )
            {
                // linkedNode stays set here, so a later Undo can release it and replace it.
                host.cqy.SetActiveValue( linkedNode );
            }

            parentNode.Expand();
        }
    }
    public void Commit()
    {}
}
