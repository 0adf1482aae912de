/*
 * Acts as the root of the project tree. It labels itself with the drawing's title, creates the
 * first child node on Reset, and forwards state, population, release and shape queries to its
 * FilterableTreeNode children. Query, QuerySecondary and QueryFiltered are lazy iterators that
 * share ChildNodes for the Excluded and Reverse filter bits, and they concatenate each child's
 * results in walk order. The title lives on the host's item sequence, so GetLabel, SetLabel and
 * ToString all read or write owner.Items.Title.
 */
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// ツリービューの全体クラスです。
/// </summary>
internal sealed class TreeItemSource : TreeItemBase
{
    // 内部定義変数
    internal string displayText;
    /// <summary>
    /// The host whose item sequence supplies the title and the default node size, and whose cqy
    /// holds the active value checked in Reset.
    /// </summary>
    private EditorHost owner;

    // コンストラクタ
    public TreeItemSource(EditorHost a)
    {
        owner = a;
        ImageIndex = 0;
        // 表示テキストを初期化
        displayText = null;
    }

    /// <summary>
    /// テキスト文字列定義
    /// </summary>
    /// <returns>表示文字列</returns>
    public override string ToString()
    {
        // Only a null displayText yields a title; any non-null value, even one with text, makes
        // the node show an empty string.
        if (displayText == null)
        {
            // 新しいファイルのときは
            if (string.IsNullOrEmpty(owner.Items.Title))
            {
                // A null or empty title shows the resource string that is also used as the print
                // document name.
                return StringResourceLoader.LookupString(-622457029);
            }
            else
            {
                return owner.Items.Title;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 図面　Tree名
    /// </summary>
    /// <returns>図面Tree名</returns>
    public string GetLabel()
    {
        // Unlike ToString, an untitled drawing gives an empty string here, not the resource text.
        if (string.IsNullOrEmpty(owner.Items.Title))
        {
            return string.Empty;
        }

        return owner.Items.Title;
    }

    /// <summary>
    /// 名称書き換え
    /// </summary>
    /// <param name="a">図面名称</param>
    public void SetLabel(string a)
    {
        owner.Items.Title = a;
        // The tree is repainted so that ToString's new title shows; TreeView is null until this
        // node has been added to a tree.
        this.TreeView.Refresh();
    }

    public override bool IsChecked()
    {
        {
            return false;
        }
    }

    /// <summary>
    /// 新規のときノードを追加するメソッド
    /// </summary>
    public override void Reset()
    {
        // The new child gets an empty key and the item sequence's default width and height;
        // pendingName is cleared and the default label is set before editing starts.
        FilterableTreeNode i = new FilterableTreeNode(owner, "", owner.Items.DefaultWidth, owner.Items.DefaultHeight);
        // 名称
        i.Text = ProjectTreePanel.defaultNodeLabel;
        i.pendingName = null;
        // このビューに追加
        Nodes.Add(i);
        // childnode が見えるように
        Expand();
        // もし誰も選択したノードがいないとき、追加したノードを選択
        if (owner.cqy.GetActiveValue() == null)
        {
            owner.cqy.SetActiveValue(i);
        }
        // ここで編集可能に
        i.BeginEdit();
    }

    public override bool IsBusy()
    {
        {
            // The root always reports busy, and SetBusy ignores its argument, so this state cannot
            // be changed.
            return true;
        }
    }

    /// <summary>
    /// ノードの状態設定
    /// </summary>
    public override void SetBusy(bool a)
    {
    }

    /// <summary>
    /// 子ノードの状態を集計する。
    /// </summary>
    public override bool TryGetState(out bool a, ref bool b)
    {
        // a ends true only if every non-null child reported d true. c, the return value, is true
        // only if every child's TryGetState returned true, and b is shared by ref across the
        // children. For example, children giving (true, d false) and then (false, d true) leave
        // both flags false.
        a = true;
        bool c = true;

        // next childnode
        foreach (IElementContainer node in Nodes)
        {
            if (node == null)
            {
                continue;
            }
            bool d;
            if (node.TryGetState(out d, ref b) == false)
            {
                c = false;
            }

            if (d == false)
            {
                a = false;
            }
            // Once both flags are false no later child can change the outcome, so the remaining
            // children are not visited and b is not passed to them.
            if (c == false && a == false)
            {
                break;
            }
        }
        return c;
    }

    /// <summary>
    /// 子ノードに一覧を作らせる。
    /// </summary>
    public override void Populate(bool a, List<FilterableTreeNode> b)
    {
        // next childnode
        foreach (IElementContainer node in Nodes)
        {
            if (node == null)
            {
                continue;
            }
            // Every child appends to the same list b with the same flag a, so the entries follow
            // the order of Nodes.
            node.Populate(a, b);
        }
    }

    /// <summary>
    /// このノード以下の子ノードを解放し、除去する。
    /// </summary>
    public override void Flush()
    {
        // next childnode
        foreach (IElementContainer node in Nodes)
        {
            if (node == null)
            {
                continue;
            }
            // Each non-null child is released before Nodes.Clear removes all entries, null ones
            // included.
            node.Release();
        }

        // 除去
        Nodes.Clear();
    }

    /// <summary>
    /// The children a query walks: none if any Excluded bit is set, last to first if every
    /// Reverse bit is set.
    /// </summary>
    private IEnumerable<TreeNode> ChildNodes(ItemFilter a)
    {
        // Excluded wins over Reverse: a filter carrying both yields no children.
        if ((a & ItemFilter.Excluded) != 0)
        {
            yield break;
        }
        if ((a & ItemFilter.Reverse) == ItemFilter.Reverse)
        {
            // The loop walks backwards by index instead of reversing a copy; because the iterator
            // is lazy, Nodes is read as enumeration proceeds.
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                yield return Nodes[i];
            }
            yield break;
        }
        foreach (TreeNode node in Nodes)
        {
            yield return node;
        }
    }

    public override IEnumerable<IShape> Query(ItemFilter a)
    {
        foreach ( var node in ChildNodes(a)) {
            // Children that are not FilterableTreeNode are skipped. Each remaining child receives
            // the same filter, and all of its results are yielded before the next child is asked.
            FilterableTreeNode cj = node as FilterableTreeNode;
            if (cj == null)
            {
                continue;
            }

            foreach ( var li in cj.Query(a)) {
                yield return li;
            }
        }

        yield break;
    }

    public override IEnumerable<IShape> QuerySecondary(ItemFilter a)
    {
        // Same walk as Query, calling QuerySecondary on each child.
        foreach (var node in ChildNodes(a))
        {
            FilterableTreeNode cj = node as FilterableTreeNode;
            if (cj == null)
            {
                continue;
            }
            foreach (var li in cj.QuerySecondary(a))
            {
                yield return li;
            }
        }

        yield break;
    }

    public override IEnumerable<IShape> QueryFiltered(ItemFilter a)
    {
        // Same walk again, delegating to each child's QueryFiltered.
        foreach (var node in ChildNodes(a))
        {
            FilterableTreeNode cj = node as FilterableTreeNode;
            if (cj == null)
            {
                continue;
            }
            foreach (var li in cj.QueryFiltered(a))
            {
                yield return li;
            }
        }

        yield break;
    }

    /// <summary>
    /// 全ての子ノードに問い合わせ、最初に得られたノードを返す
    /// </summary>
    public override FilterableTreeNode DetachAndFindActive()
    {
        // The first non-null result is returned; a child that returns null does not stop the later
        // children from being asked.
        FilterableTreeNode result = null;
        foreach (TreeNode node in Nodes)
        {
            FilterableTreeNode cj = node as FilterableTreeNode;
            if (cj == null)
            {
                continue;
            }
            // DetachAndFindActive is still called on every later child, but its result is discarded.
            if (result != null)
            {
                cj.DetachAndFindActive();
                continue;
            }
            result = cj.DetachAndFindActive();
        }

        return result;
    }
}
