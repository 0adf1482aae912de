using System;
using System.Windows.Forms;

/// <summary>
/// フォルダをツリーから取り除く操作を表すクラスです（TreeNodeController の逆）。
/// Release takes the folder out, Undo puts it back at its old place. The folder and its parent
/// stay referenced until Dispose.
/// </summary>
internal sealed class TreeNodeMover : IDisposable, IRenderSink
{
    TreeNode parentNode;
    FilterableTreeNode movingNode, linkedNode;
    int index;

    public TreeNodeMover(FilterableTreeNode node)
    {
        movingNode = node;
        movingNode.AddRef();
        parentNode = node.Parent;
        if (parentNode is IElementContainer container)
        {
            container.AddRef();
        }
        index = node.Index;
        linkedNode = null;
    }

    public void Dispose()
    {
        if (parentNode is IElementContainer container)
        {
            container.Release();
        }
        parentNode = null;
        if (movingNode != null)
        {
            movingNode.Release();
            movingNode = null;
        }
        if (linkedNode != null)
        {
            linkedNode.Release();
            linkedNode = null;
        }
    }

    public bool GetMergeable()
    {
        return false;
    }

    /// <summary>
    /// Takes the folder out; when it held the active folder, another folder becomes active.
    /// </summary>
    public void Release(EditorHost host)
    {
        if (movingNode != null)
        {
            if (linkedNode != null)
            {
                linkedNode.Release();
            }
            index = movingNode.Index;
            foreach (IShape shape in movingNode.Query(ItemFilter.All)) host.jgp(shape);
            foreach (IShape shape in movingNode.QuerySecondary(ItemFilter.All)) host.jgp(shape);
            linkedNode = movingNode.DetachAndFindActive();
            movingNode.RemoveSelf();
            if (linkedNode != null)
            {
                linkedNode.AddRef();
                host.cqy.SetActiveValue((FilterableTreeNode)null);
            }
        }
    }

    /// <summary>
    /// Puts the folder back where it was, with its shapes and the active folder it held.
    /// </summary>
    public void Undo(EditorHost host)
    {
        if (parentNode != null && movingNode != null)
        {
            if (parentNode is IElementContainer container)
            {
                container.InsertChild(index, movingNode);
            }
            movingNode.AttachShapes();
            if (linkedNode != null)
            {
                host.cqy.SetActiveValue(linkedNode);
            }
            parentNode.Expand();
        }
    }
}
