using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;
using Xunit;

// The object-group dialog (MainForm3) opened from its menu command, its two actions on the checked
// label groups through EditorHost.Sound, and the decimal picker's posted focus message.
[Collection("Project data folder")]
public class ObjectGroupDialogTests
{
	public ObjectGroupDialogTests()
	{
		Directory.CreateDirectory(Project.GetWorkFolderPath());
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

	static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static List<IShape> Shapes(FilterableTreeNode layer)
	{
		return layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).ToList();
	}

	// The main window as Program starts it, with one shown layer holding a line label in the
	// primary category, a polyline label in the secondary one and a point label.
	static EditorHost Start(MainForm form, out FilterableTreeNode layer)
	{
		form.Show();
		Application.DoEvents();
		EditorHost host = Controls(form).OfType<EditorHost>().Single();
		layer = new FilterableTreeNode(host, "L", 1, 1);
		host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
		layer.SetBusy(true);
		host.cqy.SetActiveValue(layer);
		StyleConfig style = host.GetStyleConfig();
		// One title level, as the level editor leaves it.
		style.layout.titleTexts[0] = "Room";
		style.layout.titleHasValue[0] = true;
		style.layout.ClearSection(ViewSettings.SeriesKind.Column);
		layer.AddShape(new ArrowLine(style, Category(host, "A"), 1, new PointF(0, 5), new PointF(20, 5)), false);
		layer.AddShape(new PolylineShape(style, Category(host, "B"), 2, new PointCollection(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false)), false);
		layer.AddShape(new PointHandle(style, Category(host, "A"), 3, new PointF(9, 9)), false);
		return host;
	}

	static ViewSettings.PathSelection Category(EditorHost host, string name)
	{
		ViewSettings settings = host.GetStyleConfig().layout;
		settings.ColumnTable.GetOrAdd(settings, new[] { name }, new ViewSettings.ColumnEntry(new ViewSettings.ColumnEntryData()));
		return new ViewSettings.PathSelection(settings, ViewSettings.SeriesKind.Column, "Head", new[] { name }, true);
	}

	// Opens the dialog from its View menu entry, checks the given rows, presses the button and
	// answers the message box that follows (its caption is returned, null when none came).
	static string Press(EditorHost host, string button, params int[] rows)
	{
		string caption = null;
		Timer timer = new Timer { Interval = 50 };
		timer.Tick += (sender, e) =>
		{
			Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is MainForm) && !(f is MainForm3));
			MainForm3 dialog = Application.OpenForms.OfType<MainForm3>().FirstOrDefault(f => f.Visible);
			if (box != null)
			{
				caption = box.Text;
				box.Close();
			}
			else if (dialog != null && dialog.Tag == null)
			{
				dialog.Tag = button;
				Sheet sheet = Field<Sheet>(dialog, "sheet");
				foreach (int row in rows)
				{
					sheet[0, row].Value = 1;
				}
				// Pressed outside the tick, so the timer goes on ticking while a message box is up.
				dialog.BeginInvoke((Action)Field<Button>(dialog, button).PerformClick);
			}
			else if (dialog != null)
			{
				timer.Dispose();
				dialog.Close();
			}
		};
		timer.Start();
		host.ViewMenuItem.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == host.cop.ToString()).PerformClick();
		return caption;
	}

	[Fact]
	public void TheDialogListsTheLabelGroupsByCategory()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			using (MainForm3 dialog = new MainForm3(host))
			{
				Sheet sheet = Field<Sheet>(dialog, "sheet");
				// The labels' header and two groups, then the points' header and one group.
				Assert.Equal(5, sheet.MaxRows);
				Assert.Null(sheet[0, 0].Tag);
				Assert.Equal(new object[] { Category(host, "A"), Category(host, "B") }, new[] { sheet[0, 1].Tag, sheet[0, 2].Tag });
				Assert.Null(sheet[0, 3].Tag);
				Assert.NotNull(sheet[0, 4].Tag);
			}
			form.Close();
		});
	}

	[Fact]
	public void PlayRemovesTheCheckedGroupsObjectsFromTheDrawingInOneUndoableStep()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			List<IShape> before = Shapes(layer);
			Assert.Null(Press(host, "buttonPlay", 1, 2));
			Assert.IsType<PointHandle>(Shapes(layer).Single());
			host.jgc();
			Assert.Equal(before.OrderBy(s => s.GetHashCode()), Shapes(layer).OrderBy(s => s.GetHashCode()));
			form.Close();
		});
	}

	[Fact]
	public void ChangeTakesTheLabelsOffTheLinesAndHasNothingToChangeForPoints()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			Assert.Null(Press(host, "buttonChange", 1, 2));
			List<IShape> shapes = Shapes(layer);
			Assert.Single(shapes.OfType<LineShape2>());
			Assert.Single(shapes.OfType<PolylineShape2>());
			Assert.Single(shapes.OfType<PointHandle>());
			Assert.Equal(3, shapes.Count);
			host.jgc();
			Assert.Single(Shapes(layer).OfType<ArrowLine>());
			// Points have no plain form: the dialog says so and the drawing stays as it is.
			Assert.Equal("どれかを消す", Press(host, "buttonChange", 4));
			Assert.Equal(3, Shapes(layer).Count);
			form.Close();
		});
	}

	[Fact]
	public void WithNoGroupCheckedEitherButtonWarnsAndRemovesNothing()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			Assert.Equal("オブジェクトを図面から消す", Press(host, "buttonPlay"));
			Assert.Equal("オブジェクトを図面から消す", Press(host, "buttonChange"));
			Assert.Equal(3, Shapes(layer).Count);
			form.Close();
		});
	}

	[Fact]
	public void TheDecimalPickersPostedMessageHandsTheComboToTheSpinnerWhoseTextSetsTheValue()
	{
		Ui.Run(() =>
		{
			using (Form form = new Form())
			{
				DecimalPicker picker = new DecimalPicker();
				form.Controls.Add(new TextBox());
				form.Controls.Add(picker);
				form.Show();
				picker.SetItems(new[] { 1m, 2.5m });
				Field<ComboBox>(picker, "itemCombo").Focus();
				NumericUpDown spinner = Field<NumericUpDown>(picker, "spinner");
				Assert.False(spinner.ContainsFocus);
				Application.DoEvents();
				Assert.True(spinner.ContainsFocus);
				spinner.Text = "7.5";
				Assert.Equal(7.5m, picker.GetSelectedValue());
			}
		});
	}
}
