using System;
using System.Collections.Generic;

internal sealed class EntryCollection : IDisposable, IRenderSink
{
	private List<ItemLayout> entries;

	public EntryCollection()
	{
		entries = new List<ItemLayout>();
	}

	public EntryCollection(List<ItemLayout> layouts)
	{
		entries = layouts;
		foreach (ItemLayout layout in layouts)
		{
			if (layout.Owner != null)
			{
				((TreeItemBase)layout.Owner).AddRef();
			}
		}
	}

	public void AddEntries(EditorHost host, ICollection<ItemLayout> layouts)
	{
		foreach (ItemLayout layout in layouts)
		{
			if (layout.Owner != null)
			{
				((TreeItemBase)layout.Owner).AddRef();
			}

			entries.Add(layout);
			ApplyEntry(host, layout);
		}
	}

	public void Dispose()
	{
		if (entries != null)
		{
			foreach (ItemLayout layout in entries)
			{
				if (layout.Owner != null)
				{
					((TreeItemBase)layout.Owner).Release();
				}
			}

			entries = null;
		}
	}

	public bool GetMergeable()
	{
		return false;
	}

	public void Undo(EditorHost host)
	{
		if (entries != null)
		{
			for (int index = entries.Count - 1; index >= 0; index--)
			{
				RestoreEntry(host, entries[index]);
			}

			host.cru(EditorHost.ActionKind.anp);
			host.cqy.RefreshTree();
			host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.dr);
			host.GetStyleConfig().RaiseChanged();
		}
	}

	public void Release(EditorHost host)
	{
		if (entries != null)
		{
			foreach (ItemLayout layout in entries)
			{
				ApplyEntry(host, layout);
			}

			host.cru(EditorHost.ActionKind.anp);
			host.cqy.RefreshTree();
			host.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.dr);
			host.GetStyleConfig().RaiseChanged();
		}
	}

	private void RestoreEntry(EditorHost host, ItemLayout layout)
	{
		if (layout.Owner == null)
		{
			host.GetItemSequence().Title = layout.Label;
			host.GetItemSequence().DefaultWidth = layout.Left;
			host.GetItemSequence().DefaultHeight = layout.Top;
			host.GetStyleConfig().Step = layout.Left;
			host.GetStyleConfig().Threshold = layout.Top;
			host.GetStyleConfig().SetHidden(true);
			return;
		}

		layout.Owner.Rename(layout.Label);
		if (layout.Enabled)
		{
			layout.Owner.Resize(layout.Left, layout.Top);
			return;
		}

		layout.Owner.Width = layout.Left;
		layout.Owner.Height = layout.Top;
	}

	private void ApplyEntry(EditorHost host, ItemLayout layout)
	{
		if (layout.Owner == null)
		{
			host.GetItemSequence().Title = layout.Hint;
			host.GetItemSequence().DefaultWidth = layout.Width;
			host.GetItemSequence().DefaultHeight = layout.Height;
			host.GetStyleConfig().Step = layout.Width;
			host.GetStyleConfig().Threshold = layout.Height;
			host.GetStyleConfig().SetHidden(true);
			return;
		}

		layout.Owner.Rename(layout.Hint);
		if (layout.Enabled)
		{
			layout.Owner.Resize(layout.Width, layout.Height);
			return;
		}

		layout.Owner.Width = layout.Width;
		layout.Owner.Height = layout.Height;
	}

	public void Commit()
	{
	}
}
