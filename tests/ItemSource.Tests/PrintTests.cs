using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

// Paper size and printing from the program's start: the paper-size dialog from the status strip's
// paper label with its undo, and the print mode, whose area is dragged on the canvas and printed
// on the default printer (the cups-pdf printer set up as the README says).
[Collection("Project data folder")]
public class PrintTests
{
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

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	static void Raise(Control control, string method, EventArgs e)
	{
		typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
	}

	[Fact]
	public void ThePaperLabelsDialogSetsTheDrawingsPaperAndUndoPutsItBack()
	{
		string path = Path.Combine(Path.GetTempPath(), "PrintTests-" + Guid.NewGuid().ToString("N") + ".drw");
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Label label = Field<Label>(host.StatusDockHelper, "paperSizeLabel");
			Assert.Equal(StringResourceLoader.LookupString(-622434634), label.Text);
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (PaperSizeDialog dialog in Application.OpenForms.OfType<PaperSizeDialog>().ToArray())
					{
						timer.Stop();
						Field<ComboBox>(dialog, "sizeCombo").SelectedIndex = 0;
						Field<NumericUpDown>(dialog, "widthInput").Value = 500;
						Field<NumericUpDown>(dialog, "heightInput").Value = 300;
						Field<Button>(dialog, "okButton").PerformClick();
					}
				};
				timer.Start();
				Raise(label, "OnClick", EventArgs.Empty);
			}
			Assert.Equal(new Size(500, 300), host.GetStyleConfig().PageSize);
			Assert.Equal(new SizeF(500, 300), host.GetDocument().GetPageBounds().Size);
			Assert.Equal(string.Format(StringResourceLoader.LookupString(-622430311), 500, 300), label.Text);

			host.jgc();
			Assert.Equal(PaperSizeDialog.PaperA1Landscape, host.GetStyleConfig().PageSize);
			Assert.Equal(new SizeF(841, 594), host.GetDocument().GetPageBounds().Size);
			Assert.Equal(StringResourceLoader.LookupString(-622434634), label.Text);

			// The paper is the drawing's: a saved drawing opens with its paper, in the dialog's
			// size and on the paper label too.
			host.Run();
			Assert.True(host.SaveFile(path));
			form.Close();
			form = new MainForm(path);
			host = Start(form);
			Assert.Equal(new SizeF(500, 300), host.GetDocument().GetPageBounds().Size);
			Assert.Equal(new Size(500, 300), host.GetStyleConfig().PageSize);
			Assert.Equal(string.Format(StringResourceLoader.LookupString(-622430311), 500, 300), Field<Label>(host.StatusDockHelper, "paperSizeLabel").Text);
			form.Close();
		});
		File.Delete(path);
	}

	[Fact]
	public void ThePrintModesDraggedAreaPrintsAsOnePageOnTheCupsPdfPrinter()
	{
		string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
		Directory.CreateDirectory(folder);
		string[] before = Directory.GetFiles(folder);
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode layer = new FilterableTreeNode(host, "layer", 1, 100);
			host.cqy.GetTreeView().Nodes[0].Nodes.Add(layer);
			host.cqy.SetActiveValue(layer);
			layer.AddShape(new PolylineShape2(new[] { new PointF(20, 20), new PointF(200, 20), new PointF(200, 150), new PointF(20, 150) }, true, 1, 1), false);
			layer.AddShape(new LineShape2(new PointF(20, 20), new PointF(200, 150), 1, 2), false);
			host.GetItemSequence().Title = "plan";

			Assert.True(host.coq.TryActivate());
			Application.DoEvents();
			PaperSize paper = host.coq.Tracker.Document.DefaultPageSettings.PaperSize;
			SizeF size = new SizeF((float)Math.Round(paper.Width * 0.254), (float)Math.Round(paper.Height * 0.254));
			Assert.Equal(new RectangleF(new PointF(-size.Width / 2, -size.Height / 2), size), host.coq.GetBounds());

			// A drag from the drawing's origin to (100, 50) moves the area's centre with the pointer.
			ViewportTransform view = host.GetDocument();
			Point from = view.ToRoundedViewPoint(new PointF(0, 0));
			Point to = view.ToRoundedViewPoint(new PointF(100, 50));
			Raise(host, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			Raise(host, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			Raise(host, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
			RectangleF area = host.coq.GetBounds();
			PointF moved = new PointF(view.ViewPointToDocument(to).X - view.ViewPointToDocument(from).X, view.ViewPointToDocument(to).Y - view.ViewPointToDocument(from).Y);
			Assert.Equal(moved.X, area.X + area.Width / 2, 3);
			Assert.Equal(moved.Y, area.Y + area.Height / 2, 3);

			host.cpz.Commit();
			form.Close();
		});
		string pdf = null;
		for (int i = 0; i < 300 && pdf == null; i++)
		{
			System.Threading.Thread.Sleep(100);
			pdf = Directory.GetFiles(folder).Except(before).FirstOrDefault();
		}
		Assert.NotNull(pdf);
		System.Threading.Thread.Sleep(500);
		string text = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(28591));
		Assert.Single(Regex.Matches(text, @"/Type\s*/Page\b").Cast<Match>());
	}

	// Mono reports a right press during a left drag as Left|Right: it cancels the drag.
	[Fact]
	public void ARightPressDuringTheAreasDragPutsItBack()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			Assert.True(host.coq.TryActivate());
			RectangleF start = host.coq.GetBounds();
			Point from = host.GetDocument().ToRoundedViewPoint(new PointF(0, 0));
			Raise(host, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			Raise(host, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, from.X + 80, from.Y + 40, 0));
			Assert.NotEqual(start, host.coq.GetBounds());
			Raise(host, "OnMouseDown", new MouseEventArgs(MouseButtons.Left | MouseButtons.Right, 1, from.X + 80, from.Y + 40, 0));
			Assert.Equal(start, host.coq.GetBounds());
			form.Close();
		});
	}
}
