using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The layer tree panel of the main window: its context-menu jobs on folders, as the menu items run
// them, with undo and redo through EditorHost.
[Collection("Project data folder")]
public class LayerTreeTests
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

	static TreeItemSource Root(EditorHost host)
	{
		return host.cqy.GetFirstFolder();
	}

	static string TitleText(EditorHost host)
	{
		object label = Member(host.StatusDockHelper, "titleLabel");
		return (string)label.GetType().GetProperty("Text").GetValue(label, null);
	}

	static object Member(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	// Runs a context-menu handler of the panel on the node the menu was opened for.
	static void Menu(EditorHost host, TreeNode node, string handler)
	{
		ProjectTreePanel panel = host.cqy;
		typeof(ProjectTreePanel).GetField("selectedRoot", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, node as TreeItemSource);
		typeof(ProjectTreePanel).GetField("selectedNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, node as FilterableTreeNode);
		typeof(ProjectTreePanel).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty });
	}

	// Ends the in-place edit the way the tree view does when the user presses Enter (null: Escape).
	static void EndEdit(EditorHost host, TreeNode node, string label)
	{
		typeof(ProjectTreePanel).GetMethod("HandleAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(host.cqy, new object[] { host.cqy.GetTreeView(), new NodeLabelEditEventArgs(node, label) });
	}

	static FilterableTreeNode NewFolder(EditorHost host, TreeNode parent, string name)
	{
		Menu(host, parent, parent is TreeItemSource ? "OnRootNewClick" : "OnNodeNewClick");
		FilterableTreeNode folder = (FilterableTreeNode)parent.Nodes[parent.Nodes.Count - 1];
		EndEdit(host, folder, name);
		return folder;
	}

	static string[] Names(TreeNode parent)
	{
		return parent.Nodes.OfType<FilterableTreeNode>().Select(n => n.GetName()).ToArray();
	}

	[Fact]
	public void FoldersAreAddedRenamedAndDeletedWithUndoAndRedo()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			TreeItemSource root = Root(host);
			FilterableTreeNode a = NewFolder(host, root, "A");
			FilterableTreeNode b = NewFolder(host, a, "B");
			Assert.Equal(new[] { "A" }, Names(root));
			Assert.Equal(new[] { "B" }, Names(a));
			// The first folder of a new drawing becomes the active layer.
			Assert.Same(a, host.cqy.GetActiveValue());

			host.jgc();
			Assert.Empty(Names(a));
			host.Run();
			Assert.Equal(new[] { "B" }, Names(a));

			Menu(host, b, "OnNodeRenameClick");
			EndEdit(host, b, "C");
			Assert.Equal("C", b.GetName());
			host.jgc();
			Assert.Equal("B", b.GetName());
			host.Run();
			Assert.Equal("C", b.GetName());

			// Escape during a rename keeps the old name and records nothing.
			Menu(host, b, "OnNodeRenameClick");
			EndEdit(host, b, null);
			Assert.Equal("C", b.GetName());
			host.jgc();
			Assert.Equal("B", b.GetName());
			host.Run();

			// Renaming the root names the drawing.
			Menu(host, root, "OnRootRenameClick");
			EndEdit(host, root, "plan");
			Assert.Equal("plan", host.GetItemSequence().Title);
			Assert.Equal("plan", root.ToString());
			Assert.StartsWith("plan", TitleText(host));
			host.jgc();
			Assert.Equal("", host.GetItemSequence().Title);
			host.Run();
			Assert.Equal("plan", host.GetItemSequence().Title);

			FilterableTreeNode d = NewFolder(host, root, "D");
			Menu(host, a, "OnNodeActivateClick");
			Menu(host, a, "OnNodeMoveClick");
			Assert.Equal(new[] { "D" }, Names(root));
			// Deleting the folder that held the active layer makes another one active.
			Assert.Same(d, host.cqy.GetActiveValue());
			host.jgc();
			Assert.Equal(new[] { "A", "D" }, Names(root));
			Assert.Equal(new[] { "C" }, Names(a));
			Assert.Same(a, host.cqy.GetActiveValue());
			host.Run();
			Assert.Equal(new[] { "D" }, Names(root));
			form.Close();
		});
	}

	[Fact]
	public void DeletingAFolderDropsTheShapesOfItsSubtreeFromTheSelection()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode a = NewFolder(host, Root(host), "A");
			FilterableTreeNode b = NewFolder(host, a, "B");
			TextLabel label = new TextLabel("note", "Sans", false, true, new PointF(7, 8), ContentAlignment.MiddleCenter, new SizeF(3, 3), 9f, 0f, 1);
			b.AddShape(label, false);
			Menu(host, b, "OnNodeSelectAllClick");
			Assert.Equal(new IShape[] { label }, host.jfx());
			Menu(host, a, "OnNodeMoveClick");
			Assert.Empty(host.jfx());
			host.jgc();
			Assert.Equal(new IShape[] { label }, host.GetItemSequence().GetItems(ItemFilter.All));
			form.Close();
		});
	}

	[Fact]
	public void NewFoldersCanBeMadeDownToTheSeventhLevel()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			ProjectTreePanel panel = host.cqy;
			ToolStripItem newItem = (ToolStripItem)Member(panel, "nodeNewItem");
			ContextMenuStrip menu = (ContextMenuStrip)Member(panel, "nodeMenu");
			MethodInfo click = typeof(ProjectTreePanel).GetMethod("HandleTreeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
			TreeNode parent = Root(host);
			List<bool> offered = new List<bool>();
			for (int level = 2; level <= 7; level++)
			{
				parent = NewFolder(host, parent, "L" + level);
				parent.EnsureVisible();
				Rectangle bounds = parent.Bounds;
				// A right click on the folder opens its menu.
				click.Invoke(panel, new object[] { panel.GetTreeView(), new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0) });
				offered.Add(newItem.Enabled);
				menu.Close();
			}
			Assert.Equal(new[] { true, true, true, true, true, false }, offered);
			form.Close();
		});
	}

	[Fact]
	public void FoldersAndWholeSubtreesAreHiddenAndShownWithTheirShapes()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			TreeItemSource root = Root(host);
			FilterableTreeNode a = NewFolder(host, root, "A");
			FilterableTreeNode b = NewFolder(host, a, "B");
			LineShape2 line = new LineShape2(new PointF(0, 0), new PointF(1, 1), 1, 1);
			b.AddShape(line, false);

			Menu(host, b, "OnNodeHideClick");
			Assert.Equal(new[] { true, false }, new[] { a.IsBusy(), b.IsBusy() });
			Assert.Empty(host.GetItemSequence().GetItems(ItemFilter.Visible));
			host.jgc();
			Assert.True(b.IsBusy());
			Assert.Equal(new IShape[] { line }, host.GetItemSequence().GetItems(ItemFilter.Visible));

			// The subtree entries set every folder below and including the node.
			Menu(host, a, "OnNodeUnlockClick");
			Assert.Equal(new[] { false, false }, new[] { a.IsBusy(), b.IsBusy() });
			Menu(host, b, "OnNodeShowClick");
			Assert.Equal(new[] { false, true }, new[] { a.IsBusy(), b.IsBusy() });
			Menu(host, a, "OnNodeLockClick");
			Assert.Equal(new[] { true, true }, new[] { a.IsBusy(), b.IsBusy() });
			host.jgc();
			host.jgc();
			host.jgc();
			Assert.Equal(new[] { true, true }, new[] { a.IsBusy(), b.IsBusy() });
			host.Run();
			Assert.Equal(new[] { false, false }, new[] { a.IsBusy(), b.IsBusy() });
			form.Close();
		});
	}

	[Fact]
	public void SelectAndCountTakeTheShapesOfOneKindInTheSubtree()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			TreeItemSource root = Root(host);
			FilterableTreeNode a = NewFolder(host, root, "A");
			FilterableTreeNode b = NewFolder(host, a, "B");
			FilterableTreeNode c = NewFolder(host, root, "C");
			PolylineShape2 inner = new PolylineShape2(new[] { new PointF(0, 0), new PointF(10, 0), new PointF(10, 10) }, false, 1, 1);
			PositionedShape arc = new PositionedShape(new PointF(50, 60), new SizeF(10, 10), 0, 90, 0, 1, 1);
			PolylineShape2 other = new PolylineShape2(new[] { new PointF(0, 5), new PointF(5, 5) }, false, 1, 1);
			b.AddShape(inner, false);
			a.AddShape(arc, false);
			c.AddShape(other, false);

			Menu(host, a, "OnNodeSelectLinesClick");
			Assert.True(host.SelectTool.IsItemSelected());
			Assert.Equal(new IShape[] { inner }, host.jfx());
			Menu(host, a, "OnNodeSelectAllClick");
			Assert.Equal(new IShape[] { inner, arc }, host.jfx().OrderBy(s => s == arc));

			ItemBase.DisposeSelected(host);
			host.ClearSelection();
			Menu(host, root, "OnRootCountLinesClick");
			Assert.True(host.CountTool.IsItemSelected());
			Assert.Equal(new IShape[] { inner, other }, host.jfx().OrderBy(s => s == other));
			form.Close();
		});
	}
	[Fact]
	public void TheFolderScaleDialogRescalesTheFoldersShapesWithUndo()
	{
		Ui.Run(() =>
		{
			MainForm form = new MainForm(null);
			EditorHost host = Start(form);
			FilterableTreeNode a = NewFolder(host, Root(host), "A");
			PolylineShape2 line = new PolylineShape2(new[] { new PointF(10, 20), new PointF(30, 40) }, false, 1, 1);
			a.AddShape(line, false);
			Func<string> points = () => string.Join(" ", line.GetPoints().Cast<PointF>().Select(p => p.X + "," + p.Y));
			// The user marks the folder's row, gives it the ratio 2:1 with rescaling on, applies and
			// closes the dialog.
			form.BeginInvoke(new Action(() =>
			{
				SheetEditorForm2 dialog = Application.OpenForms.OfType<SheetEditorForm2>().Single();
				((RadioButton)Member(dialog, "rbLeft")).Checked = true;
				GrapeCity.Win.ElTabelleSheet.Sheet sheet = (GrapeCity.Win.ElTabelleSheet.Sheet)Member(dialog, "tableSheet1");
				sheet[1, 0].Value = 1;
				sheet[2, 0].Value = 2;
				typeof(SheetEditorForm2).GetMethod("cyc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
				dialog.Close();
			}));
			Menu(host, a, "OnNodeSheetClick");
			Assert.Equal(new[] { 2, 1 }, new[] { a.Width, a.Height });
			Assert.Equal("20,40 60,80", points());
			host.jgc();
			Assert.Equal(new[] { 1, 1 }, new[] { a.Width, a.Height });
			Assert.Equal("10,20 30,40", points());
			form.Close();
		});
	}
}
