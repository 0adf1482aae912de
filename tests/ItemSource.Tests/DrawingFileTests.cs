using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The drawing file: open, save and reopen through EditorHost as Program starts it, the recent-files
// menu, the modified mark, undo and redo, and the model rules the file rests on.
[Collection("Project data folder")]
public class DrawingFileTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "DrawingFileTests-" + Guid.NewGuid().ToString("N"));

	public DrawingFileTests()
	{
		Directory.CreateDirectory(folder);
		Directory.CreateDirectory(Project.GetWorkFolderPath());
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	static EditorHost Start(MainForm form)
	{
		form.Show();
		Application.DoEvents();
		return Controls(form).OfType<EditorHost>().Single();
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

	static TreeItemSource Root(EditorHost host)
	{
		return (TreeItemSource)host.cqy.GetTreeView().Nodes[0];
	}

	static string TitleText(EditorHost host)
	{
		object label = typeof(ToolbarDock).GetField("titleLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host.StatusDockHelper);
		return (string)label.GetType().GetProperty("Text").GetValue(label, null);
	}

	// Two layers (the inner one hidden and active) holding a line, an arc, a polyline, an image, a
	// text, an arrow label and a point label.
	string Build(EditorHost host)
	{
		string picture = Path.Combine(folder, "picture.bmp");
		using (Bitmap bitmap = new Bitmap(8, 6))
		{
			bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
		}
		FilterableTreeNode outer = new FilterableTreeNode(host, "outer", 1, 50);
		Root(host).Nodes.Add(outer);
		FilterableTreeNode inner = new FilterableTreeNode(host, "inner", 1, 100);
		outer.Nodes.Add(inner);
		inner.SetBusy(false);
		host.cqy.SetActiveValue(inner);
		outer.AddShape(new LineShape2(new PointF(1, 2), new PointF(30, 40), 1, 2), false);
		outer.AddShape(new PositionedShape(new PointF(50, 60), new SizeF(10, 10), 0, 90, 0, 1, 1), false);
		inner.AddShape(new PolylineShape2(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, true, 2, 1), false);
		inner.AddShape(new ImageElement(picture, false, new PointF(5, 5), 2f), false);
		StyleConfig style = host.GetStyleConfig();
		inner.AddShape(new TextLabel("note", "Sans", false, true, new PointF(7, 8), ContentAlignment.MiddleCenter, new SizeF(3, 3), 9f, 0f, 1), false);
		inner.AddShape(new ArrowLine(style, style.layout.PrimaryPath, 1, new PointF(0, 5), new PointF(20, 5)), false);
		inner.AddShape(new PointHandle(style, style.layout.SecondaryPath, 2, new PointF(9, 9)), false);
		host.GetItemSequence().Title = "plan";
		return Describe(host);
	}

	static ImageElement Image(EditorHost host)
	{
		return host.GetItemSequence().GetItems(ItemFilter.All).OfType<ImageElement>().Single();
	}

	// Each layer (depth, name, ratio, shown, active) and each shape's own XML.
	static string Describe(EditorHost host)
	{
		List<string> lines = new List<string>();
		Describe(host, Root(host).Nodes, 0, lines);
		return string.Join("\n", lines);
	}

	static void Describe(EditorHost host, TreeNodeCollection nodes, int depth, List<string> lines)
	{
		foreach (FilterableTreeNode layer in nodes.OfType<FilterableTreeNode>())
		{
			lines.Add(depth + " " + layer.GetName() + " " + layer.Width + ":" + layer.Height + " " + layer.IsBusy() + " " + layer.IsChecked());
			foreach (IShape shape in layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)))
			{
				XmlElement element = new XmlDocument().CreateElement("s");
				shape.SaveXml(element, host.GetStyleConfig(), new Dictionary<int, string>());
				lines.Add(shape.GetType().Name + element.OuterXml);
			}
			Describe(host, layer.Nodes, depth + 1, lines);
		}
	}

	[Fact]
	public void ASavedDrawingOpensAsTheProgramsArgumentWithTheSameLayersAndShapes()
	{
		string path = Path.Combine(folder, "plan.drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			string expected = Build(host);
			RectangleF bounds = Image(host).GetImageBounds();
			Assert.True(host.SaveFile(path));
			Assert.Equal("plan", TitleText(host));
			form.Close();

			form = new MainForm(path);
			host = Start(form);
			Assert.Equal(expected, Describe(host));
			Assert.Equal("plan", host.GetItemSequence().Title);
			Assert.Equal(path, host.GetItemSequence().FilePath);
			Assert.Equal("plan", TitleText(host));
			Assert.Equal(path, host.GetProject().Slots[0].FileName);
			Assert.Equal(bounds, Image(host).GetImageBounds());
			form.Close();
		});
	}

	[Fact]
	public void ADrawingOpensWithTheStyleProfileItWasSavedWith()
	{
		string path = Path.Combine(folder, "styled.drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			// A shared style file, kept by its path (the file's own extension, the encrypted form).
			string styles = Path.Combine(folder, "styles" + StringResourceLoader.LookupString(-622459691));
			host.GetStyleConfig().BackgroundColor = Color.Olive;
			Assert.True(host.GetStyleConfig().SaveToFile(true, true, styles));
			host.crt("styled", true, styles);
			Assert.True(host.SaveFile(path));
			form.Close();

			form = new MainForm(path);
			host = Start(form);
			Assert.Equal(Color.Olive.ToArgb(), host.GetStyleConfig().BackgroundColor.ToArgb());
			form.Close();
		});
	}

	[Fact]
	public void TheFileMenusSaveWritesTheDrawingToTheFileItsDialogIsGiven()
	{
		string path = Path.Combine(folder, "menu.drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			string expected = Build(host);
			// The dialog starts at the drawing's file; the timer presses its Save button.
			host.GetItemSequence().FilePath = path;
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.AcceptButton != null).ToArray())
					{
						open.AcceptButton.PerformClick();
					}
				};
				timer.Start();
				host.FileMenuItem.DropDownItems[0].PerformClick();
			}
			Assert.Equal("plan", TitleText(host));
			Assert.Equal(path, host.GetProject().Slots[0].FileName);
			form.Close();

			form = new MainForm(path);
			host = Start(form);
			Assert.Equal(expected, Describe(host));
			form.Close();
		});
	}

	[Fact]
	public void TheRecentFilesMenuListsSavedDrawingsNewestFirstAndOpensOne()
	{
		string first = Path.Combine(folder, "first.drw");
		string second = Path.Combine(folder, "second.drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			string expected = Build(host);
			Assert.True(host.SaveFile(first));
			Assert.True(host.SaveFile(second));
			Assert.True(host.SaveFile(first));
			// Saving a file again moves it to the front without a second entry.
			Assert.Equal(new[] { first, second }, host.GetProject().Slots.Select(s => s.FileName).Where(n => n != null).Take(2));
			Assert.Single(host.GetProject().Slots, s => s.FileName == first);

			Root(host).Nodes.Clear();
			host.cor.Commit();
			Assert.Equal(first, ((Project.Slot)host.cmu[0].Tag).FileName);
			Assert.Equal(second, ((Project.Slot)host.cmu[1].Tag).FileName);
			host.cmu[1].PerformClick();
			Assert.Equal(second, host.GetItemSequence().FilePath);
			Assert.Equal(expected, Describe(host));
			Assert.Equal(second, host.GetProject().Slots[0].FileName);
			form.Close();
		});
	}

	[Fact]
	public void AFileThatIsNotADrawingGetsTheProgramsMessageAndTheDrawingStays()
	{
		string path = Path.Combine(folder, "note.txt");
		File.WriteAllText(path, "not a drawing");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			string expected = Build(host);
			Assert.Equal(ActionKind.Version, host.GetItemSequence().Open(path));
			Assert.Equal(ActionKind.IG_File, host.GetItemSequence().Open(Path.Combine(folder, "missing.drw")));
			List<string> messages = new List<string>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
					{
						messages.Add(open.Text);
						open.Close();
					}
				};
				timer.Start();
				host.OpenFile(path);
			}
			Assert.Equal(new[] { StringResourceLoader.LookupString(-622425718) }, messages);
			Assert.Equal(expected, Describe(host));
			Assert.NotEqual(path, host.GetProject().Slots[0].FileName);
			form.Close();
		});
	}

	[Fact]
	public void ACommandUndoesAndRedoesAndTheTitleMarksTheChangeUntilUndone()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			string expected = Build(host);
			Assert.True(host.SaveFile(Path.Combine(folder, "plan.drw")));
			FilterableTreeNode outer = (FilterableTreeNode)Root(host).Nodes[0];
			host.crt(new TreeNodeMover(outer));
			Assert.Empty(Root(host).Nodes);
			Assert.Equal("plan *", TitleText(host));
			// The undo and redo commands (Ctrl+Z, Ctrl+Y).
			Assert.True(host.cot.Commit());
			Assert.Same(outer, Root(host).Nodes[0]);
			Assert.Equal(expected, Describe(host));
			Assert.Equal("plan", TitleText(host));
			Assert.True(host.cou.Commit());
			Assert.Empty(Root(host).Nodes);
			Assert.Equal("plan *", TitleText(host));
			// Saved with the change, an undo takes the drawing away from what was saved.
			Assert.True(host.SaveFile(Path.Combine(folder, "plan.drw")));
			Assert.Equal("plan", TitleText(host));
			Assert.True(host.cot.Commit());
			Assert.Equal("plan *", TitleText(host));
			form.Close();
		});
	}

	[Fact]
	public void LayersFileShapesByKindNumberThemAndAnswerFilteredQueries()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Root(host).Nodes.Clear();
			FilterableTreeNode outer = new FilterableTreeNode(host, "outer", 1, 1);
			FilterableTreeNode inner = new FilterableTreeNode(host, "inner", 1, 1);
			Root(host).Nodes.Add(outer);
			outer.Nodes.Add(inner);
			host.GetItemSequence().NextId = 7;
			LineShape2 a = new LineShape2(new PointF(0, 0), new PointF(1, 1), 1, 1);
			LineShape2 b = new LineShape2(new PointF(2, 2), new PointF(3, 3), 1, 1);
			PointHandle2 marker = new PointHandle2(new PointF(4, 4));
			HandleShape handle = new HandleShape(new PointF(5, 5));
			outer.AddShape(a, false);
			inner.AddShape(b, false);
			inner.AddShape(marker, false);
			inner.AddShape(handle, false);
			Assert.Equal(new ulong[] { 7, 8, 9, 0 }, new[] { a.GetId(), b.GetId(), marker.GetId(), handle.GetId() });
			Assert.Equal(10ul, host.GetItemSequence().NextId);
			// Primary, secondary and marker lists by ShapeKind; a handle belongs to none.
			Assert.Equal(new IShape[] { a, b }, host.GetItemSequence().GetItems(ItemFilter.All));
			Assert.Empty(host.GetItemSequence().GetSecondaryItems(ItemFilter.All));
			Assert.Equal(new IShape[] { marker }, host.GetItemSequence().GetTertiaryItems(ItemFilter.All));
			Assert.Equal(new IShape[] { b, a }, outer.Query(ItemFilter.Reverse));
			Assert.Equal(new IShape[] { a }, outer.Query(ItemFilter.Shallow));
			inner.SetBusy(false);
			Assert.Equal(new IShape[] { a }, host.GetItemSequence().GetItems(ItemFilter.EnabledOnly));
			Assert.Empty(host.GetItemSequence().GetItems(ItemFilter.Excluded));
			form.Close();
		});
	}

	[Fact]
	public void ElementsOfADrawingFileReadBackAsTheKindsTheyWereWrittenAs()
	{
		string path = Path.Combine(folder, "elements.jw");
		SaveFile file = new SaveFile { Title = "" };
		for (int i = 0; i < 16; i++)
		{
			file.Sections[i].Label = "";
			for (int j = 0; j < 16; j++)
			{
				file.Cells[i, j].Name = "";
			}
		}
		for (int i = 0; i < file.Texts.Length; i++)
		{
			file.Texts[i] = "";
		}
		for (int i = 0; i < file.Labels.Length; i++)
		{
			file.Labels[i] = "";
		}
		file.Header.Add(new SerializedBounds { Id = 3, LineWidth = 10, OffsetX = 1.5, ScaleY = 2, Depth = -4, Flags2 = 9 });
		file.Header.Add(new SerializedBounds { Id = 4, LineWidth = 1, Rotation = 0.25, Flags2 = 9 });
		file.Header.Add(new LineSegment());
		Assert.True(file.Save(path));
		SaveFile read = new SaveFile(path);
		Assert.True(read.IsLoaded());
		Assert.Equal(new[] { typeof(SerializedBounds), typeof(SerializedBounds), typeof(LineSegment) }, read.Header.Select(e => e.GetType()));
		SerializedBounds first = (SerializedBounds)read.Header[0];
		Assert.Equal(new object[] { 3u, 1.5, 2.0, -4.0, 9u }, new object[] { first.Id, first.OffsetX, first.ScaleY, first.Depth, first.Flags2 });
		// Flags2 is in the stream only for LineWidth 10.
		SerializedBounds second = (SerializedBounds)read.Header[1];
		Assert.Equal(new object[] { 4u, 0.25, 0u }, new object[] { second.Id, second.Rotation, second.Flags2 });
	}
}
