using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The drawing tools as the program starts them (EditorHost's tool fields), driven by canvas mouse
// events and the option strip's commit, with undo and redo through the host's commands.
[Collection("Project data folder")]
public class DrawingToolTests
{
	public DrawingToolTests()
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

	// The main window as Program starts it, with one shown layer made active, as the tree's "add layer" does.
	static EditorHost Start(MainForm form, out FilterableTreeNode layer)
	{
		form.Show();
		Application.DoEvents();
		EditorHost host = Controls(form).OfType<EditorHost>().Single();
		layer = new FilterableTreeNode(host, "L", 1, 1);
		host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
		host.cqy.SetActiveValue(layer);
		return host;
	}

	static void Mouse(EditorHost host, string name, MouseButtons button, Point p)
	{
		typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
			.Invoke(host, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
	}

	static void Click(EditorHost host, int x, int y)
	{
		Point p = new Point(x, y);
		Mouse(host, "OnMouseMove", MouseButtons.None, p);
		Mouse(host, "OnMouseDown", MouseButtons.Left, p);
		Mouse(host, "OnMouseUp", MouseButtons.Left, p);
	}

	static List<IShape> Shapes(FilterableTreeNode layer)
	{
		return layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).ToList();
	}

	[Fact]
	public void TheLineToolDrawsALineFromTwoClicksThatUndoesAndRedoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cph.SetSelected(true);
			Click(host, 100, 100);
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(200, 150));
			Click(host, 200, 150);
			ArrowLine line = Assert.IsType<ArrowLine>(Shapes(layer).Single());
			ViewportTransform view = host.GetDocument();
			Assert.Equal(view.ViewPointToDocument(new Point(100, 100)), line.GetStartPoint());
			Assert.Equal(view.ViewPointToDocument(new Point(200, 150)), line.GetEndPoint());
			host.jgc();
			Assert.Empty(Shapes(layer));
			// The undone line is no longer drawn as selected either.
			Assert.False(host.jgo(line));
			host.Run();
			Assert.Same(line, Shapes(layer).Single());
			form.Close();
		});
	}

	[Fact]
	public void ThePolylineToolAddsAVertexPerClickDropsTheLastOnUndoAndEndsOnCommit()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cpi.SetSelected(true);
			Click(host, 100, 100);
			Click(host, 200, 100);
			Click(host, 200, 200);
			Click(host, 300, 250);
			// The undo key drops the last placed vertex while drawing, and the drawing goes on.
			host.jgc();
			Assert.Empty(Shapes(layer));
			host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Commit));
			PolylineShape polyline = Assert.IsType<PolylineShape>(Shapes(layer).Single());
			ViewportTransform view = host.GetDocument();
			Assert.Equal(new[] { view.ViewPointToDocument(new Point(100, 100)), view.ViewPointToDocument(new Point(200, 100)), view.ViewPointToDocument(new Point(200, 200)) }, polyline.GetSelectedPoints());
			form.Close();
		});
	}
	[Fact]
	public void TheTextToolPlacesALabelWithTheStripsTextAtTheClick()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cqs.RememberText("abc");
			host.cpk.SetSelected(true);
			Click(host, 150, 120);
			TextLabel label = Assert.IsType<TextLabel>(Shapes(layer).Single());
			Assert.Equal("abc", label.GetText());
			host.jgc();
			Assert.Empty(Shapes(layer));
			form.Close();
		});
	}

	[Fact]
	public void ThePointToolPlacesAPointAnnotationAtTheClickThatUndoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cpj.SetSelected(true);
			Click(host, 180, 140);
			Assert.IsType<PointHandle>(Shapes(layer).Single());
			host.jgc();
			Assert.Empty(Shapes(layer));
			host.Run();
			Assert.IsType<PointHandle>(Shapes(layer).Single());
			form.Close();
		});
	}

	// The image tool after its file dialog: a PNG read into the drawing's image store is held for
	// placing by hand, and two clicks drag its rectangle, which keeps the picture's aspect.
	[Fact]
	public void TheImageToolPlacesALoadedPngByDraggingItsRectangle()
	{
		string png = Path.Combine(Path.GetTempPath(), "DrawingToolTests-" + Guid.NewGuid().ToString("N") + ".png");
		using (Bitmap bitmap = new Bitmap(40, 20))
		{
			bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		}
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			TempImageStore store = new TempImageStore();
			string error;
			Assert.True(store.ImportImage(png, out error));
			host.cpl.SetSelected(true);
			FieldInfo element = typeof(EditorTool).GetField("selectedElement", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo phase = typeof(EditorTool).GetField("dragState", BindingFlags.Instance | BindingFlags.NonPublic);
			element.SetValue(host.cpl, new ImageElement(store, host.GetDocument().GetPageBounds().Location, host.GetDocument().GetPageBounds().Width));
			phase.SetValue(host.cpl, Enum.Parse(phase.FieldType, "BeginPlace"));
			Click(host, 100, 300);
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(300, 400));
			Click(host, 300, 400);
			ImageElement image = Assert.IsType<ImageElement>(Shapes(layer).Single());
			RectangleF bounds = image.GetImageBounds();
			Assert.Equal(2f, bounds.Width / bounds.Height, 3);
			Assert.True(bounds.Width > 100, "the drag sets the image's width");
			host.jgc();
			Assert.Empty(Shapes(layer));
			host.Run();
			Assert.Same(image, Shapes(layer).Single());
			form.Close();
		});
		File.Delete(png);
	}

	// Every tool's shape goes into the drawing file and comes back when the file is opened.
	[Fact]
	public void TheToolsShapesAreSavedAndReopenedWithTheDrawing()
	{
		string path = Path.Combine(Path.GetTempPath(), "DrawingToolTests-" + Guid.NewGuid().ToString("N") + ".drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cph.SetSelected(true);
			Click(host, 100, 100);
			Click(host, 200, 150);
			host.cpi.SetSelected(true);
			Click(host, 100, 200);
			Click(host, 200, 200);
			Click(host, 200, 300);
			Click(host, 250, 300);
			host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Commit));
			host.cqs.RememberText("abc");
			host.cpk.SetSelected(true);
			Click(host, 300, 120);
			host.cpj.SetSelected(true);
			Click(host, 320, 220);
			string[] kinds = Shapes(layer).Select(s => s.GetType().Name).OrderBy(n => n).ToArray();
			Assert.Equal(new[] { "ArrowLine", "PointHandle", "PolylineShape", "TextLabel" }, kinds);
			Assert.True(host.SaveFile(path));
			form.Close();

			form = new MainForm(path);
			form.Show();
			Application.DoEvents();
			host = Controls(form).OfType<EditorHost>().Single();
			IEnumerable<IShape> shapes = host.GetItemSequence().GetItems(ItemFilter.All).Concat(host.GetItemSequence().GetSecondaryItems(ItemFilter.All));
			Assert.Equal(kinds, shapes.Select(s => s.GetType().Name).OrderBy(n => n).ToArray());
			form.Close();
		});
		File.Delete(path);
	}

	// The unlicensed program (the licence stand-in refuses) allows 30 items: the tool shows the
	// limit message and adds nothing.
	[Fact]
	public void PastTheThirtyItemLimitTheLineToolShowsTheLimitMessageAndAddsNothing()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			for (int i = 0; i < 31; i++)
			{
				layer.AddShape(new LineShape2(new PointF(i, 0), new PointF(i, 10), 1, 1), false);
			}
			host.cph.SetSelected(true);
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
				Click(host, 100, 100);
			}
			Assert.Equal(new[] { StringResourceLoader.LookupString(-622444922) }, messages);
			Assert.Equal(31, Shapes(layer).Count);
			form.Close();
		});
	}

	// Splitting a polyline at an inner vertex replaces it by two pieces that meet at that vertex.
	[Fact]
	public void SplittingAPolylineAtAVertexGivesTwoPiecesThatUndo()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			PointF[] points = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10), new PointF(20, 10) };
			PolylineShape2 polyline = new PolylineShape2(points, false, 1, 1);
			layer.AddShape(polyline, false);
			host.crt(new ShapeCreation(host, polyline, ShapeCreation.Operation.SplitAtPoint, 1, default(PointF), 0f, null));
			List<IShape> pieces = Shapes(layer);
			Assert.Equal(2, pieces.Count);
			Assert.DoesNotContain(polyline, pieces);
			host.jgc();
			Assert.Same(polyline, Shapes(layer).Single());
			form.Close();
		});
	}

	// A corner between two collinear segments has no fillet (degenerate, so the tool's menu entry is
	// disabled), and neither has an end of an open outline; a right angle takes a radius.
	[Fact]
	public void ACornerRoundsOnlyWhereItsSegmentsTurn()
	{
		PointCollection straight = new PointCollection(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(20, 0) }, false);
		Assert.True(PointCollection.ComputeArc(1, straight).IsDegenerate());
		Assert.True(float.IsNaN(PointCollection.ComputeArc(0, straight).scale));
		PointCollection corner = new PointCollection(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false);
		PointCollection.ArcParameters arc = PointCollection.ComputeArc(1, corner);
		Assert.False(float.IsNaN(arc.scale) || arc.IsDegenerate());
		PointCollection.SegmentData segment = corner.GetOrCreateSegment(1);
		Assert.True(segment.TrySetRadius(arc, 4f));
		Assert.Equal(4f, segment.GetRadius(), 3);
	}

	// The canvas tool's pick on a closed outline's closing edge, from (0,10) back to (0,0), names the last segment.
	[Fact]
	public void APickOnAClosedOutlinesClosingEdgeGivesItsLastSegment()
	{
		PointF[] points = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10), new PointF(0, 10) };
		PolylineShape2 outline = new PolylineShape2(points, true, 1, 1);
		HitInfo hit = new HitInfo { PointDistance = float.MaxValue, SegmentDistance = float.MaxValue, CornerDistance = float.MaxValue };
		outline.MeasureHit(null, null, Point.Empty, new PointF(0, 5), ref hit);
		Assert.Equal(0f, hit.SegmentDistance);
		Assert.Equal(3, hit.SegmentIndex);
	}

	// A polyline (100,100)-(200,100)-(200,200) drawn and committed with the polyline tool, then the canvas tool.
	static void DrawCornerThenCanvasTool(EditorHost host)
	{
		host.cpi.SetSelected(true);
		Click(host, 100, 100);
		Click(host, 200, 100);
		Click(host, 200, 200);
		host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Commit));
		host.cph.SetSelected(true);
	}

	// Opens the tool's vertex menu with a right click at p and clicks the menu entry held in the named field.
	static void MenuEntry(EditorHost host, object tool, Point p, string entry)
	{
		Mouse(host, "OnMouseMove", MouseButtons.None, p);
		Mouse(host, "OnMouseDown", MouseButtons.Right, p);
		Mouse(host, "OnMouseUp", MouseButtons.Right, p);
		Type type = tool.GetType();
		while (type.GetField(entry, BindingFlags.Instance | BindingFlags.NonPublic) == null)
		{
			type = type.BaseType;
		}
		((ToolStripMenuItem)type.GetField(entry, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tool)).PerformClick();
	}

	// Extending from a polyline's last end draws a new line from that vertex to the click.
	[Fact]
	public void ExtendingFromThePolylinesLastEndAddsALineFromThatVertexThatUndoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			DrawCornerThenCanvasTool(host);
			MenuEntry(host, host.cph, new Point(200, 200), "removeItem");
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(300, 250));
			Click(host, 300, 250);
			ViewportTransform view = host.GetDocument();
			ArrowLine line = Assert.IsType<ArrowLine>(Shapes(layer).Single(s => !(s is PolylineShape)));
			Assert.Equal(view.ViewPointToDocument(new Point(200, 200)), line.GetStartPoint());
			host.jgc();
			Assert.IsType<PolylineShape>(Shapes(layer).Single());
			form.Close();
		});
	}

	// Free rounding (radius control at 0): the click commits the corner the preview showed at the pointer.
	[Fact]
	public void ARoundedCornerIsCommittedWithThePreviewsRadius()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			DrawCornerThenCanvasTool(host);
			MenuEntry(host, host.cph, new Point(200, 100), "joinItem");
			Cursor.Position = host.PointToScreen(new Point(170, 130));
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(170, 130));
			object drag = typeof(CanvasInteractionTool).GetField("dragState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host.cph);
			float preview = (float)drag.GetType().GetField("handleLength").GetValue(drag);
			Click(host, 170, 130);
			PolylineShape polyline = Assert.IsType<PolylineShape>(Shapes(layer).Single());
			Assert.True(preview > 0f);
			Assert.Equal(preview, polyline.GetPointAt(1).GetRadius(), 3);
			form.Close();
		});
	}

	// Sliding a polyline's last segment: the canvas shows the segment at its slid end while the pointer moves.
	[Fact]
	public void ASlidSegmentIsDrawnAtThePointerWhileSliding()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			DrawCornerThenCanvasTool(host);
			MenuEntry(host, host.cph, new Point(200, 150), "selectItem");
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(230, 260));
			using (Bitmap bitmap = new Bitmap(host.ClientSize.Width, host.ClientSize.Height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)) });
				}
				Assert.NotEqual(bitmap.GetPixel(207, 243).ToArgb(), bitmap.GetPixel(200, 243).ToArgb());
			}
			form.Close();
		});
	}

	// A locate click ends the point tool's locate mode, and its button comes up with it, as the text tool's does.
	[Fact]
	public void ThePointToolsLocateButtonComesUpAfterTheLocateClick()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cpj.SetSelected(true);
			host.Tools.penTool.SetSelected(true);
			Click(host, 180, 140);
			Assert.False(host.Tools.penTool.IsItemSelected());
			form.Close();
		});
	}

	// Attaching a point annotation to a target moves its reference vertex with the click, undoably.
	[Fact]
	public void AttachingAPointMovesItsReferenceVertexToTheClickThatUndoesAndRedoes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			host.cpj.SetSelected(true);
			Click(host, 180, 140);
			PointHandle point = Assert.IsType<PointHandle>(Shapes(layer).Single());
			PointF before = point.LocalPosition();
			MenuEntry(host, host.cpj, new Point(180, 140), "attachItem");
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(220, 180));
			Click(host, 220, 180);
			ViewportTransform view = host.GetDocument();
			PointF moved = view.ViewPointToDocument(new Point(220, 180));
			PointF from = view.ViewPointToDocument(new Point(180, 140));
			PointF after = new PointF(before.X + moved.X - from.X, before.Y + moved.Y - from.Y);
			Action<PointF> at = p =>
			{
				Assert.Equal(p.X, point.LocalPosition().X, 3);
				Assert.Equal(p.Y, point.LocalPosition().Y, 3);
			};
			at(after);
			host.jgc();
			at(before);
			host.Run();
			at(after);
			form.Close();
		});
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	static void Key(Control control, string name, EventArgs e)
	{
		typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
	}

	// A path picked in the point tool's strip (its Filter event) goes to the next point placed, not
	// only to the ones after it.
	[Fact]
	public void APathPickedInThePointStripGoesToTheNextPointPlaced()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			EditorHost host = Start(form, out layer);
			// A page level and its entry F1, as the level editor and the options form add them.
			using (SheetEditorForm levels = new SheetEditorForm(true, host.GetStyleConfig(), host.GetItemSequence()))
			{
				levels.Show();
				GrapeCity.Win.ElTabelleSheet.Sheet sheet = Field<GrapeCity.Win.ElTabelleSheet.Sheet>(levels, "sheet");
				sheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(0, 1);
				Key(sheet, "OnKeyDown", new KeyEventArgs(Keys.Space));
				sheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(1, 1);
				Key(sheet, "OnKeyPress", new KeyPressEventArgs('F'));
				sheet.Controls.OfType<TextBox>().Single().Text = "Floor";
				Key(sheet, "OnKeyDown", new KeyEventArgs(Keys.Up));
				Field<Button>(levels, "applyButton").PerformClick();
			}
			using (OptionsForm options = new OptionsForm(true, host.GetStyleConfig(), host.GetItemSequence()))
			{
				options.Show();
				Field<ComboBox[]>(options, "rowCombos")[0].Text = "F1";
				Field<Button>(options, "buttonPaste").PerformClick();
			}
			host.cpj.SetSelected(true);
			Mouse(host, "OnMouseMove", MouseButtons.None, new Point(150, 150));
			// The strip's path cell, picked from its list as the grid does it.
			List<ViewSettings.ItemPath> paths = Field<List<ViewSettings.ItemPath>>(Field<object>(host.cqp, "panel"), "paths");
			GrapeCity.Win.MultiRow.GcMultiRow grid = Field<GrapeCity.Win.MultiRow.GcMultiRow>(host.cqp, "multiRow");
			SelectableComboBoxCell cell = (SelectableComboBoxCell)grid[0, StringResourceLoader.LookupString(-622450884)];
			cell.SetSelectedIndex(paths.FindIndex(p => p.ToString() == "F1"));
			typeof(GrapeCity.Win.MultiRow.GcMultiRow).GetMethod("CommitUserValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { cell, 0, cell.Value });
			Click(host, 180, 140);
			PointHandle point = Assert.IsType<PointHandle>(Shapes(layer).Single());
			Assert.Equal("F1", point.GetReference().GetPath().ToString());
			form.Close();
		});
	}
}
