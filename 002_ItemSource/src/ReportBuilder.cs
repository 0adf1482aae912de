/*
 * Builds a tree of ReportNode objects mirroring the tree view's nodes under its first root, then
 * flattens it into detail rows and columns. The constructor walks the tree view once and
 * recursively gathers each node's annotation labels and child nodes. CollectItems walks the built
 * tree depth-first, appending each node's detail rows (amounts rounded) and then its columns. When
 * counting is enabled, the walk stops after 30 items and reports overflow to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

//ノズル一覧の情報
internal sealed class ReportBuilder
{
    //見出し行
    public SheetSettings Cache;

    //座標系
    public StyleConfig Project;

    //サポートクラス
    public ViewSettings Options;

    //ノズル座標系配下座標系リスト
    public List<ReportNode> RootNodes;

    //計算の途中で計算途中のものに置き換わったらだめだけども、DNが勿論変わってはいけない
    //ただし初期作成だけは変わってよい
    //ノズルそのものの保存は不要
    EditorHost host;

    /// <summary>
    /// The style config and its layout are read before the tree is built, so BuildNode and the
    /// ReportNodes it creates can rely on Project and Options being set.
    /// </summary>
    public ReportBuilder(EditorHost editorHost)
    {
        host = editorHost;
        Project = host.GetStyleConfig();
        Options = Project.layout;

        //見出し情報はあらかじめ作っておく
        //サイズは変わるが作っておく
        //以下固定値
        Cache = new SheetSettings();
        Cache.LoadConfig(true);

        //再帰でツリー作る

        if (host.cqy.GetTreeView().Nodes.Count > 0)
        {
            // Only children of the first top-level node are used; RootNodes stays null if the view
            // has no nodes or none of them is a FilterableTreeNode.
            foreach (TreeNode treeNode in host.cqy.GetTreeView().Nodes[0].Nodes)
            {
                FilterableTreeNode node = treeNode as FilterableTreeNode;
                if (node != null)
                {
                    if (RootNodes == null)
                    {
                        RootNodes = new List<ReportNode>();
                    }
                    RootNodes.Add(BuildNode(node, null));
                }
            }
        }
    }

    /// <summary>
    /// Recurses depth-first, passing the new node down as the parent of its children, so each
    /// ReportNode is linked upward while its own children list is filled.
    /// </summary>
    private ReportNode BuildNode(FilterableTreeNode treeNode, ReportNode parent)
    {
        ReportNode result = new ReportNode(this, host, parent, treeNode.GetName(), treeNode.Width, treeNode.Height, treeNode.IsMarked(), ((TreeItemBase)treeNode).IsBusy());

        // Shapes come from both Query and QuerySecondary with the Shallow filter, so a node takes
        // only its own annotations, not those of its descendants.
        foreach (IShape shape in System.Linq.Enumerable.Concat(treeNode.Query(ItemFilter.Annotation | ItemFilter.Shallow), treeNode.QuerySecondary(ItemFilter.Annotation | ItemFilter.Shallow)))
        {
            result.AddEntry(shape as AnnotationLabel);
        }

        // The children list is created only when a FilterableTreeNode child exists, so leaves keep
        // children as null.
        foreach (var child in treeNode.Nodes)
        {
            var childNode = child as FilterableTreeNode;
            if (childNode != null)
            {
                if (result.children == null)
                {
                    result.children = new List<ReportNode>();
                }
                result.children.Add(BuildNode(childNode, result));
            }
        }
        return result;
    }


    //一覧の整理が終わったら呼ぶ
    //第3引数のリストで一つ削除したら、それは次回持たないこと
    public void CollectItems(ViewSettings settings, out bool overflow, List<DetailRow> detailRows, List<ReportColumn> columns, int decimals)
    {
        overflow = false;
        if (RootNodes == null)
        {
            return;
        }

        //図面用リストの数字は、見出しはハイフン、-1からスタート
        //0にするのはガンタグ一覧のその後のループの時。
        int i = -1;
        // With i at -1, the count >= 0 checks in CollectFromNode never pass, so no limit applies
        // and overflow stays false; starting at 0 turns the 30-item limit on.
        if (AccessCheck.jqv())
        {
            i = 0;
        }

        foreach (ReportNode node in RootNodes)
        {
            CollectFromNode(node, settings, ref i, detailRows, columns, decimals);
            // The count goes above 30 only when an item was refused, so overflow means at least
            // one item was left out.
            if (i > 30)
            {
                overflow = true;
                break;
            }
        }
    }

    private void CollectFromNode(ReportNode node, ViewSettings settings, ref int count, List<DetailRow> detailRows, List<ReportColumn> columns, int decimals)
    {
        if (node.GetDetailRows() != null)
        {
            foreach (DetailRow item in node.GetDetailRows())
            {
                // Detail rows and columns share one counter: with 30 items already added, the next
                // one raises count to 31 and is skipped, and the walk ends.
                if (count >= 0)
                {
                    count++;
                    if (count > 30)
                    {
                        //これ以上リストに追加しない
                        return;
                    }
                }
                {
                    DetailRow row = item;
                    // For example, an amount of 2.345 with decimals 2 becomes 2.35, and -2.345
                    // becomes -2.35.
                    decimal rounded = Math.Round(item.amount, decimals, MidpointRounding.AwayFromZero);
                    row.amount = rounded;

                    detailRows.Add(row);
                }
            }
        }
        if (node.GetRows() != null)
        {
            foreach (ReportColumn column in node.GetRows())
            {
                if (count >= 0)
                {
                    count++;
                    if (count > 30)
                    {
                        //これ以上リストに追加しない
                        return;
                    }
                }
                columns.Add(column);
            }
        }
        if (node.children == null)
        {
            return;
        }
        foreach (ReportNode child in node.children)
        {
            CollectFromNode(child, settings, ref count, detailRows, columns, decimals);
            // Lets a stop inside a child's recursion also end the loop over its siblings.
            if (count > 30)
            {
                //これ以上リストに追加しない
                break;
            }
        }
    }
}

//寸法のコピーのため
internal sealed class ReportColumn
{
    //接頭文字列である場合
    public bool IsDirty;

    public int Index;
    public string Label;
    public int Depth;

    //フォーマットの記憶
    public ViewSettings.PathSelection Format;

    //ベータフォーマットの記憶
    public int Level;

    public ReportColumn()
    {
        IsDirty = false;
    }

    /// <summary>
    /// Index and Depth are not copied and keep their default of 0, and IsDirty is reset rather than
    /// taken from the source.
    /// </summary>
    public ReportColumn(ReportColumn source)
    {
        IsDirty = false;

        Label = source.Label;
        Format = source.Format;
        Level = source.Level;
    }
}
