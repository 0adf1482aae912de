/*
 * Draws combo box cells for a MultiRow grid and routes mouse-wheel input from their shared editor.
 * Each of the three cell types sends one private OnDrawItem routine two ways: PaintCellForeground
 * calls it directly for the closed cell, and InitializeEditingControl attaches it to the grid's
 * CellComboEditor as a DrawItem handler until TerminateEditingControl removes it.
 * CountedComboCellType and ValuedComboCellType draw a one-based "(n)" label, a line and a value
 * text per item, while BrushComboCellType draws only a label in the item's fill color. Each cell
 * keeps its own font scaled to the grid's ZoomFactor, cloned in Clone and disposed in Dispose.
 * CellComboEditor keeps its own SelectedIndexChanged handler list and sends message 522 to the
 * nearest HostControl ancestor while its list is closed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;

/// <summary>
/// 番号と色付きの線と値を描くコンボボックスセル
/// </summary>
internal sealed class CountedComboCellType : SelectableComboBoxCell
{
    /// <summary>
    /// フォント
    /// </summary>
    private Font fFont = null;

    /// <summary>
    /// 通常時のブラシ
    /// </summary>
    private SolidBrush fFColor;

    /// <summary>
    /// 選択時のブラシ
    /// </summary>
    private SolidBrush fBColor;

    /// <summary>
    /// 値表示の幅
    /// </summary>
    private int fXpitch;

    /// <summary>
    /// ズーム倍率
    /// </summary>
    private float fZppZoom = 1.0F; 

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CountedComboCellType()
		: base()
	{
	}

    /// <summary>
    /// csCellが開放するとき呼ばれます。
    /// </summary>
    /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方の開放指定</param>
	protected override void Dispose(bool disposing)
	{
        // The base is released first. The cached zoom font is the only resource this cell creates
        // and disposes; the two brushes are held by reference only.
        base.Dispose(disposing);

		if(disposing)
		{
            if (this.fFont != null)
            {
                this.fFont.Dispose();
                this.fFont = null;
            }

            this.fZppZoom = 1.0F;
		}

    }
    /// <summary>
    /// セルを複製します。
    /// </summary>
	public override object Clone()
	{
        // The clone shares the same SolidBrush instances through the setters and copies the item
        // width, but gets its own Font copy so that each cell can dispose its font independently.
        CountedComboCellType clonedCell = base.Clone() as CountedComboCellType;

        clonedCell.SetNormalBrush(this.GetNormalBrush());
        clonedCell.SetSelectedBrush(this.GetSelectedBrush());
        clonedCell.SetItemWidth(this.GetItemWidth());
        clonedCell.fZppZoom = this.fZppZoom;
        if (this.fFont == null)
        {
            clonedCell.fFont = null;
        }
        else
        {
            clonedCell.fFont = this.fFont.Clone() as Font;
        }
		return clonedCell;
	}
    /// <summary>
    /// 編集開始時に
    /// </summary>
    protected override void InitializeEditingControl(int rowIndex, object initialValue, CellStyle inheritedCellStyle)
	{
		// After the base prepares the grid's editing control, it is switched to fixed-height owner
		// drawing and OnDrawItem is attached, so list rows are drawn by the same routine as the
		// closed cell.
		base.InitializeEditingControl (rowIndex, initialValue, inheritedCellStyle);

        CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        ((ComboBox)_Combox).DrawMode = DrawMode.OwnerDrawFixed;

        ((ComboBox)_Combox).DrawItem += new DrawItemEventHandler(OnDrawItem);
	}

    /// <summary>
    /// EditingControlが無効になるとき
    /// </summary>
    /// <param name="rowIndex">編集されたRow番号</param>
	protected override void TerminateEditingControl(int rowIndex)
	{
		// Undoes both changes from InitializeEditingControl before the base ends editing; removing
		// with a new delegate works because delegates with the same target and method compare
		// equal.
		CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        ((ComboBox)_Combox).DrawMode = DrawMode.Normal;
        ((ComboBox)_Combox).DrawItem -= new DrawItemEventHandler(OnDrawItem);

	 	base.TerminateEditingControl (rowIndex);
	}
    protected override void PaintCellForeground(GrapeCity.Win.MultiRow.CellPaintingEventArgs e)
	{
		base.PaintCellForeground(e);

        Rectangle _rect = e.CellBounds;

        // The synthetic event uses the cell bounds narrowed by the system horizontal scroll bar
        // thumb width, the current selected index and DrawItemState.Default, which has neither
        // Selected nor ComboBoxEdit set, so the normal brush fills the background. OnDrawItem
        // ignores e.Font and takes its font from InheritedStyle.
        DrawItemEventArgs _eve = new DrawItemEventArgs(
            e.Graphics,
            Style.Font,
            new Rectangle( _rect.X,
                           _rect.Y,
                           _rect.Width - SystemInformation.HorizontalScrollBarThumbWidth,
                           _rect.Height),
             this.GetSelectedIndex(), DrawItemState.Default);

        OnDrawItem(this, _eve);
	}

    /// <summary>
    /// The brush accessors only store and return references. OnDrawItem draws nothing, not even a
    /// background, until both brushes are set.
    /// </summary>
    public SolidBrush GetNormalBrush()
    {
        return this.fFColor;
    }

    public void SetNormalBrush(SolidBrush value)
    {
        fFColor = value;
    }

    public SolidBrush GetSelectedBrush()
    {
        return this.fBColor;
    }

    public void SetSelectedBrush(SolidBrush value)
    {
        fBColor = value;
    }

    /// <summary>
    /// The item width is the pixel space kept at the right for the value text at zoom 1; OnDrawItem
    /// multiplies it by the zoom, and 0 turns all drawing off.
    /// </summary>
    public int GetItemWidth()
    {
        return this.fXpitch;
    }

    public void SetItemWidth(int value)
    {
        fXpitch = value;
    }

    /// <summary>
    /// コンボボックスドローアイテムの処理を行う
    /// </summary>
    /// <param name="sender">イベントを投げたもの (ここでは使わない)</param>
    /// <param name="e">ドローアイテムのパラメーター</param>
	private void OnDrawItem(object sender, DrawItemEventArgs e)
	{
        // An empty item list, a missing brush or a zero item width returns before anything is
        // painted.
        if (this.Items.Count == 0 || this.GetSelectedBrush() == null || this.GetNormalBrush() == null || this.GetItemWidth() == 0)
        {
            return;
        }
        // The selected brush fills only a highlighted row in the drop-down list; the edit portion
        // (ComboBoxEdit) and the closed cell always get the normal brush.
        if((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            e.Graphics.FillRectangle(this.GetSelectedBrush(), e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(this.GetNormalBrush(), e.Bounds);
        }

        // An index of -1 (no selection) stops after the background, so an unselected cell shows
        // only the fill.
        int di = e.Index;
        if (di < 0)
        {
            return;
        }

        // Every entry in Items must be a CountedItem, because the result is dereferenced below
        // without a null check.
        CountedItem _Item = this.Items[di] as CountedItem;

        // The label is one-based: index 0 shows "(1)".
        string _sText = string.Format("({0})", di+1);

		// フォント
        Font _font = this.InheritedStyle.Font;

        // At zoom 1 the inherited style font is used and any cached font is dropped. At other
        // zooms a cached font sized inherited size × zoom is used, and it is rebuilt only when the
        // zoom differs from the one it was built for (e.g. 9pt at zoom 1.5 gives 13.5pt). Because
        // the cache is keyed only on the zoom, the inherited font is read only on a rebuild.
        if (this.GcMultiRow != null)
        {
            if (this.GcMultiRow.ZoomFactor == 1.0F)
            {
                if (this.fFont != null)
                {
                    this.fFont.Dispose();
                    this.fFont = null;
                }
                this.fZppZoom = 1.0F;
            }
            else
            {
                if (this.fZppZoom != this.GcMultiRow.ZoomFactor)
                {
                    if (this.fFont != null)
                    {
                        this.fFont.Dispose();
                        this.fFont = null;
                    }
                    this.fZppZoom = this.GcMultiRow.ZoomFactor;
                    this.fFont = new Font(_font.Name, _font.Size * this.fZppZoom, _font.Style,
                                        _font.Unit, _font.GdiCharSet, _font.GdiVerticalFont);
                }
                // fFont is non-null here: every path that drops it also resets fZppZoom to 1, and
                // the zoom is not 1 in this branch, so the check above has rebuilt it.
                _font = this.fFont;
            }
        }

        // 幅
        Size _txtSz = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics, _sText, _font);

        Rectangle _rct = e.Bounds;

        // 線
        int _xst = (int)(((float)(_rct.Width) - 4.0F -
                    ((float)(this.GetItemWidth()) * this.fZppZoom) - 2.0F)
                   );
        // Worked layout at zoom 1 with a width of 200 and an item width of 50: _xst = 200 − 4 − 50
        // − 2 = 144, and the value text starts at _xeg = 146. The item width is scaled by
        // fZppZoom, so the reserved space grows with the zoom.
        int _xeg = _xst + 2;
 
        // The label width plus a 2-pixel gap is taken off, so the line area runs from just after
        // the label to the value column; with a label width of 20 this gives 144 − 22 = 122, and
        // no line is drawn unless the result is positive.
        _xst = _xst - (_txtSz.Width + 2);
        if (0 < _xst)
        {
            Rectangle _rct2 = new Rectangle(
                e.Bounds.Left + _txtSz.Width + 4,
                e.Bounds.Top + 2,
                _xst,
                e.Bounds.Height - 4);
		    
			// A 3-pixel margin is kept on each side: the width loses 6 here and X gains 3 below,
			// so a 122-wide area gives a 116-pixel line from Left+27.
			_rct2.Width -= 6;
		    if (0 < _rct2.Width)
		    {
		        // Each item gets one width-3 pen on first draw, and its color is refreshed from
		        // Source.FillColor on every draw, so a changed source color shows on the next
		        // paint.
		        if (_Item.Pen == null)
		        {
                    _Item.Pen = new PenSpec(_Item.Source.FillColor, 3.0F);
                }
                else
                {
                    _Item.Pen.Color = _Item.Source.FillColor;
                }
		        _rct2.X += 3;
		        // Moving Y to the vertical middle and ending at (Right, Top) makes a horizontal
		        // line across the center of the area.
		        _rct2.Y += _rct2.Height / 2;
		        e.Graphics.DrawLine(_Item.Pen.GetCachedPen(), _rct2.Location
		                            ,new Point(_rct2.Right, _rct2.Top));
			}
        }
        // テキストのブラシ
        Brush _brsh;
        // Text uses the brush opposite to the background: the normal brush on a highlighted list
        // row, and the selected brush everywhere else.
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            _brsh = this.GetNormalBrush();
        }
        else
        {
            _brsh = this.GetSelectedBrush();
        }
        // Text is centered vertically but never starts less than 2 pixels below the top; its box
        // is at least Height − 4 tall. For a height of 20 and a text height of 15: _y = Top + 2
        // and _newr = 16.
        int _y = e.Bounds.Top + (e.Bounds.Height - _txtSz.Height) / 2;
        if (_y < e.Bounds.Top + 2)
        {
            _y = e.Bounds.Top + 2;
        }
        int _newr = _txtSz.Height;
        if (_newr < e.Bounds.Height - 4)
        {
            _newr = e.Bounds.Height - 4;
        }
        Rectangle _ll = new Rectangle(e.Bounds.Left + 2, _y, _txtSz.Width, _newr);
        // 番号表示
        e.Graphics.DrawString(_sText, _font, _brsh, _ll);

        // 値表示
        _ll = new Rectangle(e.Bounds.Left + _xeg, _y, e.Bounds.Width - _xeg - 2, _newr);
        // The value box starts at _xeg, 2 pixels past the line area's end, and runs to 2 pixels
        // short of the right edge. Its text is Source.cel() between two looked-up resource
        // strings.
        e.Graphics.DrawString(StringResourceLoader.LookupString(-622454541) + _Item.Source.cel().ToString() + StringResourceLoader.LookupString(-622454533), _font, _brsh, _ll);
    }

    /// <summary>
    /// A list entry wrapping one source style and a lazily created pen. ToString returns an empty
    /// string, so the combo box has no text of its own for the entry and all visible content comes
    /// from owner drawing.
    /// </summary>
    public sealed class CountedItem
    {
        public StyleConfig.CellStyle2 Source;
        public PenSpec Pen;
        public CountedItem(StyleConfig.CellStyle2 _dat)
        {
            Source = _dat;
            Pen = null;
        }
        public override string ToString()
        {
            return String.Empty;
        }
    }
}

/// <summary>
/// コンボボックスの処理を行うクラス
/// </summary>
internal sealed class ValuedComboCellType : SelectableComboBoxCell
{
    /// <summary>
    /// フォント
    /// </summary>
    private Font fFont = null;

    /// <summary>
    /// ズーム倍率
    /// </summary>
    private float fZppZoom = 1.0F;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ValuedComboCellType()
		: base()
	{
	}

	/// <summary>
    /// csCellが開放するとき呼ばれます。
    /// </summary>
    /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方の開放指定</param>
	protected override void Dispose(bool disposing)
	{
		// As in CountedComboCellType, only the cached zoom font is disposed here.
		base.Dispose(disposing);

		if(disposing)
		{
            if (this.fFont != null)
            {
                this.fFont.Dispose();
                this.fFont = null;
            }

            this.fZppZoom = 1.0F;

        }

    }
    /// <summary>
    /// セルを複製します。
    /// </summary>
	public override object Clone()
	{
        // Only the zoom and the font are copied; this type has no brushes or item width.
        ValuedComboCellType clonedCell = base.Clone() as ValuedComboCellType;

        clonedCell.fZppZoom = this.fZppZoom;
        if (this.fFont == null)
        {
            clonedCell.fFont = null;
        }
        else
        {
            clonedCell.fFont = this.fFont.Clone() as Font;
        }
        return clonedCell;
    }

    protected override void InitializeEditingControl(int rowIndex, object initialValue, CellStyle inheritedCellStyle)
	{
		base.InitializeEditingControl (rowIndex, initialValue, inheritedCellStyle);

        CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        ((ComboBox)_Combox).DrawMode = DrawMode.OwnerDrawFixed;

        ((ComboBox)_Combox).DrawItem += new DrawItemEventHandler(OnDrawItem);
    }

	protected override void TerminateEditingControl(int rowIndex)
	{
		CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        ((ComboBox)_Combox).DrawMode = DrawMode.Normal;
        ((ComboBox)_Combox).DrawItem -= new DrawItemEventHandler(OnDrawItem);

	 	base.TerminateEditingControl (rowIndex);
	}

    protected override void PaintCellForeground(GrapeCity.Win.MultiRow.CellPaintingEventArgs e)
	{
		base.PaintCellForeground(e);

        Rectangle _rect = e.CellBounds;

        // DrawItemState.Default lacks Selected, so the closed cell always gets black text on the
        // default background.
        DrawItemEventArgs _eve = new DrawItemEventArgs(
            e.Graphics,
            Style.Font,
            new Rectangle( _rect.X,
                           _rect.Y,
                           _rect.Width - SystemInformation.HorizontalScrollBarThumbWidth,
                           _rect.Height),
             this.GetSelectedIndex(), DrawItemState.Default);

        OnDrawItem(this, _eve);
	}
	
	private void OnDrawItem(object sender, DrawItemEventArgs e)
	{
        // Unlike the other two types, the index and count are checked before any painting, so an
        // unselected cell keeps what the base painted. DrawBackground then fills the state's
        // background.
        int di = e.Index;
        if (di < 0 || this.Items.Count == 0)
        {
            return;
        }

        e.DrawBackground();

        // Every entry in Items must be a ValuedItem; the result is used without a null check.
        ValuedItem _Item = this.Items[di] as ValuedItem;

        // 番号
        string _sText = string.Format("({0})", di+1);

		// フォント
        Font _font = this.InheritedStyle.Font;

        // Same zoom font cache as in CountedComboCellType.
        if (this.GcMultiRow != null)
        {
            if (this.GcMultiRow.ZoomFactor == 1.0F)
            {
                if (this.fFont != null)
                {
                    this.fFont.Dispose();
                    this.fFont = null;
                }
                this.fZppZoom = 1.0F;
            }
            else
            {
                if (this.fZppZoom != this.GcMultiRow.ZoomFactor)
                {
                    if (this.fFont != null)
                    {
                        this.fFont.Dispose();
                        this.fFont = null;
                    }
                    this.fZppZoom = this.GcMultiRow.ZoomFactor;
                    this.fFont = new Font(_font.Name, _font.Size * this.fZppZoom, _font.Style,
                                        _font.Unit, _font.GdiCharSet, _font.GdiVerticalFont);
                }
                _font = this.fFont;
            }
        }

        // 幅
        Size _txtSz = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics, _sText, _font);

        // The value label is measured as well, because it sits at the right edge and the line gets
        // whatever width is left between the two labels.
        string _sText2 = string.Format("値:{0}", _Item.Source.jdx());
        Size _txtSz2 = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics, _sText2, _font);


        Rectangle _rct = e.Bounds;

        // 点線
        int _xst = _rct.Width - 4;
        // Example: with a width of 200, a label width of 20 and a value width of 40: 200 − 4 − 22
        // − 42 = 132 for the line area, which starts at Left+24.
        _xst -=  (_txtSz.Width + 2) + (_txtSz2.Width + 2);

        if (0 < _xst)
        {
            Rectangle _rct2 = new Rectangle(
                e.Bounds.Left + _txtSz.Width + 4,
                e.Bounds.Top + 2,
                _xst,
                e.Bounds.Height - 4);
		    // The line area is filled white first, so dash gaps show white even on a highlighted
		    // row.
		    e.Graphics.FillRectangle(System.Drawing.Brushes.White, _rct2);
		    _rct2.Width -= 6;
		    if (0 < _rct2.Width)
		    {
		        // The pen is built once per item: black, width 3, flat caps. Only the dash pattern
		        // is reapplied on every draw.
		        if (_Item.Pen == null)
		        {
                    _Item.Pen = new PenSpec(System.Drawing.Color.Black, 3.0F);
                    _Item.Pen.SetDashCap(System.Drawing.Drawing2D.DashCap.Flat);
                    _Item.Pen.SetStartCap(System.Drawing.Drawing2D.LineCap.Flat);
                    _Item.Pen.SetEndCap(System.Drawing.Drawing2D.LineCap.Flat);
		        }
		
		        float[] _fary = _Item.Source.DashPattern();
	            if(_fary != null)
	            {
		            // Each dash entry is divided by 3, the width the pen was created with.
		            for(int i=0; i<_fary.Length; i++)
		            {
		                // DashPattern() gives a copy, so the stored pattern stays as it is.
		                _fary[i] /= 3.0F;
		            }
		        }
		        _Item.Pen.SetDashPattern(_fary);
		        _rct2.X += 3;
		        _rct2.Y += _rct2.Height / 2;
		        e.Graphics.DrawLine(_Item.Pen.GetCachedPen(), _rct2.Location
		                            ,new Point(_rct2.Right, _rct2.Top));
			}
        }

        // 選択されているとき白色
        Brush _brsh;
        // White on a selected row, black otherwise; unlike the other types, ComboBoxEdit is not
        // checked here.
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
            _brsh = System.Drawing.Brushes.White;
        }
        else
        {
            _brsh = System.Drawing.Brushes.Black;
        }
        int _y = e.Bounds.Top + (e.Bounds.Height - _txtSz.Height) / 2;
        if (_y < e.Bounds.Top + 2)
        {
            _y = e.Bounds.Top + 2;
        }
        int _newr = _txtSz.Height;
        if (_newr < e.Bounds.Height - 4)
        {
            _newr = e.Bounds.Height - 4;
        }
        Rectangle _ll = new Rectangle(e.Bounds.Left + 2, _y, _txtSz.Width, _newr);
        // 番号表示
        e.Graphics.DrawString(_sText, _font, _brsh, _ll);

        // 値表示
        _ll = new Rectangle(e.Bounds.Left + e.Bounds.Width - (_txtSz2.Width + 4), _y, (_txtSz2.Width), _newr);
        // The value box is right-aligned: x = Left + Width − (w2 + 4), so with a width of 200 and
        // a label of 40 it covers Left+156 to Left+196, just past the line's end at Left+153.
        e.Graphics.DrawString(_sText2, _font, _brsh, _ll);
    }

	/// <summary>
	/// 線種コンボボックスの項目
	/// </summary>
	public sealed class ValuedItem
    {
        /// <summary>
        /// ToString returns an empty string, so the entry is visible only through OnDrawItem. Pen
        /// is created on the first draw.
        /// </summary>
        public StyleConfig.PenStyle Source;
        public PenSpec Pen;
        public ValuedItem(StyleConfig.PenStyle _dat)
        {
            Source = _dat;
            Pen = null;
        }
        public override string ToString()
        {
            return String.Empty;
        }
    }
}

/// <summary>
/// セル編集用のコンボボックス
/// </summary>
internal sealed class CellComboEditor : ComboBoxEditingControl
{
    /// <summary>
    /// Handlers added through AddSelectedIndexChanged live here rather than in the base event; only
    /// OnSelectedIndexChanged reads this field.
    /// </summary>
    private System.EventHandler fSelectedIndexChanged;

    /// <summary>
    /// ドロップダウンしていないときのマウスホイールをホストコントロールへ回します
    /// </summary>
    /// <param name="msg"></param>
    protected override void WndProc(ref Message msg)
    {
        HostControl nzgc;
        // Message 522 while the list is closed goes up the parent chain to the first HostControl,
        // is handed to its __n076dda519b64033b86b88f67 method, and skips base processing. Any
        // other message, and 522 while dropped down, goes to the base.
        if (msg.Msg == 522 && !this.DroppedDown)
        {
            for (Control parent = this.Parent;
                parent != null; parent = parent.Parent)
            {
                nzgc = parent as HostControl;
                if (nzgc == null)
                {
                    continue;
                }
                nzgc.__n076dda519b64033b86b88f67(ref msg);
                return;
            }
        }
        else
        {
            base.WndProc(ref msg);
        }
    }
    /// <summary>
    /// 選択インデックスが変化したとき登録されたハンドラーを呼び出します
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSelectedIndexChanged(System.EventArgs e)
    {
        // The stored handlers are passed to ControlHelper.hco before the base method runs.
        ControlHelper.hco(this.fSelectedIndexChanged, this);
        base.OnSelectedIndexChanged(e);
    }

    /// <summary>
    /// SelectedIndexChanged−Event追加時の対応
    /// </summary>
    /// <param name="value"></param>
    public void AddSelectedIndexChanged(System.EventHandler value)
    {
        // Adds without a lock. If another thread replaces the field between the read and
        // CompareExchange, the exchange fails and the loop retries with the newer list. Combining
        // onto a null field yields just the new handler.
        System.EventHandler handler;
        System.EventHandler _SelectedIndexChanged = fSelectedIndexChanged;
        do
        {
            // 最新の値をローカル変数にセットします。
            handler = _SelectedIndexChanged;
            // ハンドラーを結合した新しい値を作成します。
            System.EventHandler value2 = (System.EventHandler)Delegate.Combine(handler, value);
            // ローカル変数を次回のループのために最新の値にセットします。
            _SelectedIndexChanged = System.Threading.Interlocked.CompareExchange<System.EventHandler>(
                ref this.fSelectedIndexChanged, value2, handler);
            // ローカル変数が元の値と一致するまでこの処理を繰り返します。
        } while ((object)_SelectedIndexChanged != (object)handler);
    }

    /// <summary>
    /// SelectedIndexChanged−Event削除時の対応
    /// </summary>
    /// <param name="value"></param>
    public void RemoveSelectedIndexChanged(System.EventHandler value)
    {
        // The same retry loop as in AddSelectedIndexChanged. Removing the last handler leaves the
        // field null, and removing a handler that is not present leaves the list unchanged.
        System.EventHandler handler;
        System.EventHandler _SelectedIndexChanged = fSelectedIndexChanged;
        do
        {
            // 最新の値をローカル変数にセットします。
            handler = _SelectedIndexChanged;
            // ハンドラーを取り除いた新しい値を作成します。
            System.EventHandler value2 = (System.EventHandler)Delegate.Remove(handler, value);
            // ローカル変数を次回のループのために最新の値にセットします。
            _SelectedIndexChanged = System.Threading.Interlocked.CompareExchange<System.EventHandler>(
                ref this.fSelectedIndexChanged, value2, handler);
            // ローカル変数が元の値と一致するまでこの処理を繰り返します。
        } while ((object)_SelectedIndexChanged != (object)handler);
    }
}

internal sealed partial class SelectionEventArgs2 : System.EventArgs
{
    /// <summary>
    /// Holds the ItemInfo reference exactly as passed to the constructor.
    /// </summary>
    public ItemInfo Info;
    public SelectionEventArgs2(ItemInfo info)
    {
        Info = info;
    }
}

/// <summary>
/// 塗り色で番号を描くドローアイテムの処理を行うクラス
/// </summary>
internal sealed class BrushComboCellType : SelectableComboBoxCell
{
    /// <summary>
    /// フォント
    /// </summary>
	private Font fFont = null;
    /// <summary>
    /// 通常時のブラシ
    /// </summary>
    private SolidBrush fFColor;
    /// <summary>
    /// 選択時のブラシ
    /// </summary>
    private SolidBrush fBColor;
    /// <summary>
    /// ズーム倍率
    /// </summary>
	private float fZppZoom = 1.0F;

    /// <summary>
    /// コンストラクタ
    /// </summary>
	public BrushComboCellType()
		: base()
	{
	}

	/// <summary>
    /// csCellが開放するとき呼ばれます。
    /// </summary>
    /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方の開放指定</param>
	protected override void Dispose(bool disposing)
	{
		// Only the cached zoom font is disposed; the brushes are held by reference.
		base.Dispose(disposing);

		if(disposing)
		{
            if (this.fFont != null)
            {
                this.fFont.Dispose();
                this.fFont = null;
            }
            this.fZppZoom = 1.0F;
        }

    }

    /// <summary>
    /// セルを複製します。
    /// </summary>
	public override object Clone()
	{
        // The clone shares the brush instances but gets its own Font copy.
        BrushComboCellType clonedCell = base.Clone() as BrushComboCellType;

        clonedCell.SetNormalBrush(this.GetNormalBrush());
        clonedCell.SetSelectedBrush(this.GetSelectedBrush());
        clonedCell.fZppZoom = this.fZppZoom;
        if (this.fFont == null)
        {
            clonedCell.fFont = null;
        }
        else
        {
            clonedCell.fFont = this.fFont.Clone() as Font;
        }
        return clonedCell;
    }

    /// <summary>
    /// EditingControlが有効になるとき
    /// </summary>
	protected override void InitializeEditingControl(int rowIndex, object initialValue, CellStyle inheritedCellStyle)
	{
		base.InitializeEditingControl (rowIndex, initialValue, inheritedCellStyle);

        CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        
        ((ComboBox)_Combox).DrawMode = DrawMode.OwnerDrawFixed;

        ((ComboBox)_Combox).DrawItem += new DrawItemEventHandler(OnDrawItem);
    }

    /// <summary>
    /// EditingControlが無効になるとき
    /// </summary>
	protected override void TerminateEditingControl(int rowIndex)
	{
		CellComboEditor _Combox = this.GcMultiRow.EditingControl as CellComboEditor;
        ((ComboBox)_Combox).DrawMode = DrawMode.Normal;
        ((ComboBox)_Combox).DrawItem -= new DrawItemEventHandler(OnDrawItem);
	 	base.TerminateEditingControl (rowIndex);
	}

    /// <summary>
    /// セルをペイントするとき呼ばれます
    /// </summary>
    /// <param name="e"></param>
	protected override void PaintCellForeground(GrapeCity.Win.MultiRow.CellPaintingEventArgs e)
	{
		base.PaintCellForeground(e);

        Rectangle _rect = e.CellBounds;

        // Default state means the closed cell is filled with the normal brush.
        DrawItemEventArgs _eve = new DrawItemEventArgs(
            e.Graphics,
            Style.Font,
            new Rectangle( _rect.X,
                           _rect.Y,
                           _rect.Width - SystemInformation.HorizontalScrollBarThumbWidth,
                           _rect.Height),
             this.GetSelectedIndex(), DrawItemState.Default);

        OnDrawItem(this, _eve);
	}

    /// <summary>
    /// OnDrawItem paints nothing until both brushes are set. They fill only the background; the
    /// label uses the item's own brush.
    /// </summary>
    public SolidBrush GetNormalBrush()
    {
        return this.fFColor;
    }

    public void SetNormalBrush(SolidBrush value)
    {
        fFColor = value;
    }

    public SolidBrush GetSelectedBrush()
    {
        return this.fBColor;
    }

    public void SetSelectedBrush(SolidBrush value)
    {
        fBColor = value;
    }

    /// <summary>
    /// ペイントするとき実際に描く
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void OnDrawItem(object sender, DrawItemEventArgs e)
	{
        // Unlike CountedComboCellType there is no item width, so only the list and the two brushes
        // are checked.
        if (this.Items.Count == 0 || this.GetSelectedBrush() == null || this.GetNormalBrush() == null)
        {
            return;
        }
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
        {
            e.Graphics.FillRectangle(this.GetSelectedBrush(), e.Bounds);
        }
        else
        {
            e.Graphics.FillRectangle(this.GetNormalBrush(), e.Bounds);
        }

        int di = e.Index;
        if (di < 0)
        {
            return;
        }

        // Every entry must be a BrushItem. The label comes from a looked-up format string applied
        // to the one-based index.
        BrushItem _Item = this.Items[di] as BrushItem;

        // 番号
        string _sText = string.Format(StringResourceLoader.LookupString(-622454577), di + 1);

		// フォント
        Font _font = this.InheritedStyle.Font;

        // Same zoom font cache as in CountedComboCellType.
        if (this.GcMultiRow != null)
        {
            if (this.GcMultiRow.ZoomFactor == 1.0F)
            {
                if (this.fFont != null)
                {
                    this.fFont.Dispose();
                    this.fFont = null;
                }
                this.fZppZoom = 1.0F;
            }
            else
            {
                if (this.fZppZoom != this.GcMultiRow.ZoomFactor)
                {
                    if (this.fFont != null)
                    {
                        this.fFont.Dispose();
                        this.fFont = null;
                    }
                    this.fZppZoom = this.GcMultiRow.ZoomFactor;
                    this.fFont = new Font(_font.Name, _font.Size * this.fZppZoom, _font.Style,
                                        _font.Unit, _font.GdiCharSet, _font.GdiVerticalFont);
                }
                _font = this.fFont;
            }
        }

        // 幅
        Size _txtSz = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics, _sText, _font);

        // 塗り色のブラシ
        if (_Item.Fill == null)
        {
            // Each item gets its brush once and has its TintColor refreshed from Source.FillColor
            // on every draw, so source color changes show on the next paint.
            _Item.Fill = new CachedColorBrush(_Item.Source.FillColor);
        }
        else
        {
            _Item.Fill.TintColor = _Item.Source.FillColor;
        }

        int _y = e.Bounds.Top + (e.Bounds.Height - _txtSz.Height) / 2;
        if (_y < e.Bounds.Top + 2)
        {
            _y = e.Bounds.Top + 2;
        }
        int _newr = _txtSz.Height;
        if (_newr < e.Bounds.Height - 4)
        {
            _newr = e.Bounds.Height - 4;
        }
        // The label box spans from 2 pixels in to the right edge, using the same vertical
        // centering and clamping as the other types.
        Rectangle _ll = new Rectangle(e.Bounds.Left + 2, _y, e.Bounds.Width - 2, _newr);

        // 番号表示
        e.Graphics.DrawString(_sText, _font, _Item.Fill.GetBrush(), _ll);
    }

    /// <summary>
    /// ToString returns an empty string, so the entry is visible only through OnDrawItem. Fill is
    /// created on the first draw.
    /// </summary>
    public sealed class BrushItem
    {
        public StyleConfig.CellStyle2 Source;
        public CachedColorBrush Fill;
        public BrushItem(StyleConfig.CellStyle2 _dat)
        {
            Source = _dat;
            Fill = null;
        }
        public override string ToString()
        {
            return String.Empty;
        }
    }
}
