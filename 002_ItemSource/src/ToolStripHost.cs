/*
 * Owns one ToolStrip and fills it from the text items of the project page whose Id matches
 * Identifier. Each BuildToolStrip call rebuilds the items, reusing older hosts of the same type by
 * updating their content. Hosts that are not reused are disposed. Dispose releases the hosts still
 * held.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed partial class ToolStripHost : IDisposable
{
    /// <summary>
    /// Hosts behind the non-separator items currently in the strip; this list is replaced on each
    /// BuildToolStrip call and is null until the first call.
    /// </summary>
    List<IContentHost> contentHosts;
    public readonly System.Guid Identifier;

    ToolStrip toolStrip = new ToolStrip();

    public ToolStripHost(System.Guid identifier)
    {
        Identifier = identifier;
        // Mono widens a strip joined empty to a side panel by its padding on every layout, without end.
        if (Type.GetType("Mono.Runtime") != null) { toolStrip.Padding = new Padding(0); }
    }

    public void Dispose()
    {
        if (contentHosts == null) return;
        for (var i = 0; i < contentHosts.Count; ++i)
        {
            contentHosts[i].Dispose();
        }
        contentHosts.Clear();
    }

}

partial class ToolStripHost
{
    public ToolStrip GetToolStrip()
    {
        return toolStrip;
    }

    /// <summary>
    /// 識別子に一致するページのテキスト項目から、
    /// <c>ToolStrip</c> のメンバーを作成します。
    /// </summary>
    public ToolStrip BuildToolStrip(EditorHost editor)
    {
        var page = default(Project.Page);
        var identifier = default(System.Guid);
        Project.Page found = default(Project.Page);
        // Linear search over the pages; found stays null when no page matches, and the strip is
        // then left empty after the Clear below.
        foreach (Project.Page entry in editor.GetProject().Pages)
        {
            identifier = Identifier;
            page = entry;
            if (identifier.CompareTo(page.Id) == 0)
            {
                found = page;
                break;
            }
        }
        var images = editor.GetProject().Images;
        // The old host list is set aside so that matching hosts can be reused; whatever remains in
        // it is disposed in the finally block, even if item creation throws.
        var previous = contentHosts;
        contentHosts = new List<IContentHost>();
        try
        {
            toolStrip.Items.Clear();
            if (found == null) return toolStrip;
            foreach (Project.TextItem text in found.Texts)
            {
                ToolStripItem item = null;
                var type = ToolItemRegistry.GetItemType(text.Label);
                // Labels that the registry does not map to a type produce no item.
                if (type == null) continue;
                if (type == typeof(ToolStripSeparator))
                {
                    item = new ToolStripSeparator();
                }
                else
                {
                    IContentHost host = null;
                    if (previous != null)
                    {
                        for (var i = 0; i < previous.Count; ++i)
                        {
                            // The first old host with the exact same runtime type is reused and
                            // removed from the list, so it is not reused twice and is not disposed
                            // below.
                            if (previous[i].GetType() != type) continue;
                            previous[i].UpdateContent(text.Caption, text.TextFont, text.GetImage(images), text.Extent); host = previous[i];
                            item = host.GetToolItem();
                            previous.RemoveAt(i);
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = ToolItemRegistry.CreateToolItem(type, editor, text.Extent, text.Caption, text.TextFont, text.GetImage(images));
                        host = item as IContentHost;
                    };
                    // An item whose factory result does not implement IContentHost is skipped and
                    // never added to the strip.
                    if (item == null || host == null) continue;
                    contentHosts.Add(host);
                }
                toolStrip.Items.Add(item);
            }
            return toolStrip;
        }
        finally
        {
            if (previous != null)
            {
                for (var i = 0; i < previous.Count; ++i)
                {
                    previous[i].Dispose();
                }
            }
        }
    }
}
