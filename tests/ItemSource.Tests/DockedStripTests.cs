using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The option, status and layer tree strips take the size their hosts set from the panels they sit in.
[Collection("Project data folder")]
public class DockedStripTests
{
	static MainForm Start()
	{
		var form = new MainForm(null);
		form.Show();
		Pump();
		return form;
	}

	// The hosts apply a new size on a 1 ms timer tick.
	static void Pump()
	{
		for (int i = 0; i < 30; i++)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	static ToolStripLayoutContainer Container(MainForm form)
	{
		return form.Controls.OfType<ToolStripLayoutContainer>().Single();
	}

	static EditorHost Host(MainForm form)
	{
		return Container(form).ContentPanel.Controls.OfType<EditorHost>().Single();
	}

	[Fact]
	public void TheOptionAndStatusStripsSpanTheirPanelAfterStart()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var container = Container(form);
			var host = Host(form);
			Assert.Equal(container.TopToolStripPanel.Width - host.cqi.Owner.Left, host.cqi.Width);
			Assert.Equal(container.BottomToolStripPanel.Width - host.StatusControl.Owner.Left, host.StatusControl.Width);
			Assert.Equal(ToolStripItemPlacement.Main, host.cqi.Placement);
			Assert.Equal(ToolStripItemPlacement.Main, host.StatusControl.Placement);
			// The status strip is as tall as the toolbar it hosts.
			Assert.True(host.StatusControl.Owner.Height >= host.StatusControl.Height);
			form.Close();
		});
	}

	[Fact]
	public void TheStatusStripFollowsTheWindowWhenItGrows()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var container = Container(form);
			var status = Host(form).StatusControl;
			var size = form.Size;
			form.Size = new Size(form.Width + 200, form.Height);
			Pump();
			Assert.Equal(container.BottomToolStripPanel.Width - status.Owner.Left, status.Width);
			form.Size = size;
			form.Close();
		});
	}

	[Fact]
	public void TheLayerTreeStaysInItsStripWhenTheWindowGrowsOrItsEdgeIsDragged()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var container = Container(form);
			var tree = Host(form).ToolbarControl;
			var size = form.Size;
			var width = tree.Width;
			form.Size = new Size(form.Width + 200, form.Height + 150);
			Pump();
			Assert.Equal(ToolStripItemPlacement.Main, tree.Placement);
			Assert.Equal(container.RightToolStripPanel.Height - tree.Owner.Top, tree.Height);
			Assert.True(tree.Owner.Height >= tree.Height);
			// The width a drag of the panel's edge gives the host widens its strip too.
			tree.SetHostWidth(tree.Width + 60);
			Pump();
			Assert.Equal(ToolStripItemPlacement.Main, tree.Placement);
			Assert.True(tree.Owner.Width >= tree.Width);
			// Closing saves the sizes; the next start gets the ones it had.
			form.Size = size;
			tree.SetHostWidth(width);
			form.Close();
		});
	}

	[Fact]
	public void AToolbarGroupAddedAfterStartGetsItsOwnPlaceInItsPanel()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var container = Container(form);
			var project = Host(form).GetProject();
			// A new group as ConfigForm's Apply saves it: at (0,0) on the left, beside the saved groups.
			var page = new Project.Page("group");
			page.Texts.AddRange(project.Pages[0].Texts.Take(2).Select(t => t.Clone()));
			project.Pages.Add(page);
			container.RefreshToolStrips();
			Pump();
			var strips = container.LeftToolStripPanel.Controls.Cast<Control>().ToList();
			project.Pages.Remove(page);
			Assert.Equal(2, strips.Count);
			Assert.False(strips[0].Bounds.IntersectsWith(strips[1].Bounds));
			form.Close();
		});
	}
}
