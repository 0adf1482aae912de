using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Paste: the shapes of a DataModel on the clipboard are added to the active layer and selected,
/// as one undoable step.
/// </summary>
internal sealed class ShapePasteCommand : ListEntry
{
	public ShapePasteCommand(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		FilterableTreeNode layer = this.owner.cqy.GetActiveValue();
		DataModel model = new DataModel();
		if (layer == null || !model.TryLoad(Clipboard.GetDataObject()))
		{
			return;
		}
		ItemBase.DisposeSelected(this.owner);
		ArrayBackedStore store = new ArrayBackedStore();
		List<IShape> shapes = new List<IShape>();
		using (PageLayoutBuilder builder = new PageLayoutBuilder(store, this.owner, null))
		{
			foreach (SerializableElement element in model.objectStore)
			{
				StoreModel.StoreElement item = store.CreateElement(element);
				IShape shape = item == null ? null : builder.CreateShape(item.GetHeader());
				if (shape != null)
				{
					shapes.Add(shape);
				}
			}
		}
		if (shapes.Count == 0)
		{
			return;
		}
		this.owner.ClearSelection();
		this.owner.crt(new ItemPainter(shapes, layer, true, null, PointF.Empty, PointF.Empty, false));
		this.owner.cru(EditorHost.ActionKind.Full);
	}
}
