/*
 * A modal dialog that edits one LayoutOptions for a set of shapes in one of two modes: text mode
 * (guidePanel: caption, item path, per-column check boxes and a 3×3 alignment grid) or surface
 * mode (dimensionPanel: cell-style and pen-style pickers drawn by hand). The three-argument
 * constructor seeds the options from the editor's project and style config, then fills the lists
 * through RefreshPageItems, RefreshFieldItems and RefreshFormatLists. RefreshFormatLists and
 * UpdateColumnSheet keep options.Descriptor in step with the selected path. The updating flag
 * makes the path-combo and sheet handlers ignore events raised while the lists are being rebuilt.
 * OkButton_Click writes the result back to the project and style config and runs an
 * AddShapeCommand through the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GrapeCity.Win.ElTabelleSheet.Editors;

internal sealed partial class SheetSettingsForm : Form
{
	/// <summary>
	/// Data item for cellStyleCombo; Pen starts null and is created on the first
	/// CellStyleCombo_DrawItem that has room for a swatch, then reused.
	/// </summary>
	private sealed class ColumnChoice
	{
		public StyleConfig.CellStyle2 SourceColumn;
		public PenSpec Pen;
		public ColumnChoice(StyleConfig.CellStyle2 source)
		{
			this.SourceColumn = source;
			this.Pen = null;
		}
	}

	/// <summary>
	/// Data item for penCombo; FieldPen is created lazily in PenCombo_DrawItem, like
	/// ColumnChoice.Pen.
	/// </summary>
	private sealed class FieldChoice
	{
		public StyleConfig.PenStyle SourceField;
		public PenSpec FieldPen;
		public FieldChoice(StyleConfig.PenStyle source)
		{
			this.SourceField = source;
			this.FieldPen = null;
		}
	}

	/// <summary>
	/// Set only by the three-argument constructor; the methods below read editor without a null
	/// test, except the two attribute-button handlers.
	/// </summary>
	private EditorHost editor = null;
	private ICollection<IShape> shapes = null;
	private LayoutOptions options = null;
	/// <summary>
	/// Count of leading title columns that have values, at most 10; RefreshFormatLists recomputes
	/// it and the sheet and navigation code index up to it.
	/// </summary>
	private int columnCount = 0;
	/// <summary>
	/// Per-column check state, copied from the layout's titleOptions; toggling a sheet check box
	/// changes only this copy, which is also passed to the add and delete dialogs.
	/// </summary>
	private bool[] columnChecked = null;
	/// <summary>
	/// While true, ItemPathCombo_SelectedIndexChanged and ColumnSheet_CellNotify return at once, so
	/// rebuilding the lists cannot re-enter RefreshFormatLists.
	/// </summary>
	private bool updating = false;
	/// <summary>
	/// Pixel width of the sample text "99 999.9mm", reserved at the right of each cellStyleCombo
	/// item for the value text.
	/// </summary>
	private int valueTextWidth = 0;
	private List<ColumnChoice> columnChoices = new List<ColumnChoice>();
	private List<FieldChoice> fieldChoices = new List<FieldChoice>();

	public SheetSettingsForm()
	{
		this.InitializeComponent();
		// Scroll bars are hidden; the < and > buttons move the visible columns instead.
		this.columnSheet.ScrollBars = ScrollBars.None;
	}

	public SheetSettingsForm(EditorHost editor, ICollection<IShape> shapes, LayoutOptions options)
		: this()
	{
		this.editor = editor;
		this.shapes = shapes;
		this.options = options;
		// Array.CopyTo copies the bool values, so edits here leave the style config's titleOptions
		// untouched.
		this.columnChecked = new bool[this.editor.GetStyleConfig().layout.titleOptions.Length];
		this.editor.GetStyleConfig().layout.titleOptions.CopyTo(this.columnChecked, 0);
		try
		{
			this.updating = true;
			this.textRadio.Checked = this.options.HasAlignment;
			this.surfaceRadio.Checked = !(this.options.HasAlignment);
			// Text mode takes its 1-based style indexes from the project so the surface-mode
			// combos preselect them; surface mode takes the stored primary path and a BottomLeft
			// alignment for the text-mode controls.
			if (this.options.HasAlignment)
			{
				this.options.Left = this.editor.GetProject().CopiesAcross;
				this.options.Top = this.editor.GetProject().CopiesDown;
				this.options.Wrap = false;
				this.dimensionPanel.Visible = false;
				this.guidePanel.Visible = true;
			}
			else
			{
				this.options.Descriptor = this.editor.GetStyleConfig().layout.PrimaryPath;
				this.options.Alignment = ContentAlignment.BottomLeft;
				this.dimensionPanel.Visible = true;
				this.guidePanel.Visible = false;
			}
			// The corner-avoidance check box is shown, and preset, only when options.IsVisible is
			// true.
			if (this.options.IsVisible)
			{
				this.avoidCornerCheck.Visible = true;
				this.avoidCornerCheck.Checked = this.options.IsEnabled;
			}
			else
				this.avoidCornerCheck.Visible = false;

			this.intervalLabel.Visible = false;
			this.intervalUpDown.Visible = false;
			this.escapeTextCheck.Visible = false;
			this.hideAllocationTextCheck.Visible = false;
			this.hideCancelTextCheck.Visible = false;

			IHitTarget ofc = null;

			// The alignment grid is used only when options.Enabled is false; then exactly the
			// radio whose alignment equals options.Alignment is checked, or none if it matches no
			// grid cell.
			if (!this.options.Enabled)
			{
				this.alignmentPanel.Visible = true;
				this.topLeftRadio.Checked = this.options.Alignment == ContentAlignment.TopLeft;
				this.middleLeftRadio.Checked = this.options.Alignment == ContentAlignment.MiddleLeft;
				this.bottomLeftRadio.Checked = this.options.Alignment == ContentAlignment.BottomLeft;
				this.topCenterRadio.Checked = this.options.Alignment == ContentAlignment.TopCenter;
				this.middleCenterRadio.Checked = this.options.Alignment == ContentAlignment.MiddleCenter;
				this.bottomCenterRadio.Checked = this.options.Alignment == ContentAlignment.BottomCenter;
				this.topRightRadio.Checked = this.options.Alignment == ContentAlignment.TopRight;
				this.middleRightRadio.Checked = this.options.Alignment == ContentAlignment.MiddleRight;
				this.bottomRightRadio.Checked = this.options.Alignment == ContentAlignment.BottomRight;

				// Only the first shape is examined; if it is not an IHitTarget, ofc stays null and
				// the spacing controls are hidden.
				foreach (IShape item in shapes)
				{
					ofc = item as IHitTarget;
					break;
				}
			}
			else
				this.alignmentPanel.Visible = false;

			if (ofc == null)
			{
				this.spacingLabel.Visible = false;
				this.spacingText.Visible = false;
				this.spacingUnitLabel.Visible = false;
			}
			else
			{
				this.spacingLabel.Visible = true;
				this.spacingText.Visible = true;
				this.spacingUnitLabel.Visible = true;
				// The ".0" format gives one decimal, e.g. 450 shows as "450.0" and 0.5 as ".5".
				this.spacingText.Text = ofc.GetLength().ToString(".0");
			}
		}
		finally
		{
			this.updating = false;
		}
		// These run after updating is cleared; RefreshFormatLists sets and clears it again itself.
		this.RefreshPageItems();
		this.RefreshFieldItems();
		this.RefreshFormatLists();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
			this.components.Dispose();

		base.Dispose(disposing);
	}

	/// <summary>
	/// Index 0 of CellStyles gets no entry, so combo index i stands for style i + 1; e.g. 5 styles
	/// give 4 choices for styles 1 to 4.
	/// </summary>
	public void RefreshPageItems()
	{
		Size s = new Size();
		this.columnChoices.Clear();
		if (this.columnChoices.Capacity < this.editor.GetStyleConfig().CellStyles.Count - 1)
			this.columnChoices.Capacity = this.editor.GetStyleConfig().CellStyles.Count - 1;

		while (this.columnChoices.Count < this.editor.GetStyleConfig().CellStyles.Count - 1)
			this.columnChoices.Add(new ColumnChoice(this.editor.GetStyleConfig().CellStyles[this.columnChoices.Count + 1]));

		// Setting DataSource to null first makes the combo rebind even though the same list
		// instance is assigned again.
		this.cellStyleCombo.DataSource = null;
		this.cellStyleCombo.DataSource = this.columnChoices;

		using (Graphics g = this.CreateGraphics())
		{
			Size tw = TextRenderer.MeasureText(g, "99 999.9mm", this.cellStyleCombo.Font);
			s = tw;
			this.valueTextWidth = s.Width;
		}

		// options.Left is 1-based; any value outside 1..Count selects the first entry.
		if (1 <= this.options.Left && this.options.Left <= this.columnChoices.Count)
			this.cellStyleCombo.SelectedIndex = this.options.Left - 1;
		else
			this.cellStyleCombo.SelectedIndex = 0;
	}

	/// <summary>
	/// Same scheme as RefreshPageItems for PenStyles: entry i stands for pen style i + 1, and
	/// options.Top is the 1-based selection.
	/// </summary>
	public void RefreshFieldItems()
	{
		this.fieldChoices.Clear();
		if (this.fieldChoices.Capacity < this.editor.GetStyleConfig().PenStyles.Count - 1)
			this.fieldChoices.Capacity = this.editor.GetStyleConfig().PenStyles.Count - 1;

		while (this.fieldChoices.Count < this.editor.GetStyleConfig().PenStyles.Count - 1)
			this.fieldChoices.Add(new FieldChoice(this.editor.GetStyleConfig().PenStyles[this.fieldChoices.Count + 1]));

		this.penCombo.DataSource = null;
		this.penCombo.DataSource = this.fieldChoices;

		if (1 <= this.options.Top && this.options.Top <= this.fieldChoices.Count)
			this.penCombo.SelectedIndex = this.options.Top - 1;
		else
			this.penCombo.SelectedIndex = 0;
	}

	/// <summary>
	/// Rebuilds the caption and item-path combos from the layout, filtering paths by the checked
	/// columns, then redraws the column sheet. It runs with updating set, so the change events it
	/// raises are ignored.
	/// </summary>
	public void RefreshFormatLists()
	{
		try
		{
			this.updating = true;

			ViewSettings view = this.editor.GetStyleConfig().layout;
			bool[] aa = view.titleHasValue;

			this.columnCount = 0;
			// Counts leading true entries only; e.g. titleHasValue {true, true, false, true} gives
			// columnCount 2.
			while (this.columnCount < 10 && aa[this.columnCount])
				this.columnCount += 1;

			ViewSettings.PathSelection fi = this.options.Descriptor;
			string[] ss = new string[this.columnCount];
			// isDefSect stays true only when no column is checked or there is no descriptor; any
			// checked column turns off the path filter below.
			bool isDefSect = true;
			if (fi == null)
			{
				for (int a = 0; a < this.columnCount; a++)
					this.columnChecked[a] = false;
			}
			else
			{
				// ss holds, for each checked column, the current path's value there (empty when
				// the path is shorter) and null for unchecked columns; e.g. with column 1 checked
				// and path {A, B}, ss is {null, "B"}.
				for (int a = 0; a < this.columnCount; a++)
				{
					if (this.columnChecked[a])
					{
						if (a < fi.GetPath().Count)
							ss[a] = fi.GetPath()[a].ToString();
						else
							ss[a] = string.Empty;
						isDefSect = false;
						continue;
					}
					else
						ss[a] = null;
				}
			}

			this.captionCombo.Items.Clear();
			if (fi != null)
				view.TitleCaptions.ieu(fi.GetCaption());

			// If there is no descriptor, the first caption seeds one with a null path; fi is still
			// null after the loop only when TitleCaptions is empty.
			foreach (ViewSettings.Caption item in view.TitleCaptions)
			{
				if (fi == null)
					fi = new ViewSettings.PathSelection(item, null);

				this.captionCombo.Items.Add(item);
			}
			this.captionCombo.SelectedIndex = -1;

			// With no caption at all, EmptyCaption is added to both the combo and TitleCaptions so
			// there is always one to select.
			if (fi == null)
			{
				this.captionCombo.Items.Add(ViewSettings.EmptyCaption);
				if (view.TitleCaptions == null)
					view.TitleCaptions = new ItemList<ViewSettings.Caption>();

				view.TitleCaptions.ieu(ViewSettings.EmptyCaption);
				this.captionCombo.SelectedItem = ViewSettings.EmptyCaption;
			}
			else
				this.captionCombo.SelectedItem = fi.GetCaption();

			this.itemPathCombo.Items.Clear();
			foreach (ViewSettings.ItemPath item in view.ColumnTable.GetPaths(view))
			{
				// A descriptor without a path takes the first listed path, so the selection
				// attempt below has a target.
				if (fi == null)
					fi = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, item);
				else if (fi.GetPath() == null)
					fi = new ViewSettings.PathSelection(fi.GetCaption(), item);

				// Paths longer than columnCount are never listed; with any column checked, a path
				// is listed only if ItemPath.Equals matches it against ss.
				if (item.Count <= this.columnCount)
				{
					if (isDefSect || item.Equals((object)ss))
						this.itemPathCombo.Items.Add(item);
				}
			}
			this.itemPathCombo.SelectedIndex = -1;

			// If the path is not among the listed items, SelectedIndex stays -1 and the fallback
			// below runs.
			if (fi != null)
				this.itemPathCombo.SelectedItem = fi.GetPath();

			if (this.itemPathCombo.SelectedIndex < 0 && fi != null && fi.GetPath() != null)
			{
				// When Resolve yields a match, fi is replaced by its out value, the column checks
				// are cleared if any were set, and every path within columnCount is listed
				// unfiltered; otherwise the first listed entry is selected.
				if (view.ColumnTable.Resolve(view, fi, out fi) != null)
				{
					if (!isDefSect)
					{
						for (int a = 0; a < this.columnCount; a++)
							this.columnChecked[a] = false;
					}

					this.itemPathCombo.Items.Clear();
					foreach (ViewSettings.ItemPath item in view.ColumnTable.GetPaths(view))
					{
						if (item.Count <= this.columnCount)
							this.itemPathCombo.Items.Add(item);
					}

					this.itemPathCombo.SelectedItem = fi.GetPath();
					if (this.itemPathCombo.SelectedIndex < 0 && this.itemPathCombo.Items.Count > 0)
						this.itemPathCombo.SelectedIndex = 0;
				}
				else
					this.itemPathCombo.SelectedIndex = 0;
			}
			// The descriptor's path ends up as whatever UpdateColumnSheet reads from
			// itemPathCombo, not the local fi.
			this.UpdateColumnSheet();
		}
		finally
		{
			this.updating = false;
		}
	}

	/// <summary>
	/// This handler does not test updating, so it also runs when RefreshFormatLists sets the
	/// selection.
	/// </summary>
	private void CaptionCombo_SelectedIndexChanged(object sender, EventArgs e)
	{
		ViewSettings.Caption item = this.captionCombo.SelectedItem as ViewSettings.Caption;
		if (item == null)
			return;

		// A new PathSelection is built only when the caption actually differs; the existing path
		// is kept.
		ViewSettings.PathSelection fi = options.Descriptor;
		if (fi == null)
			fi = new ViewSettings.PathSelection(item, null);
		else if (fi.GetCaption().CompareTo(item) != 0)
			fi = new ViewSettings.PathSelection(item, fi.GetPath());

		options.Descriptor = fi;
	}

	/// <summary>
	/// Copies the selected path into options.Descriptor and lays out one check-box column per title
	/// column; with no selected path all 10 columns collapse and both navigation buttons are
	/// disabled.
	/// </summary>
	private void UpdateColumnSheet()
	{
		ViewSettings.ItemPath fh = this.itemPathCombo.SelectedItem as ViewSettings.ItemPath;

		ViewSettings.PathSelection fi = options.Descriptor;
		if (fi == null)
			fi = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, fh);
		else if (fi.GetPath() == null || fi.GetPath().CompareTo(fh) != 0)
			fi = new ViewSettings.PathSelection(fi.GetCaption(), fh);

		this.options.Descriptor = fi;

		if (fh == null)
		{
			for (int a = 0; a < 10; a++)
				this.columnSheet.Columns[a].Width = 0;

			this.previousColumnButton.Enabled = false;
			this.nextColumnButton.Enabled = false;
			return;
		}

		using (Graphics g = this.columnSheet.CreateGraphics())
		{
			for (int a = 0; a < this.columnCount; a++)
			{
				GrapeCity.Win.ElTabelleSheet.Cell cell = this.columnSheet[a, 0];
				string b = (a < fh.Count ? fh[a].ToString() : string.Empty);
				cell.Editor = new CheckBoxEditor(b);
				cell.Value = this.columnChecked[a] ? 1 : 0;
				Size tw = TextRenderer.MeasureText(g, b, this.columnSheet.Font);
				// Width is the row height plus the label width, leaving a square of room for the
				// check box.
				this.columnSheet.Columns[a].Width = this.columnSheet.Rows[0].Height + tw.Width;
			}

			// Columns from columnCount up to the sheet's 10 are collapsed to width 0.
			for (int a = this.columnCount; a < 10; a++)
				this.columnSheet.Columns[a].Width = 0;

			// Previous is enabled when the first visible column is not 0; next is enabled only
			// while the last used column is outside the visible range and TopLeft is still before
			// it.
			this.previousColumnButton.Enabled = (this.columnSheet.TopLeft.Column != 0);
			this.nextColumnButton.Enabled = (!(this.columnSheet.InVisibleRange(new GrapeCity.Win.ElTabelleSheet.Range(columnCount - 1, 0, columnCount - 1, 0), false))
				&& this.columnSheet.TopLeft.Column < this.columnCount - 1);
		}
	}

	private void ItemPathCombo_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (this.updating)
			return;

		this.UpdateColumnSheet();
	}

	/// <summary>
	/// Draws each cell-style item as a two-digit number on the left, a swatch line in the style's
	/// FillColor in the middle, and "寸法+…mm" in the reserved right area. E.g. with a 200-px item,
	/// valueTextWidth 70 and number width 16: w = 124, x = 126, swatch box at 20 with width 106,
	/// line from 23 to 123, text from 126 with width 72.
	/// </summary>
	private void CellStyleCombo_DrawItem(object sender, DrawItemEventArgs e)
	{
		int i = e.Index;

		e.DrawBackground();

		ColumnChoice aa = this.columnChoices[i];
		string ss = string.Format("{0:00}", (i + 1));
		Size tw = TextRenderer.MeasureText(e.Graphics, ss, cellStyleCombo.Font);
		Rectangle rc = e.Bounds;
		int w = rc.Width - 4 - this.valueTextWidth - 2;
		int x = w + 2;
		w -= tw.Width + 2;
		Rectangle rc2;

		if (w > 0)
		{
			rc2 = new Rectangle(tw.Width + 4, e.Bounds.Top + 2, w, e.Bounds.Height - 4);
			e.Graphics.FillRectangle(Brushes.White, rc2);
			rc2.Width -= 6;
			if (rc2.Width > 0)
			{
				// The color is reassigned on every draw so the swatch follows the style's current
				// FillColor.
				if (aa.Pen == null)
					aa.Pen = new PenSpec(aa.SourceColumn.FillColor, 3);
				else
					aa.Pen.Color = aa.SourceColumn.FillColor;

				rc2.X += 3;
				// Moving Y to half the height turns the line from Location to (Right, Top) into a
				// horizontal line through the box's middle.
				rc2.Y += rc2.Height / 2;
				e.Graphics.DrawLine(aa.Pen.GetCachedPen(), rc2.Location, new Point(rc2.Right, rc2.Top));
			}
		}

		Brush brush;
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			brush = Brushes.White;
		else
			brush = Brushes.Black;

		rc2 = new Rectangle(2, e.Bounds.Top + 2, tw.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(ss, cellStyleCombo.Font, brush, rc2);

		rc2 = new Rectangle(x, e.Bounds.Top + 2, e.Bounds.Width - x - 2, e.Bounds.Height - 4);
		e.Graphics.DrawString("寸法+" + aa.SourceColumn.cel().ToString() + "mm", cellStyleCombo.Font, brush, rc2);
	}

	/// <summary>
	/// Same layout as CellStyleCombo_DrawItem, but the swatch is a black 3-px line with the pen
	/// style's dash pattern, and the right side shows the style's jdx() value as two digits,
	/// right-aligned 4 px from the edge.
	/// </summary>
	private void PenCombo_DrawItem(object sender, DrawItemEventArgs e)
	{
		int i = e.Index;

		e.DrawBackground();

		FieldChoice aa = this.fieldChoices[i];
		string ss = string.Format("{0:00}", (i + 1));
		Size tw = TextRenderer.MeasureText(e.Graphics, ss, penCombo.Font);
		string ss2 = string.Format("{0:00}", aa.SourceField.jdx());
		Size tw2 = TextRenderer.MeasureText(e.Graphics, ss2, penCombo.Font);
		Rectangle rc = e.Bounds;
		int w = rc.Width - 4;
		w -= tw.Width + 2;
		w -= tw2.Width + 2;
		Rectangle rc2;

		if (w > 0)
		{
			rc2 = new Rectangle(tw.Width + 4, e.Bounds.Top + 2, w, e.Bounds.Height - 4);
			e.Graphics.FillRectangle(Brushes.White, rc2);
			rc2.Width -= 6;
			if (rc2.Width > 0)
			{
				if (aa.FieldPen == null)
				{
					aa.FieldPen = new PenSpec(Color.Black, 3);
					aa.FieldPen.SetDashCap(DashCap.Flat);
					aa.FieldPen.SetStartCap(LineCap.Flat);
					aa.FieldPen.SetEndCap(LineCap.Flat);
				}

				// Each dash entry is divided by 3, the swatch pen's width; e.g. {6, 3} becomes {2,
				// 1}. A null pattern is passed through unchanged.
				float[] a = aa.SourceField.DashPattern();
				if (a != null)
				{
					for (int i1 = 0; i1 < a.Length; i1++)
						a[i1] /= 3;
				}
				aa.FieldPen.SetDashPattern(a);

				rc2.X += 3;
				rc2.Y += rc2.Height / 2;
				e.Graphics.DrawLine(aa.FieldPen.GetCachedPen(), rc2.Location, new Point(rc2.Right, rc2.Top));
			}
		}

		Brush brush;
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			brush = Brushes.White;
		else
			brush = Brushes.Black;

		rc2 = new Rectangle(2, e.Bounds.Top + 2, tw.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(ss, penCombo.Font, brush, rc2);

		{
			Rectangle rc3 = e.Bounds;
			rc2 = new Rectangle(rc3.Width - tw2.Width - 4, e.Bounds.Top + 2, tw2.Width, e.Bounds.Height - 4);
			e.Graphics.DrawString(ss2, penCombo.Font, brush, rc2);
		}
	}

	private void CellAttributeButton_Click(object sender, EventArgs e)
	{
		if (this.editor != null)
		{
			SettingsForm form = new SettingsForm(this.editor.GetStyleConfig(), this.editor.GetItemSequence());

			// Only an OK result rebuilds the list; RefreshPageItems creates new ColumnChoice
			// objects, so swatch pens are created again on the next draw.
			if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				this.RefreshPageItems();
		}
	}

	private void PenAttributeButton_Click(object sender, EventArgs e)
	{
		if (this.editor != null)
		{
			SheetEditorForm3 form = new SheetEditorForm3(this.editor.GetStyleConfig(), this.editor.GetItemSequence());

			if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				this.RefreshFieldItems();
		}
	}

	/// <summary>
	/// Moves the first visible column one step left, then recomputes both buttons with the same
	/// test used in UpdateColumnSheet.
	/// </summary>
	private void PreviousColumnButton_Click(object sender, EventArgs e)
	{
		if (this.columnSheet.TopLeft.Column > 0)
		{
			this.columnSheet.TopLeft = new GrapeCity.Win.ElTabelleSheet.Position(this.columnSheet.TopLeft.Column - 1, 0);
		}
		this.previousColumnButton.Enabled = (this.columnSheet.TopLeft.Column != 0);
		this.nextColumnButton.Enabled = (!(this.columnSheet.InVisibleRange(new GrapeCity.Win.ElTabelleSheet.Range(columnCount - 1, 0, columnCount - 1, 0), false))
			&& this.columnSheet.TopLeft.Column < this.columnCount - 1);
	}

	private void NextColumnButton_Click(object sender, EventArgs e)
	{
		// Stops at the last used column; the enabled state is then recomputed as in
		// UpdateColumnSheet.
		if (this.columnSheet.TopLeft.Column < this.columnCount - 1)
		{
			this.columnSheet.TopLeft = new GrapeCity.Win.ElTabelleSheet.Position(this.columnSheet.TopLeft.Column + 1, 0);
		}
		this.previousColumnButton.Enabled = (this.columnSheet.TopLeft.Column != 0);
		this.nextColumnButton.Enabled = (!(this.columnSheet.InVisibleRange(new GrapeCity.Win.ElTabelleSheet.Range(columnCount - 1, 0, columnCount - 1, 0), false))
			&& this.columnSheet.TopLeft.Column < this.columnCount - 1);
	}

	private void ColumnSheet_CellNotify(object sender, GrapeCity.Win.ElTabelleSheet.CellNotifyEventArgs e)
	{
		if (this.updating)
			return;

		if (e.Position.Row == 0)
		{
			if (e.Name == GrapeCity.Win.ElTabelleSheet.CellNotifyEvents.CheckedChanged)
			{
				if (e.Position.Column >= 0 && e.Position.Column < this.columnCount)
				{
					// Activating the clicked cell makes ActiveCell refer to it; its value 0 means
					// unchecked, while a null or unparsable value leaves f at 0 and also counts as
					// unchecked.
					this.columnSheet.ActivePosition = new GrapeCity.Win.ElTabelleSheet.Position(e.Position.Column, 0);
					int f = 0;
					if (this.columnSheet.ActiveCell.Value != null)
						int.TryParse(this.columnSheet.ActiveCell.Value.ToString(), out f);

					if (f == 0)
						this.columnChecked[e.Position.Column] = false;
					else
						this.columnChecked[e.Position.Column] = true;
				}

				// Re-filters the path list against the new check state and redraws the sheet.
				this.RefreshFormatLists();
			}
		}
	}

	private void AddButton_Click(object sender, EventArgs e)
	{
		ViewSettings.PathSelection fi;
		// The dialog's result is not tested: after it closes, its selectedKey replaces the
		// descriptor's path whenever the two differ.
		using (OptionsForm form = new OptionsForm(false, this.editor.GetStyleConfig(), this.editor.GetItemSequence(), this.columnChecked, this.itemPathCombo.SelectedItem as ViewSettings.ItemPath))
		{
			form.ShowDialog();
			fi = this.options.Descriptor;
			if (fi == null)
				fi = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, form.selectedKey);
			else if (fi.GetPath() == null || fi.GetPath().CompareTo(form.selectedKey) != 0)
				fi = new ViewSettings.PathSelection(fi.GetCaption(), form.selectedKey);

			this.options.Descriptor = fi;

			this.RefreshFormatLists();
		}
	}

	private void DeleteButton_Click(object sender, EventArgs e)
	{
		ViewSettings.PathSelection fi;
		using (MappingDialog dialog = new MappingDialog(false, this.editor, this.columnChecked))
		{
			// Unlike AddButton_Click, the picked combination is applied only on OK.
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fi = this.options.Descriptor;
				if (fi == null)
					fi = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, dialog.pickedCombination);
				else if (fi.GetPath() == null || fi.GetPath().CompareTo(dialog.pickedCombination) != 0)
					fi = new ViewSettings.PathSelection(fi.GetCaption(), dialog.pickedCombination);

				this.options.Descriptor = fi;

				this.RefreshFormatLists();
			}
		}
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		// Setting DialogResult on a modal form closes it.
		this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		if (this.textRadio.Checked)
		{
			this.options.HasAlignment = true;
			ViewSettings.ItemPath fh = this.itemPathCombo.SelectedItem as ViewSettings.ItemPath;

			ViewSettings.PathSelection fi = this.options.Descriptor;
			if (fi == null)
				fi = new ViewSettings.PathSelection(ViewSettings.EmptyCaption, fh);
			else if (fi.GetPath() == null || fi.GetPath().CompareTo(fh) != 0)
				fi = new ViewSettings.PathSelection(fi.GetCaption(), fh);
			this.options.Descriptor = fi;
			// Without a selected path the method returns before DialogResult is set, so the dialog
			// stays open and nothing is written back.
			if (this.options.Descriptor.GetPath() == null)
				return;

			this.options.Wrap = false;
			// Alignment is read from the grid only when Enabled was false. If the checked radio
			// differs from the stored alignment, Wrap becomes true and Enabled false; if it is the
			// same, Wrap stays false and Enabled becomes true.
			if (!this.options.Enabled)
			{
				ContentAlignment ca = this.options.Alignment;
				if (this.topLeftRadio.Checked)
					ca = ContentAlignment.TopLeft;
				else if (this.middleLeftRadio.Checked)
					ca = ContentAlignment.MiddleLeft;
				else if (this.bottomLeftRadio.Checked)
					ca = ContentAlignment.BottomLeft;
				else if (this.topCenterRadio.Checked)
					ca = ContentAlignment.TopCenter;
				else if (this.middleCenterRadio.Checked)
					ca = ContentAlignment.MiddleCenter;
				else if (this.bottomCenterRadio.Checked)
					ca = ContentAlignment.BottomCenter;
				else if (this.topRightRadio.Checked)
					ca = ContentAlignment.TopRight;
				else if (this.middleRightRadio.Checked)
					ca = ContentAlignment.MiddleRight;
				else if (this.bottomRightRadio.Checked)
					ca = ContentAlignment.BottomRight;

				if (this.options.Alignment != ca)
				{
					this.options.Alignment = ca;
					this.options.Wrap = true;
				}
				this.options.Enabled = !(this.options.Wrap);
			}
			this.editor.GetStyleConfig().layout.PrimaryPath = this.options.Descriptor;
			this.editor.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.PrimaryPath);
		}
		else
		{
			this.options.HasAlignment = false;
			// Combo indexes are 0-based and styles are stored 1-based, matching how
			// RefreshPageItems and RefreshFieldItems preselect them.
			this.options.Left = this.cellStyleCombo.SelectedIndex + 1;
			this.options.Top = this.penCombo.SelectedIndex + 1;
			this.editor.GetProject().CopiesAcross = this.options.Left;
			this.editor.GetProject().CopiesDown = this.options.Top;
			this.editor.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.CellStyleIndex);
			this.editor.GetStyleConfig().AddFlags(StyleConfig.StyleFlags.PenStyleIndex);
		}
		this.editor.GetProject().alx = this.options.HasAlignment;
		if (this.options.IsVisible)
			this.options.IsEnabled = this.avoidCornerCheck.Checked;

		// The shape change goes through the editor as an AddShapeCommand, after all option values
		// above are final.
		this.editor.crt(new AddShapeCommand(this.editor, this.shapes, this.options, false, false));
		this.editor.GetStyleConfig().RaiseChanged();
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
	}

	/// <summary>
	/// Text mode shows guidePanel and surface mode dimensionPanel, as the constructor sets them.
	/// </summary>
	private void UpdateModePanels()
	{
		this.dimensionPanel.Visible = !this.textRadio.Checked;
		this.guidePanel.Visible = this.textRadio.Checked;
	}

	/// <summary>
	/// Switching modes unchecks one radio and checks the other, so this runs once for each; both
	/// calls give the same result.
	/// </summary>
	private void TextRadio_CheckedChanged(object sender, EventArgs e) => this.UpdateModePanels();

	private void SurfaceRadio_CheckedChanged(object sender, EventArgs e) => this.UpdateModePanels();
}
