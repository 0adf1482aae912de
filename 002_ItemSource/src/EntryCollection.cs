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
					((TreeItemBase)layout.Owner).__n6856ecde3bfec96be531743a();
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
			host.cqy.del();
			host.__nd6b5d523260e7184915dbd85().AddFlags(StyleConfig.StyleFlags.dr);
			host.__nd6b5d523260e7184915dbd85().RaiseChanged();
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
			host.cqy.del();
			host.__nd6b5d523260e7184915dbd85().AddFlags(StyleConfig.StyleFlags.dr);
			host.__nd6b5d523260e7184915dbd85().RaiseChanged();
		}
	}

	private void RestoreEntry(EditorHost host, ItemLayout layout)
	{
		if (layout.Owner == null)
		{
			host.__nd6b5d523260e7184915dbd85().akd = layout.Label;
			host.__nd6b5d523260e7184915dbd85().akf = layout.Left;
			host.__nd6b5d523260e7184915dbd85().akg = layout.Top;
			host.__nd6b5d523260e7184915dbd85().Step = layout.Left;
			host.__nd6b5d523260e7184915dbd85().Threshold = layout.Top;
			host.__nd6b5d523260e7184915dbd85().SetHidden(true);
			return;
		}

		layout.Owner.Name = layout.Label;
		if (layout.Enabled)
		{
			layout.Owner.czs(layout.Left, layout.Top);
			return;
		}

		layout.Owner.czl = layout.Left;
		layout.Owner.czm = layout.Top;
	}

	private void ApplyEntry(EditorHost host, ItemLayout layout)
	{
		if (layout.Owner == null)
		{
			host.__nd6b5d523260e7184915dbd85().akd = layout.Hint;
			host.__nd6b5d523260e7184915dbd85().akf = layout.Width;
			host.__nd6b5d523260e7184915dbd85().akg = layout.Height;
			host.__nd6b5d523260e7184915dbd85().Step = layout.Width;
			host.__nd6b5d523260e7184915dbd85().Threshold = layout.Height;
			host.__nd6b5d523260e7184915dbd85().SetHidden(true);
			return;
		}

		layout.Owner.Name = layout.Hint;
		if (layout.Enabled)
		{
			layout.Owner.czs(layout.Width, layout.Height);
			return;
		}

		layout.Owner.czl = layout.Width;
		layout.Owner.czm = layout.Height;
	}

	public void Commit()
	{
	}
}
