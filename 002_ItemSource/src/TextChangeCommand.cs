using System;

/// <summary>
/// フォルダ名の変更を表すクラスです。
/// Release gives the folder the new name, Undo the old one.
/// </summary>
internal sealed class TextChangeCommand : IDisposable, IRenderSink
{
    private FilterableTreeNode node;
    private string oldName;
    private string newName;

    public TextChangeCommand(FilterableTreeNode node, string oldName, string newName)
    {
        this.node = node;
        this.node.AddRef();
        this.oldName = oldName;
        this.newName = newName;
    }

    public void Dispose()
    {
        if (node != null)
        {
            node.Release();
            node = null;
        }
    }

    public bool GetMergeable()
    {
        return false;
    }

    public void Undo(EditorHost host)
    {
        if (node != null)
        {
            node.Rename(oldName);
        }
    }

    public void Release(EditorHost host)
    {
        if (node != null)
        {
            node.Rename(newName);
        }
    }
}
