using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The start as Program.Main makes it (MainForm with its EditorHost), and the settings and strip
// layout that closing the main window saves and the next start restores.
[Collection("Project data folder")]
public class StartTests : IDisposable
{
	// The settings file sits in the shared data folder; the tests start without it and put back what was there.
	readonly string backup = Path.Combine(Path.GetTempPath(), "StartTests-" + Guid.NewGuid().ToString("N"));

	public StartTests()
	{
		Directory.CreateDirectory(backup);
		// An installed machine has the work folder (the maker's setup program creates it).
		Directory.CreateDirectory(Project.GetWorkFolderPath());
		foreach (var file in Directory.GetFiles(Project.DataFolder))
		{
			File.Move(file, Path.Combine(backup, Path.GetFileName(file)));
		}
	}

	public void Dispose()
	{
		foreach (var file in Directory.GetFiles(Project.DataFolder))
		{
			File.Delete(file);
		}
		foreach (var file in Directory.GetFiles(backup))
		{
			File.Move(file, Path.Combine(Project.DataFolder, Path.GetFileName(file)));
		}
		Directory.Delete(backup);
	}

	static MainForm Start()
	{
		var form = new MainForm(null);
		form.Show();
		Application.DoEvents();
		return form;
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
	public void TheMainWindowComesUpWithItsEditorHostMenuAndStrips()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var container = Container(form);
			var host = Host(form);
			Assert.True(form.Visible);
			Assert.EndsWith(" Version 1.0.0", form.Text);
			// Default layout: menu bar on top, layer tree on the right, status strip at the bottom.
			Assert.Same(container.TopToolStripPanel, form.MainMenuStrip.Parent);
			Assert.Equal(new[] { host.FileMenuItem, host.EditMenuItem, host.ViewMenuItem, host.ToolMenuItem, host.HelpMenuItem }, form.MainMenuStrip.Items.Cast<ToolStripItem>());
			Assert.Same(container.RightToolStripPanel, host.ToolbarControl.Owner.Parent);
			Assert.Same(container.TopToolStripPanel, host.cqi.Owner.Parent);
			Assert.Same(container.BottomToolStripPanel, host.StatusControl.Owner.Parent);
			// The menu bar's saved row (0,0) comes before the option strip's (0,25), and the panel shows both rows.
			Assert.True(form.MainMenuStrip.Bottom <= host.cqi.Owner.Top && host.cqi.Owner.Bottom <= container.TopToolStripPanel.Height);
			form.Close();
			Assert.True(form.IsDisposed);
		});
	}

	[Fact]
	public void ClosingSavesTheWindowSizeAndStripLayoutForTheNextStart()
	{
		Ui.Run(() =>
		{
			var form = Start();
			form.Size = new Size(1010, 710);
			var container = Container(form);
			var toolbar = Host(form).ToolbarControl.Owner;
			container.LeftToolStripPanel.Join(toolbar);
			form.Close();

			form = Start();
			Assert.Equal(new Size(1010, 710), form.Size);
			Assert.Same(Container(form).LeftToolStripPanel, Host(form).ToolbarControl.Owner.Parent);
			form.Close();
		});
	}
}
