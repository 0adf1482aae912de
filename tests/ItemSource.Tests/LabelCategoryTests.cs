using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The label categories (StyleConfig.layout) as the program's screens edit them: the path compare,
// the category tables and their lookup in the options form, the style mapping form and the style
// file, and the layer scale of the folder/member properties form with undo.
[Collection("Project data folder")]
public class LabelCategoryTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "LabelCategoryTests-" + Guid.NewGuid().ToString("N"));

	public LabelCategoryTests()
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

	static void Key(Control control, string name, EventArgs e)
	{
		typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
	}

	// Types text into a cell as the user does: the first key opens the cell's editor, a move commits it.
	static void Type(GrapeCity.Win.ElTabelleSheet.Sheet sheet, int column, int row, string text)
	{
		sheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(column, row);
		Key(sheet, "OnKeyPress", new KeyPressEventArgs(text[0]));
		sheet.Controls.OfType<TextBox>().Single().Text = text;
		Key(sheet, "OnKeyDown", new KeyEventArgs(Keys.Up));
	}

	// Ticks a check box cell with the space bar.
	static void Tick(GrapeCity.Win.ElTabelleSheet.Sheet sheet, int column, int row)
	{
		sheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(column, row);
		Key(sheet, "OnKeyDown", new KeyEventArgs(Keys.Space));
	}

	// Page (subtitle) or title levels with these names, added in the level editor.
	static ViewSettings Levels(EditorHost host, bool page, params string[] names)
	{
		using (SheetEditorForm levels = new SheetEditorForm(page, host.GetStyleConfig(), host.GetItemSequence()))
		{
			levels.Show();
			GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(levels, "sheet");
			for (int i = 0; i < names.Length; i++)
			{
				Tick(sheet, 0, i + 1);
				Type(sheet, 1, i + 1, names[i]);
			}
			Field<Button>(levels, "applyButton").PerformClick();
		}
		ViewSettings settings = host.GetStyleConfig().layout;
		Assert.Equal(names, (page ? settings.subtitleTexts : settings.titleTexts).Take(names.Length));
		Assert.True((page ? settings.subtitleHasValue : settings.titleHasValue).Take(names.Length).All(on => on));
		return settings;
	}

	// The View menu's options form as its command runs it (modal): edit acts on the open form, which then closes.
	static void Options(EditorHost host, Action<OptionsForm> edit)
	{
		using (Timer timer = new Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				timer.Stop();
				OptionsForm dialog = Application.OpenForms.OfType<OptionsForm>().Single();
				edit(dialog);
				dialog.Close();
			};
			timer.Start();
			host.cpp.OnSourceChanged(EventArgs.Empty);
		}
	}

	static ViewSettings PageLevel(EditorHost host)
	{
		return Levels(host, true, "Floor");
	}

	[Fact]
	public void APathEqualsTheLevelTextsItsTickedLevelsName()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			ViewSettings settings = Start(form).GetStyleConfig().layout;
			ViewSettings.ItemPath path = new ViewSettings.ItemPath(settings, ViewSettings.SeriesKind.Page, new[] { "F1", "A" }, true);
			string[] names = { "F1", null };
			// Null levels are not compared; a level past the path's end reads as empty.
			Assert.True(path.Equals(names));
			Assert.True(path.Equals(new[] { null, "A", string.Empty }));
			Assert.False(path.Equals(new[] { "F2", null }));
			Assert.False(path.Equals(new[] { "F1", "A", "B" }));
			form.Close();
		});
	}

	[Fact]
	public void TheOptionsFormRegistersATitleAndShowsItsOwnStatusForTextsThatMatchNoEntry()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			ViewSettings settings = PageLevel(host);
			using (OptionsForm options = new OptionsForm(true, host.GetStyleConfig(), host.GetItemSequence()))
			{
				options.Show();
				ComboBox floor = Field<ComboBox[]>(options, "rowCombos")[0];
				Label status = Field<Label>(options, "labelEntireStatus");
				floor.Text = "F1";
				Assert.Equal(Color.Red, status.ForeColor);
				Field<Button>(options, "buttonPaste").PerformClick();
				Assert.Equal(Color.Blue, status.ForeColor);
				ViewSettings.ItemPath key;
				Assert.NotNull(settings.PageTable.Find(settings, new[] { "F1" }, out key));
				Assert.Equal("F1", key.ToString());
				// The level's caption list offers the new caption, once.
				Assert.Single(settings.subtitleCaptionLists[0], c => c.ToString() == "F1");

				floor.Text = "F2";
				Assert.Equal(Color.Red, status.ForeColor);
				Assert.Equal(StringResourceLoader.LookupString(-622454776), status.Text);
				Assert.Null(settings.PageTable.Find(settings, new[] { "F2" }, out key));
				Assert.Null(key);
				floor.Text = "F1";
				Assert.Equal(Color.Blue, status.ForeColor);
			}
			form.Close();
		});
	}

	[Fact]
	public void AStyleMappedToAPageCategoryComesBackFromTheStyleFile()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			ViewSettings settings = PageLevel(host);
			settings.PageTable.GetOrAdd(settings, new[] { "F1" }, new ViewSettings.PageEntry(new ViewSettings.PageEntryData()));
			using (SheetMappingForm mapping = new SheetMappingForm(true, host))
			{
				mapping.Show();
				GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(mapping, "sheet");
				int row = Enumerable.Range(0, sheet.MaxRows).Single(r => sheet.Rows[r].Tag != null && sheet.Rows[r].Tag.ToString() == "F1");
				Type(sheet, 1, row, "3");
				Type(sheet, 3, row, "2");
				Field<Button>(mapping, "_btnAccept").PerformClick();
			}
			ViewSettings.ItemPath key;
			ViewSettings.PageEntry mapped = settings.PageTable.Find(settings, new[] { "F1" }, out key);
			Assert.Equal(3, mapped.GetPageNumber());
			Assert.Equal(2, mapped.GetWidth());

			// The style file's own extension (the encrypted form).
			string file = Path.Combine(folder, "styles" + StringResourceLoader.LookupString(-622459691));
			Assert.True(host.GetStyleConfig().SaveToFile(true, true, file));
			host.GetStyleConfig().LoadDefaults(true);
			Assert.Null(host.GetStyleConfig().layout.PageTable.Find(host.GetStyleConfig().layout, new[] { "F1" }, out key));
			Assert.True(host.GetStyleConfig().LoadFromFile(true, true, file, true));
			settings = host.GetStyleConfig().layout;
			Assert.Equal("Floor", settings.subtitleTexts[0]);
			mapped = settings.PageTable.Find(settings, new[] { "F1" }, out key);
			Assert.Equal(3, mapped.GetPageNumber());
			Assert.Equal(2, mapped.GetWidth());
			form.Close();
		});
	}

	// A label on the canvas takes its category's new style when the change is raised, as the View
	// menu's command does once the mapping form closes.
	[Fact]
	public void ALabelFollowsTheStyleMappedToItsPageCategory()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			ViewSettings settings = PageLevel(host);
			settings.PageTable.GetOrAdd(settings, new[] { "F1" }, new ViewSettings.PageEntry(new ViewSettings.PageEntryData()));
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			PointHandle point = new PointHandle(host.GetStyleConfig(), new ViewSettings.PathSelection(settings, ViewSettings.SeriesKind.Page, "Head", new[] { "F1" }, false), 1, new PointF(5, 5));
			layer.AddShape(point, false);
			using (SheetMappingForm mapping = new SheetMappingForm(true, host))
			{
				mapping.Show();
				GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(mapping, "sheet");
				int row = Enumerable.Range(0, sheet.MaxRows).Single(r => sheet.Rows[r].Tag != null && sheet.Rows[r].Tag.ToString() == "F1");
				Type(sheet, 3, row, "2");
				Field<Button>(mapping, "_btnAccept").PerformClick();
			}
			host.GetStyleConfig().RaiseChanged();
			ViewSettings.ItemPath key;
			ViewSettings.PageEntry mapped = settings.PageTable.Find(settings, new[] { "F1" }, out key);
			Assert.Equal(2, mapped.GetWidth());
			Assert.Same(mapped, typeof(AnnotationLabel).GetField("_entry", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(point));
			form.Close();
		});
	}

	[Fact]
	public void APolylinesGuideAttributesOfferThePathsOfTheTickedLevelAndMakeItALabelThatUndoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			PolylineShape2 polyline = new PolylineShape2(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false, 1, 1);
			layer.AddShape(polyline, false);
			host.crt(polyline, false);
			ViewSettings settings = Levels(host, false, "Floor", "Room");
			foreach (string[] names in new[] { new[] { "F1", "A" }, new[] { "F1", "B" }, new[] { "F2", "A" } })
			{
				settings.ColumnTable.GetOrAdd(settings, names, new ViewSettings.ColumnEntry(new ViewSettings.ColumnEntryData()));
			}
			settings.ClearSection(ViewSettings.SeriesKind.Column);
			settings.PrimaryPath = new ViewSettings.PathSelection(settings, ViewSettings.SeriesKind.Column, "Head", new[] { "F1", "A" }, true);
			// As the canvas tool's edit menu opens it for a selected polyline.
			LayoutOptions options = new LayoutOptions(true, polyline.GetClosed(), polyline.FirstIndex(), polyline.SecondIndex());
			options.Enabled = false;
			using (SheetSettingsForm guide = new SheetSettingsForm(host, new IShape[] { polyline }, options))
			{
				guide.Show();
				Field<RadioButton>(guide, "textRadio").Checked = true;
				ComboBox paths = Field<ComboBox>(guide, "itemPathCombo");
				// The three and the defaults' own entry.
				Assert.Equal(4, paths.Items.Count);
				// Ticking the first level keeps the paths whose first level is that of the current path.
				Tick(Field<GrapeCity.Win.ElTabelleSheet.Sheet>(guide, "columnSheet"), 0, 0);
				Assert.Equal(new[] { "F1 A", "F1 B" }, paths.Items.Cast<object>().Select(p => p.ToString()));
				paths.SelectedIndex = 1;
				Field<Button>(guide, "okButton").PerformClick();
			}
			PolylineShape label = Assert.IsType<PolylineShape>(layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Single());
			Assert.Equal("F1 B", label.GetReference().GetPath().ToString());
			Assert.Same(label, host.jfx().Single());
			Assert.Equal("F1 B", settings.PrimaryPath.GetPath().ToString());
			Assert.True(host.cot.Commit());
			Assert.Same(polyline, layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Single());
			form.Close();
		});
	}

	// Without levels there is no path to give the label, so the guide form's OK leaves the polyline
	// as it is.
	[Fact]
	public void TheGuideFormsOkBeforeAnyLevelExistsLeavesThePolylineAsItIs()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			PolylineShape polyline = new PolylineShape(host.GetStyleConfig(), host.GetStyleConfig().layout.PrimaryPath, 1, new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false);
			layer.AddShape(polyline, false);
			LayoutOptions options = new LayoutOptions(true, false, polyline.GetReference(), true, polyline.Alignment);
			options.Enabled = false;
			using (SheetSettingsForm guide = new SheetSettingsForm(host, new IShape[] { polyline }, options))
			{
				guide.Show();
				Field<Button>(guide, "okButton").PerformClick();
			}
			Assert.Same(polyline, layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Single());
			form.Close();
		});
	}

	// The point tool's properties form, too, holds a selection with no path before any level exists.
	[Fact]
	public void ThePointFormsOkBeforeAnyLevelExistsLeavesThePointAsItIs()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			host.cqy.SetActiveValue(layer);
			host.cpj.SetSelected(true);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 180, 140, 0) });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 180, 140, 0) });
			PointHandle point = layer.QuerySecondary(ItemFilter.Shallow).Concat(layer.Query(ItemFilter.Shallow)).OfType<PointHandle>().Single();
			AlignmentOption option = new AlignmentOption(point.GetReference(), true, point.Alignment);
			option.Visible = false;
			using (ColumnPickerForm picker = new ColumnPickerForm(host, (ICollection<PointHandle>)new[] { point }, option))
			{
				picker.Show();
				Field<Button>(picker, "okButton").PerformClick();
			}
			Assert.Same(point, layer.QuerySecondary(ItemFilter.Shallow).Concat(layer.Query(ItemFilter.Shallow)).Single());
			form.Close();
		});
	}

	// Without levels the path list is empty, so the guide form holds a selection with no path; the
	// add button then takes the options form's key.
	[Fact]
	public void TheGuideFormsAddButtonWorksBeforeAnyLevelExists()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			// A labelled polyline as the polyline tool commits it, opened from the canvas tool's edit menu.
			PolylineShape polyline = new PolylineShape(host.GetStyleConfig(), host.GetStyleConfig().layout.PrimaryPath, 1, new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false);
			LayoutOptions options = new LayoutOptions(true, false, polyline.GetReference(), true, polyline.Alignment);
			options.Enabled = false;
			using (SheetSettingsForm guide = new SheetSettingsForm(host, new IShape[] { polyline }, options))
			using (Timer timer = new Timer { Interval = 100 })
			{
				guide.Show();
				timer.Tick += (s, e) => Application.OpenForms.OfType<OptionsForm>().ToList().ForEach(f => f.Close());
				timer.Start();
				Field<Button>(guide, "addButton").PerformClick();
				Assert.NotNull(options.Descriptor);
			}
			form.Close();
		});
	}

	// An entry made current in the View menu's options form reaches the point tool's strip and the
	// next point placed.
	[Fact]
	public void AnEntryMadeCurrentInTheOptionsFormReachesThePointStripAndTheNextPoint()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			host.cqy.SetActiveValue(layer);
			Levels(host, true, "Floor", "Kind");
			// The rows' entry is registered and is current once the form closes.
			Action<string> options = kind => Options(host, dialog =>
			{
				Field<ComboBox[]>(dialog, "rowCombos")[0].Text = "Room";
				Field<ComboBox[]>(dialog, "rowCombos")[1].Text = kind;
				Field<Button>(dialog, "buttonPaste").PerformClick();
			});
			options("Door");
			options("Wall");
			host.cpj.SetSelected(true);
			GrapeCity.Win.MultiRow.GcMultiRow grid = Field<GrapeCity.Win.MultiRow.GcMultiRow>(host.cqp, "multiRow");
			Assert.Equal("Room Wall", grid[0, StringResourceLoader.LookupString(-622450884)].Value.ToString());
			options("Door");
			Assert.Equal("Room Door", grid[0, StringResourceLoader.LookupString(-622450884)].Value.ToString());
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 180, 140, 0) });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 180, 140, 0) });
			PointHandle point = layer.QuerySecondary(ItemFilter.Shallow).Concat(layer.Query(ItemFilter.Shallow)).OfType<PointHandle>().Single();
			Assert.Equal("Room Door", point.GetReference().GetPath().ToString());
			form.Close();
		});
	}

	// A level ticked in the options form shows ticked in the point strip once the form closes.
	[Fact]
	public void ALevelTickedInTheOptionsFormShowsInThePointStrip()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			PageLevel(host);
			Options(host, dialog =>
			{
				Field<ComboBox[]>(dialog, "rowCombos")[0].Text = "Hall";
				Field<Button>(dialog, "buttonPaste").PerformClick();
			});
			host.cpj.SetSelected(true);
			GrapeCity.Win.MultiRow.GcMultiRow grid = Field<GrapeCity.Win.MultiRow.GcMultiRow>(host.cqp, "multiRow");
			string checkCell = ((string[])typeof(QuickFilterPanel).GetField("checkCellNames", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))[0];
			Assert.Equal(false, grid[0, checkCell].Value);
			Options(host, dialog => Field<CheckBox[]>(dialog, "rowChecks")[0].Checked = true);
			Assert.Equal(true, grid[0, checkCell].Value);
			// The tick stays when the form takes up the level editor's changes (applied, then closed).
			Options(host, dialog =>
			{
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += (s, e) =>
					{
						timer.Stop();
						SheetEditorForm levels = Application.OpenForms.OfType<SheetEditorForm>().Single();
						Field<Button>(levels, "applyButton").PerformClick();
						Field<Button>(levels, "cancelButton").PerformClick();
					};
					timer.Start();
					Field<Button>(dialog, "buttonReload").PerformClick();
				}
			});
			Assert.Equal(true, grid[0, checkCell].Value);
			form.Close();
		});
	}

	[Fact]
	public void CaptionsListedInTheLevelEditorsPickerAreTakenOnePerLine()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			ViewSettings settings = PageLevel(host);
			using (SheetEditorForm levels = new SheetEditorForm(true, host.GetStyleConfig(), host.GetItemSequence()))
			{
				levels.Show();
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += (s, e) =>
					{
						timer.Stop();
						ItemListDialog list = Application.OpenForms.OfType<ItemListDialog>().Single();
						Field<TextBox>(list, "text_").Text = "Hall\r\nRoom\r\n";
						Field<Button>(list, "okButton_").PerformClick();
						list.Close();
					};
					timer.Start();
					GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(levels, "sheet");
					sheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(2, 1);
					Key(sheet, "OnKeyDown", new KeyEventArgs(Keys.F4));
				}
				Field<Button>(levels, "applyButton").PerformClick();
			}
			Assert.Equal(new[] { "Hall", "Room" }, settings.subtitleCaptionLists[0].Take(2).Select(caption => caption.ToString()));
			form.Close();
		});
	}

	[Fact]
	public void ChangingALayersScaleRescalesItsShapesAndUndoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			StyleConfig style = host.GetStyleConfig();
			FilterableTreeNode layer = new FilterableTreeNode(host, "L", 1, 50);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			ArrowLine line = new ArrowLine(style, style.layout.PrimaryPath, 1, new PointF(10, 20), new PointF(30, 20));
			layer.AddShape(line, false);
			using (SheetEditorForm2 properties = new SheetEditorForm2(host, layer))
			{
				properties.Show();
				GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(properties, "tableSheet1");
				// Row of the layer: the size flag, then 1:100.
				Tick(sheet, 1, 0);
				Type(sheet, 2, 0, "1");
				Type(sheet, 4, 0, "100");
				Field<RadioButton>(properties, "rbLeft").Checked = true;
				Field<Button>(properties, "applyButton").PerformClick();
				properties.Close();
			}
			Assert.Equal(100, layer.Height);
			Assert.Equal(new PointF(5, 10), line.GetStartPoint());
			Assert.Equal(new PointF(15, 10), line.GetEndPoint());
			Assert.True(host.cot.Commit());
			Assert.Equal(50, layer.Height);
			Assert.Equal(new PointF(10, 20), line.GetStartPoint());
			Assert.Equal(new PointF(30, 20), line.GetEndPoint());
			form.Close();
		});
	}
}
