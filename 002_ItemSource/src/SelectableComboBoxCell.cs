/*
 * MultiRow combo box cell that keeps its own selected index alongside its value. In DropDownList
 * style the index is pushed into the editing control when editing starts, tracked through
 * SelectedIndexChanged while editing, and read back when editing ends; in other styles the stored
 * index is left as it is. Clone carries the index into the copy, and before any SetSelectedIndex
 * call the index is 0.
 */
using System;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

/// <summary>選択中の添字を保持するコンボボックス・セル</summary>
class SelectableComboBoxCell : ComboBoxCell {
	/// <summary>選択中の添字</summary>
	private int selectedIndex;

	/// <summary>セルの値のコピーを作って返します。</summary>
	/// <returns>セルの値のコピー</returns>
	public override object Clone() {
		// 値のコピーを作る場合は、セル自身のクローンを作った上で
		SelectableComboBoxCell answer = base.Clone() as SelectableComboBoxCell;
		// 先に作った値を用いて、値を初期化してやるとよいでしょう
		answer.SetSelectedIndex(GetSelectedIndex());
		// 値を作って返す
		return answer;
	}

	/// <summary>編集コントロールのタイプ。オーバーライド</summary>
	public override Type EditType {
		get { return typeof(CellComboEditor); }
	}

	/// <summary>編集開始処理。オーバーライド。ちなみに、
	/// このメソッドは編集開始時に１回のみ実行される。</summary>
	/// <param name="rowIndex">編集開始対象セルの行番号。</param>
	/// <param name="formattedValue">編集開始対象セルの値。</param>
	/// <param name="style">編集開始対象セルのスタイル。</param>
	protected override void InitializeEditingControl(int rowIndex, object formattedValue,
			CellStyle style) {
		// Base initialization runs first; the editor is then given the stored index only when it
		// already has items.
		base.InitializeEditingControl(rowIndex, formattedValue, style);
		CellComboEditor editor = base.GcMultiRow.EditingControl as CellComboEditor;
		if (base.DropDownStyle == MultiRowComboBoxStyle.DropDownList) {
			if (editor.Items.Count > 0) {
				editor.SelectedIndex = GetSelectedIndex();
			}
		}
		// Hooked at each edit start and unhooked in TerminateEditingControl, so live selection
		// changes update the stored index only while this cell is being edited.
		editor.AddSelectedIndexChanged(new EventHandler(this.OnSelectedIndexChanged));
	}

	/// <summary>編集終了処理。オーバーライド。ちなみに、
	/// このメソッドは編集完了時に１回のみ実行される。</summary>
	/// <param name="rowIndex">編集終了対象セルの行番号</param>
	protected override void TerminateEditingControl(int rowIndex) {
		CellComboEditor editor = base.GcMultiRow.EditingControl as CellComboEditor;
		// Unhooked before the final index is read and before base termination, so the grid's
		// editing control stops calling into this cell.
		editor.RemoveSelectedIndexChanged(new EventHandler(this.OnSelectedIndexChanged));
		if (base.DropDownStyle == MultiRowComboBoxStyle.DropDownList) {
			SetSelectedIndex(editor.SelectedIndex);
		}
		base.TerminateEditingControl(rowIndex);
	}

	/// <summary>ドロップダウンリスト・スタイルの場合、選択項目を変える</summary>
	private void OnSelectedIndexChanged(object sender, EventArgs e) {
		CellComboEditor editor = base.GcMultiRow.EditingControl as CellComboEditor;
		if (editor != null) {
			if (base.DropDownStyle == MultiRowComboBoxStyle.DropDownList) {
				SetSelectedIndex(editor.SelectedIndex);
			}
		}
	}

	/// <summary>選択中の添字を返す。</summary>
	/// <returns>選んである添字</returns>
	public int GetSelectedIndex() {
		return this.selectedIndex;
	}

	/// <summary>選択中の添字をセットする。</summary>
	/// <param name="index">番号</param>
	public void SetSelectedIndex(int index) {
		this.selectedIndex = index;
	}
}
