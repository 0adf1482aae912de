using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Copy: the selected shapes export themselves into a DataModel, which goes on the clipboard.
/// </summary>
internal sealed class ShapeCopyCommand : ListEntry
{
	public ShapeCopyCommand(EditorHost host, string name, int index = -1)
		: base(host, name, index)
	{
	}

	protected override void Execute()
	{
		if (this.owner.jgl())
		{
			return;
		}
		DataModel model = new DataModel();
		using (Graphics graphics = this.owner.CreateGraphics())
		{
			foreach (IShape shape in this.owner.jgb())
			{
				shape.Import(model, graphics, this.owner.GetStyleConfig(), PointF.Empty, 1f);
			}
		}
		DataObject data = new DataObject();
		MemoryStream stream = new MemoryStream();
		if (model.TrySave(data, stream))
		{
			// Read from the start by the paste.
			stream.Position = 0;
			Clipboard.SetDataObject(data, true);
		}
	}
}
