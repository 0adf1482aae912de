/*
 * Base for tree nodes that each get a unique integer id from a shared counter and are listed in a
 * static registry, so any node can be found by id. A reference count starting at 1 tracks
 * ownership: adopting a node as a child adds a reference, and the release that brings the count to
 * zero flushes the node and drops it from the registry.
 */
using System.Collections.Generic;
using System.Windows.Forms;

internal abstract class TreeItemBase : TreeNode, IElementContainer
{
    public abstract void Reset();

    public abstract void SetBusy(bool busy);

    public abstract bool TryGetState(out bool state, ref bool changed);

    public abstract void Populate(bool recursive, List<FilterableTreeNode> nodes);

    public abstract void Flush();

    public abstract IEnumerable<IShape> Query(ItemFilter filter);

    public abstract IEnumerable<IShape> QuerySecondary(ItemFilter filter);

    public abstract IEnumerable<IShape> QueryFiltered(ItemFilter filter);

    public abstract bool IsBusy();

    public abstract bool IsChecked();

    public abstract FilterableTreeNode DetachAndFindActive();

    public TreeItemBase()
    {
        this.Id = TreeItemBase.nextId;
        TreeItemBase.nextId = checked(this.Id + 1);
        TreeItemBase.registry.Add(this.Id, this);
    }

    public TreeItemBase(string text) : base(text)
    {
        this.Id = TreeItemBase.nextId;
        TreeItemBase.nextId = checked(this.Id + 1);
        TreeItemBase.registry.Add(this.Id, this);
    }

    public static IElementContainer FindById(int id)
    {
        IElementContainer result;
        bool flag = TreeItemBase.registry.TryGetValue(id, out result);
        if (flag)
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Resets the counter to 1 along with clearing, so ids handed out afterward may repeat ones
    /// held by nodes created earlier.
    /// </summary>
    public static void ClearRegistry()
    {
        TreeItemBase.registry.Clear();
        TreeItemBase.nextId = 1;
    }

    public void AddRef()
    {
        // A count already at zero or below is left as is, so a released node cannot be revived by
        // a later AddRef.
        bool flag = this.refCount <= 0;
        if (!flag)
        {
            this.refCount++;
        }
    }

    public void Release()
    {
        this.refCount--;
        bool flag = this.refCount == 0;
        if (flag)
        {
            this.Flush();
            TreeItemBase.registry.Remove(this.Id);
        }
    }

    public void Adopt(IElementContainer child)
    {
        this.Nodes.Add(child as TreeNode);
        child.AddRef();
    }

    public void InsertChild(int index, IElementContainer child)
    {
        this.Nodes.Insert(index, child as TreeNode);
        child.AddRef();
    }

    public readonly int Id;

    private int refCount = 1;

    private static int nextId = 1;

    private static Dictionary<int, IElementContainer> registry = new Dictionary<int, IElementContainer>();
}
