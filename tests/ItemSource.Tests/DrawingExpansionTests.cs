using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The drawing expansion (図面展開): a drawing file written by the program's own SaveFile.Save is
// read by the store and laid out by PageLayoutBuilder into the layer tree, from its commands.
[Collection("Project data folder")]
public class DrawingExpansionTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "DrawingExpansionTests-" + Guid.NewGuid().ToString("N"));

	public DrawingExpansionTests()
	{
		Directory.CreateDirectory(folder);
		Directory.CreateDirectory(Project.GetWorkFolderPath());
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	static EditorHost Host(MainForm form)
	{
		return form.Controls.OfType<ToolStripLayoutContainer>().Single().ContentPanel.Controls.OfType<EditorHost>().Single();
	}

	static T Element<T>(int group, int layer) where T : SerializableElement, new()
	{
		T element = new T();
		element.FontIndex = (ushort)group;
		element.StyleIndex = (ushort)layer;
		return element;
	}

	// Paper A3, group 1 layer 2 active; on group 0 layer 3: two lines, an arc, a text and an embedded
	// image; on group 1 layer 2: a reference to block 5 (one line) scaled by 2, turned 90° and put at (100, 50).
	string WriteDrawing()
	{
		SaveFile file = new SaveFile();
		file.Title = "t";
		file.Mode = 3;
		file.Level = 1;
		for (int i = 0; i < 16; i++)
		{
			file.Sections[i] = new ColumnRecord { Label = "G" + i, Start = 1, End = 2, Weight = 50 + i, Flags = 0 };
			for (int j = 0; j < 16; j++)
			{
				file.Cells[i, j] = new NameEntry { Name = "L" + i + "-" + j, Offset = j == 15 ? 0u : 1u, Length = 0 };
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
		LineSegment line1 = Element<LineSegment>(0, 3);
		line1.StartX = 10; line1.StartY = 20; line1.EndX = 30; line1.EndY = 40;
		LineSegment line2 = Element<LineSegment>(0, 3);
		line2.StartX = 0; line2.StartY = 0; line2.EndX = 50; line2.EndY = 0;
		EllipseArcElement arc = Element<EllipseArcElement>(0, 3);
		arc.CenterX = 60; arc.CenterY = 70; arc.RadiusX = 10; arc.RadiusY = 1; arc.StartAngle = 0; arc.SweepAngle = Math.PI / 2;
		ExtendedRecord text = Element<ExtendedRecord>(0, 3);
		text.X = 5; text.Y = 6; text.Top = 4; text.Bottom = 4; text.Label = "MS Gothic"; text.Caption = "abc";
		ExtendedRecord image = Element<ExtendedRecord>(0, 3);
		image.X = 80; image.Y = 90; image.Label = ""; image.Caption = StoreModel.StoreBase.ImageMark + "pic.bmp,40,30";
		BoundsRecord reference = Element<BoundsRecord>(1, 2);
		reference.FirstValue = 100; reference.SecondValue = 50; reference.ThirdValue = 2; reference.FourthValue = 2; reference.FifthValue = Math.PI / 2; reference.Flags3 = 5;
		file.Header.AddRange(new SerializableElement[] { line1, line2, arc, text, image, reference });
		LineSegment inner = Element<LineSegment>(0, 0);
		inner.StartX = 0; inner.StartY = 0; inner.EndX = 10; inner.EndY = 0;
		NamedRecord block = new NamedRecord { Version = 5, Title = "b" };
		block.Details.Add(inner);
		file.Footer.Add(block);
		using (Bitmap bitmap = new Bitmap(4, 3))
		using (MemoryStream bytes = new MemoryStream())
		{
			bitmap.Save(bytes, ImageFormat.Bmp);
			file.Files.Add(new NamedBlob("pic.bmp", bytes.ToArray()));
		}
		string path = Path.Combine(folder, "drawing.dat");
		Assert.True(file.Save(path));
		return path;
	}

	// Presses the file dialog's default button (its file name is the one the drawing holds) and
	// closes any message box, keeping its text.
	static Timer Answer(List<string> messages)
	{
		Timer timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (open.GetType().Name.Contains("MessageBox"))
				{
					// Mono's message box draws its text, which it keeps in a field.
					messages.Add(open.Text + " " + open.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(open));
					open.Close();
				}
				else if (open.Modal && open.AcceptButton != null)
				{
					open.AcceptButton.PerformClick();
				}
			}
		};
		timer.Start();
		return timer;
	}

	static List<IShape> Shapes(TreeNode layer)
	{
		FilterableTreeNode node = (FilterableTreeNode)layer;
		return node.Query(ItemFilter.Shallow).Concat(node.QuerySecondary(ItemFilter.Shallow)).Concat(node.QueryFiltered(ItemFilter.Shallow)).ToList();
	}

	[Fact]
	public void ExpandingADrawingLaysOutItsGroupsLayersShapesAndPaper()
	{
		string path = WriteDrawing();
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			form.Show();
			Application.DoEvents();
			EditorHost host = Host(form);
			host.GetItemSequence().FilePath = path;
			List<string> messages = new List<string>();
			using (Timer timer = Answer(messages))
			{
				host.cpx.Commit();
			}
			Assert.Empty(messages);
			ItemSequence drawing = host.GetItemSequence();
			Assert.Equal(new Size(420, 297), drawing.PaperSize);
			// The canvas frames that paper.
			Assert.Equal(new RectangleF(-210, -148.5f, 420, 297), host.GetDocument().GetPageBounds());
			// The status strip's paper label (and the paper dialog) read the drawing's paper.
			Assert.Equal(StringResourceLoader.LookupString(-622434676), ((Label)typeof(ToolbarDock).GetField("paperSizeLabel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host.StatusDockHelper)).Text);
			Assert.Equal("drawing", drawing.Title);
			TreeNode root = host.cqy.GetTreeView().Nodes[0];
			Assert.Equal(16, root.Nodes.Count);
			Assert.All(root.Nodes.Cast<TreeNode>(), g => Assert.Equal(16, g.Nodes.Count));
			FilterableTreeNode group1 = (FilterableTreeNode)root.Nodes[1];
			Assert.Equal(51, group1.Height);
			Assert.Same(group1.Nodes[2], host.cqy.GetActiveValue());
			Assert.False(((FilterableTreeNode)group1.Nodes[15]).IsBusy());

			List<IShape> shapes = Shapes(root.Nodes[0].Nodes[3]);
			Assert.Equal(new[] { "LineShape2", "LineShape2", "PositionedShape", "TextLabel", "ImageElement" }, shapes.Select(s => s.GetType().Name).OrderBy(n => n == "ImageElement" ? 2 : n == "TextLabel" ? 1 : 0).ToArray());
			LineShape2 first = shapes.OfType<LineShape2>().First();
			Assert.Equal(new PointF(10, 20), first.StartPoint());
			Assert.Equal(new PointF(30, 40), first.EndPoint());
			ImageElement picture = shapes.OfType<ImageElement>().Single();
			Assert.Equal(new RectangleF(80, 90, 40, 30), picture.GetImageBounds());

			// The block's line (0,0)-(10,0), scaled by 2, turned 90° and moved to (100, 50).
			LineShape2 placed = (LineShape2)Shapes(group1.Nodes[2]).Single();
			Assert.Equal(100f, placed.StartPoint().X, 3);
			Assert.Equal(50f, placed.StartPoint().Y, 3);
			Assert.Equal(100f, placed.EndPoint().X, 3);
			Assert.Equal(70f, placed.EndPoint().Y, 3);
			form.Close();
		});
	}

	[Fact]
	public void AFileThatIsNotADrawingGetsTheExpansionsMessageAndLeavesTheDrawingAsItWas()
	{
		string path = Path.Combine(folder, "note.txt");
		File.WriteAllText(path, "not a drawing");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			form.Show();
			Application.DoEvents();
			EditorHost host = Host(form);
			TreeNode root = host.cqy.GetTreeView().Nodes[0];
			int layers = root.Nodes.Count;
			host.GetItemSequence().FilePath = path;
			List<string> messages = new List<string>();
			using (Timer timer = Answer(messages))
			{
				host.cpx.Commit();
			}
			Assert.Contains("バージョンが違います。", Assert.Single(messages));
			Assert.Same(root, host.cqy.GetTreeView().Nodes[0]);
			Assert.Equal(layers, root.Nodes.Count);
			Assert.Equal(new Size(841, 594), host.GetItemSequence().PaperSize);
			form.Close();
		});
	}

	[Fact]
	public void CopyAndPasteOfTwoShapesAddsTwoShapesToTheActiveLayerAndUndoes()
	{
		string path = WriteDrawing();
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			form.Show();
			Application.DoEvents();
			EditorHost host = Host(form);
			host.GetItemSequence().FilePath = path;
			using (Timer timer = Answer(new List<string>()))
			{
				host.cpx.Commit();
			}
			TreeNode root = host.cqy.GetTreeView().Nodes[0];
			List<IShape> source = Shapes(root.Nodes[0].Nodes[3]);
			LineShape2 line = source.OfType<LineShape2>().First();
			TextLabel label = source.OfType<TextLabel>().Single();
			host.crt(line, false);
			host.crt(label, false);
			ToolStripItemCollection edit = host.EditMenuItem.DropDownItems;
			Assert.Equal(Keys.Control | Keys.C, ((ToolStripMenuItem)edit[3]).ShortcutKeys);
			Assert.Equal(Keys.Control | Keys.V, ((ToolStripMenuItem)edit[4]).ShortcutKeys);
			edit[3].PerformClick();
			edit[4].PerformClick();

			TreeNode active = host.cqy.GetActiveValue();
			List<IShape> pasted = Shapes(active);
			Assert.Equal(3, pasted.Count);
			LineShape2 copy = pasted.OfType<LineShape2>().Single(s => s.StartPoint() == line.StartPoint());
			Assert.Equal(line.EndPoint(), copy.EndPoint());
			Assert.Equal(label.GetText(), pasted.OfType<TextLabel>().Single().GetText());
			Assert.Equal(5, source.Count);

			host.jgc();
			Assert.Single(Shapes(active));
			host.crt(line, false);
			using (Timer timer = Answer(new List<string>()))
			{
				host.cpx.Commit();
			}
			Assert.Empty(host.jfx());
			form.Close();
		});
	}
}
