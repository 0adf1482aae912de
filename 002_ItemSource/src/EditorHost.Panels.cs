using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The docked panels around the drawing: the layer tree, the option strip that shows the running
/// tool's options, the status strip, and the option strips of the tools.
/// </summary>
internal sealed partial class EditorHost
{
	/// <summary>
	/// The status line; tools show their prompts here.
	/// </summary>
	internal sealed class MessageLine
	{
		private readonly ToolbarDock dock;

		public MessageLine(ToolbarDock dock)
		{
			this.dock = dock;
		}

		public void ShowMessage(string text)
		{
			this.dock.SetTitleText(text);
		}
	}

	/// <summary>
	/// The arrow images of the step buttons and the command images of the toolbar buttons.
	/// </summary>
	internal sealed class ImageSet
	{
		internal ImageList hvq;
		internal ImageList duw;
	}

	/// <summary>The layer tree.</summary>
	internal ProjectTreePanel cqy;
	internal ResizableHostControl ToolbarControl;
	/// <summary>The option strip; shows the running tool's option panel.</summary>
	internal AutoSizeHost cqi;
	internal ToolStripDockHost SidebarDockHelper;
	internal ResizableControlHost StatusControl;
	internal ToolbarDock StatusDockHelper;
	internal MessageLine StatusBar;
	internal ImageSet cqj;
	internal ImageSet cql;

	internal PageNavigatorControl2 cqm;
	internal PageNavigatorControl2 cqn;
	internal PageNavigatorControl cqo;
	internal PageStripControl cqp;
	internal CellStripControl cqr;
	internal CellStripControl LineCursor;
	internal CellStripControl PointCursor;
	internal CellStripControl RadiusControl;
	internal CellStripControl2 cqu;
	internal CellStripControl2 cqv;
	internal am cqs;
	internal ToolbarPanel Toolbar;

	private void CreatePanels()
	{
		this.cqj = new ImageSet();
		this.cqj.hvq = new ImageList();
		this.cqj.hvq.Images.Add(CreateArrowImage(false));
		this.cqj.hvq.Images.Add(CreateArrowImage(true));
		this.cql = new ImageSet();
		this.cql.duw = new ImageList();
		this.cqy = new ProjectTreePanel(this);
		this.ToolbarControl = new ResizableHostControl(this, this.cqy);
		this.SidebarDockHelper = new ToolStripDockHost(this);
		this.cqi = new AutoSizeHost(this, this.SidebarDockHelper);
		this.StatusDockHelper = new ToolbarDock(this);
		this.StatusControl = new ResizableControlHost(this, this.StatusDockHelper);
		this.StatusBar = new MessageLine(this.StatusDockHelper);
		this.cqm = new PageNavigatorControl2(this, false);
		this.cqn = new PageNavigatorControl2(this, true);
		this.cqo = new PageNavigatorControl(this);
		this.cqp = new PageStripControl(this);
		this.cqr = new CellStripControl(this, true);
		this.LineCursor = new CellStripControl(this, true);
		this.PointCursor = new CellStripControl(this, false);
		this.RadiusControl = new CellStripControl(this, false);
		this.cqu = new CellStripControl2(this, true);
		this.cqv = new CellStripControl2(this, false);
		this.cqs = new am(this);
		this.Toolbar = new ToolbarPanel(this);
	}

	/// <summary>
	/// The arrow of a step button: pointing left (back) or right (forward).
	/// </summary>
	private static Image CreateArrowImage(bool forward)
	{
		Bitmap image = new Bitmap(16, 16);
		using (Graphics g = Graphics.FromImage(image))
		{
			g.FillPolygon(Brushes.Black, forward
				? new Point[] { new Point(5, 3), new Point(11, 8), new Point(5, 13) }
				: new Point[] { new Point(11, 3), new Point(5, 8), new Point(11, 13) });
		}
		return image;
	}
}
