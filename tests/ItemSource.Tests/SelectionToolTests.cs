using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;
using Xunit;

// The select tool (リフレクト: click, crossing line and window picks; mirror of the selection) and
// the transform tool (copy, mirror, scale and rotate by the values of its option strip), as the
// program starts them, driven by canvas mouse events, with undo and redo through the host.
[Collection("Project data folder")]
public class SelectionToolTests
{
	public SelectionToolTests()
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

	// The main window with one active layer holding three lines (screen points): A (100,100)-(200,100),
	// B (100,200)-(200,200) and C (300,100)-(300,250).
	static EditorHost Start(MainForm form, out FilterableTreeNode layer, out LineShape2[] lines)
	{
		form.Show();
		Application.DoEvents();
		EditorHost host = Controls(form).OfType<EditorHost>().Single();
		host.GetProject().Layout = Project.PaperLayout.None;
		layer = new FilterableTreeNode(host, "L", 1, 1);
		host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
		host.cqy.SetActiveValue(layer);
		lines = new[]
		{
			Line(host, 100, 100, 200, 100),
			Line(host, 100, 200, 200, 200),
			Line(host, 300, 100, 300, 250),
		};
		foreach (LineShape2 line in lines)
		{
			layer.AddShape(line, false);
		}
		return host;
	}

	static LineShape2 Line(EditorHost host, int x1, int y1, int x2, int y2)
	{
		ViewportTransform view = host.GetDocument();
		return new LineShape2(view.ViewPointToDocument(new Point(x1, y1)), view.ViewPointToDocument(new Point(x2, y2)), 1, 1);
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

	// A value typed into a cell of the transform strip and committed, as the grid reports it.
	static void Type(CellStripControl2 strip, int cellId, object value)
	{
		GcMultiRow grid = (GcMultiRow)typeof(CellStripControl2).GetField("grid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(strip);
		string name = StringResourceLoader.LookupString(cellId);
		Cell cell = grid[0, name];
		cell.Value = value;
		foreach (string handler in new[] { "OnCellContentClick", "OnCellEndEdit" })
		{
			MethodInfo method = typeof(CellStripControl2).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
			object args = handler == "OnCellEndEdit"
				? new CellEndEditEventArgs(0, 0, name, CellScope.Row)
				: new CellEventArgs(0, 0, name, CellScope.Row);
			method.Invoke(strip, new[] { grid, args });
		}
	}

	static PointF Model(EditorHost host, int x, int y)
	{
		return host.GetDocument().ViewPointToDocument(new Point(x, y));
	}

	static void Near(PointF expected, PointF actual)
	{
		Assert.Equal(expected.X, actual.X, 2);
		Assert.Equal(expected.Y, actual.Y, 2);
	}

	[Fact]
	public void AClickSelectsTheShapeUnderThePointerAndEmptyPaperNothing()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.SelectTool.SetSelected(true);
			Click(host, 400, 300);
			Assert.Empty(host.jfx());
			Assert.Equal(3, layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Count());
			Near(Model(host, 100, 100), lines[0].StartPoint());
			Click(host, 150, 101);
			Assert.Same(lines[0], host.jfx().Single());
			form.Close();
		});
	}

	[Fact]
	public void ACrossingLineSelectsTheShapesItCrossesAndAWindowOnlyThoseWhollyInside()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.GetProject().Layout = Project.PaperLayout.Crossing;
			host.SelectTool.SetSelected(true);
			Click(host, 150, 80);
			Click(host, 160, 220);
			Assert.Equal(new IShape[] { lines[0], lines[1] }, host.jfx().OrderBy(s => Array.IndexOf(lines, s)));
			host.ClearSelection();
			host.GetProject().Layout = Project.PaperLayout.Enclosing;
			host.SelectTool.SetSelected(true);
			Click(host, 80, 80);
			Click(host, 320, 210);
			// C reaches below the window: only A and B lie wholly inside.
			Assert.Equal(new IShape[] { lines[0], lines[1] }, host.jfx().OrderBy(s => Array.IndexOf(lines, s)));
			host.ClearSelection();
			Click(host, 80, 80);
			Click(host, 250, 150);
			Assert.Same(lines[0], host.jfx().Single());
			form.Close();
		});
	}

	// With the mirror box on at axis angle 90 the selection is reflected about the vertical through
	// its pivot and put at the click; one undo brings it back, redo does it again.
	[Fact]
	public void TheSelectToolMirrorsTheSelectionAtTheClickAsOneUndoStep()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.SelectTool.SetSelected(true);
			Click(host, 120, 100);
			Assert.Same(lines[0], host.jfx().Single());
			// The menu's placement item shows the strip; the mirror box and axis angle typed there redraw the preview.
			typeof(InteractionTool).GetMethod("PlaceAtCursor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.SelectTool, new object[] { null, EventArgs.Empty });
			Type(host.cqv, -622446841, true);
			Type(host.cqv, -622447058, "90");
			Click(host, 120, 300);
			// The pivot (120,100) goes to (120,300) and the line turns about it.
			Near(Model(host, 140, 300), lines[0].StartPoint());
			Near(Model(host, 40, 300), lines[0].EndPoint());
			// The grip (the base point) goes with the selection, and back on undo.
			Near(Model(host, 120, 300), host.jfw());
			host.jgc();
			Near(Model(host, 100, 100), lines[0].StartPoint());
			Near(Model(host, 200, 100), lines[0].EndPoint());
			Near(Model(host, 120, 100), host.jfw());
			host.Run();
			Near(Model(host, 140, 300), lines[0].StartPoint());
			form.Close();
		});
	}

	// The select strip's layout switch (here through its shortcut command) reaches the select tool, whose
	// prompt follows the new mode.
	[Fact]
	public void TheSelectStripsModeSwitchGivesTheSelectToolsPromptForThatMode()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.SelectTool.SetSelected(true);
			Assert.Equal("反転対象を選択してください。", host.StatusDockHelper.GetTitleText());
			host.col.Commit();
			Assert.Equal(Project.PaperLayout.Line, host.GetProject().Layout);
			Assert.Equal("反転軸を指定してください。", host.StatusDockHelper.GetTitleText());
			form.Close();
		});
	}

	// The select strip's two buttons, off until a pick: the first drops the selection (one undo step),
	// the second takes the next click as the grip.
	[Fact]
	public void TheSelectStripsButtonsDropTheSelectionAndSetTheGripAtTheNextClick()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.SelectTool.SetSelected(true);
			GcMultiRow grid = (GcMultiRow)typeof(PageNavigatorControl2).GetField("cell_iaarrange", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host.cqm);
			Action<int> press = id => typeof(PageNavigatorControl2).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(host.cqm, new object[] { grid, new CellEventArgs(0, 0, StringResourceLoader.LookupString(id), CellScope.Row) });
			Assert.False(grid[0, StringResourceLoader.LookupString(-622443266)].Enabled);
			Click(host, 150, 101);
			Assert.True(grid[0, StringResourceLoader.LookupString(-622443266)].Enabled);
			press(-622443266);
			Assert.Empty(host.jfx());
			host.jgc();
			Assert.Same(lines[0], host.jfx().Single());
			press(-622443190);
			Assert.Equal("角度を確定後「Enter」で終了します。", host.StatusDockHelper.GetTitleText());
			Click(host, 400, 300);
			Near(Model(host, 400, 300), host.jfw());
			Assert.Same(lines[0], host.jfx().Single());
			form.Close();
		});
	}

	// Rotation 90 typed in the transform strip: each click adds a copy of the selection turned a
	// quarter about its pivot and put at the click, as one undo step; the original stays.
	[Fact]
	public void TheTransformToolAddsARotatedCopyAtTheClickAsOneUndoStep()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			host.GetProject().Layout = Project.PaperLayout.Enclosing;
			host.SelectTool.SetSelected(true);
			Click(host, 80, 80);
			Click(host, 220, 120);
			Assert.Same(lines[0], host.jfx().Single());
			host.coz.SetSelected(true);
			Type(host.cqu, -622446997, "90");
			Click(host, 500, 300);
			List<IShape> shapes = layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).ToList();
			Assert.Equal(4, shapes.Count);
			Near(Model(host, 100, 100), lines[0].StartPoint());
			LineShape2 copy = shapes.Except(lines).Cast<LineShape2>().Single();
			// The pivot is the window's centre (150,100): the copy stands upright through (500,300).
			Point start = host.GetDocument().ToRoundedViewPoint(copy.StartPoint());
			Point end = host.GetDocument().ToRoundedViewPoint(copy.EndPoint());
			Assert.InRange(start.X, 499, 501);
			Assert.InRange(end.X, 499, 501);
			Assert.InRange(Math.Abs(end.Y - start.Y), 99, 101);
			Assert.InRange((start.Y + end.Y) / 2, 299, 301);
			host.jgc();
			Assert.Equal(3, layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Count());
			host.Run();
			Assert.Equal(4, layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).Count());
			form.Close();
		});
	}

	// The line tool's three sub-modes: pen picks the clicked shape's layer in the tree and its style, line gives
	// the clicked shape the current style (one undo step), arc highlights every shape of that style.
	[Fact]
	public void TheSubModesPickTheLayerApplyTheCurrentStyleAndHighlightItsShapes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			FilterableTreeNode layer;
			LineShape2[] lines;
			EditorHost host = Start(form, out layer, out lines);
			FilterableTreeNode other = new FilterableTreeNode(host, "M", 1, 1);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(other);
			layer.RemoveShape(lines[2]);
			other.AddShape(lines[2], false);
			host.cph.SetSelected(true);
			host.Tools.SetActiveTool(ToolController.ActiveToolKind.Pen);
			host.GetProject().CopiesAcross = 2;
			Click(host, 300, 180);
			// The pick also takes the clicked shape's style as the current one.
			Assert.Same(other, host.cqy.GetActiveValue());
			Assert.Equal(1, host.GetProject().CopiesAcross);
			host.GetProject().CopiesAcross = 2;
			host.GetProject().CopiesDown = 3;
			host.Tools.SetActiveTool(ToolController.ActiveToolKind.Line);
			Click(host, 150, 100);
			LineShape2 styled = layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)).OfType<LineShape2>().Single(l => l != lines[1]);
			Assert.NotSame(lines[0], styled);
			Assert.Equal(2, styled.FirstIndex());
			Assert.Equal(3, styled.SecondIndex());
			Near(lines[0].StartPoint(), styled.StartPoint());
			host.Tools.SetActiveTool(ToolController.ActiveToolKind.Arc);
			List<IShape> highlights = (List<IShape>)typeof(EditorHost).GetField("highlights", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
			Assert.Same(styled, highlights.Single());
			host.Tools.SetActiveTool(ToolController.ActiveToolKind.None);
			host.jgc();
			Assert.Contains(lines[0], layer.Query(ItemFilter.Shallow).Concat(layer.QuerySecondary(ItemFilter.Shallow)));
			form.Close();
		});
	}
}
