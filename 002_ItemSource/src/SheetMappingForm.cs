/*
 * Dialog that edits per-page or per-column style entries of a view layout in a grid, one row per
 * item path, with the mode fixed by the constructor flag. The constructor trims the template grid
 * and installs number and font editors whose ranges come from the style lists. It also fills and
 * lays out the owner-drawn legend combo boxes, then InvokeProc loads each entry into a row and
 * stores its path in the row Tag. Edits enable the apply button, and Myapply reads every tagged
 * row back through index and range helpers that turn invalid cell values into defaults, writes the
 * entries into the layout table, reloads the grid and marks the sequence changed. Closing with
 * pending edits asks whether to save, and FormClosed redraws the sequence and returns OK only if a
 * save happened. The draw handlers create the background and inverted foreground brushes lazily,
 * and End disposes them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GrapeCity.Win.ElTabelleSheet;
using System.Drawing;
using System.Drawing.Drawing2D;
using GrapeCity.Win.ElTabelleSheet.Editors;

/// <summary>
/// ページ/列ごとのスタイル設定画面
/// </summary>
internal sealed class SheetMappingForm : Form {

	/// <summary>
	/// 数値評価の上限
	/// </summary>
	private const decimal MaxDecimalValue = 99.99m;

	/// <summary>
	/// ページと列のどちらで行うかのフラグ
	/// ページならTrue, 列ならFalse
	/// </summary>
	private bool pageMode;

	/// <summary>
	/// 処理対象のデータ
	/// </summary>
	private StyleConfig styleConfig;

	/// <summary>
	/// 編集したデータの送付先
	/// </summary>
	private ItemSequence sequence;

	/// <summary>
	/// ダイアログの戻り値
	/// </summary>
	private DialogResult result;

	/// <summary>
	/// セルスタイルの描画用リスト
	/// </summary>
	private List<OptionItem> optionItems = new List<OptionItem>();

	/// <summary>
	/// ペンスタイルの描画用リスト
	/// </summary>
	private List<ValueItem> valueItems = new List<ValueItem>();

	/// <summary>
	/// フォント一覧
	/// </summary>
	private List<OptionsForm.FontItem> fontFamilies;

	/// <summary>
	/// 名称欄の幅
	/// </summary>
	private int nameWidth;

	/// <summary>
	/// 背景ブラシ
	/// </summary>
	private SolidBrush backBrush;

	/// <summary>
	/// 文字ブラシ
	/// </summary>
	private SolidBrush foreBrush;

	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// After the constructor removes one column, InvokeProc and Myapply address columns 0 to 11 of
	/// this grid in both modes, and each row's Tag carries the item path that row edits.
	/// </summary>
	private Sheet sheet;
	private Button _btnAccept;
	private Button _btnReject;
	private ComboBox cmbFont;
	private GroupBox grpFormats;
	private Label lblTextFont;
	private ComboBox cmbTextFont;
	private Label lblEndNames;
	private ComboBox cmbEndNames;
	private Label lblTextEndNames;
	private ComboBox cmbTextEndNames;
	private Label lblFont;
	/// <summary>
	/// This label and its combo are shown only in page mode, because the constructor clears the
	/// group box and adds this pair back only when pageMode is true.
	/// </summary>
	private Label lblBalloonFont;
	private ComboBox cmbBalloonFont;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SheetMappingForm() {
		// InitializeComponent has to run first because it creates the sheet and combos that the
		// rest of both constructors configure.
		InitializeComponent();

		ControlHelper.InitializeControls(Controls);

		// Enter is bound to one action, leaving edit mode, so pressing it commits the cell being
		// edited.
		sheet.ShortCuts.Add(Keys.Enter, new GrapeCity.Win.ElTabelleSheet.KeyAction[] { KeyAction.LeaveEditMode });
		sheet.HighlightEditText = true;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="pageMode">
	/// ページか否かのフラグ
	/// ページならTrue, 列ならFalse
	/// </param>
	/// <param name="host">
	/// 処理対象のデータ
	/// </param>
	public SheetMappingForm(bool pageMode, EditorHost host) : this() {

		// クリップボードの利用可否
		if (host.GetProject().ShowTooltips) {
			// The clipboard handler is attached only in this branch, so the ban on paste and
			// delete and the rule that cut enables apply take effect only when clipboard use is
			// allowed.
			sheet.ClippingData += Sheet_ClippingData;
			sheet.AllowClipboard = true;
		} else {
			sheet.AllowClipboard = false;
		}

		this.pageMode = pageMode;
		styleConfig = host.GetStyleConfig();
		sequence = host.GetItemSequence();
		// Stays Cancel until Myapply succeeds; FormClosed hands this value to DialogResult.
		result = DialogResult.Cancel;

		// ページと列で処理が異なる
		if (this.pageMode) {
			// 不要なカラムを削除
			sheet.RemoveColumn(2, 1, false);

			// 表題を変更
			sheet.ColumnHeaders[1, 0].Caption = StringResourceLoader.LookupString(-622457141);
		} else {
			// 不要なカラムを削除
			sheet.RemoveColumn(3, 1, false);
		}

		// 終了ハンドラ
		Disposed += End;

		//-----------------------------------------
		// カラム設定
		//-----------------------------------------
		// セルスタイル番号
		NumberEditor gridNumberEditor1 = new NumberEditor();
		// This one editor instance is shared by every column it is assigned to below. Its range 0
		// to CellStyles.Count-1 allows 0 to be typed, but CellStyleIndex turns 0 into 1 when the
		// row is saved.
		gridNumberEditor1.EditMode = EditMode.AlwaysEdit;
		gridNumberEditor1.DecimalPoint = '.';
		gridNumberEditor1.Format = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		gridNumberEditor1.DisplayFormat = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		gridNumberEditor1.MaxValue = new decimal(styleConfig.CellStyles.Count - 1);
		gridNumberEditor1.MinValue = new decimal(0);
		gridNumberEditor1.NegativeColor = System.Drawing.Color.Red;
		gridNumberEditor1.Separator = ',';
		gridNumberEditor1.ShowDropDown = Visibility.NotShown;
		gridNumberEditor1.ShowSpin = Visibility.NotShown;
		gridNumberEditor1.SpinIncrement = 1;
		gridNumberEditor1.SpinPosition = SpinPosition.Left;
		gridNumberEditor1.DropDownAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.CurrencySymbol = "";
		gridNumberEditor1.ShowContextMenu = true;
		gridNumberEditor1.ClearAction = ClearAction.ClearAll;
		gridNumberEditor1.ClipContent = ClipContent.FormattedValue;
		gridNumberEditor1.ValueSign = ValueSign.Numeric;
		gridNumberEditor1.PopUpAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.DropDownShadow = false;
		gridNumberEditor1.ReadOnly = false;
		gridNumberEditor1.SpinOnKeys = true;
		// ページと列で設定が異なる
		if (this.pageMode) {
			// ページ設定
			sheet.CellRange = new Range(1, 0, 1, 0, RangeStyle.ColumnHeading);
			// Setting CellRange first selects the column heading range that the following
			// CellEditor assignment applies to; both branches target column 1.
			sheet.CellEditor = gridNumberEditor1;
		} else {
			// 列設定
			sheet.CellRange = new Range(1, 0, 1, 0, RangeStyle.ColumnHeading);
			sheet.CellEditor = gridNumberEditor1;
		}
		// Columns 3 and 11 also hold cell style numbers, and Myapply reads them back with
		// CellStyleIndex.
		sheet.CellRange = new Range(3, 0, 3, 0, RangeStyle.ColumnHeading);
		sheet.CellEditor = gridNumberEditor1;
		sheet.CellRange = new Range(11, 0, 11, 0, RangeStyle.ColumnHeading);
		sheet.CellEditor = gridNumberEditor1;

		// ペンスタイル番号
		gridNumberEditor1 = new NumberEditor();
		gridNumberEditor1.EditMode = EditMode.AlwaysEdit;
		gridNumberEditor1.DecimalPoint = '.';
		gridNumberEditor1.Format = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		gridNumberEditor1.DisplayFormat = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		// This separate editor is bounded by the pen style list. Column 4 uses it in both modes
		// and column 2 only in column mode, where column 2 holds a pen style instead of the page
		// scale.
		gridNumberEditor1.MaxValue = new decimal(styleConfig.PenStyles.Count - 1);
		gridNumberEditor1.MinValue = new decimal(0);
		gridNumberEditor1.NegativeColor = System.Drawing.Color.Red;
		gridNumberEditor1.Separator = ',';
		gridNumberEditor1.ShowDropDown = Visibility.NotShown;
		gridNumberEditor1.ShowSpin = Visibility.NotShown;
		gridNumberEditor1.SpinIncrement = 1;
		gridNumberEditor1.SpinPosition = SpinPosition.Left;
		gridNumberEditor1.DropDownAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.CurrencySymbol = "";
		gridNumberEditor1.ShowContextMenu = true;
		gridNumberEditor1.ClearAction = ClearAction.ClearAll;
		gridNumberEditor1.ClipContent = ClipContent.FormattedValue;
		gridNumberEditor1.ValueSign = ValueSign.Numeric;
		gridNumberEditor1.PopUpAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.DropDownShadow = false;
		gridNumberEditor1.ReadOnly = false;
		gridNumberEditor1.SpinOnKeys = true;
		if (!this.pageMode) {
			// 列のみ処理
			sheet.CellRange = new Range(2, 0, 2, 0, RangeStyle.ColumnHeading);
			sheet.CellEditor = gridNumberEditor1;
		}
		sheet.CellRange = new Range(4, 0, 4, 0, RangeStyle.ColumnHeading);
		sheet.CellEditor = gridNumberEditor1;

		// 先端形状番号
		gridNumberEditor1 = new NumberEditor();
		gridNumberEditor1.EditMode = EditMode.AlwaysEdit;
		gridNumberEditor1.DecimalPoint = '.';
		gridNumberEditor1.Format = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		gridNumberEditor1.DisplayFormat = new NumberFormat(StringResourceLoader.LookupString(-622449418), "", "", StringResourceLoader.LookupString(-622449466), "", "", "");
		// Shape numbers are positions in OptionsForm.Shapes, so the range 0 to Length-1 matches
		// what ShapeIndex returns and ToShape accepts.
		gridNumberEditor1.MaxValue = new decimal(OptionsForm.Shapes.Length - 1);
		gridNumberEditor1.MinValue = new decimal(0);
		gridNumberEditor1.NegativeColor = System.Drawing.Color.Red;
		gridNumberEditor1.Separator = ',';
		gridNumberEditor1.ShowDropDown = Visibility.NotShown;
		gridNumberEditor1.ShowSpin = Visibility.NotShown;
		gridNumberEditor1.SpinIncrement = 1;
		gridNumberEditor1.SpinPosition = SpinPosition.Left;
		gridNumberEditor1.DropDownAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.CurrencySymbol = "";
		gridNumberEditor1.ShowContextMenu = true;
		gridNumberEditor1.ClearAction = ClearAction.ClearAll;
		gridNumberEditor1.ClipContent = ClipContent.FormattedValue;
		gridNumberEditor1.ValueSign = ValueSign.Numeric;
		gridNumberEditor1.PopUpAlignment = System.Windows.Forms.LeftRightAlignment.Left;
		gridNumberEditor1.DropDownShadow = false;
		gridNumberEditor1.ReadOnly = false;
		gridNumberEditor1.SpinOnKeys = true;
		sheet.CellRange = new Range(5, 0, 5, 0, RangeStyle.ColumnHeading);
		sheet.CellEditor = gridNumberEditor1;

		// 名称欄の幅
		using (Graphics g = this.CreateGraphics()) {
			// Measured once here; CmbFont_DrawItem uses it to reserve room for the style name text
			// on the right of each item.
			Size sz = TextRenderer.MeasureText(g, StringResourceLoader.LookupString(-622454394), Font);
			nameWidth = sz.Width;
		}
		// Only CellStyles entries from index 1 on become combo items, so combo item i stands for
		// style i+1; e.g. with 4 styles the list holds items for styles 1, 2 and 3.
		optionItems.Clear();
		if (styleConfig.CellStyles.Count - 1 > optionItems.Capacity) {
			optionItems.Capacity = (styleConfig.CellStyles.Count - 1);
		}
		for (int index = 1; index < styleConfig.CellStyles.Count; index++) {
			optionItems.Add(new OptionItem(styleConfig.CellStyles[index]));
		}
		// セルスタイルのドロップダウンリスト
		object[] fonts = optionItems.ToArray();
		cmbFont.Items.Clear();
		cmbFont.Items.AddRange(fonts);
		cmbFont.SelectedIndex = 0;
		cmbTextFont.Items.Clear();
		cmbTextFont.Items.AddRange(fonts);
		cmbTextFont.SelectedIndex = 0;
		// The balloon combo is filled only in page mode, matching the layout step below that adds
		// it to the group box only in that mode.
		if (this.pageMode) {
			cmbBalloonFont.Items.Clear();
			cmbBalloonFont.Items.AddRange(fonts);
			cmbBalloonFont.SelectedIndex = 0;
		}
		// ペンスタイルのドロップダウンリスト
		valueItems.Clear();
		if (styleConfig.PenStyles.Count - 1 > valueItems.Capacity) {
			valueItems.Capacity = (styleConfig.PenStyles.Count - 1);
		}
		// Pen styles use the same offset as cell styles, so item i is PenStyles[i+1].
		for (int index = 1; index < styleConfig.PenStyles.Count; index++) {
			valueItems.Add(new ValueItem(styleConfig.PenStyles[index]));
		}
		fonts = valueItems.ToArray();
		cmbTextEndNames.Items.Clear();
		cmbTextEndNames.Items.AddRange(fonts);
		cmbTextEndNames.SelectedIndex = 0;
		// 先端形状リスト
		OptionsForm.ShapeItem[] arrows = OptionsForm.Shapes;
		cmbEndNames.Items.Clear();
		cmbEndNames.Items.AddRange(arrows);
		cmbEndNames.SelectedIndex = 0;
		// GroupBoxにコントロールを張り付ける
		const int _SPACE = 15;
		// Labels keep the designer's label Y and combos keep the combo Y, while X is rebuilt left
		// to right starting at 15, so the order of the steps below sets the order on screen.
		Point pos1 = lblFont.Location;
		Point pos = new Point(_SPACE, pos1.Y);
		Point pos2 = cmbFont.Location;
		int py = pos1.Y;
		int py0 = pos2.Y;
		// Clearing first drops every control the designer placed, so anything not added back
		// below, such as the balloon pair in column mode, no longer shows in the group.
		grpFormats.Controls.Clear();
		if (this.pageMode) {
			// ページの場合
			pos.Y = py;
			lblBalloonFont.Location = pos;
			grpFormats.Controls.Add(lblBalloonFont);
			// After each label X moves by the label width plus 1, and after each combo by the
			// combo width plus 20. For example, starting at 15 with a 41-pixel label and a
			// 71-pixel combo, the combo sits at 57 and the next label at 148.
			pos.X += lblBalloonFont.Width + 1;
			pos.Y = py0;
			cmbBalloonFont.Location = pos;
			grpFormats.Controls.Add(cmbBalloonFont);
			pos.X += cmbBalloonFont.Width + _SPACE + 5;
		}
		pos.Y = py;
		lblFont.Location = pos;
		grpFormats.Controls.Add(lblFont);
		pos.X += lblFont.Width + 1;
		pos.Y = py0;
		cmbFont.Location = pos;
		grpFormats.Controls.Add(cmbFont);
		pos.X += cmbFont.Width + _SPACE + 5;
		pos.Y = py;
		lblTextEndNames.Location = pos;
		grpFormats.Controls.Add(lblTextEndNames);
		pos.X += lblTextEndNames.Width + 1;
		pos.Y = py0;
		cmbTextEndNames.Location = pos;
		grpFormats.Controls.Add(cmbTextEndNames);
		pos.X += cmbTextEndNames.Width + _SPACE + 5;
		// 先端形状
		pos.Y = py;
		lblEndNames.Location = pos;
		grpFormats.Controls.Add(lblEndNames);
		pos.X += lblEndNames.Width + 1;
		pos.Y = py0;
		cmbEndNames.Location = pos;
		grpFormats.Controls.Add(cmbEndNames);
		pos.X += cmbEndNames.Width + _SPACE + 5;
		pos.Y = py;
		lblTextFont.Location = pos;
		grpFormats.Controls.Add(lblTextFont);
		pos.X += lblTextFont.Width + 1;
		pos.Y = py0;
		cmbTextFont.Location = pos;
		grpFormats.Controls.Add(cmbTextFont);
		// The last combo adds only 15, and the group box width is set to the final X so the box
		// just fits the row of pairs.
		pos.X += cmbTextFont.Width + 15;
		grpFormats.Size = new Size(pos.X, grpFormats.Height);

		//-------------------------------------
		// フォントドロップダウン
		//-------------------------------------
		// システムのフォント一覧
		using (System.Drawing.Text.InstalledFontCollection fonts6 = new System.Drawing.Text.InstalledFontCollection()) {
			// Only families that support the regular style are listed, so a family without it
			// never appears and FontIndex falls back to item 0 for that name.
			System.Drawing.FontFamily[] fs = fonts6.Families;
			fontFamilies = new List<OptionsForm.FontItem>();
			foreach (System.Drawing.FontFamily family in fs) {
				if (family.IsStyleAvailable(System.Drawing.FontStyle.Regular)) {
					fontFamilies.Add(new OptionsForm.FontItem(family));
				}
			}
			ComboBoxEditor gridComboBoxEditor1 = new ComboBoxEditor();
			gridComboBoxEditor1.DropDownWidth = 0;
			gridComboBoxEditor1.Editable = false;
			gridComboBoxEditor1.EditMode = EditMode.AlwaysEdit;
			gridComboBoxEditor1.HighlightText = false;
			// Cell values in column 6 are positions in fontFamilies; FontIndex and FontName
			// convert between those positions and family names.
			foreach (OptionsForm.FontItem fam in fontFamilies) {
				gridComboBoxEditor1.Items.Add(fam);
			}
			gridComboBoxEditor1.LengthAsByte = false;
			gridComboBoxEditor1.MaxDropDownItems = 20;
			gridComboBoxEditor1.MaxLength = 0;
			gridComboBoxEditor1.ShowDropDown = Visibility.ShowAlways;
			gridComboBoxEditor1.Sorted = false;
			gridComboBoxEditor1.SortOrder = GrapeCity.Win.ElTabelleSheet.SortOrder.Ascending;
			gridComboBoxEditor1.AutoConvert = false;
			gridComboBoxEditor1.AllowSpace = AllowSpace.BothEndsRemoved;
			gridComboBoxEditor1.DropDownShadow = false;
			gridComboBoxEditor1.ShowContextMenu = false;
			gridComboBoxEditor1.Format = "";
			sheet.CellRange = new Range(6, 0, 6, 0, RangeStyle.ColumnHeading);
			sheet.CellEditor = gridComboBoxEditor1;
		}

		//-----------------------------------------
		// セルの設定を設定
		//-----------------------------------------
		InvokeProc();
	}

	/// <summary>
	/// 編集セルの設定
	/// </summary>
	void InvokeProc() {
		// Reads the page or column table of the layout and writes one row per item path. It runs
		// from the constructor and again after every save to reload the grid.
		ViewSettings settings = styleConfig.layout;
		IEnumerable<ViewSettings.ItemPath> tnums;
		if (pageMode) {
			// ページ処理
			tnums = settings.PageTable.GetPaths(settings);
			// 行数設定
			sheet.MaxRows = settings.PageTable.Count();
		} else {
			// 列処理
			tnums = settings.ColumnTable.GetPaths(settings);
			// 行数設定
			sheet.MaxRows = settings.ColumnTable.Count();
		}

		// タグと各設定
		int m = -1;
		// m counts rows from 0, so row m shows the m-th path returned by GetPaths, inside the row
		// count taken from the table Count above.
		foreach (ViewSettings.ItemPath t in tnums) {
			m++;
			// Myapply skips any row whose Tag is not an ItemPath, so this Tag is what ties a row
			// back to its table entry.
			sheet.Rows[m].Tag = t;
			sheet[0, m].Text = t.ToString();

			ViewSettings.IEntry entry;
			ViewSettings.ItemPath found;
			if (pageMode) {
				// ページの場合
				ViewSettings.PageEntry page = settings.PageTable.Lookup(settings, t, out found);
				entry = page;
				// In page mode, column 1 holds a cell style index and column 2 a scale checked
				// against 0 to 99.99, so a scale outside that range shows as 0.
				sheet[1, m].Value = CellStyleIndex(page.GetPageNumber());
				sheet[2, m].Value = ToDecimal(page.GetScale(), 0m);
			} else {
				// 列の場合
				ViewSettings.ColumnEntry column = settings.ColumnTable.Lookup(settings, t, out found);
				entry = column;
				// In column mode, column 2 holds a pen style index, which is limited to 1 to
				// Count-1 like the cell style index in column 1.
				sheet[1, m].Value = CellStyleIndex(column.GetRow());
				sheet[2, m].Value = PenStyleIndex(column.GetColumn());
			}

			// 以下, 共通処理
			sheet[3, m].Value = CellStyleIndex(entry.GetWidth());
			sheet[4, m].Value = PenStyleIndex(entry.GetHeight());
			sheet[5, m].Value = ShapeIndex(entry.GetShape());
			sheet[6, m].Value = FontIndex(entry.GetLabel());
			// Check box columns hold 1 or 0, and ToBool reads any non-zero integer back as true.
			sheet[7, m].Value = entry.GetFlag1() ? 1 : 0;
			sheet[8, m].Value = entry.GetFlag2() ? 1 : 0;
			// Offsets below 0.01 or above 99.99 show as 0.01; e.g. 0 becomes 0.01 while 2.5 stays
			// 2.5.
			sheet[9, m].Value = ToDecimal(entry.GetOffsetX(), 0.01m);
			sheet[10, m].Value = ToDecimal(entry.GetOffsetY(), 0.01m);
			sheet[11, m].Value = CellStyleIndex(entry.GetWeight());
		}

		//-----------------------------------------
		// 初期状態では[適用]ボタンは非活性
		//-----------------------------------------
		_btnAccept.Enabled = false;
	}

	/// <summary>
	/// セルスタイルリストのアイテム番号を検索
	/// </summary>
	/// <param name="sindex">番号</param>
	/// <returns>
	/// セルスタイルリスト 添え字
	/// 不正値ならデフォルト 1
	/// </returns>
	int CellStyleIndex(int sindex) {
		List<StyleConfig.CellStyle2> list;
		list = styleConfig.CellStyles;

		// Valid indices are 1 to Count-1, with index 0 excluded; e.g. with 5 cell styles, 0 and 5
		// both give 1 while 4 stays 4.
		if (1 <= sindex && sindex < list.Count) {
			return sindex;
		} else {
			return 1;
		}
	}

	/// <summary>
	/// セルスタイルリストのアイテム番号をセル値から検索
	/// </summary>
	/// <param name="value">セル値</param>
	/// <returns>
	/// セルスタイルリスト 添え字
	/// 不正値ならデフォルト 1
	/// </returns>
	int CellStyleIndex(object value) {
		int indx;
		// Null, empty or non-integer cell text such as "1.5" gives 1, and a parsed integer still
		// goes through the range check.
		if (value == null || int.TryParse(value.ToString(), out indx) == false) {
			return 1;
		}
		return this.CellStyleIndex(indx);
	}

	/// <summary>
	/// ペンスタイルリストのアイテム番号を検索
	/// </summary>
	/// <param name="sindex">番号</param>
	/// <returns>
	/// ペンスタイルリスト 添え字
	/// 不正値ならデフォルト 1
	/// </returns>
	int PenStyleIndex(int sindex) {
		List<StyleConfig.PenStyle> list;
		list = styleConfig.PenStyles;

		// Applies the same 1 to Count-1 rule as CellStyleIndex, but to the pen style list.
		if (1 <= sindex && sindex < list.Count) {
			return sindex;
		} else {
			return 1;
		}
	}

	/// <summary>
	/// ペンスタイルリストのアイテム番号をセル値から検索
	/// </summary>
	/// <param name="value">セル値</param>
	/// <returns>
	/// ペンスタイルリスト 添え字
	/// 不正値ならデフォルト 1
	/// </returns>
	int PenStyleIndex(object value) {
		int index;
		if (value == null || int.TryParse(value.ToString(), out index) == false) {
			return 1;
		}
		return this.PenStyleIndex(index);
	}

	/// <summary>
	/// 先端形状リストのアイテム番号を検索
	/// </summary>
	/// <param name="sindex">形状</param>
	/// <returns>先端形状リスト 添え字</returns>
	int ShapeIndex(HeadShape sindex) {
		OptionsForm.ShapeItem[] v;
		v = OptionsForm.Shapes;
		// Searches linearly by shape value, and a shape not in the list maps to position 0.
		for (int i = 0; i < v.Length; i++) {
			if (v[i].Shape == sindex) {
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// 先端形状をセル値から検索
	/// </summary>
	/// <param name="value">セル値</param>
	/// <returns>先端形状</returns>
	HeadShape ToShape(object value) {
		int index;
		if (value == null || int.TryParse(value.ToString(), out index) == false) {
			return OptionsForm.Shapes[0].Shape;
		}

		// A parsed position outside 0 to Length-1 falls back to the first shape, the same as
		// unparsable text.
		if (0 <= index && index <= OptionsForm.Shapes.Length - 1) {
			return OptionsForm.Shapes[index].Shape;
		}

		// 不正ならば先頭
		return OptionsForm.Shapes[0].Shape;
	}

	/// <summary>
	/// フォントリストのアイテム番号を検索
	/// </summary>
	/// <param name="sindex">フォント名</param>
	/// <returns>フォントリスト 添え字</returns>
	int FontIndex(string sindex) {
		int nIndex;

		nIndex = -1;
		// nIndex starts at -1 and is incremented before each comparison, so it equals the family's
		// position in fontFamilies. string.Compare returns 0 only for an equal name under a
		// culture-sensitive, case-sensitive comparison.
		foreach (OptionsForm.FontItem family in fontFamilies) {
			nIndex++;
			if (string.Compare(family.Family.Name, sindex) == 0) {
				return nIndex;
			}
		}

		// An unknown name selects the first listed family, so Myapply saves that family's name in
		// its place.
		return 0;
	}

	/// <summary>
	/// フォントリストの名前を検索
	/// </summary>
	/// <param name="value">セル値</param>
	/// <returns>フォントリストの添え字に合うリストアイテム名</returns>
	string FontName(object value) {
		int index;
		if (value == null || int.TryParse(value.ToString(), out index) == false) {
			// Returns the FontItem's ToString text, not Family.Name directly.
			return this.fontFamilies[0].ToString();
		}

		if (0 <= index && index < fontFamilies.Count) {
			return fontFamilies[index].ToString();
		}
		return fontFamilies[0].ToString();
	}

	/// <summary>
	/// 数値評価
	/// </summary>
	/// <param name="value">評価する値</param>
	/// <param name="defaultValue">既定値</param>
	/// <returns>評価値</returns>
	decimal ToDecimal(decimal value, decimal defaultValue) {
		// Values are kept only inside defaultValue to MaxDecimalValue, so the default also serves
		// as the lower bound; e.g. with default 0.01, both 150 and 0 give 0.01.
		return defaultValue <= value && value <= MaxDecimalValue ? value : defaultValue;
	}
	decimal ToDecimal(object value, decimal defaultValue) {
		decimal dblvalue;
		if (value == null) {
			return defaultValue;
		}
		// Parsing uses the current culture, and text that fails to parse gives the default.
		if (decimal.TryParse(value.ToString(), out dblvalue) == false) {
			return defaultValue;
		}
		return this.ToDecimal(dblvalue, defaultValue);
	}

	/// <summary>
	/// ブール評価
	/// </summary>
	/// <param name="value">評価する値</param>
	/// <returns>評価値</returns>
	bool ToBool(object value) {
		int value0;
		// Non-integer text such as "true" gives false, and any non-zero integer, including a
		// negative one, gives true.
		if (value == null || int.TryParse(value.ToString(), out value0) == false) {
			return false;
		} else {
			return (value0 == 0 ? false : true);
		}
	}

	/// <summary>
	/// セルの変更通知で[適用]ボタンを活性化
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void Sheet_CellNotify(object sender, CellNotifyEventArgs e) {

		// チェックボックス列
		if (e.Name == CellNotifyEvents.CheckedChanged) {
			// Only check box columns 7 and 8 treat a change of check state as an edit.
			switch (e.Position.Column) {
				case 7:
				case 8:
					this._btnAccept.Enabled = true;
					return;
				default:
					return;
			}
		}

		// For numeric and shape columns the button is enabled as soon as editing begins, so
		// entering a cell without changing it still marks the sheet as edited.
		if (e.Name == CellNotifyEvents.BeforeEdit) {
			switch (e.Position.Column) {
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 9:
				case 10:
				case 11:
					this._btnAccept.Enabled = true;
					return;
				default:
					return;
			}
		}

		// フォント列
		if (e.Name == CellNotifyEvents.ValidateEdit) {
			// The font column enables the button at validation instead, and column 0 never enables
			// it.
			if (e.Position.Column == 6) {
				this._btnAccept.Enabled = true;
			}
		}
	}

	/// <summary>
	/// クローズ可否判定
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void Form1_FormClosing(object sender, FormClosingEventArgs e) {
		// [適用]ボタンが活性になっている
		if (this._btnAccept.Enabled) {

			// 確認ダイアログ表示
			DialogResult dr = MessageBox.Show(
				StringResourceLoader.LookupString(-622454641),
				StringResourceLoader.LookupString(-622454594),
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Asterisk
			);

			// 終了抑止
			if (dr == DialogResult.Cancel) {
				// Cancel keeps the dialog open with the edits intact.
				e.Cancel = true;
				return;
			}

			// 保存して終了
			if (dr == DialogResult.Yes) {
				// Yes saves before closing; No falls through, so the unsaved edits are discarded.
				Myapply();
			}
		}
	}

	/// <summary>
	/// フォーム終了ハンドラ
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void Form1_FormClosed(object sender, FormClosedEventArgs e) {

		// 保存済みなら再描画
		if (result == DialogResult.OK) {
			// result is OK if any Myapply call succeeded while the dialog was open, even if later
			// edits were discarded.
			this.sequence.Redraw();
		}

		// DialogResult is assigned from result here, so the caller sees OK only after a save,
		// whichever button closed the form.
		DialogResult = result;
	}

	/// <summary>
	/// ボタン適用クリックハンドラ
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void _btnAccept_Click(object sender, EventArgs e) {
		Myapply();
	}

	/// <summary>
	/// ボタン閉じるクリックハンドラ
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void _btnReject_Click(object sender, EventArgs e) {
		// Closing goes through Form1_FormClosing, which asks about unsaved edits.
		Close();
	}

	/// <summary>
	/// 保存
	/// </summary>
	void Myapply() {
		ViewSettings settings;
		int nrow;

		try {
			// The finally block resets the wait cursor even if writing an entry throws.
			Cursor = Cursors.WaitCursor;
			settings = styleConfig.layout;
			// Every row with an ItemPath Tag is rebuilt from its cells. Each value passes through
			// the same helpers that InvokeProc used, so invalid text is saved as the default:
			// style 1, shape 0, the first font, or 0 or 0.01 for decimals.
			for (nrow = 0; nrow < sheet.MaxRows; nrow++) {
				ViewSettings.ItemPath t = sheet.Rows[nrow].Tag as ViewSettings.ItemPath;
				if (t == null) {
					continue;
				}

				ViewSettings.IEntryData data;
				ViewSettings.ColumnEntryData columnData = null;
				ViewSettings.PageEntryData pageData = null;
				if (pageMode) {
					// ページの設定
					pageData = new ViewSettings.PageEntryData();
					// Column 1 goes through CellStyleIndex in both modes, while column 2 is a
					// scale in page mode and a pen style index in column mode, mirroring
					// InvokeProc.
					pageData.PageNumber = this.CellStyleIndex(sheet[1, nrow].Value);
					pageData.Scale = this.ToDecimal(sheet[2, nrow].Value, 0m);
					data = pageData;
				} else {
					// 列の設定
					columnData = new ViewSettings.ColumnEntryData();
					columnData.Row = this.CellStyleIndex(sheet[1, nrow].Value);
					columnData.Column = this.PenStyleIndex(sheet[2, nrow].Value);
					data = columnData;
				}

				// 共通の設定
				data.SetWidth(this.CellStyleIndex(sheet[3, nrow].Value));
				data.SetHeight(this.PenStyleIndex(sheet[4, nrow].Value));
				data.SetShape(this.ToShape(sheet[5, nrow].Value));
				data.SetLabel(this.FontName(sheet[6, nrow].Value));
				data.SetFlag1(this.ToBool(sheet[7, nrow].Value));
				data.SetFlag2(this.ToBool(sheet[8, nrow].Value));
				data.SetOffsetX(this.ToDecimal(sheet[9, nrow].Value, 0.01m));
				data.SetOffsetY(this.ToDecimal(sheet[10, nrow].Value, 0.01m));
				data.SetWeight(this.CellStyleIndex(sheet[11, nrow].Value));

				// 変更データ設定
				if (pageMode) {
					// Each row's new entry is handed to the table under that row's path.
					settings.PageTable.Add(settings, t, new ViewSettings.PageEntry(pageData));
				} else {
					settings.ColumnTable.Add(settings, t, new ViewSettings.ColumnEntry(columnData));
				}
			}

			// Runs once per save, after every row is written, for the series kind that matches the
			// mode; the flag added next also depends on the mode.
			settings.ClearSection(pageMode ? ViewSettings.SeriesKind.Page : ViewSettings.SeriesKind.Column);
			if (pageMode) {
				styleConfig.AddFlags(StyleConfig.StyleFlags.PageStyles);
			} else {
				styleConfig.AddFlags(StyleConfig.StyleFlags.ColumnStyles);
			}

			// 再表示
			InvokeProc();
			// InvokeProc has already disabled the button; setting result to OK makes FormClosed
			// redraw and return OK.
			_btnAccept.Enabled = false;
			result = DialogResult.OK;
			styleConfig.SetHidden(true);

			// 値変更フラグONで締める
			sequence.MarkChanged();
		}
		finally {
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// セルスタイル欄の描画
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CmbFont_DrawItem(object sender, DrawItemEventArgs e) {
		// ブラシ評価
		if (backBrush == null) {
			// 背景
			backBrush = new SolidBrush(this.styleConfig.BackgroundColor);
		}
		// The inverted color is 255 minus each channel; e.g. background (30, 60, 200) gives (225,
		// 195, 55). Both brushes are cached in fields shared by the legend draw handlers and
		// released in End.
		if (foreBrush == null) {
			// 文字
			foreBrush = new SolidBrush(Color.FromArgb(~this.styleConfig.BackgroundColor.R & 0xff, ~this.styleConfig.BackgroundColor.G & 0xff, ~this.styleConfig.BackgroundColor.B & 0xff));
		}
		// 反転表示か
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) {
			// 反転表示
			e.Graphics.FillRectangle(foreBrush, e.Bounds);
		} else {
			// 通常色
			e.Graphics.FillRectangle(backBrush, e.Bounds);
		}

		// The background is painted before this check, so an item with no index still has its area
		// filled.
		int index = e.Index;
		if (index < 0)
			return;

		// Item index i is CellStyles[i+1], so the number index+1 shown below equals the stored
		// style index.
		OptionItem ff = optionItems[index];

		// テキスト
		string name = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
		// The layout runs right to left: the name takes nameWidth plus margins on the right, the
		// number takes its measured width on the left, and the sample line uses the space left
		// between them.
		Size sz = TextRenderer.MeasureText(e.Graphics, name, Font);

		// 矩形
		Rectangle rect = e.Bounds;
		// 図の幅
		int w = rect.Width - 4 - nameWidth - 2;

		// 名称位置
		int x = w + 2;
		// 図の位置
		w = w - (sz.Width + 2);
		// Example with width 121, nameWidth 40 and number width 20: w is 75 and the name starts at
		// 77. Then w becomes 53, the line rectangle starts at 24, and after trimming and the
		// offset the line runs from 27 to 74.
		if (w > 0) {
			// 線の描画 - ただし番号欄とは重複させない
			Rectangle rec = new Rectangle(sz.Width + 4, e.Bounds.Top + 2, w, e.Bounds.Height - 4);
			// 矩形調整
			rec.Width -= 6;
			if (rec.Width > 0) {
				// The pen is created once per item, and later draws only refresh its color, so it
				// follows the style's current FillColor.
				if (ff.cachedPen == null) {
					ff.cachedPen = new PenSpec(ff.sourceOption.FillColor, 3.0f);
				} else {
					ff.cachedPen.Color = ff.sourceOption.FillColor;
				}
				// オフセット
				rec.X += 3;
				// Moving Y to the middle makes rec.Top the centre line, so the line from Location
				// to (Right, Top) is horizontal.
				rec.Y += rec.Height / 2;
				e.Graphics.DrawLine(ff.cachedPen.GetCachedPen(), rec.Location, new Point(rec.Right, rec.Top));
			}
		}
		// ブラシ準備
		Brush br;
		// Text uses the brush opposite to the fill, so a highlighted item is drawn in the
		// background color on the inverted fill.
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) {
			// 反転表示
			br = backBrush;
		} else {
			// 通常色
			br = foreBrush;
		}
		// 番号
		rect = new Rectangle(2, e.Bounds.Top + 2, sz.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(name, Font, br, rect);
		// 名称
		rect = new Rectangle(x, e.Bounds.Top + 2, e.Bounds.Width - x - 2, e.Bounds.Height - 4);
		e.Graphics.DrawString(StringResourceLoader.LookupString(-622454541) + ff.sourceOption.cel().ToString() + StringResourceLoader.LookupString(-622454533), Font, br, rect);
	}

	/// <summary>
	/// ペンスタイル欄の描画
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CmbTextEndNames_DrawItem(object sender, DrawItemEventArgs e) {
		int index = e.Index;
		// Unlike the cell style combos, this one paints with the system colors that DrawBackground
		// uses.
		e.DrawBackground();
		if (index < 0)
			return;

		// valueItems[i] wraps PenStyles[i+1], so the number index+1 is the stored pen style index.
		ValueItem imgitem2 = valueItems[index];

		// テキスト1
		string name = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
		Size sz1 = TextRenderer.MeasureText(e.Graphics, name, Font);
		// テキスト2
		string final = string.Format(StringResourceLoader.LookupString(-622454589), imgitem2.sourceValue.jdx());
		Size sz2 = TextRenderer.MeasureText(e.Graphics, final, Font);
		// 矩形
		Rectangle rect = e.Bounds;
		// 残り幅
		int rw = rect.Width - 4 - sz1.Width - 2 - sz2.Width - 2;
		// 図の描画 - ただし番号欄とは重複させない
		if (rw > 0) {
			// The sample gets what is left after the number on the left and the name text on the
			// right; e.g. 121 - 4 - 20 - 2 - 30 - 2 = 63.
			Rectangle rec = new Rectangle(sz1.Width + 4, e.Bounds.Top + 2, rw, e.Bounds.Height - 4);
			// 白く塗る
			e.Graphics.FillRectangle(Brushes.White, rec);
			// 矩形調整
			rec.Width -= 6;
			if (rec.Width > 0) {
				if (imgitem2.cachedPen == null) {
					// The pen is built once per item with flat caps so the dashes end squarely,
					// and only the dash pattern is applied again on each draw.
					imgitem2.cachedPen = new PenSpec(Color.Black, 3.0f);
					imgitem2.cachedPen.SetDashCap(DashCap.Flat);
					imgitem2.cachedPen.SetStartCap(LineCap.Flat);
					imgitem2.cachedPen.SetEndCap(LineCap.Flat);
				}
				float[] pat = imgitem2.sourceValue.DashPattern();
				if (pat != null) {
					// 線幅 3 に合わせてパターンを縮める
					for (int i = 0; i < pat.Length; i++) {
						pat[i] /= 3.0f;
					}
				}
				imgitem2.cachedPen.SetDashPattern(pat);
				// オフセット
				rec.X += 3;
				rec.Y += rec.Height / 2;
				e.Graphics.DrawLine(imgitem2.cachedPen.GetCachedPen(), rec.Location, new Point(rec.Right, rec.Top));
			}
		}
		// 反転表示のブラシ設定
		Brush br;
		// Text is white when selected and black otherwise, while the line sample keeps its white
		// box.
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			// 反転表示
			br = Brushes.White;
		} else {
			// 通常色
			br = Brushes.Black;
		}
		// 番号
		rect = new Rectangle(2, e.Bounds.Top + 2, sz1.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(name, Font, br, rect);
		// 名称
		rect = new Rectangle(e.Bounds.Width - sz2.Width - 4, e.Bounds.Top + 2, sz2.Width, e.Bounds.Height - 4);
		// The name is right-aligned against the item width with a 4-pixel margin.
		e.Graphics.DrawString(final, Font, br, rect);
	}

	/// <summary>
	/// 先端形状欄の描画
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CmbEndNames_DrawItem(object sender, DrawItemEventArgs e) {
		int index = e.Index;
		e.DrawBackground();
		if (index < 0)
			return;

		// 先端形状選択肢
		OptionsForm.ShapeItem device = OptionsForm.Shapes[index];

		// ペン
		Pen pen;
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			// 反転表示
			pen = Pens.White;
		} else {
			// 通常色
			pen = Pens.Black;
		}
		Brush bru;
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			// 反転表示
			bru = Brushes.White;
		} else {
			// 通常色
			bru = Brushes.Black;
		}

		// テキスト
		string name = string.Format(StringResourceLoader.LookupString(-622454554), (int)(device.Shape));
		// テキストサイズ
		Size sz = TextRenderer.MeasureText(e.Graphics, name, Font);
		// 形状描画領域
		int x = sz.Width + 4;
		// The number shown is the shape's enum value, not its list position. The shape area starts
		// 4 pixels after the number and leaves 4 pixels at the right.
		Rectangle rect = new Rectangle(x, e.Bounds.Y, e.Bounds.Width - sz.Width - 8, e.Bounds.Height);
		// 形状
		HeadShape data = device.Shape;

		// Each shape draws its head at the left end and a line to the right edge along the
		// vertical centre. Heads are sized from rect.Height; e.g. at height 16 the arrow barbs end
		// 6 pixels to the right and 4 pixels above and below the tip.
		switch (data) {
			case HeadShape.SimpleLine: // 線
				{
					Point pt1 = new Point(rect.Left, rect.Top + rect.Height / 2);
					Point pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.LinearArrow: // 矢印
				{
					Point pt1 = new Point(rect.Left, rect.Top + rect.Height / 2);
					Point pt2 = new Point(pt1.X + (int)(rect.Height * 0.8660254037844386 / 2d), pt1.Y + (int)(rect.Height * 0.5 / 2d));
					e.Graphics.DrawLine(pen, pt1, pt2);
					pt2 = new Point(pt1.X + (int)(rect.Height * 0.8660254037844386 / 2d), pt1.Y - (int)(rect.Height * 0.5 / 2d));
					e.Graphics.DrawLine(pen, pt1, pt2);
					pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.FilledArrow: // 三角
				{
					Point pt1 = new Point(rect.Left, rect.Top + rect.Height / 2);
					Point pt2 = new Point(pt1.X + (int)(rect.Height * 0.8660254037844386 / 2d), pt1.Y + (int)(rect.Height * 0.5 / 2d));
					Point pt3 = new Point(pt1.X + (int)(rect.Height * 0.8660254037844386 / 2d), pt1.Y - (int)(rect.Height * 0.5 / 2d));
					e.Graphics.FillPolygon(bru, new Point[] { pt1, pt2, pt3 });
					pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.CircleLine: // ○
				{
					// The circle has diameter Height/2 and is centred vertically, and the line
					// starts at the circle's centre; e.g. height 16 gives an 8-pixel circle
					// starting at Top+4.
					Rectangle rect2 = new Rectangle(rect.Left, rect.Top + rect.Height / 4, rect.Height / 2, rect.Height / 2);
					e.Graphics.DrawEllipse(pen, rect2);
					Point pt1 = new Point(rect2.X + rect.Height / 4, rect.Top + rect.Height / 2);
					Point pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.FilledCircle: // ●
				{
					Rectangle rect2 = new Rectangle(rect.Left, rect.Top + rect.Height / 4, rect.Height / 2, rect.Height / 2);
					e.Graphics.FillEllipse(bru, rect2);
					Point pt1 = new Point(rect2.X + rect.Height / 4, rect.Top + rect.Height / 2);
					Point pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.Asterisk: // ＋と×
				{
					Point center = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
					Point pt1 = new Point(center.X - rect.Height / 4, center.Y);
					Point pt2 = new Point(center.X + rect.Height / 4, center.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					pt1 = new Point(center.X, center.Y - rect.Height / 4);
					pt2 = new Point(center.X, center.Y + rect.Height / 4);
					e.Graphics.DrawLine(pen, pt1, pt2);
					// The diagonal arms use a smaller fixed fraction of the height than the
					// straight arms, e.g. 2 pixels against 4 at height 16.
					pt1 = new Point(center.X - (int)(rect.Height * 0.3535533905932738 / 2d), center.Y - (int)(rect.Height * 0.3535533905932738 / 2d));
					pt2 = new Point(center.X + (int)(rect.Height * 0.3535533905932738 / 2d), center.Y + (int)(rect.Height * 0.3535533905932738 / 2d));
					e.Graphics.DrawLine(pen, pt1, pt2);
					pt1 = new Point(center.X - (int)(rect.Height * 0.3535533905932738 / 2d), center.Y + (int)(rect.Height * 0.3535533905932738 / 2d));
					pt2 = new Point(center.X + (int)(rect.Height * 0.3535533905932738 / 2d), center.Y - (int)(rect.Height * 0.3535533905932738 / 2d));
					e.Graphics.DrawLine(pen, pt1, pt2);
					pt1 = new Point(rect.Right, center.Y);
					e.Graphics.DrawLine(pen, center, pt1);
					break;
				}
			case HeadShape.BiasCross: // ×
				{
					Point pt1 = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
					Point pt2 = new Point(pt1.X - (int)(rect.Height * 0.3535533905932738 / 2d), pt1.Y - (int)(rect.Height * 0.3535533905932738 / 2d));
					Point pt3 = new Point(pt1.X + (int)(rect.Height * 0.3535533905932738 / 2d), pt1.Y + (int)(rect.Height * 0.3535533905932738 / 2d));
					e.Graphics.DrawLine(pen, pt2, pt3);
					pt2 = new Point(pt1.X - (int)(rect.Height * 0.3535533905932738 / 2d), pt1.Y + (int)(rect.Height * 0.3535533905932738 / 2d));
					pt3 = new Point(pt1.X + (int)(rect.Height * 0.3535533905932738 / 2d), pt1.Y - (int)(rect.Height * 0.3535533905932738 / 2d));
					e.Graphics.DrawLine(pen, pt2, pt3);
					pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			case HeadShape.Plus: // ＋
				{
					Point pt1 = new Point(rect.Left + rect.Height / 4, rect.Top + rect.Height / 2);
					Point pt2 = new Point(pt1.X - rect.Height / 4, pt1.Y);
					Point pt3 = new Point(pt1.X + rect.Height / 4, pt1.Y);
					e.Graphics.DrawLine(pen, pt2, pt3);
					pt2 = new Point(pt1.X, pt1.Y - rect.Height / 4);
					pt3 = new Point(pt1.X, pt1.Y + rect.Height / 4);
					e.Graphics.DrawLine(pen, pt2, pt3);
					pt2 = new Point(rect.Right, pt1.Y);
					e.Graphics.DrawLine(pen, pt1, pt2);
					break;
				}
			// Shapes without a case here draw only the number.
			default:
				break;
		}

		// 番号
		rect = new Rectangle(2, e.Bounds.Top + 2, sz.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(name, Font, bru, rect);
	}

	/// <summary>
	/// カラー欄の描画
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CmbTextFont_DrawItem(object sender, DrawItemEventArgs e) {
		// ブラシ評価
		if (backBrush == null) {
			// 背景
			backBrush = new SolidBrush(styleConfig.BackgroundColor);
		}
		if (foreBrush == null) {
			// 文字
			foreBrush = new SolidBrush(Color.FromArgb(~this.styleConfig.BackgroundColor.R & 0xff, ~this.styleConfig.BackgroundColor.G & 0xff, ~this.styleConfig.BackgroundColor.B & 0xff));
		}
		// 反転表示か
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) {
			// 反転表示
			e.Graphics.FillRectangle(foreBrush, e.Bounds);
		} else {
			// 通常色
			e.Graphics.FillRectangle(backBrush, e.Bounds);
		}

		int index = e.Index;
		if (index < 0)
			return;

		// Draws only the style number, colored with the style's FillColor over the background
		// fill.
		OptionItem ff = optionItems[index];
		// 番号
		string name = string.Format(StringResourceLoader.LookupString(-622454577), index + 1);
		// color
		if (ff.cachedBrush == null) {
			// The brush is created once per item, and later draws update TintColor so a changed
			// FillColor still shows.
			ff.cachedBrush = new CachedColorBrush(ff.sourceOption.FillColor);
		} else {
			ff.cachedBrush.TintColor = ff.sourceOption.FillColor;
		}
		e.Graphics.DrawString(name, Font, ff.cachedBrush.GetBrush(), e.Bounds);
	}

	/// <summary>
	/// Ellipse 欄の描画
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CmbBalloonFont_DrawItem(object sender, DrawItemEventArgs e) {
		// ブラシ評価
		if (backBrush == null) {
			// 背景
			backBrush = new SolidBrush(styleConfig.BackgroundColor);
		}
		if (foreBrush == null) {
			// 文字
			foreBrush = new SolidBrush(Color.FromArgb(~styleConfig.BackgroundColor.R & 0xff, ~styleConfig.BackgroundColor.G & 0xff, ~styleConfig.BackgroundColor.B & 0xff));
		}
		// 反転表示か
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) {
			// 反転表示
			e.Graphics.FillRectangle(foreBrush, e.Bounds);
		} else {
			// 通常色
			e.Graphics.FillRectangle(backBrush, e.Bounds);
		}

		int index = e.Index;
		if (index < 0)
			return;

		OptionItem ff = optionItems[index];

		// テキスト
		string name = string.Format(StringResourceLoader.LookupString(-622454554), index + 1);
		Size sz = TextRenderer.MeasureText(e.Graphics, name, Font);
		// ブラシ
		Brush br;
		// Selected list rows use backBrush on the inverted fill; the edit portion and unselected
		// rows use foreBrush on the background fill.
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			// 反転表示
			br = ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) ? backBrush : foreBrush;
		} else {
			// 通常色
			br = foreBrush;
		}
		// 番号
		Rectangle rect = new Rectangle(2, e.Bounds.Top + 2, sz.Width, e.Bounds.Height - 4);
		e.Graphics.DrawString(name, Font, br, rect);

		// color
		if (ff.cachedBrush == null) {
			ff.cachedBrush = new CachedColorBrush(ff.sourceOption.FillColor);
		} else {
			ff.cachedBrush.TintColor = ff.sourceOption.FillColor;
		}
		// The swatch is a circle of diameter Height-4 placed 4 pixels after the number, e.g. 12
		// pixels for a 16-pixel item.
		int wd = e.Bounds.Height - 4;
		rect = new Rectangle(sz.Width + 4, e.Bounds.Top + 2, wd, wd);
		e.Graphics.FillEllipse(ff.cachedBrush.GetBrush(), rect);
	}

	/// <summary>
	/// クリップボード操作の制限
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void Sheet_ClippingData(object sender, ClippingDataEventArgs e) {
		// ペーストと削除は禁止
		if (e.ClippingAction == ClippingAction.Paste || e.ClippingAction == ClippingAction.Delete) {
			// Paste and delete are cancelled, so cells change only through editing, and copy
			// passes through unchanged.
			e.Cancel = true;
			return;
		}

		if (e.ClippingAction == ClippingAction.Cut) {
			// Cut is allowed and counts as an edit, so it enables the apply button.
			this._btnAccept.Enabled = true;
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	/// <param name="disposing"></param>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				// Only the designer container is released here; End releases the cached brushes
				// through the Disposed event.
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// 描画用ブラシの破棄
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void End(object sender, EventArgs e) {
		// Setting the fields to null lets a later draw create new brushes instead of using
		// disposed ones.
		if (backBrush != null) {
			backBrush.Dispose();
			backBrush = null;
		}
		if (foreBrush != null) {
			foreBrush.Dispose();
			foreBrush = null;
		}
	}

	/// <summary>
	/// 画面部品の生成
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetMappingForm));
		this.sheet = new Sheet();
		this._btnAccept = new Button();
		this._btnReject = new Button();
		this.cmbFont = new ComboBox();
		this.grpFormats = new GroupBox();
		this.lblBalloonFont = new Label();
		this.cmbBalloonFont = new ComboBox();
		this.lblTextFont = new Label();
		this.cmbTextFont = new ComboBox();
		this.lblEndNames = new Label();
		this.cmbEndNames = new ComboBox();
		this.lblTextEndNames = new Label();
		this.cmbTextEndNames = new ComboBox();
		this.lblFont = new Label();
		((System.ComponentModel.ISupportInitialize)(this.sheet)).BeginInit();
		this.grpFormats.SuspendLayout();
		this.SuspendLayout();
		// 
		// sheet
		// 
		this.sheet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.sheet.Data = (SheetData)resources.GetObject(StringResourceLoader.LookupString(-622449458));
		this.sheet.Location = new Point(12, 48);
		this.sheet.Name = StringResourceLoader.LookupString(-622449888);
		this.sheet.Size = new Size(1005, 342);
		this.sheet.TabIndex = 0;
		this.sheet.CellNotify += new CellNotifyEventHandler(this.Sheet_CellNotify);
		// 
		// _btnAccept
		// 
		this._btnAccept.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this._btnAccept.Location = new Point(857, 12);
		this._btnAccept.Name = StringResourceLoader.LookupString(-622449323);
		this._btnAccept.Size = new Size(75, 23);
		this._btnAccept.TabIndex = 112;
		this._btnAccept.Text = StringResourceLoader.LookupString(-622449238);
		this._btnAccept.UseVisualStyleBackColor = true;
		this._btnAccept.Click += new EventHandler(this._btnAccept_Click);
		// 
		// _btnReject
		// 
		this._btnReject.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this._btnReject.Location = new Point(942, 12);
		this._btnReject.Name = StringResourceLoader.LookupString(-622454075);
		this._btnReject.Size = new Size(75, 23);
		this._btnReject.TabIndex = 111;
		this._btnReject.Text = StringResourceLoader.LookupString(-622454054);
		this._btnReject.UseVisualStyleBackColor = true;
		this._btnReject.Click += new EventHandler(this._btnReject_Click);
		// 
		// cmbFont
		// 
		this.cmbFont.DrawMode = DrawMode.OwnerDrawFixed;
		this.cmbFont.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbFont.FormattingEnabled = true;
		this.cmbFont.Location = new Point(45, 21);
		this.cmbFont.Name = StringResourceLoader.LookupString(-622455944);
		this.cmbFont.Size = new Size(121, 20);
		this.cmbFont.TabIndex = 113;
		this.cmbFont.DrawItem += new DrawItemEventHandler(this.CmbFont_DrawItem);
		// 
		// grpFormats
		// 
		this.grpFormats.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.grpFormats.Controls.Add(this.lblBalloonFont);
		this.grpFormats.Controls.Add(this.cmbBalloonFont);
		this.grpFormats.Controls.Add(this.lblTextFont);
		this.grpFormats.Controls.Add(this.cmbTextFont);
		this.grpFormats.Controls.Add(this.lblEndNames);
		this.grpFormats.Controls.Add(this.cmbEndNames);
		this.grpFormats.Controls.Add(this.lblTextEndNames);
		this.grpFormats.Controls.Add(this.cmbTextEndNames);
		this.grpFormats.Controls.Add(this.lblFont);
		this.grpFormats.Controls.Add(this.cmbFont);
		this.grpFormats.Location = new Point(12, 396);
		this.grpFormats.Name = StringResourceLoader.LookupString(-622449873);
		this.grpFormats.Size = new Size(954, 52);
		this.grpFormats.TabIndex = 114;
		this.grpFormats.TabStop = false;
		this.grpFormats.Text = StringResourceLoader.LookupString(-622449912);
		// 
		// lblBalloonFont
		// 
		this.lblBalloonFont.AutoSize = true;
		this.lblBalloonFont.Location = new Point(780, 24);
		this.lblBalloonFont.Name = StringResourceLoader.LookupString(-622449588);
		this.lblBalloonFont.Size = new Size(41, 12);
		this.lblBalloonFont.TabIndex = 122;
		this.lblBalloonFont.Text = StringResourceLoader.LookupString(-622457141);
		// 
		// cmbBalloonFont
		// 
		this.cmbBalloonFont.DrawMode = DrawMode.OwnerDrawFixed;
		this.cmbBalloonFont.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbBalloonFont.FormattingEnabled = true;
		this.cmbBalloonFont.Location = new Point(822, 21);
		this.cmbBalloonFont.Name = StringResourceLoader.LookupString(-622449545);
		this.cmbBalloonFont.Size = new Size(71, 20);
		this.cmbBalloonFont.TabIndex = 121;
		this.cmbBalloonFont.DrawItem += new DrawItemEventHandler(this.CmbBalloonFont_DrawItem);
		// 
		// lblTextFont
		// 
		this.lblTextFont.AutoSize = true;
		this.lblTextFont.Location = new Point(589, 24);
		this.lblTextFont.Name = StringResourceLoader.LookupString(-622456443);
		this.lblTextFont.Size = new Size(41, 12);
		this.lblTextFont.TabIndex = 120;
		this.lblTextFont.Text = StringResourceLoader.LookupString(-622456422);
		// 
		// cmbTextFont
		// 
		this.cmbTextFont.DrawMode = DrawMode.OwnerDrawFixed;
		this.cmbTextFont.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbTextFont.FormattingEnabled = true;
		this.cmbTextFont.Location = new Point(631, 21);
		this.cmbTextFont.Name = StringResourceLoader.LookupString(-622456343);
		this.cmbTextFont.Size = new Size(121, 20);
		this.cmbTextFont.TabIndex = 119;
		this.cmbTextFont.DrawItem += new DrawItemEventHandler(this.CmbTextFont_DrawItem);
		// 
		// lblEndNames
		// 
		this.lblEndNames.AutoSize = true;
		this.lblEndNames.Location = new Point(358, 24);
		this.lblEndNames.Name = StringResourceLoader.LookupString(-622455840);
		this.lblEndNames.Size = new Size(90, 12);
		this.lblEndNames.TabIndex = 118;
		this.lblEndNames.Text = StringResourceLoader.LookupString(-622449891);
		// 
		// cmbEndNames
		// 
		this.cmbEndNames.DrawMode = DrawMode.OwnerDrawFixed;
		this.cmbEndNames.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbEndNames.FormattingEnabled = true;
		this.cmbEndNames.Location = new Point(449, 21);
		this.cmbEndNames.Name = StringResourceLoader.LookupString(-622456261);
		this.cmbEndNames.Size = new Size(121, 20);
		this.cmbEndNames.TabIndex = 117;
		this.cmbEndNames.DrawItem += new DrawItemEventHandler(this.CmbEndNames_DrawItem);
		// 
		// lblTextEndNames
		// 
		this.lblTextEndNames.AutoSize = true;
		this.lblTextEndNames.Location = new Point(186, 24);
		this.lblTextEndNames.Name = StringResourceLoader.LookupString(-622455597);
		this.lblTextEndNames.Size = new Size(62, 12);
		this.lblTextEndNames.TabIndex = 116;
		this.lblTextEndNames.Text = StringResourceLoader.LookupString(-622456026);
		// 
		// cmbTextEndNames
		// 
		this.cmbTextEndNames.DrawMode = DrawMode.OwnerDrawFixed;
		this.cmbTextEndNames.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbTextEndNames.FormattingEnabled = true;
		this.cmbTextEndNames.Location = new Point(216, 21);
		this.cmbTextEndNames.Name = StringResourceLoader.LookupString(-622455963);
		this.cmbTextEndNames.Size = new Size(121, 20);
		this.cmbTextEndNames.TabIndex = 115;
		this.cmbTextEndNames.DrawItem += new DrawItemEventHandler(this.CmbTextEndNames_DrawItem);
		// 
		// lblFont
		// 
		this.lblFont.AutoSize = true;
		this.lblFont.Location = new Point(15, 24);
		this.lblFont.Name = StringResourceLoader.LookupString(-622456003);
		this.lblFont.Size = new Size(61, 12);
		this.lblFont.TabIndex = 114;
		this.lblFont.Text = StringResourceLoader.LookupString(-622456048);
		// 
		// SheetMappingForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(1029, 460);
		this.Controls.Add(this.grpFormats);
		this.Controls.Add(this._btnAccept);
		this.Controls.Add(this._btnReject);
		this.Controls.Add(this.sheet);
		this.Name = StringResourceLoader.LookupString(-622449806);
		this.Text = StringResourceLoader.LookupString(-622449841);
		this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
		this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
		((System.ComponentModel.ISupportInitialize)(this.sheet)).EndInit();
		this.grpFormats.ResumeLayout(false);
		this.grpFormats.PerformLayout();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// セルスタイル描画用の格納部
	/// </summary>
	private sealed class OptionItem {
		/// <summary>
		/// The style this item draws; combo item i wraps CellStyles[i+1].
		/// </summary>
		public StyleConfig.CellStyle2 sourceOption;
		/// <summary>
		/// The pen and brush start as null; the draw handlers create them on first paint and then
		/// reuse them.
		/// </summary>
		public PenSpec cachedPen;
		public CachedColorBrush cachedBrush;

		public OptionItem(StyleConfig.CellStyle2 index) {
			sourceOption = index;
			cachedPen = null;
			cachedBrush = null;
		}
	}

	/// <summary>
	/// ペンスタイル描画用の格納部
	/// </summary>
	private sealed class ValueItem {
		/// <summary>
		/// The pen style wrapped by combo item i, which is PenStyles[i+1]; CmbTextEndNames_DrawItem
		/// creates its pen on first paint.
		/// </summary>
		public StyleConfig.PenStyle sourceValue;
		public PenSpec cachedPen;

		public ValueItem(StyleConfig.PenStyle index) {
			sourceValue = index;
			cachedPen = null;
		}
	}
}
