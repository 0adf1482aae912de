/*
 * Keeps the first row of a MultiRow grid in step with the host's style configuration and project.
 * The constructor records each named cell's width, colours and sizes the cmbZahyou cell, and
 * subscribes to grid and style-config events. Style-flag changes refill or reselect the cmbZahyou
 * and cmbMakuhari lists from CellStyles and PenStyles. User edits write the chosen 1-based
 * positions back to CopiesAcross and CopiesDown and notify the host. SetColumnsVisible hides the
 * cells by shrinking them to width 1, restores the recorded widths when showing them, and loads or
 * clears the combo items to match.
 */
using System;
using System.Collections.Generic;
using GrapeCity.Win.MultiRow;

sealed partial class GridColumnController {
	private GcMultiRow grid;
	private EditorHost host;

	/// <summary>
	/// Width of each cell in columnNames, in the same order, captured in the constructor; showing
	/// the columns resizes back to these.
	/// </summary>
	private ColumnInfo[] columns;
	/// <summary>
	/// Row 0 cells whose visibility SetColumnsVisible switches; the first and fifth names come from
	/// the string resource loader, and the first is the one IsFirstColumnVisible checks.
	/// </summary>
	private static string[] columnNames = new string[] { StringResourceLoader.LookupString(-622456003), "cmbZahyou", "ch018", "ch019",
		StringResourceLoader.LookupString(-622455597), "cmbMakuhari", "ch021", };

	// 表示の切り替えの対象となる、そのほかのセルの名前です。
	private static string[] extraColumnNames = new string[0];

	/// <summary>
	/// Set while a combo change is being written back, so a value-changed event that arrives during
	/// that write returns at once instead of writing again.
	/// </summary>
	private bool updating;

	public GridColumnController(EditorHost host, GcMultiRow grid, System.Windows.Forms.Control container) {
		this.host = host;
		this.grid = grid;
		columns = new ColumnInfo[columnNames.Length];
		for (int i = 0; i < columnNames.Length; i++) {
			string name = columnNames[i];
			// Widths are read before any hiding, so these are the widths that showing the columns
			// later restores.
			Cell cell = this.grid[0, name];
			columns[i] = new ColumnInfo(name, cell.Width);
		}
		Cell zahyouCell = this.grid[0, "cmbZahyou"];
		// Only a CountedComboCellType gets brushes and an item width; any other cell type skips
		// this block.
		CountedComboCellType countedCell = zahyouCell as CountedComboCellType;
		if (countedCell != null) {
			countedCell.SetNormalBrush(new System.Drawing.SolidBrush(this.host.GetStyleConfig().BackgroundColor));
			// The selected brush inverts each channel of the background colour: R=200 XOR 0xff
			// gives 55, so a background of (200, 220, 240) selects in (55, 35, 15).
			countedCell.SetSelectedBrush(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(
				(this.host.GetStyleConfig().BackgroundColor.R ^ 0xff) & 0xff,
				(this.host.GetStyleConfig().BackgroundColor.G ^ 0xff) & 0xff,
				(this.host.GetStyleConfig().BackgroundColor.B ^ 0xff) & 0xff)));

			// * 値の最長幅です。

			using (System.Drawing.Graphics graphics = this.grid.CreateGraphics()) {
				// Item width is the rendered width of a fixed sample string in the grid font; the
				// Graphics is disposed right after measuring.
				System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(
					graphics, "ありえないだろww", this.grid.Font);
				countedCell.SetItemWidth(size.Width);
			}
		}
		// Content clicks drive OnCellContentClick, edited-value changes drive OnCellValueChanged,
		// and style flag changes drive OnFlagsChanged.
		this.grid.CellContentClick += new EventHandler<GrapeCity.Win.MultiRow.
			CellEventArgs>(OnCellContentClick);
		this.grid.CellEditedFormattedValueChanged += new EventHandler<GrapeCity.Win.
			MultiRow.CellEditedFormattedValueChangedEventArgs>(OnCellValueChanged);
		this.host.GetStyleConfig().FlagsChanged += new StyleConfig.FlagsChangedHandler(
			OnFlagsChanged);
		// Container disposal runs OnContainerDisposed, which detaches OnFlagsChanged from the
		// style configuration.
		container.Disposed += new EventHandler(OnContainerDisposed);
	}

	/// <summary>先頭行のデータの表示を再描画させます</summary>
	void OnFlagsChanged(StyleConfig.StyleFlags flags) {
		// CellStylesChanged wins over SelectedCellStyleChanged: a full refill already picks the
		// selection from CopiesAcross, so the else-if branch only reselects within an unchanged
		// list.
		if ((flags & StyleConfig.StyleFlags.CellStylesChanged) == StyleConfig.StyleFlags.CellStylesChanged) {
			PopulateFirstItems();
		} else if ((flags & StyleConfig.StyleFlags.SelectedCellStyleChanged) == StyleConfig.StyleFlags.SelectedCellStyleChanged) {
			CountedComboCellType countedCell = grid[0, "cmbZahyou"] as CountedComboCellType;
			// CopiesAcross, the selected cell style, is 1-based and the cell index 0-based; a
			// value outside 1..Items.Count falls back to repopulating.
			if (countedCell != null && (1 <= host.GetProject().CopiesAcross &&
					host.GetProject().CopiesAcross <= countedCell.Items.Count)) {
				// For example, CopiesAcross 2 selects item index 1.
				countedCell.SetSelectedIndex(host.GetProject().CopiesAcross - 1);
			} else {
				PopulateFirstItems();
			}
		}
		// A pen-style refill also reselects from CopiesDown, so returning here skips the
		// SelectedPenStyleChanged check below.
		if ((flags & StyleConfig.StyleFlags.PenStylesChanged) == StyleConfig.StyleFlags.PenStylesChanged) {
			PopulateSecondItems();
			return;
		}

		// * makuhariの値を反映させます。
		if ((flags & StyleConfig.StyleFlags.SelectedPenStyleChanged) == StyleConfig.StyleFlags.SelectedPenStyleChanged) {
			ValuedComboCellType makuhariCell = grid[0, "cmbMakuhari"] as ValuedComboCellType;
			if (makuhariCell != null) {
				// Reselects in place when CopiesDown lies in 1..Items.Count; a missing cell or an
				// out-of-range value falls through to a full refill.
				if (1 <= host.GetProject().
						CopiesDown && host.GetProject().CopiesDown <= makuhariCell.Items.Count) {
					makuhariCell.SetSelectedIndex(host.GetProject().CopiesDown - 1);
					return;
				}
			}
			PopulateSecondItems();
		}
	}

	/// <summary>「cmbZahyou」セルに項目を設定します。</summary>
	public void PopulateFirstItems() {
		List<CountedComboCellType.CountedItem> items = new List<CountedComboCellType.CountedItem>();
		// Style 0 is left out, so the list holds CellStyles.Count - 1 items taken from style 1
		// upward: with 4 styles the items are styles 1, 2 and 3, and with one style the list stays
		// empty.
		if (items.Capacity < host.GetStyleConfig().CellStyles.Count - 1) {
			items.Capacity = host.GetStyleConfig().CellStyles.Count - 1;
		}
		while (items.Count < host.GetStyleConfig().CellStyles.Count - 1) {
			items.Add(new CountedComboCellType.CountedItem(host.GetStyleConfig().CellStyles[
				items.Count + 1]));
		}
		CountedComboCellType countedCell = grid[0, "cmbZahyou"] as CountedComboCellType;
		if (countedCell != null) {
			// Existing items are cleared before adding, so repeated calls replace the list rather
			// than append to it.
			countedCell.Items.Clear();
			foreach (CountedComboCellType.CountedItem item in items) {
				countedCell.Items.Add(item);
			}
		}
		// The selection follows the 1-based CopiesAcross against the new item count: CopiesAcross
		// 3 with 3 items selects index 2, while 0 or 4 selects index 0.
		if (1 <= host.GetProject().CopiesAcross &&
				host.GetProject().CopiesAcross <= items.Count) {
			countedCell.SetSelectedIndex(host.GetProject().CopiesAcross - 1);
		} else {
			countedCell.SetSelectedIndex(0);
		}
	}

	/// <summary>「cmbMakuhari」セルに項目を設定します。</summary>
	public void PopulateSecondItems() {
		List<ValuedComboCellType.ValuedItem> items = new List<ValuedComboCellType.ValuedItem>();
		// Same steps as PopulateFirstItems over PenStyles, again skipping pen style 0.
		if (items.Capacity < host.GetStyleConfig().PenStyles.Count - 1) {
			items.Capacity = host.GetStyleConfig().PenStyles.Count - 1;
		}
		while (items.Count < host.GetStyleConfig().PenStyles.Count - 1) {
			items.Add(new ValuedComboCellType.ValuedItem(host.GetStyleConfig().PenStyles[
				items.Count + 1]));
		}
		ValuedComboCellType valuedCell = grid[0, "cmbMakuhari"] as ValuedComboCellType;
		if (valuedCell != null) {
			valuedCell.Items.Clear();
			foreach (ValuedComboCellType.ValuedItem item in items) {
				valuedCell.Items.Add(item);
			}
		}
		// A CopiesDown outside 1..items.Count resets the selection to the first item.
		if (1 <= host.GetProject().CopiesDown &&
				host.GetProject().CopiesDown <= items.Count) {
			valuedCell.SetSelectedIndex(host.GetProject().CopiesDown - 1);
		} else {
			valuedCell.SetSelectedIndex(0);
		}
	}

	/// <summary>コンボボックス・セルの項目を設定します。</summary>
	public void LoadItems() {
		PopulateFirstItems();
		PopulateSecondItems();
	}

	/// <summary>コンボボックス・セルの項目を消去します。</summary>
	public void ClearItems() {
		ResetState();
		CountedComboCellType countedCell = grid[0, "cmbZahyou"] as CountedComboCellType;
		if (countedCell != null) {
			countedCell.Items.Clear();
		}
		ValuedComboCellType valuedCell = grid[0, "cmbMakuhari"] as ValuedComboCellType;
		if (valuedCell != null) {
			valuedCell.Items.Clear();
		}
	}

	/// <summary>状態を初期化します。</summary>
	public void ResetState() {
	}

	/// <summary>先頭の列の可視状態を返します。</summary>
	/// <returns>可視状態を返します。</returns>
	public bool IsFirstColumnVisible() {
		Cell cell = grid[0, columnNames[0]];
		// The first listed cell stands for the whole group, because SetColumnsVisible always
		// switches all of them together.
		return cell.Visible != false;
	}

	/// <summary>
	/// 列の表示・非表示を切り替えます。
	/// </summary>
	/// <param name="visible">表示にしたい時に true を設定します。</param>
	public void SetColumnsVisible(bool visible) {

		if (visible) {
			foreach (ColumnInfo column in columns) {
				Cell cell = grid[0, column.Name];

				cell.Visible = true;
				// Resizes by the difference back to the recorded width: a cell hidden at width 1
				// with a recorded width of 80 grows by 79.
				cell.HorizontalResize(column.Width - cell.Width);
			}
			foreach (string name in extraColumnNames) {
				Cell cell = grid[0, name];

				cell.Visible = true;
			}

			// * 値を取り出します。

			LoadItems();
		} else {
			foreach (ColumnInfo column in columns) {
				Cell cell = grid[0, column.Name];

				cell.Visible = false;
				// Shrinks to width 1 rather than 0 by passing the negative difference: a cell of
				// width 80 is resized by -79.
				cell.HorizontalResize(1 - cell.Width);
			}
			foreach (string name in extraColumnNames) {
				Cell cell = grid[0, name];

				cell.Visible = false;
			}

			// * 値を消します。

			ClearItems();
		}
	}

	/// <summary>ComboBoxCellで、値が変わった時に、
	/// 保存内容を書き換える処理をします。</summary>
	private void OnCellValueChanged(object sender, CellEditedFormattedValueChangedEventArgs e) {
		// Only row 0 holds these combo cells; edits in other rows are ignored.
		if (e.RowIndex == 0) {
			if (e.CellName == "cmbZahyou") {
				if (updating) { return; }
				try {
					updating = true;
					Cell cell = grid[0, e.CellName];
					CountedComboCellType countedCell = cell as CountedComboCellType;
					// Stores the 0-based selected index plus one, so the first item writes
					// CopiesAcross 1, the form OnFlagsChanged and PopulateFirstItems read back.
					host.GetProject().
						CopiesAcross = countedCell.GetSelectedIndex() + 1;
					host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Style));
				} finally {
					// Cleared in finally, so an exception from the project or the host does not
					// leave later edits ignored.
					updating = false;
				}
			}

			// マクハリの値を読み取ります。

			if (e.CellName == "cmbMakuhari") {
				if (updating) { return; }
				try {
					updating = true;
					Cell cell = grid[0, e.CellName];
					ValuedComboCellType valuedCell = cell as ValuedComboCellType;
					// CopiesDown likewise becomes the selected index plus one.
					host.GetProject().
						CopiesDown = valuedCell.GetSelectedIndex() + 1;
					host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Style));
				} finally {
					updating = false;
				}
			}
		}
	}

	/// <summary>セルの内容がクリックされた時、対応する項目に通知します。</summary>
	private void OnCellContentClick(object sender, CellEventArgs e) {
		if (e.RowIndex == 0) {
			// Clicks on ch018 go to host.cpu and clicks on ch021 go to host.cps, each followed by
			// the same Style notification that a combo edit sends.
			if (e.CellName == "ch018") {
				if (host != null) {
					host.cpu.OnSourceChanged(e);
					host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Style));
				}
			}
			if (e.CellName == "ch021") {
				if (host != null) {
					host.cps.OnSourceChanged(e);
					host.crt(new SelectionEventArgs2(SelectionEventArgs2.ItemInfo.Style));
				}
			}
		}
	}

	/// <summary>コントロールが破棄されるときに、
	/// イベントを解除します。</summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnContainerDisposed(object sender, EventArgs e) {
		// A new delegate for the same method and target compares equal, so this removes the
		// subscription added in the constructor.
		host.GetStyleConfig().FlagsChanged -= new StyleConfig.FlagsChangedHandler(OnFlagsChanged);
	}

	/// <summary>
	/// Name and recorded width of one switchable cell, copied by value into columns.
	/// </summary>
	private struct ColumnInfo {
		public string Name;
		public int Width;

		public ColumnInfo(string name, int width) {
			this.Name = name;
			this.Width = width;
		}
	}
}
