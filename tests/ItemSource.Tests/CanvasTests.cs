using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The drawing view: painting the shown layers, zoom at the pointer, zoom to fit, undo and redo.
[Collection("Project data folder")]
public class CanvasTests
{
	// A drawing as the model builds it: one group, layer A with two crossing lines, layer B with a
	// circle and a short line.
	sealed class Drawing
	{
		public MainForm Form;
		public EditorHost Host;
		public FilterableTreeNode A, B;
		public LineShape2 Line;
		public LineShape2 ShortLine;

		public Drawing(bool withShapes)
		{
			Form = new MainForm(null);
			Form.Show();
			Application.DoEvents();
			Host = Form.Controls.OfType<ToolStripLayoutContainer>().Single().ContentPanel.Controls.OfType<EditorHost>().Single();
			if (!withShapes)
			{
				return;
			}
			var group = new FilterableTreeNode(Host, "G", 1, 1);
			Host.cqy.GetFirstFolder().Nodes.Add(group);
			A = new FilterableTreeNode(Host, "A", 1, 1);
			B = new FilterableTreeNode(Host, "B", 1, 1);
			group.Nodes.Add(A);
			group.Nodes.Add(B);
			Host.cqy.SetActiveValue(A);
			Line = new LineShape2(new PointF(-300, -200), new PointF(300, 200), 0, 0);
			A.AddShape(Line, false);
			A.AddShape(new LineShape2(new PointF(-300, 200), new PointF(300, -200), 0, 0), false);
			B.AddShape(new PositionedShape(new PointF(100, 50), new SizeF(80, 80), 0, 0, 360, 0, 0), false);
			ShortLine = new LineShape2(new PointF(-350, -250), new PointF(-100, -250), 0, 0);
			B.AddShape(ShortLine, false);
		}

		// The host's own paint into a bitmap of its size.
		public Bitmap Paint()
		{
			var bitmap = new Bitmap(Host.ClientSize.Width, Host.ClientSize.Height);
			using (var g = Graphics.FromImage(bitmap))
			{
				typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Host, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)) });
			}
			return bitmap;
		}

		// Whether a dark pixel lies within a pixel of the drawing point.
		public bool DarkAt(Bitmap bitmap, PointF point)
		{
			Point p = Host.GetDocument().ToRoundedViewPoint(point);
			for (int dx = -1; dx <= 1; dx++)
				for (int dy = -1; dy <= 1; dy++)
					if (bitmap.GetPixel(p.X + dx, p.Y + dy).GetBrightness() < 0.5f)
						return true;
			return false;
		}
	}

	[Fact]
	public void TheShownLayersArePaintedAndAHiddenLayerIsNot()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(true);
			using (var shown = d.Paint())
			{
				Assert.True(d.DarkAt(shown, new PointF(-225, -250)));
				Assert.True(d.DarkAt(shown, new PointF(0, 0)));
			}
			d.B.SetBusy(false);
			using (var hidden = d.Paint())
			{
				Assert.False(d.DarkAt(hidden, new PointF(-225, -250)));
				Assert.True(d.DarkAt(hidden, new PointF(0, 0)));
			}
			d.Form.Close();
		});
	}

	// A new drawing reloads the default (solid) pens; every shape here draws with pen style 0. The
	// pointer is away (on the View menu), so no guide line is drawn after the shapes.
	[Fact]
	public void AfterTheReloadTheShapesAreDrawnWithTheProfilesPenAtOnce()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(true);
			typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d.Host, new object[] { EventArgs.Empty });
			d.Host.GetStyleConfig().PenStyles[0].SetDashPattern(new[] { 1f, 9f });
			d.Paint().Dispose();
			Assert.True(d.Host.cpd.Commit());
			using (var solid = d.Paint())
			{
				for (float x = -340; x <= -110; x += 5)
					Assert.True(d.DarkAt(solid, new PointF(x, -250)));
			}
			d.Form.Close();
		});
	}

	[Fact]
	public void TheGridShowsEveryGridSpacingWhileProjectShowsIt()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(false);
			var project = d.Host.GetProject();
			project.GridSpacing = 100;
			project.ShowGrid = true;
			Point onLine = d.Host.GetDocument().ToRoundedViewPoint(new PointF(-200, 250));
			Point between = d.Host.GetDocument().ToRoundedViewPoint(new PointF(-150, 250));
			using (var shown = d.Paint())
			{
				Assert.Equal(d.Host.GetStyleConfig().GridColor.ToArgb(), shown.GetPixel(onLine.X, onLine.Y).ToArgb());
				Assert.NotEqual(d.Host.GetStyleConfig().GridColor.ToArgb(), shown.GetPixel(between.X, between.Y).ToArgb());
			}
			project.ShowGrid = false;
			using (var hidden = d.Paint())
			{
				Assert.NotEqual(d.Host.GetStyleConfig().GridColor.ToArgb(), hidden.GetPixel(onLine.X, onLine.Y).ToArgb());
			}
			// Closing saves the settings: the next start shows the grid again.
			project.ShowGrid = true;
			d.Form.Close();
		});
	}

	[Fact]
	public void TheWheelZoomsKeepingThePointUnderThePointer()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(true);
			var v = d.Host.GetDocument();
			var pointer = new Point(120, 90);
			PointF under = v.ViewPointToDocument(pointer);
			d.Host.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, pointer.X, pointer.Y, 120));
			// One notch zooms by Project's zoom factor.
			Assert.Equal(d.Host.GetProject().ZoomFactor, v.GetZoom(), 3);
			Assert.Equal(pointer, v.ToRoundedViewPoint(under));
			d.Host.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, pointer.X, pointer.Y, -120));
			Assert.Equal(1f, v.GetZoom(), 3);
			Assert.Equal(pointer, v.ToRoundedViewPoint(under));
			// Project's limits hold: 1/GridHeight at the least.
			for (int i = 0; i < 40; i++)
				d.Host.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, pointer.X, pointer.Y, -120));
			Assert.Equal(1f / d.Host.GetProject().GridHeight, v.GetZoom(), 4);
			d.Form.Close();
		});
	}

	[Fact]
	public void DraggingWithTheMiddleButtonPansTheDrawingWithThePointer()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(true);
			var v = d.Host.GetDocument();
			PointF grabbed = v.ViewPointToDocument(new Point(100, 100));
			Mouse(d.Host, "OnMouseDown", MouseButtons.Middle, 100, 100);
			Mouse(d.Host, "OnMouseMove", MouseButtons.Middle, 130, 90);
			Mouse(d.Host, "OnMouseMove", MouseButtons.Middle, 160, 140);
			Mouse(d.Host, "OnMouseUp", MouseButtons.Middle, 160, 140);
			Assert.Equal(new Point(160, 140), v.ToRoundedViewPoint(grabbed));
			// Moving without the button no longer pans.
			Mouse(d.Host, "OnMouseMove", MouseButtons.None, 10, 10);
			Assert.Equal(new Point(160, 140), v.ToRoundedViewPoint(grabbed));
			d.Form.Close();
		});
	}

	// The wheel goes to the control that has the focus; a closed dialog leaves it nowhere under Mono.
	[Fact]
	public void AfterADialogClosesThePointerOverTheDrawingGivesItTheFocusBackForTheWheel()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(false);
			var label = (Label)typeof(ToolbarDock).GetField("paperSizeLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d.Host.StatusDockHelper);
			using (var timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) => { timer.Stop(); Application.OpenForms.OfType<PaperSizeDialog>().Single().Close(); };
				timer.Start();
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
			}
			Mouse(d.Host, "OnMouseMove", MouseButtons.None, 50, 50);
			Assert.True(d.Form.ContainsFocus);
			d.Form.Close();
		});
	}

	static void Mouse(EditorHost host, string handler, MouseButtons button, int x, int y)
	{
		typeof(EditorHost).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
			.Invoke(host, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
	}

	[Fact]
	public void ZoomToFitFramesTheSelectedShapesAndLeavesAnEmptyDrawingAlone()
	{
		Ui.Run(() =>
		{
			var empty = new Drawing(false);
			var ev = empty.Host.GetDocument();
			empty.Host.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 50, 60, 120));
			float zoom = ev.GetZoom();
			PointF origin = ev.GetOrigin();
			empty.Host.coy.Commit();
			Assert.Equal(zoom, ev.GetZoom());
			Assert.Equal(origin, ev.GetOrigin());
			empty.Form.Close();

			var d = new Drawing(true);
			var v = d.Host.GetDocument();
			foreach (var shape in d.B.Query(ItemFilter.All))
				d.Host.crt(shape, true);
			d.Host.coy.Commit();
			// Layer B spans x -350..180 and y -250..130: the view holds all of it and is centred on it
			// (to the pixel the centre falls on).
			RectangleF view = v.GetViewBounds();
			Assert.True(view.Left <= -350 && view.Right >= 180 && view.Top <= -250 && view.Bottom >= 130);
			Assert.True(view.Width < 560 || view.Height < 400);
			Assert.InRange(view.X + view.Width / 2, -86f, -84f);
			Assert.InRange(view.Y + view.Height / 2, -61f, -59f);
			Assert.Equal(new Point(d.Host.ClientSize.Width / 2, d.Host.ClientSize.Height / 2), v.ToRoundedViewPoint(new PointF(-85, -60)));
			d.Form.Close();
		});
	}

	[Fact]
	public void AChangeUndoneComesBackWithRedo()
	{
		Ui.Run(() =>
		{
			var d = new Drawing(true);
			d.Host.crt(new ShapeCreation(d.Host, d.Line, ShapeCreation.Operation.線上, 0, new PointF(0, 280), 0, new LayoutOptions(false, false, 0, 0)));
			Assert.Equal(3, d.A.Query(ItemFilter.All).Count());
			d.Host.info画面情報.Find(Keys.Control | Keys.Z).Commit();
			Assert.Equal(2, d.A.Query(ItemFilter.All).Count());
			d.Host.info画面情報.Find(Keys.Control | Keys.Y).Commit();
			Assert.Equal(3, d.A.Query(ItemFilter.All).Count());
			d.Form.Close();
		});
	}
}
