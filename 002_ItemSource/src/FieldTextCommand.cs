using System;

/// <summary>
/// 図面名（ツリーの最上位項目）の変更を表すクラスです。
/// Release sets the new title, Undo the old one.
/// </summary>
internal sealed class FieldTextCommand : IDisposable, IRenderSink
{
    private TreeItemSource root;
    private string oldText;
    private string newText;

    public FieldTextCommand(TreeItemSource root, string oldText, string newText)
    {
        this.root = root;
        this.root.AddRef();
        this.oldText = oldText;
        this.newText = newText;
    }

    public void Dispose()
    {
        if (root != null)
        {
            root.Release();
            root = null;
        }
    }

    public bool GetMergeable()
    {
        return false;
    }

    public void Undo(EditorHost host)
    {
        if (root != null)
        {
            root.SetLabel(oldText);
        }
    }

    public void Release(EditorHost host)
    {
        if (root != null)
        {
            root.SetLabel(newText);
        }
    }
}
