using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;
using Xunit;

// The commands as a user reaches them from the program's start: toolbar buttons, shortcuts, and the
// screens that change the toolbars, button looks, shortcuts and shown strips, kept over a restart.
[Collection("Project data folder")]
public class CommandTests : IDisposable
{
	// The settings file sits in the shared data folder; the tests start without it and put back what was there.
	readonly string backup = Path.Combine(Path.GetTempPath(), "CommandTests-" + Guid.NewGuid().ToString("N"));

	public CommandTests()
	{
		Directory.CreateDirectory(backup);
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

	static string Id(int id)
	{
		return StringResourceLoader.LookupString(id);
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

	// Every toolbar item of the page strips in the window's side panels.
	static IEnumerable<ToolStripItem> ToolbarItems(MainForm form)
	{
		var container = Container(form);
		return new ToolStripPanel[] { container.TopToolStripPanel, container.LeftToolStripPanel, container.RightToolStripPanel, container.BottomToolStripPanel }
			.SelectMany(panel => panel.Controls.OfType<ToolStrip>())
			.SelectMany(strip => strip.Items.Cast<ToolStripItem>());
	}

	static ToolStripItem Button(MainForm form, int key)
	{
		return ToolbarItems(form).First(item => ToolItemRegistry.GetItemName(item) == Id(key));
	}

	static CheckBox ToolCheckBox(MainForm form, int key)
	{
		return ((ControlHostItem)Button(form, key)).host.Controls.OfType<CheckBox>().Single();
	}

	static bool PressKey(MainForm form, Keys keys)
	{
		// As a key pressed on the canvas reaches the window: the message comes from the canvas.
		var message = new Message { HWnd = Host(form).Handle };
		var processCmdKey = typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
		return (bool)processCmdKey.Invoke(form, new object[] { message, keys });
	}

	static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static void Call(object target, string name, params object[] args)
	{
		target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
	}

	// Acts on the modal dialog of type T as soon as the code under test shows it.
	static void WhenShown<T>(Action<T> act) where T : Form
	{
		var timer = new Timer { Interval = 50 };
		timer.Tick += (sender, e) =>
		{
			var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			if (dialog != null)
			{
				timer.Dispose();
				act(dialog);
			}
		};
		timer.Start();
	}

	// An undoable change that counts how often it is taken back.
	sealed class CountingChange : IRenderSink
	{
		public int Undone;
		public void Undo(EditorHost host) { Undone++; }
		public bool GetMergeable() { return false; }
		public void Release(EditorHost host) { }
		public void Dispose() { }
	}

	[Fact]
	public void AToolButtonAndAShortcutSelectTheirToolAndUnselectTheOthers()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			// The default toolbar's segment-mode button (cph).
			var segmentButton = ToolCheckBox(form, -622458254);
			segmentButton.Checked = true;
			Assert.True(host.cph.IsItemSelected());
			Assert.Equal(new ItemBase[] { host.cph }, host.cok.Where(tool => tool.IsItemSelected()));

			// F5 bound to the line-mode tool (cpi) by its command name, as the shortcut table stores it.
			host.GetProject().Hotkeys[Keys.F5] = new Project.KeyBinding(Id(-622458241));
			Assert.True(PressKey(form, Keys.F5));
			Assert.Equal(new ItemBase[] { host.cpi }, host.cok.Where(tool => tool.IsItemSelected()));
			Assert.False(segmentButton.Checked);
			Assert.True(ToolCheckBox(form, -622458241).Checked);
			// A key with no binding is left to the window.
			Assert.False(PressKey(form, Keys.F6));
			form.Close();
		});
	}

	[Fact]
	public void AToolbarButtonAndItsShortcutRunTheSameCommand()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			// The undo button (cot, bound to Ctrl+Z by default) added to the default toolbar as the toolbar screen does.
			host.GetProject().Pages[0].Texts.Insert(0, new Project.TextItem(Id(-622458600)));
			host.MenuGenerator.RefreshToolStrips();
			var first = new CountingChange();
			var second = new CountingChange();
			host.crt(first);
			host.crt(second);

			((ContentHost)Button(form, -622458600)).hostControl.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
			Assert.Equal(1, second.Undone);
			Assert.Equal(0, first.Undone);
			Assert.True(PressKey(form, Keys.Z | Keys.Control));
			Assert.Equal(1, first.Undone);
			form.Close();
		});
	}

	[Fact]
	public void CtrlCAndCtrlVOnTheCanvasCopyAndPasteTheSelectedShapesAndUndo()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			var layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			host.cqy.SetActiveValue(layer);
			foreach (var y in new[] { 0f, 5f })
			{
				var line = new LineShape2(new PointF(0, y), new PointF(10, y), 1, 1);
				layer.AddShape(line, false);
				host.crt(line, false);
			}
			Assert.True(PressKey(form, Keys.C | Keys.Control));
			Assert.True(PressKey(form, Keys.V | Keys.Control));
			Assert.Equal(4, layer.Query(ItemFilter.Shallow).Count());
			host.jgc();
			Assert.Equal(2, layer.Query(ItemFilter.Shallow).Count());
			form.Close();
		});
	}

	[Fact]
	public void AToolbarGroupWithTwoItemsAndAButtonLookSurviveARestart()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			var config = new ConfigForm(host);
			config.Show();
			WhenShown<NameInputDialog>(dialog =>
			{
				Field<TextBox>(dialog, "nameTextBox").Text = "Group J";
				Field<System.Windows.Forms.Button>(dialog, "okButton").PerformClick();
			});
			Call(config, "OnNewClick", config, EventArgs.Empty);
			var catalog = Field<Sheet>(config, "catalogSheet");
			// Catalog rows 1 and 2 are the first two commands under the first heading.
			catalog.ActivePosition = new Position(1, 1);
			Call(config, "OnAddItemClick", config, EventArgs.Empty);
			catalog.ActivePosition = new Position(1, 2);
			Call(config, "OnAddItemClick", config, EventArgs.Empty);
			// The look of the first item: its own text instead of the command name.
			WhenShown<WatermarkForm>(dialog =>
			{
				Field<RadioButton>(dialog, "textRadio").Checked = true;
				Field<TextBox>(dialog, "captionBox").Text = "Look J";
				Field<System.Windows.Forms.Button>(dialog, "okButton").PerformClick();
			});
			Call(config, "OnItemSheetCellNotify", config, new CellNotifyEventArgs(CellNotifyEvents.Click, new Position(3, 0)));
			Call(config, "OnApplyClick", config, EventArgs.Empty);
			config.Close();
			Assert.Equal(2, host.GetProject().Pages.Count);
			form.Close();

			form = Start();
			var page = Host(form).GetProject().Pages.Single(p => p.Title == "Group J");
			Assert.Equal(2, page.Texts.Count);
			Assert.Equal("Look J", page.Texts[0].Caption);
			Assert.NotEqual("Look J", page.Texts[1].Caption);
			// The group has its own strip in the window, with its two buttons.
			var strip = Container(form).LeftToolStripPanel.Controls.OfType<ToolStrip>().Single(s => s.Items.Count == 2);
			Assert.Equal(page.Texts.Select(t => t.Label), strip.Items.Cast<ToolStripItem>().Select(ToolItemRegistry.GetItemName));
			form.Close();
		});
	}

	[Fact]
	public void AShortcutBoundInTheShortcutEditorSurvivesARestartAndRunsItsCommand()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			WhenShown<ShortcutEditorForm>(dialog =>
			{
				var sheet = Field<Sheet>(dialog, "sheet");
				var keys = Field<Keys[]>(dialog, "bindableKeys");
				var items = Field<List<GrapeCity.Win.ElTabelleSheet.Editors.ComboItem>>(dialog, "commandItems");
				// F7 on the plain page gets the count tool.
				int command = items.FindIndex(item => (((GrapeCity.Win.ElTabelleSheet.Editors.ListItemBase)item).Content as Project.KeyBinding)?.CommandName == Id(-622458193));
				sheet[1, Array.IndexOf(keys, Keys.F7)].Value = command;
				Call(dialog, "OnApplyButtonClick", dialog, EventArgs.Empty);
				dialog.Close();
			});
			// The shortcut editor command (cpo), from its menu entry.
			host.ToolMenuItem.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == host.cpo.ToString()).PerformClick();
			Assert.Equal(Id(-622458193), host.GetProject().Hotkeys[Keys.F7].CommandName);
			form.Close();

			form = Start();
			host = Host(form);
			// The default bindings are kept beside the new one.
			Assert.Equal(Id(-622458600), host.GetProject().Hotkeys[Keys.Escape].CommandName);
			Assert.True(PressKey(form, Keys.F7));
			Assert.True(host.CountTool.IsItemSelected());
			form.Close();
		});
	}

	[Fact]
	public void TheTitleBarMenuOffersShortModeWhichHidesAndShowsTheStrips()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			var container = Container(form);
			// A right click on the title bar (WM_NCRBUTTONDOWN).
			var message = Message.Create(form.Handle, 0xA4, IntPtr.Zero, IntPtr.Zero);
			var wndProc = typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			wndProc.Invoke(form, new object[] { message });
			var menu = Field<ContextMenuStrip>(form, "starupMenu");
			Assert.Equal(new ToolStripItem[] { host.mnu短縮モード, host.mnu右クリックメニュー }, menu.Items.Cast<ToolStripItem>());
			menu.Close();
			host.mnu短縮モード.PerformClick();
			Assert.False(container.LeftToolStripPanelVisible || container.TopToolStripPanelVisible);
			host.mnu短縮モード.PerformClick();
			Assert.True(container.LeftToolStripPanelVisible && container.TopToolStripPanelVisible);
			form.Close();
		});
	}

	[Fact]
	public void AStripHiddenInTheOptionsStaysHiddenAfterARestart()
	{
		Ui.Run(() =>
		{
			var form = Start();
			var host = Host(form);
			var status = host.StatusControl.Owner;
			using (var options = new OptionsForm3(host))
			{
				Field<CheckBox>(options, "chkFilterX").Checked = false;
				Call(options, "ApplyChanges");
			}
			Assert.Null(status.Parent);
			form.Close();

			form = Start();
			host = Host(form);
			Assert.Null(host.StatusControl.Owner.Parent);
			using (var options = new OptionsForm3(host))
			{
				Assert.False(Field<CheckBox>(options, "chkFilterX").Checked);
				Field<CheckBox>(options, "chkFilterX").Checked = true;
				Call(options, "ApplyChanges");
			}
			Assert.Same(Container(form).BottomToolStripPanel, host.StatusControl.Owner.Parent);
			form.Close();
		});
	}
}
