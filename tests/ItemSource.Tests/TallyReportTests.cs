using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tally report as the View menu opens it: collection of the drawing's labels and point
// annotations into the tables, sorting, copying, the 30-entry limit of the unlicensed program, the
// tally settings form and the export and import of the tally settings.
[Collection("Project data folder")]
public class TallyReportTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "TallyReportTests-" + Guid.NewGuid().ToString("N"));

	public TallyReportTests()
	{
		Directory.CreateDirectory(folder);
		Directory.CreateDirectory(Project.GetWorkFolderPath());
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	static IEnumerable<Control> Controls(Control parent)
	{
		foreach (Control child in parent.Controls)
		{
			yield return child;
			foreach (Control grand in Controls(child))
			{
				yield return grand;
			}
		}
	}

	static EditorHost Start(MainForm form)
	{
		form.Show();
		Application.DoEvents();
		return Controls(form).OfType<EditorHost>().Single();
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	// One layer at 1:1 with count labels of 1000·(i+1) in the categories F1 and F2 in turn, and
	// count point annotations in the categories A and B in turn.
	static void Build(EditorHost host, int count)
	{
		StyleConfig style = host.GetStyleConfig();
		ViewSettings settings = style.layout;
		settings.titleHasValue[0] = true;
		settings.titleTexts[0] = "Floor";
		settings.subtitleHasValue[0] = true;
		settings.subtitleTexts[0] = "Kind";
		foreach (string name in new[] { "F1", "F2" })
		{
			settings.ColumnTable.GetOrAdd(settings, new[] { name }, new ViewSettings.ColumnEntry(new ViewSettings.ColumnEntryData()));
		}
		foreach (string name in new[] { "A", "B" })
		{
			settings.PageTable.GetOrAdd(settings, new[] { name }, new ViewSettings.PageEntry(new ViewSettings.PageEntryData()));
		}
		settings.ClearSection(ViewSettings.SeriesKind.Column);
		settings.ClearSection(ViewSettings.SeriesKind.Page);
		FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
		host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
		for (int i = 0; i < count; i++)
		{
			ViewSettings.PathSelection path = new ViewSettings.PathSelection(settings, ViewSettings.SeriesKind.Column, "Head", new[] { i % 2 == 0 ? "F1" : "F2" }, true);
			layer.AddShape(new ArrowLine(style, path, i + 1, new PointF(0, i), new PointF(1000 * (i + 1), i)), false);
		}
		for (int i = 0; i < count; i++)
		{
			ViewSettings.PathSelection path = new ViewSettings.PathSelection(settings, ViewSettings.SeriesKind.Page, "Sub", new[] { i % 2 == 0 ? "A" : "B" }, true);
			layer.AddShape(new PointHandle(style, path, i + 1, new PointF(i, 9)), false);
		}
	}

	// Closes every message box that opens while the action runs with its first button and returns
	// their messages (Mono's message box keeps its text in msgbox_text).
	static List<string> Answering(Action action)
	{
		List<string> messages = new List<string>();
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
				{
					messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open));
					Controls(open).OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
				}
			};
			timer.Start();
			action();
		}
		return messages;
	}

	static string Copy(PropertiesDialog dialog, int side, int page)
	{
		ReportTabsControl tabs = Field<ReportTabsControl>(dialog, "tabs");
		Field<TabControl>(tabs, "sideTabs").SelectedIndex = side;
		Field<TabControl>(tabs, side == 0 ? "primaryTabs" : "secondaryTabs").SelectedIndex = page;
		Field<Button>(dialog, "copyButton").PerformClick();
		return Clipboard.GetText();
	}

	// The table's copied lines without the header line.
	static string[] Lines(string text)
	{
		return text.TrimEnd('\n').Split('\n').Skip(1).Select(l => l.TrimEnd('\t')).ToArray();
	}

	[Fact]
	public void TheReportCountsTheLabelsPerCategoryAndCopiesTheTable()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Build(host, 3);
			using (PropertiesDialog dialog = new PropertiesDialog(host))
			{
				dialog.Show();
				// Each label's length in metres with its category.
				Assert.Equal(new[] { "1 F1", "2 F2", "3 F1" }, Field<ReportTabsControl>(dialog, "tabs").GetRecords().Select(r => r.amount + " " + r.unit.GetPath()));
				// The point annotations' summary table: one line per category with its count.
				Assert.Equal(new[] { "Sub\tA\t2", "Sub\tB\t1" }, Lines(Copy(dialog, 1, 1)));
				// The labels' pick-up list: layer, number, work item, category, seq, amount.
				string list = Copy(dialog, 0, 0);
				Assert.Equal("Floor", list.Split('\n')[0].Split('\t')[3]);
				Assert.Equal(new[] { "L\t1\tHead\tF1\t0\t1.0", "L\t2\tHead\tF2\t0\t2.0", "L\t3\tHead\tF1\t0\t3.0" }, Lines(list));
				// The labels' summary table sums the amounts by category.
				Assert.Equal(new[] { "Head\tF1\t4.0", "Head\tF2\t2.0" }, Lines(Copy(dialog, 0, 2)));
				// The table's other formats go with the text (Mono's clipboard drops the image).
				Assert.Subset(new HashSet<string>(Clipboard.GetDataObject().GetFormats()), new HashSet<string> { DataFormats.CommaSeparatedValue, DataFormats.Html, "XML Spreadsheet" });
			}
			form.Close();
		});
	}

	[Fact]
	public void TheViewMenusReportOnADrawingWithoutLabelsShowsTheProgramsNoticeAndNoDialog()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(new FilterableTreeNode(host, "L", 1, 1));
			List<string> messages = Answering(() => Assert.True(host.con.Commit()));
			Assert.Equal(new[] { StringResourceLoader.LookupString(-622415095) }, messages);
			Assert.Empty(Application.OpenForms.OfType<PropertiesDialog>());
			form.Close();
		});
	}

	[Fact]
	public void AHeaderClickSortsTheTableByThatColumnAndASecondClickReversesIt()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Build(host, 3);
			using (PropertiesDialog dialog = new PropertiesDialog(host))
			{
				dialog.Show();
				TallyGridControl grid = (TallyGridControl)Field<TabControl>(Field<ReportTabsControl>(dialog, "tabs"), "primaryTabs").TabPages[0].Controls[0];
				int floor = Field<int[]>(grid, "categoryColumns")[0];
				MethodInfo click = typeof(TallyGridControl).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic);
				click.Invoke(grid, new object[] { null, new GrapeCity.Win.MultiRow.CellEventArgs(0, floor, "", GrapeCity.Win.MultiRow.CellScope.ColumnHeader) });
				Assert.Equal(new[] { "1 F1", "3 F1", "2 F2" }, Lines(Copy(dialog, 0, 0)).Select(l => l.Split('\t')[1] + " " + l.Split('\t')[3]));
				click.Invoke(grid, new object[] { null, new GrapeCity.Win.MultiRow.CellEventArgs(0, floor, "", GrapeCity.Win.MultiRow.CellScope.ColumnHeader) });
				Assert.Equal("2 F2", Lines(Copy(dialog, 0, 0)).Select(l => l.Split('\t')[1] + " " + l.Split('\t')[3]).First());
			}
			form.Close();
		});
	}

	[Fact]
	public void TheUnlicensedProgramCollectsThirtyEntriesAndShowsTheLimitWarning()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Build(host, 20);
			PropertiesDialog dialog = null;
			List<string> messages = Answering(() => dialog = new PropertiesDialog(host));
			ReportTabsControl tabs = Field<ReportTabsControl>(dialog, "tabs");
			Assert.Equal(new[] { string.Format(StringResourceLoader.LookupString(-622415034), 30) }, messages);
			// Labels are taken first: all 20, then 10 of the point annotations.
			Assert.Equal(20, tabs.GetRecords().Count);
			Assert.Equal(10, tabs.GetAlerts().Count);
			dialog.Dispose();
			form.Close();
		});
	}

	[Fact]
	public void CancellingTheProgressDialogStopsTheWorkAndReportsCancelled()
	{
		Ui.Run(() =>
		{
			int steps = 0;
			ProgressDialog progress = null;
			progress = new ProgressDialog((invoker, state) =>
			{
				// The cancel button is clicked on the dialog's own thread, as the user does.
				progress.Form.BeginInvoke(new Action(() => Field<Button>(progress.Form, "cancelButton").PerformClick()));
				while (true)
				{
					invoker.MessageText = (++steps).ToString();
					Thread.Sleep(10);
				}
			});
			Assert.Equal(ProgressResult.Cancelled, progress.Run());
			Assert.True(steps > 0);
		});
	}

	// The report of three labels on a new machine (no tally settings folder yet), its settings form opened from the
	// report's settings button (its caption reads Cancel): edit acts on the open settings form, shown on the report
	// once that form has closed, closed after the report has closed too.
	static void TallySettings(Action<PropertiesDialog, PickupSettingsForm> edit, Action<PropertiesDialog> shown, Action closed = null)
	{
		if (Directory.Exists(SheetSettings.SettingsFolder))
		{
			Directory.Delete(SheetSettings.SettingsFolder, true);
		}
		try
		{
			Ui.Run(() =>
			{
				MainForm form = new MainForm(null);
				EditorHost host = Start(form);
				Build(host, 3);
				using (PropertiesDialog dialog = new PropertiesDialog(host))
				{
					dialog.Show();
					using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
					{
						timer.Tick += (s, e) =>
						{
							timer.Stop();
							edit(dialog, Application.OpenForms.OfType<PickupSettingsForm>().Single());
						};
						timer.Start();
						Field<Button>(dialog, "settingsButton").PerformClick();
					}
					shown(dialog);
					dialog.Close();
				}
				closed?.Invoke();
				form.Close();
			});
		}
		finally
		{
			if (Directory.Exists(SheetSettings.SettingsFolder))
			{
				Directory.Delete(SheetSettings.SettingsFolder, true);
			}
		}
	}

	[Fact]
	public void ATableRenamedInTheSettingsFormRenamesItsTabAndIsKeptInTheSettingsFileAndAnOutOfRangeHeaderSizeIsRefused()
	{
		int size = 0;
		List<string> messages = new List<string>();
		TallySettings((dialog, settings) =>
		{
			size = dialog.settingsModel.Cache.HeaderStyle.FontSize;
			Field<ListBox>(settings, "primaryTableList").SelectedIndex = 0;
			Field<TextBox>(settings, "primaryNameText").Text = "Mine";
			ComboBox header = Field<ComboBox>(settings, "headerSizeCombo");
			typeof(PickupSettingsForm).GetMethod("OnHeaderSizeEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, new object[] { header, EventArgs.Empty });
			header.Text = "500";
			messages.AddRange(Answering(() => typeof(PickupSettingsForm).GetMethod("OnHeaderSizeValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, new object[] { header, new System.ComponentModel.CancelEventArgs() })));
			Assert.Equal(size.ToString(), header.Text);
			Field<Button>(settings, "saveButton").PerformClick();
			Field<Button>(settings, "closeButton").PerformClick();
		}, dialog =>
		{
			Assert.Equal(new[] { StringResourceLoader.LookupString(-622418074) }, messages);
			Assert.Equal(size, dialog.settingsModel.Cache.HeaderStyle.FontSize);
			Assert.Equal("Mine", Field<TabControl>(Field<ReportTabsControl>(dialog, "tabs"), "primaryTabs").TabPages[0].Text);
		}, () =>
		{
			SheetSettings saved = new SheetSettings();
			Assert.True(saved.LoadConfig(true));
			Assert.Equal("Mine", saved.PrimaryTables[0].Name);
		});
	}

	[Fact]
	public void DeletingTheLastTableLeftInTheSettingsFormAsksToSaveOnClose()
	{
		List<string> messages = new List<string>();
		TallySettings((dialog, settings) =>
		{
			ListBox tables = Field<ListBox>(settings, "primaryTableList");
			// The delete button (on a tab page that is not shown).
			Action delete = () => typeof(PickupSettingsForm).GetMethod("OnPrimaryDeleteClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, new object[] { null, EventArgs.Empty });
			tables.SelectedIndex = 0;
			while (tables.Items.Count > 1)
			{
				delete();
			}
			Field<Button>(settings, "saveButton").PerformClick();
			delete();
			messages.AddRange(Answering(() => Field<Button>(settings, "closeButton").PerformClick()));
		}, dialog =>
		{
			Assert.Equal(new[] { StringResourceLoader.LookupString(-622454641) }, messages);
			Assert.Empty(dialog.settingsModel.Cache.PrimaryTables);
		});
	}

	[Fact]
	public void TheTallySettingsExportToAFileAndImportBack()
	{
		string path = Path.Combine(folder, "tally.xml");
		Ui.Run(() =>
		{
			SheetSettings settings = new SheetSettings();
			settings.LoadConfig(true);
			settings.PrimaryTables[0].Name = "Exported";
			using (FileTransferForm transfer = new FileTransferForm(settings))
			{
				transfer.Show();
				Field<TextBox>(transfer, "exportPathText_").Text = path;
				Answering(() => Field<Button>(transfer, "exportButton_").PerformClick());
			}
			Assert.True(File.Exists(path));
			settings.PrimaryTables[0].Name = "Changed";
			using (FileTransferForm transfer = new FileTransferForm(settings))
			{
				transfer.Show();
				Field<TextBox>(transfer, "importPathText_").Text = path;
				Answering(() => Field<Button>(transfer, "importButton_").PerformClick());
				Assert.True(transfer.imported);
			}
			Assert.Equal("Exported", settings.PrimaryTables[0].Name);
		});
	}
}
