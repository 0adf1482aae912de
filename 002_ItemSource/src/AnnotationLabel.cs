/*
 * Draws and edits an annotation label tied to a shape: a text placed at an offset and angle from a
 * base point that a subclass supplies, with an underline and a leader line back to that point.
 * Each label resolves a reference path to an entry, from the page table for total labels or the
 * column table for other labels, and that entry supplies font, colour and head settings. While
 * editing, a second offset/angle pair (_calcTitleOff) holds the position in progress; Render fills
 * it and CommitEdit copies it back into _titleOff. GetTextBox measures the text from the same font
 * and offset inputs that Attach draws with. Hit testing, rectangle intersection, containment and
 * bounds all reuse that measured box. The label is saved to and loaded from XML and a binary
 * stream, with matching field orders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

/// <summary>図形に付随する注記ラベルを実装する抽象基本クラスです。</summary>
internal abstract class AnnotationLabel : EngineHolder
{
  /// <summary>配置番号を保持します。</summary>
  public int Index;

  /// <summary>タイトルオフセット位置を保持します。</summary>
  LabelOffset _titleOff;

  /// <summary>移動中のタイトルオフセット位置を保持します。</summary>
  LabelOffset _calcTitleOff;

  /// <summary>文字列の配置を保持します。</summary>
  public ContentAlignment Alignment;

  /// <summary>参照している経路を保持します。</summary>
  ViewSettings.PathSelection _reference;

  /// <summary>参照している項目を保持します。</summary>
  ViewSettings.IEntry _entry;

  /// <summary>ラベルの基準位置を取得します。</summary>
  /// <returns>基準位置が返ります。</returns>
  protected abstract PointF GetBasePoint();

  /// <summary>表示対象となる状態を保持します。</summary>
  public HandleMode Visibility = HandleMode.Primary;

  /// <summary>オブジェクトを初期化します。</summary>
  internal AnnotationLabel() { }

  /// <summary>指定したスタイルと経路、ベース座標、配置番号を基にオブジェクトの初期化を行います。
  /// </summary>
  /// <param name="doc">スタイル情報を指定します。</param>
  /// <param name="f">経路を指定します。</param>
  /// <param name="ci">ベース座標を指定します。</param>
  /// <param name="arrayIndex">配置番号を指定します。</param>
  public AnnotationLabel(StyleConfig doc, ViewSettings.PathSelection f, IntPoint ci, int arrayIndex)
  {
    // Primary is the state Attach accepts outside the Secondary draw mode when the edit mode is
    // Fixed.
    Visibility = HandleMode.Primary;
    Index = arrayIndex;

    // A null path leaves the label unbound. BuildText then shows a fixed resource text, and Attach
    // falls back to built-in font and style values.
    if (f == null)
    {
      _entry = null;
      _reference = null;
    }
    else
    {
      // Resolve returns the entry and reports the matched path through _reference.
      if (IsTotalLabel())
        _entry = doc.layout.PageTable.Resolve(doc.layout, f, out _reference);
      else
        _entry = doc.layout.ColumnTable.Resolve(doc.layout, f, out _reference);

      //一覧にない場合は経路をそのまま使用します。
      if (_reference == null)
        _reference = f;
    }

    // The base coordinate becomes the initial offset with zero angle, so the label starts
    // displaced from GetBasePoint by ci.
    _titleOff = new LabelOffset((Vector2)ci, 0f);
    Alignment = ContentAlignment.BottomLeft;
  }

  /// <summary>エンジンを解放します。</summary>
  protected override void ReleaseResources()
  {
    base.ReleaseResources();
  }

  /// <summary>タイトルオフセットを取得します。</summary>
  /// <returns>タイトルオフセットが返ります。</returns>
  public Vector2 GetOffset()
  {
    // A missing _titleOff reads as a zero offset here and as a zero angle in GetAngle.
    if (_titleOff == null)
      return default(Vector2);
    return _titleOff.Offset;
  }

  /// <summary>タイトルオフセットを設定します。</summary>
  /// <param name="offset">タイトルオフセットを指定します。</param>
  public void SetOffset(Vector2 offset)
  {
    // The setters create _titleOff when it is missing, so every write lands in a real object.
    if (_titleOff == null)
      _titleOff = new LabelOffset();
    _titleOff.Offset = offset;
  }

  /// <summary>ラベルの位置を取得します。</summary>
  /// <returns>ラベルの位置が返ります。</returns>
  public PointF GetPosition()
  {
    // The offset is relative to GetBasePoint, so the label follows its base point. For example,
    // base (10,20) with offset (5,-3) gives (15,17).
    PointF basePoint = GetBasePoint();
    if (_titleOff == null)
      return basePoint;
    return new PointF(basePoint.X + _titleOff.Offset.GetX(), basePoint.Y + _titleOff.Offset.GetY());
  }

  /// <summary>ラベルの位置を設定します。</summary>
  /// <param name="position">ラベルの位置を指定します。</param>
  public void SetPosition(PointF position)
  {
    if (_titleOff == null)
      _titleOff = new LabelOffset();
    PointF basePoint = GetBasePoint();
    // This is the inverse of GetPosition: it stores position minus base point, so GetPosition with
    // the same base point returns position.
    _titleOff.Offset = new Vector2(position.X - basePoint.X, position.Y - basePoint.Y);
  }

  /// <summary>ラベルの角度を取得します。</summary>
  /// <returns>ラベルの角度が返ります。</returns>
  public float GetAngle()
  {
    if (_titleOff == null)
      return 0f;
    return _titleOff.Angle;
  }

  /// <summary>ラベルの角度を設定します。</summary>
  /// <param name="angle">ラベルの角度を指定します。</param>
  public void SetAngle(float angle)
  {
    if (_titleOff == null)
      _titleOff = new LabelOffset();
    _titleOff.Angle = angle;
  }

  /// <summary>移動中のタイトルオフセットを取得します。</summary>
  /// <returns>移動中のタイトルオフセットが返ります。</returns>
  public Vector2 GetSecondaryOffset()
  {
    // _calcTitleOff is dereferenced right after, so SetEditing must leave it created.
    SetEditing(true);
    return _calcTitleOff.Offset;
  }

  /// <summary>移動中のタイトルオフセットを設定します。</summary>
  /// <param name="offset">タイトルオフセットを指定します。</param>
  public void SetSecondaryOffset(Vector2 offset)
  {
    SetEditing(true);
    _calcTitleOff.Offset = offset;
  }

  /// <summary>移動中のラベルの位置を取得します。</summary>
  /// <returns>移動中のラベルの位置が返ります。</returns>
  public PointF GetSecondaryPosition()
  {
    SetEditing(true);
    PointF basePoint = GetBasePoint();
    // This is the same arithmetic as GetPosition, but it uses the in-progress offset.
    return new PointF(basePoint.X + _calcTitleOff.Offset.GetX(), basePoint.Y + _calcTitleOff.Offset.GetY());
  }

  /// <summary>移動中のラベルの位置を設定します。</summary>
  /// <param name="position">ラベルの位置を指定します。</param>
  public void SetSecondaryPosition(PointF position)
  {
    SetEditing(true);
    PointF basePoint = GetBasePoint();
    // The position is stored relative to the base point as in SetPosition, but only into the
    // editing copy.
    _calcTitleOff.Offset = new Vector2(position.X - basePoint.X, position.Y - basePoint.Y);
  }

  /// <summary>移動中のラベルの角度を取得します。</summary>
  /// <returns>移動中のラベルの角度が返ります。</returns>
  public float GetSecondaryAngle()
  {
    SetEditing(true);
    return _calcTitleOff.Angle;
  }

  /// <summary>移動中のラベルの角度を設定します。</summary>
  /// <param name="angle">ラベルの角度を指定します。</param>
  public void SetSecondaryAngle(float angle)
  {
    SetEditing(true);
    _calcTitleOff.Angle = angle;
  }

  /// <summary>移動中の位置情報を用意または破棄します。</summary>
  /// <param name="tracking">移動中であるかどうかを指定します。</param>
  protected override void OnEditingChanged(bool tracking)
  {
    // Entering tracking seeds the editing copy from the committed offset and angle, so an edit
    // starts where the label currently is. Leaving tracking discards the copy; only CommitEdit
    // moves its values into _titleOff.
    if (tracking)
    {
      if (_titleOff == null)
        _titleOff = new LabelOffset();
      // A repeated tracking notification keeps the existing copy instead of resetting an edit in
      // progress.
      if (_calcTitleOff == null)
        _calcTitleOff = new LabelOffset(_titleOff);
    }
    else
      _calcTitleOff = null;
  }

  /// <summary>モードを取得します。</summary>
  /// <returns>モードが返ります。</returns>
  public override Bounds2 GetEditMode()
  {
    return base.GetEditMode();
  }

  /// <summary>モードを設定します。固定以外の場合は表示状態を元に戻します。</summary>
  /// <param name="mode">モードを指定します。</param>
  public override void SetMode(Bounds2 mode)
  {
    base.SetMode(mode);
    // Any mode other than Fixed resets Visibility to Primary. Under Fixed, Attach draws only in
    // the pass that matches Visibility.
    if (base.GetEditMode() != Bounds2.Fixed)
      Visibility = HandleMode.Primary;
  }

  /// <summary>参照している経路を取得します。</summary>
  /// <returns>参照している経路が返ります。</returns>
  public ViewSettings.PathSelection GetReference()
  {
    return _reference;
  }

  /// <summary>指定した経路を参照するように設定します。</summary>
  /// <param name="doc">スタイル情報を指定します。</param>
  /// <param name="f">経路を指定します。</param>
  public void Bind(StyleConfig doc, ViewSettings.PathSelection f)
  {
    // Resolution is the same as in the constructor. Here a null path also clears a previously
    // bound entry.
    if (f == null)
    {
      _entry = null;
      _reference = null;
      return;
    }

    if (IsTotalLabel())
      _entry = doc.layout.PageTable.Resolve(doc.layout, f, out _reference);
    else
      _entry = doc.layout.ColumnTable.Resolve(doc.layout, f, out _reference);

    // When the table does not list the path, the given path is kept, so BuildText, SaveXml and
    // WriteBinary still see a reference.
    if (_reference == null)
      _reference = f;
  }

  /// <summary>数量の基になる値を取得します。</summary>
  /// <returns>数量の基になる値が返ります。</returns>
  /// <summary>集計ラベル（ページ表を参照するラベル）かどうかを取得します。</summary>
  protected abstract bool IsTotalLabel();

  /// <summary>
  /// The base implementation returns 0, so the size that BuildText, ComputeRoundedSize and the
  /// descriptions show is 0 for any scale unless a subclass overrides this.
  /// </summary>
  protected virtual decimal GetUnitFactor()
  {
    return 0m;
  }

  /// <summary>表示用の縮尺を取得します。</summary>
  /// <returns>表示用の縮尺が返ります。</returns>
  float GetScaleFactor()
  {
    // The scale is resolved in this order: the value from GetOpacity when it has one, else the
    // current engine's aspect ratio, else 1.
    ISelectable selectable = this;
    float scale = 1f;
    float? fixedScale = selectable.GetOpacity();
    if (fixedScale.HasValue)
      scale = fixedScale.Value;
    else if (selectable.CurrentEngine != null)
      scale = selectable.CurrentEngine.GetAspectRatio();
    return scale;
  }

  /// <summary>指定した表示設定の桁数で丸めた数量を取得します。</summary>
  /// <param name="settings">表示設定を指定します。</param>
  /// <returns>丸めた数量が返ります。</returns>
  public decimal ComputeRoundedSize(ViewSettings settings)
  {
    float scale = GetScaleFactor();
    // The size is the unit factor divided by scale×1000, rounded to RowCount digits with midpoints
    // away from zero. For example, factor 1234.5 with scale 1 gives 1.2345, which becomes 1.23 at
    // 2 digits and 1.235 at 3 digits.
    return decimal.Round(GetUnitFactor() / ((decimal)scale * 1000m), settings.RowCount, MidpointRounding.AwayFromZero);
  }

  /// <summary>指定した番号のセルスタイルを取得します。</summary>
  StyleConfig.CellStyle2 SelectCellStyle(StyleConfig style, int index)
  {
    // A negative index picks the shared default cell style, and an index past the end picks the
    // first style. For example, with 3 styles, 5 gives CellStyles[0] and -1 gives
    // DefaultCellStyle.
    if (0 <= index && index < style.CellStyles.Count)
      return style.CellStyles[index];
    if (index < 0)
      return StyleConfig.DefaultCellStyle;
    return style.CellStyles[0];
  }

  /// <summary>指定した番号のペンスタイルを取得します。</summary>
  StyleConfig.PenStyle SelectPenStyle(StyleConfig style, int index)
  {
    // Pen styles have no separate default: negative and too-large indexes both fall back to
    // PenStyles[0].
    if (0 <= index && index < style.PenStyles.Count)
      return style.PenStyles[index];
    return style.PenStyles[0];
  }

  /// <summary>参照項目のセルスタイルを取得します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>セルスタイルが返ります。</returns>
  protected StyleConfig.CellStyle2 ResolveItemStyle(StyleConfig style)
  {
    ViewSettings.ColumnEntry column = _entry as ViewSettings.ColumnEntry;
    // The index is -1 when no column entry is bound, which SelectCellStyle maps to the default
    // cell style.
    int index = -1;
    if (column != null)
      index = column.GetRow();
    return SelectCellStyle(style, index);
  }

  /// <summary>参照項目のペンスタイルを取得します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>ペンスタイルが返ります。</returns>
  protected StyleConfig.PenStyle ResolveLevelStyle(StyleConfig style)
  {
    ViewSettings.ColumnEntry column = _entry as ViewSettings.ColumnEntry;
    // The index defaults to pen style 1 when no column entry is bound; with fewer than two pen
    // styles, that becomes PenStyles[0].
    int index = 1;
    if (column != null)
      index = column.GetColumn();
    return SelectPenStyle(style, index);
  }

  /// <summary>指定した描画モードに合わせたペンを作成します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <param name="mode">描画モードを指定します。</param>
  /// <returns>ペンが返ります。</returns>
  protected PenSpec CreatePen(StyleConfig style, DrawMode2 mode)
  {
    ViewSettings.ColumnEntry column = _entry as ViewSettings.ColumnEntry;
    int cellIndex = -1;
    // The row picks the cell style and the column picks the pen style, with the same defaults as
    // ResolveItemStyle and ResolveLevelStyle.
    int penIndex = 1;
    if (column != null)
    {
      cellIndex = column.GetRow();
      penIndex = column.GetColumn();
    }

    StyleConfig.CellStyle2 cell = SelectCellStyle(style, cellIndex);

    PenSpec pen;
    int width;
    // Print and plot modes use the stroke colour with cem width. Gray modes use a gray built from
    // Weight with cen width. Every other mode uses the fill colour with cel width.
    if (mode == DrawMode2.Print || mode == DrawMode2.Plot)
    {
      pen = new PenSpec(cell.StrokeColor, cell.cem());
      width = cell.cem();
    }
    else if (mode == DrawMode2.PrintGray || mode == DrawMode2.PlotGray)
    {
      // Weight is truncated to int and used for red, green and blue alike, so Weight 128 gives the
      // gray (128,128,128).
      pen = new PenSpec(Color.FromArgb((int)cell.Weight, (int)cell.Weight, (int)cell.Weight), cell.cen());
      width = cell.cen();
    }
    else
    {
      pen = new PenSpec(cell.FillColor, cell.cel());
      width = cell.cel();
    }

    // The clamp to at least 1 applies only to the dash division below; the pen keeps the width
    // passed to its constructor.
    if (width <= 0)
      width = 1;

    StyleConfig.PenStyle penStyle = SelectPenStyle(style, penIndex);
    float[] dashes = penStyle.DashPattern();
    if (dashes != null)
    {
      // Each dash length is scaled by ceu in plot modes or jdx otherwise, then divided by the
      // width, so the pattern is expressed per unit of pen width. For example, dash 4, factor 0.5
      // and width 2 give 1.
      for (int i = 0; i < dashes.Length; i++)
      {
        if (mode == DrawMode2.Plot || mode == DrawMode2.PlotGray)
          dashes[i] *= penStyle.ceu();
        else
          dashes[i] *= penStyle.jdx();
        dashes[i] /= width;
      }
      pen.SetDashPattern(dashes);
    }

    return pen;
  }

  /// <summary>指定した描画モードに合わせたブラシを作成します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <param name="mode">描画モードを指定します。</param>
  /// <param name="borderWidth">枠の幅が返ります。</param>
  /// <returns>ブラシが返ります。</returns>
  protected CachedColorBrush CreateBrush(StyleConfig style, DrawMode2 mode, out float borderWidth)
  {
    // Brush and border width depend only on a page entry. Without one, the default cell style and
    // border width 2 apply.
    ViewSettings.PageEntry page = _entry as ViewSettings.PageEntry;
    borderWidth = GetBorderWidth(style);

    int index = -1;
    if (page != null)
      index = page.GetPageNumber();

    StyleConfig.CellStyle2 cell = SelectCellStyle(style, index);

    // The colour choice per mode matches CreatePen.
    if (mode == DrawMode2.Print || mode == DrawMode2.Plot)
      return new CachedColorBrush(cell.StrokeColor);
    if (mode == DrawMode2.PrintGray || mode == DrawMode2.PlotGray)
      return new CachedColorBrush(Color.FromArgb((int)cell.Weight, (int)cell.Weight, (int)cell.Weight));
    return new CachedColorBrush(cell.FillColor);
  }

  /// <summary>枠の幅を取得します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>枠の幅が返ります。</returns>
  protected float GetBorderWidth(StyleConfig style)
  {
    ViewSettings.PageEntry page = _entry as ViewSettings.PageEntry;
    // The default is 2 when no page entry is bound. Page scales below 0.01, including zero and
    // negatives, become 1: 0.005 gives 1, while 1.5 stays 1.5.
    float width = 2f;
    if (page != null)
      width = (float)page.GetScale();

    if (width < 0.01)
      width = 1f;
    return width;
  }

  /// <summary>表示する文字列を作成します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>表示する文字列が返ります。表示しない場合は空文字列が返ります。</returns>
  public string BuildText(StyleConfig style)
  {
    // Nothing is shown when the layout switch for this label kind is off: ShowTotals for total
    // labels, ShowBorders otherwise. The empty string makes Attach and GetTextBox skip the label.
    if (IsTotalLabel())
    {
      if (!style.layout.ShowTotals)
        return string.Empty;
    }
    else if (!style.layout.ShowBorders)
      return string.Empty;

    string text = string.Empty;
    bool hasIndex = false;
    // The index prefix follows ShowTotalsLabels for total labels and ShowHeaders for other labels.
    if (IsTotalLabel() && style.layout.ShowTotalsLabels || !IsTotalLabel() && style.layout.ShowHeaders)
    {
      text = Index.ToString();
      hasIndex = true;
    }

    bool needSeparator;
    // An unbound label shows a fixed resource text, joined to the index by the same resource
    // string used before the size. It always requests that joiner before the size.
    if (_reference == null)
    {
      if (hasIndex)
        text += StringResourceLoader.LookupString(-622450143);
      text += StringResourceLoader.LookupString(-622450135);
      needSeparator = true;
    }
    else
    {
      // Describe builds the path text for the series kind and is told whether an index precedes
      // it. It reports through needSeparator whether the joiner must precede the size.
      text += _reference.Describe(style.layout, IsTotalLabel() ? ViewSettings.SeriesKind.Page : ViewSettings.SeriesKind.Column, hasIndex, out needSeparator);
    }

    // Only non-total labels append the size, and only when ShowGridLines is on. The rounding
    // matches ComputeRoundedSize, e.g. factor 1500 and scale 1 give 1.5 before formatting with
    // RowCount digits and the suffix.
    if (!IsTotalLabel() && style.layout.ShowGridLines)
    {
      float scale = GetScaleFactor();
      if (needSeparator)
        text += StringResourceLoader.LookupString(-622450143);
      text = text +
        decimal.Round(GetUnitFactor() / ((decimal)scale * 1000m), style.layout.RowCount, MidpointRounding.AwayFromZero)
          .ToString(StringResourceLoader.LookupString(-622450116) + style.layout.RowCount.ToString()) +
        StringResourceLoader.LookupString(-622450172);
    }

    return text;
  }

  /// <summary>ラベルと引出線を描画します。</summary>
  /// <param name="canvas">描画先を指定します。</param>
  /// <param name="view">表示を指定します。</param>
  /// <param name="mode">描画モードを指定します。</param>
  /// <param name="shift">描画位置のずれを指定します。</param>
  public override void Attach(Canvas canvas, IRefreshable view, DrawMode2 mode, Vector2 shift)
  {
    // In Fixed edit mode a label appears only in the pass matching Visibility: the Secondary draw
    // mode when Visibility is Secondary, any other mode when it is Primary.
    if (base.GetEditMode() == Bounds2.Fixed)
    {
      if (mode == DrawMode2.Secondary)
      {
        if (Visibility != HandleMode.Secondary)
          return;
      }
      else if (Visibility != HandleMode.Primary)
        return;
    }

    StyleConfig style = view.Style;
    string text = BuildText(style);
    if (string.IsNullOrEmpty(text))
      return;

    PointF basePoint = GetBasePoint();
    // A NaN X coordinate from GetBasePoint stops drawing before anything is measured.
    if (float.IsNaN(basePoint.X))
      return;
    // The shift moves only the drawn base point. The offset is added to the shifted point, so text
    // and leader move together.
    basePoint.X += shift.GetX();
    basePoint.Y += shift.GetY();

    int lineStyleIndex, penStyleIndex;
    HeadShape head;
    string fontName;
    bool italic, bold;
    decimal fontSize, margin;
    int textStyleIndex;
    // Without an entry, built-in values apply: default cell styles, pen style 1, an arrow head, a
    // resource font name, italic, size 3 and margin 3.
    if (_entry == null)
    {
      lineStyleIndex = -1;
      penStyleIndex = 1;
      head = HeadShape.Arrow;
      fontName = StringResourceLoader.LookupString(-622456927);
      italic = true;
      bold = false;
      fontSize = 3m;
      margin = 3m;
      textStyleIndex = -1;
    }
    else
    {
      // The width and height getters select the leader's cell and pen styles. The weight getter
      // selects the text colour, and the offset getters give font size and margin.
      lineStyleIndex = _entry.GetWidth();
      penStyleIndex = _entry.GetHeight();
      head = _entry.GetShape();
      fontName = _entry.GetLabel();
      italic = _entry.GetFlag1();
      bold = _entry.GetFlag2();
      fontSize = _entry.GetOffsetX();
      margin = _entry.GetOffsetY();
      textStyleIndex = _entry.GetWeight();
    }

    // The text colour comes from the entry's weight index, not from the width index the leader
    // uses.
    StyleConfig.CellStyle2 cell = SelectCellStyle(style, textStyleIndex);

    PenSpec pen = null;
    CachedColorBrush brush = null;
    // Text pen and brush share one colour per mode, with a fixed pen width of 3. Highlight,
    // Primary and Secondary take their colours from the style rather than the cell, and any other
    // mode draws nothing.
    switch (mode)
    {
      case DrawMode2.Normal:
        pen = new PenSpec(cell.FillColor, 3f);
        brush = new CachedColorBrush(cell.FillColor);
        break;
      case DrawMode2.Print:
      case DrawMode2.Plot:
        pen = new PenSpec(cell.StrokeColor, 3f);
        brush = new CachedColorBrush(cell.StrokeColor);
        break;
      case DrawMode2.PrintGray:
      case DrawMode2.PlotGray:
        pen = new PenSpec(Color.FromArgb((int)cell.Weight, (int)cell.Weight, (int)cell.Weight), 3f);
        brush = new CachedColorBrush(Color.FromArgb((int)cell.Weight, (int)cell.Weight, (int)cell.Weight));
        break;
      case DrawMode2.Highlight:
        pen = new PenSpec(style.HighlightColor, 3f);
        brush = new CachedColorBrush(style.HighlightColor);
        break;
      case DrawMode2.Primary:
        pen = new PenSpec(style.PrimaryStyle.FillColor, 3f);
        brush = new CachedColorBrush(style.PrimaryStyle.FillColor);
        break;
      case DrawMode2.Secondary:
        pen = new PenSpec(style.SecondaryStyle.FillColor, 3f);
        brush = new CachedColorBrush(style.SecondaryStyle.FillColor);
        break;
      default:
        return;
    }

    // Italic and bold combine into the font style; with both set, the style is Bold | Italic.
    FontSpec font = new FontSpec(fontName, (float)fontSize);
    if (italic)
    {
      if (bold)
        font.Style = FontStyle.Bold | FontStyle.Italic;
      else
        font.Style = FontStyle.Italic;
    }
    else if (bold)
      font.Style = FontStyle.Bold;
    else
      font.Style = FontStyle.Regular;

    PointF textPoint;
    float angle;
    // The editing copy is used while editing, except in Moving edit mode. There, only the
    // Secondary pass shows it, and the other passes keep drawing the committed position.
    if (((ISelectable)this).IsEditing() && (base.GetEditMode() != Bounds2.Moving || mode == DrawMode2.Secondary))
    {
      Vector2 offset = GetSecondaryOffset();
      textPoint = new PointF(basePoint.X + offset.GetX(), basePoint.Y + offset.GetY());
      angle = GetSecondaryAngle();
    }
    else
    {
      Vector2 offset = GetOffset();
      textPoint = new PointF(basePoint.X + offset.GetX(), basePoint.Y + offset.GetY());
      angle = GetAngle();
    }

    Canvas.OrientedBox box;
    // DrawText returns the oriented box of the drawn text, and the underline and leader below are
    // placed from that box.
    canvas.DrawText(text, font, brush, pen, textPoint, Alignment, (float)fontSize, (float)margin, angle, out box);
    // A box whose bottom corners coincide has no width, so no underline, leader or head is drawn.
    if (box.BottomLeft == box.BottomRight)
      return;

    switch (mode)
    {
      case DrawMode2.Normal:
      case DrawMode2.Highlight:
      case DrawMode2.Print:
      case DrawMode2.PrintGray:
      case DrawMode2.Plot:
      case DrawMode2.PlotGray:
        // The leader takes its cell style from the entry's width index.
        cell = SelectCellStyle(style, lineStyleIndex);

        // Highlight keeps the cel width but uses the highlight colour; the other modes follow the
        // same colour and width choice as CreatePen.
        if (mode == DrawMode2.Highlight)
          pen = new PenSpec(style.HighlightColor, cell.cel());
        else if (mode == DrawMode2.Print || mode == DrawMode2.Plot)
          pen = new PenSpec(cell.StrokeColor, cell.cem());
        else if (mode == DrawMode2.PrintGray || mode == DrawMode2.PlotGray)
          pen = new PenSpec(Color.FromArgb((int)cell.Weight, (int)cell.Weight, (int)cell.Weight), cell.cen());
        else
          pen = new PenSpec(cell.FillColor, cell.cel());

        StyleConfig.PenStyle penStyle = SelectPenStyle(style, penStyleIndex);
        float[] dashes = penStyle.DashPattern();
        // Dash lengths are scaled as in CreatePen but divided by the pen's own width. A missing
        // pattern explicitly clears any previous pattern.
        if (dashes != null)
        {
          for (int i = 0; i < dashes.Length; i++)
          {
            if (mode == DrawMode2.Plot || mode == DrawMode2.PlotGray)
              dashes[i] *= penStyle.ceu();
            else
              dashes[i] *= penStyle.jdx();
            dashes[i] /= pen.Width;
          }
          pen.SetDashPattern(dashes);
        }
        else
          pen.SetDashPattern(null);
        break;
      case DrawMode2.Primary:
        // Primary and Secondary passes draw a solid leader in the style's selection colour and
        // width.
        pen = new PenSpec(style.PrimaryStyle.FillColor, style.PrimaryStyle.cel());
        break;
      case DrawMode2.Secondary:
        pen = new PenSpec(style.SecondaryStyle.FillColor, style.SecondaryStyle.cel());
        break;
      default:
        return;
    }

    //文字列の下線を描画します。
    canvas.DrawLine(pen, box.BottomLeft, box.BottomRight);

    //基準位置に近い方の端点から引出線を描画します。
    float leftDistance = (box.BottomLeft.X - basePoint.X) * (box.BottomLeft.X - basePoint.X) + (box.BottomLeft.Y - basePoint.Y) * (box.BottomLeft.Y - basePoint.Y);
    float rightDistance = (box.BottomRight.X - basePoint.X) * (box.BottomRight.X - basePoint.X) + (box.BottomRight.Y - basePoint.Y) * (box.BottomRight.Y - basePoint.Y);
    // Squared distances are enough to choose the nearer bottom corner. For example, base (0,0)
    // with corners (3,4) and (6,8) gives 25 and 100, so the leader starts at (3,4).
    if (leftDistance <= rightDistance)
      textPoint = box.BottomLeft;
    else
      textPoint = box.BottomRight;

    // The leader ends on the shifted base point, which is also where the head is drawn.
    canvas.DrawLine(pen, basePoint, textPoint);

    if (head != HeadShape.None)
    {
      // A zero-length leader has no direction, so no head is drawn.
      if (textPoint.X != basePoint.X || textPoint.Y != basePoint.Y)
      {
        // The angle points from the base point toward the text, in degrees; text at (10,10) from
        // base (0,0) gives 45. The head's wings therefore open back along the leader.
        float headAngle = (float)(Math.Atan2(textPoint.Y - basePoint.Y, textPoint.X - basePoint.X) * 180d / Math.PI);
        DrawHead(canvas, view, basePoint, mode, pen.Color, pen.Width, headAngle, head);
      }
    }
  }

  /// <summary>引出線の先端記号を描画します。</summary>
  void DrawHead(Canvas canvas, IRefreshable view, PointF point, DrawMode2 mode, Color color, float width, float angle, HeadShape shape)
  {
    // Scale stays 1, so head sizes come from the unit shapes below, combined with whatever the
    // scope's matrix already holds.
    float scale = 1f;

    switch (shape)
    {
      // The wing points sit at ±30° from the leader direction (cos 30° = 0.8660254, sin 30° =
      // 0.5). Rotated by angle and moved to the base point, each wing is one unit long and leans
      // toward the text.
      case HeadShape.Arrow:
        {
          PenSpec pen = new PenSpec(color, width);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Rotate(angle, MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[2];
            points[0] = new PointF(0.8660254f, 0.5f);
            points[1] = new PointF(0.8660254f, -0.5f);
            scope.GetMatrix().TransformPoints(points);
            canvas.DrawLine(pen, point, points[0]);
            canvas.DrawLine(pen, point, points[1]);
          }
          break;
        }
      case HeadShape.FilledArrow:
        {
          // The filled arrow closes the same two wing points with the base point into a triangle.
          CachedColorBrush brush = new CachedColorBrush(color);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Rotate(angle, MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[2];
            points[0] = new PointF(0.8660254f, 0.5f);
            points[1] = new PointF(0.8660254f, -0.5f);
            scope.GetMatrix().TransformPoints(points);
            PointF[] polygon = new PointF[3];
            polygon[0] = point;
            polygon[1] = points[0];
            polygon[2] = points[1];
            canvas.FillPolygon(brush, polygon, FillMode.Alternate);
          }
          break;
        }
      // Boxes are not rotated: each is a unit square centred on the base point and stays
      // axis-aligned whatever the leader angle.
      case HeadShape.Box:
        {
          PenSpec pen = new PenSpec(color, width);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[2];
            points[0] = new PointF(-0.5f, -0.5f);
            points[1] = new PointF(0.5f, 0.5f);
            scope.GetMatrix().TransformPoints(points);
            canvas.DrawRectangle(pen, new RectangleF(points[0].X, points[0].Y, points[1].X - points[0].X, points[1].Y - points[0].Y));
          }
          break;
        }
      case HeadShape.FilledBox:
        {
          CachedColorBrush brush = new CachedColorBrush(color);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[2];
            points[0] = new PointF(-0.5f, -0.5f);
            points[1] = new PointF(0.5f, 0.5f);
            scope.GetMatrix().TransformPoints(points);
            canvas.FillRectangle(brush, new RectangleF(points[0].X, points[0].Y, points[1].X - points[0].X, points[1].Y - points[0].Y));
          }
          break;
        }
      // The asterisk overlays a plus and a cross. 0.35355338 is 0.5/√2, so the diagonal arms have
      // the same 0.5 half-length as the straight arms.
      case HeadShape.Asterisk:
        {
          PenSpec pen = new PenSpec(color, width);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Rotate(angle, MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[8];
            points[0] = new PointF(-0.5f, 0f);
            points[1] = new PointF(0.5f, 0f);
            points[2] = new PointF(0f, -0.5f);
            points[3] = new PointF(0f, 0.5f);
            points[4] = new PointF(-0.35355338f, -0.35355338f);
            points[5] = new PointF(0.35355338f, 0.35355338f);
            points[6] = new PointF(-0.35355338f, 0.35355338f);
            points[7] = new PointF(0.35355338f, -0.35355338f);
            scope.GetMatrix().TransformPoints(points);
            canvas.DrawLine(pen, points[0], points[1]);
            canvas.DrawLine(pen, points[2], points[3]);
            canvas.DrawLine(pen, points[4], points[5]);
            canvas.DrawLine(pen, points[6], points[7]);
          }
          break;
        }
      // The cross is the asterisk's two diagonals only, rotated with the leader.
      case HeadShape.Cross:
        {
          PenSpec pen = new PenSpec(color, width);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Rotate(angle, MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[4];
            points[0] = new PointF(-0.35355338f, -0.35355338f);
            points[1] = new PointF(0.35355338f, 0.35355338f);
            points[2] = new PointF(-0.35355338f, 0.35355338f);
            points[3] = new PointF(0.35355338f, -0.35355338f);
            scope.GetMatrix().TransformPoints(points);
            canvas.DrawLine(pen, points[0], points[1]);
            canvas.DrawLine(pen, points[2], points[3]);
          }
          break;
        }
      // The plus is the asterisk's two straight arms only, rotated with the leader.
      case HeadShape.Plus:
        {
          PenSpec pen = new PenSpec(color, width);
          using (MatrixScope scope = new MatrixScope(view))
          {
            scope.GetMatrix().Rotate(angle, MatrixOrder.Append);
            scope.GetMatrix().Scale(scale, scale, MatrixOrder.Append);
            scope.GetMatrix().Translate(point.X, point.Y, MatrixOrder.Append);
            PointF[] points = new PointF[4];
            points[0] = new PointF(-0.5f, 0f);
            points[1] = new PointF(0.5f, 0f);
            points[2] = new PointF(0f, -0.5f);
            points[3] = new PointF(0f, 0.5f);
            scope.GetMatrix().TransformPoints(points);
            canvas.DrawLine(pen, points[0], points[1]);
            canvas.DrawLine(pen, points[2], points[3]);
          }
          break;
        }
      default:
        return;
    }
  }

  /// <summary>2つのベクトルの外積を返します。</summary>
  float Cross(PointF a, PointF b)
  {
    // The sign of this 2D cross product tells which side of vector a the vector b lies on.
    // GetDistanceTo relies on that sign.
    return a.X * b.Y - a.Y * b.X;
  }

  /// <summary>2つの点の差を返します。</summary>
  PointF Subtract(PointF a, PointF b)
  {
    return new PointF(a.X - b.X, a.Y - b.Y);
  }

  /// <summary>指定した位置がラベルに近いかどうかを返します。</summary>
  /// <returns>指定した距離より近い場合はtrueが返ります。</returns>
  public override bool HitTest(Graphics g, IRefreshable view, Point pixel, PointF point, float tolerance)
  {
    float distance;
    GetDistanceTo(g, view, pixel, point, out distance);
    // GetDistanceTo reports a squared distance, so tolerance acts as a squared length. For
    // example, a tolerance of 25 accepts points within 5 units.
    return distance < tolerance;
  }

  /// <summary>ラベルの文字列を囲む枠を取得します。表示しない場合は原点のXがNaNになります。</summary>
  Canvas.OrientedBox GetTextBox(Graphics g, IRefreshable view)
  {
    PointF basePoint = GetBasePoint();
    string text = BuildText(view.Style);
    Canvas.OrientedBox box;
    // Hidden or empty labels return a default box with Origin.X set to NaN, the marker every
    // caller checks before using the box.
    if (!((ISelectable)this).IsVisible() || string.IsNullOrEmpty(text))
    {
      box = default(Canvas.OrientedBox);
      box.Origin.X = float.NaN;
      return box;
    }

    string fontName;
    bool italic, bold;
    decimal fontSize, margin;
    // The font inputs mirror Attach, so the measured box matches the drawn one.
    if (_entry == null)
    {
      fontName = StringResourceLoader.LookupString(-622456927);
      italic = true;
      bold = false;
      fontSize = 3m;
      margin = 3m;
    }
    else
    {
      fontName = _entry.GetLabel();
      italic = _entry.GetFlag1();
      bold = _entry.GetFlag2();
      fontSize = _entry.GetOffsetX();
      margin = _entry.GetOffsetY();
    }

    FontSpec font = new FontSpec(fontName, (float)fontSize);
    if (italic)
    {
      if (bold)
        font.Style = FontStyle.Bold | FontStyle.Italic;
      else
        font.Style = FontStyle.Italic;
    }
    else if (bold)
      font.Style = FontStyle.Bold;
    else
      font.Style = FontStyle.Regular;

    PointF textPoint;
    float angle;
    // Unlike Attach, any editing state uses the editing copy, whatever the edit mode.
    if (((ISelectable)this).IsEditing())
    {
      Vector2 offset = GetSecondaryOffset();
      textPoint = new PointF(basePoint.X + offset.GetX(), basePoint.Y + offset.GetY());
      angle = GetSecondaryAngle();
    }
    else
    {
      textPoint = new PointF(basePoint.X + GetOffset().GetX(), basePoint.Y + GetOffset().GetY());
      angle = GetAngle();
    }

    return Canvas.MeasureText(g, view, text, font, textPoint, Alignment, (float)fontSize, (float)margin, 0f, angle);
  }

  /// <summary>指定した位置からラベルまでの距離の2乗を取得します。</summary>
  /// <param name="distance">距離の2乗が返ります。近くにない場合はfloat.MaxValueが返ります。</param>
  public void GetDistanceTo(Graphics g, IRefreshable view, Point pixel, PointF point, out float distance)
  {
    // The distance starts at MaxValue, so a point that is neither in the box nor beside the leader
    // never passes HitTest.
    distance = float.MaxValue;
    Canvas.OrientedBox box = GetTextBox(g, view);
    if (float.IsNaN(box.Origin.X))
      return;

    //文字列の枠の内側にあるかどうかを調べます。
    bool inside = true;
    // The corners are walked in order, and the point's cross product against each edge must be
    // non-negative; one negative side means the point is outside.
    for (int i = 0; i < 4; i++)
    {
      int next = i + 1;
      if (next == 4)
        next = 0;
      if (Cross(Subtract(box.GetCorner(next), box.GetCorner(i)), Subtract(point, box.GetCorner(i))) < 0f)
      {
        inside = false;
        break;
      }
    }

    // A point inside the text box counts as distance 0.
    if (inside)
    {
      distance = 0f;
      return;
    }

    //引出線までの距離を調べます。
    PointF basePoint = GetBasePoint();
    float leftDistance = (box.BottomLeft.X - basePoint.X) * (box.BottomLeft.X - basePoint.X) + (box.BottomLeft.Y - basePoint.Y) * (box.BottomLeft.Y - basePoint.Y);
    float rightDistance = (box.BottomRight.X - basePoint.X) * (box.BottomRight.X - basePoint.X) + (box.BottomRight.Y - basePoint.Y) * (box.BottomRight.Y - basePoint.Y);
    PointF nearest;
    if (leftDistance <= rightDistance)
      nearest = box.BottomLeft;
    else
      nearest = box.BottomRight;

    // The leader runs from the nearer bottom corner to the base point. t is the point's projection
    // onto it, 0 at the corner and 1 at the base point.
    float dx = nearest.X - point.X;
    float dy = nearest.Y - point.Y;
    float vx = basePoint.X - nearest.X;
    float vy = basePoint.Y - nearest.Y;
    float lengthSquared = vx * vx + vy * vy;
    // A zero-length leader has no direction to project onto, so only the box test above applies.
    if (!FloatComparer.AlmostEqual(lengthSquared, 0f))
    {
      float dot = vx * dx + vy * dy;
      float t = -(dot / lengthSquared);
      // Only a foot strictly between the ends counts. For example, corner (0,0), base (10,0) and
      // point (4,3) give dot -40, length 100, t 0.4, foot (4,0) and squared distance 9. Points
      // beyond either end keep MaxValue.
      if (0d < t && t < 1d)
      {
        float px = t * vx + nearest.X;
        float py = t * vy + nearest.Y;
        float ex = px - point.X;
        float ey = py - point.Y;
        distance = ex * ex + ey * ey;
      }
    }
  }

  /// <summary>指定した軸への投影で2つの矩形が重なるかどうかを返します。</summary>
  bool Overlaps(Vector2 axis, Vector2 half1, Vector2 half2, Vector2 delta)
  {
    // This is a separating-axis test without normalising the axis. Every term is scaled by the
    // axis length, so the axis's own squared length stands for the projection of the box that owns
    // that half-axis.
    double axisLength = (double)axis.GetX() * (double)axis.GetX() + (double)axis.GetY() * (double)axis.GetY();
    double extent = Math.Abs((double)axis.GetX() * (double)half1.GetX() + (double)axis.GetY() * (double)half1.GetY());
    extent += Math.Abs((double)axis.GetX() * (double)half2.GetX() + (double)axis.GetY() * (double)half2.GetY());
    double distance = Math.Abs((double)axis.GetX() * (double)delta.GetX() + (double)axis.GetY() * (double)delta.GetY());
    // For example, axis (2,0), half1 (1,0), half2 (0,1) and delta (3,0) give axisLength 4, extent
    // 2 and distance 6, so the boxes just touch and count as overlapping.
    return distance <= axisLength + extent;
  }

  /// <summary>指定した矩形とラベルまたは引出線が交差するかどうかを返します。</summary>
  public override bool Intersects(Graphics g, IRefreshable view, Vector2 start, Vector2 end, PointF point, Vector2 half1, Vector2 half2, PointF center)
  {
    Canvas.OrientedBox box = GetTextBox(g, view);
    if (float.IsNaN(box.Origin.X))
      return false;

    PointF basePoint = GetBasePoint();

    //文字列の枠との交差を調べます。
    Vector2 axis1 = new Vector2((box.BottomLeft.X - box.BottomRight.X) / 2f, (box.BottomLeft.Y - box.BottomRight.Y) / 2f);
    Vector2 axis2 = new Vector2((box.TopRight.X - box.BottomRight.X) / 2f, (box.TopRight.Y - box.BottomRight.Y) / 2f);
    PointF boxCenter = new PointF((box.BottomLeft.X + box.BottomRight.X + box.TopRight.X + box.TopLeft.X) / 4f, (box.BottomLeft.Y + box.BottomRight.Y + box.TopRight.Y + box.TopLeft.Y) / 4f);
    Vector2 delta = new Vector2(center.X - boxCenter.X, center.Y - boxCenter.Y);
    // The query's half-extents half1 and half2 are tested first. The text box's own axes are
    // tested only when its first half-axis is neither horizontal nor vertical.
    if (Overlaps(half1, axis1, axis2, delta))
    {
      if (Overlaps(half2, axis1, axis2, delta))
      {
        if (FloatComparer.AlmostEqual(axis1.GetX(), 0f) || FloatComparer.AlmostEqual(axis1.GetY(), 0f))
          return true;
        if (Overlaps(axis1, half1, half2, delta) && Overlaps(axis2, half1, half2, delta))
          return true;
      }
    }

    //引出線との交差を調べます。
    float leftDistance = (box.BottomLeft.X - basePoint.X) * (box.BottomLeft.X - basePoint.X) + (box.BottomLeft.Y - basePoint.Y) * (box.BottomLeft.Y - basePoint.Y);
    float rightDistance = (box.BottomRight.X - basePoint.X) * (box.BottomRight.X - basePoint.X) + (box.BottomRight.Y - basePoint.Y) * (box.BottomRight.Y - basePoint.Y);
    PointF nearest;
    if (leftDistance <= rightDistance)
      nearest = box.BottomLeft;
    else
      nearest = box.BottomRight;

    PointF from = nearest;
    PointF to = basePoint;
    // The leader becomes a thin rectangle: axis2 is axis1 turned 90° and scaled to length
    // thickness. For example, from (0,0) to (20,0) with thickness 3 gives axis1 (10,0), ratio 10/3
    // and axis2 (0,3).
    float thickness = 3f * view.Viewport.GetFitScale();
    axis1 = new Vector2((to.X - from.X) / 2f, (to.Y - from.Y) / 2f);
    float ratio = (float)Math.Sqrt(axis1.GetX() * axis1.GetX() + axis1.GetY() * axis1.GetY()) / thickness;
    axis2 = new Vector2(-axis1.GetY() / ratio, axis1.GetX() / ratio);
    boxCenter = new PointF((from.X + to.X) / 2f, (from.Y + to.Y) / 2f);
    delta = new Vector2(center.X - boxCenter.X, center.Y - boxCenter.Y);

    // The four-axis test matches the text box's, but any separating axis here ends the check with
    // false.
    if (!Overlaps(half1, axis1, axis2, delta))
      return false;
    if (!Overlaps(half2, axis1, axis2, delta))
      return false;
    if (FloatComparer.AlmostEqual(axis1.GetX(), 0f) || FloatComparer.AlmostEqual(axis1.GetY(), 0f))
      return true;
    if (!Overlaps(axis1, half1, half2, delta))
      return false;
    if (!Overlaps(axis2, half1, half2, delta))
      return false;
    return true;
  }

  /// <summary>ラベルが指定した矩形の内側にあるかどうかを返します。</summary>
  public override bool IsInside(Graphics g, IRefreshable view, Rectangle pixelRect, RectangleF rect)
  {
    Canvas.OrientedBox box = GetTextBox(g, view);
    // A hidden or empty label does not block a rectangle selection; it counts as inside.
    if (float.IsNaN(box.Origin.X))
      return true;

    // All four corners must lie in rect, so a rotated label is inside only when its whole box is.
    for (int i = 0; i < 4; i++)
    {
      if (!rect.Contains(box.GetCorner(i)))
        return false;
    }
    return true;
  }

  /// <summary>参照している項目を再度関連付けます。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>関連付けできた場合はtrueが返ります。</returns>
  public override bool Validate(StyleConfig style)
  {
    // Unbound labels and labels without a resolved entry are left unchanged and reported as valid.
    if (_entry == null || _reference == null)
      return true;

    // The path is kept in a local because Resolve overwrites _reference through its out parameter.
    ViewSettings.PathSelection reference = _reference;
    if (IsTotalLabel())
      _entry = style.layout.PageTable.Resolve(style.layout, reference, out _reference);
    else
      _entry = style.layout.ColumnTable.Resolve(style.layout, reference, out _reference);

    // A path that is no longer found leaves _reference or _entry null and returns false. Unlike
    // Bind, there is no fallback to the old path.
    return _reference != null && _entry != null;
  }

  /// <summary>ラベルの説明を返します。</summary>
  /// <returns>ラベルの説明が返ります。</returns>
  public override string ToString()
  {
    string reference;
    if (_reference == null)
      reference = StringResourceLoader.LookupString(-622450135);
    else
      reference = _reference.ToString();

    // Total labels format only the index and reference. Other labels also get the size, formatted
    // with a fixed format resource and not rounded with decimal.Round.
    if (IsTotalLabel())
      return string.Format(StringResourceLoader.LookupString(-622450161), Index, reference);

    float scale = GetScaleFactor();
    return string.Format(StringResourceLoader.LookupString(-622450147), Index, reference,
      (GetUnitFactor() / ((decimal)scale * 1000m)).ToString(StringResourceLoader.LookupString(-622450065)) + StringResourceLoader.LookupString(-622450172));
  }

  /// <summary>ラベルの説明を取得します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>ラベルの説明が返ります。</returns>
  public virtual string GetDescription(StyleConfig style)
  {
    // The base description is FormatDescription's text, which formats the size with the layout's
    // RowCount digits.
    return FormatDescription(style);
  }

  /// <summary>表示設定の桁数でラベルの説明を作成します。</summary>
  /// <param name="style">スタイル情報を指定します。</param>
  /// <returns>ラベルの説明が返ります。</returns>
  public string FormatDescription(StyleConfig style)
  {
    string reference;
    if (_reference == null)
      reference = StringResourceLoader.LookupString(-622450135);
    else
      reference = _reference.ToString();

    if (IsTotalLabel())
      return string.Format(StringResourceLoader.LookupString(-622450161), Index, reference);

    float scale = GetScaleFactor();
    return string.Format(StringResourceLoader.LookupString(-622450147), Index, reference,
      (GetUnitFactor() / ((decimal)scale * 1000m)).ToString(StringResourceLoader.LookupString(-622450116) + style.layout.RowCount.ToString()) + StringResourceLoader.LookupString(-622450172));
  }

  /// <summary>参照している経路を表示設定に反映します。</summary>
  /// <param name="view">表示を指定します。</param>
  public override void Bind(IRefreshable view)
  {
    if (_reference == null)
      return;

    // Total labels write their reference into the layout's secondary path and other labels into
    // its primary path. The matching flag is then added to the style.
    if (IsTotalLabel())
      view.Style.layout.SecondaryPath = _reference;
    else
      view.Style.layout.PrimaryPath = _reference;

    view.Style.AddFlags(IsTotalLabel() ? StyleConfig.StyleFlags.SecondaryPath : StyleConfig.StyleFlags.PrimaryPath);
  }

  /// <summary>ラベルの枠を含むように範囲を広げます。</summary>
  public override void Drag(Graphics g, IRefreshable view, ref PointF min, ref PointF max)
  {
    // The range grows to cover all four box corners. For example, min (0,0) and max (10,10) with a
    // corner at (12,-2) give min (0,-2) and max (12,10). Hidden labels leave the range unchanged.
    Canvas.OrientedBox box = GetTextBox(g, view);
    if (float.IsNaN(box.Origin.X))
      return;

    for (int i = 0; i < 4; i++)
    {
      PointF corner = box.GetCorner(i);
      if (min.X > corner.X)
        min.X = corner.X;
      if (min.Y > corner.Y)
        min.Y = corner.Y;
      if (max.X < corner.X)
        max.X = corner.X;
      if (max.Y < corner.Y)
        max.Y = corner.Y;
    }
  }

  /// <summary>同じ種類のラベルに内容を複写します。</summary>
  /// <param name="shape">複写先を指定します。</param>
  /// <returns>複写できた場合はtrueが返ります。</returns>
  public override bool CopyTo(IShape shape)
  {
    AnnotationLabel label = shape as AnnotationLabel;
    // Only a label of the same kind accepts the copy, because the entry came from that kind's
    // table.
    if (label == null || label.IsTotalLabel() != IsTotalLabel())
      return false;

    // The copy covers reference, index, entry, committed offset, alignment and angle. Visibility
    // and any editing copy stay with the target.
    label._reference = _reference;
    label.Index = Index;
    label._entry = _entry;
    label.SetOffset(GetOffset());
    label.Alignment = Alignment;
    label.SetAngle(GetAngle());
    return true;
  }

  /// <summary>種類ごとの番号を割り当てます。</summary>
  /// <param name="index">通常のラベルの次の番号を指定します。</param>
  /// <param name="totalIndex">集計ラベルの次の番号を指定します。</param>
  public override void GetSize(ref int index, ref int totalIndex)
  {
    // Total labels and other labels are numbered in separate sequences. For example, totalIndex 3
    // gives this label 3 and leaves 4 for the next total label.
    if (IsTotalLabel())
    {
      Index = totalIndex++;
      return;
    }
    Index = index++;
  }

  /// <summary>文字列の配置位置を取得します。</summary>
  /// <param name="point">文字列の配置位置が返ります。</param>
  /// <returns>右寄せでない場合はtrueが返ります。</returns>
  public bool TryGetTextPoint(out PointF point)
  {
    // The point uses the committed offset, never the editing copy.
    PointF basePoint = GetBasePoint();
    point = new PointF(basePoint.X + GetOffset().GetX(), basePoint.Y + GetOffset().GetY());

    // Any right-aligned placement returns false; left, centre and other placements return true.
    switch (Alignment)
    {
      case ContentAlignment.TopRight:
      case ContentAlignment.MiddleRight:
      case ContentAlignment.BottomRight:
        return false;
      default:
        return true;
    }
  }

  /// <summary>移動や回転に合わせて移動中のオフセットと角度を計算します。</summary>
  public override void Render(Graphics g, IRefreshable view, PointF origin, TransformMatrix transform, EditorHost.MoveMode moveMode, float factor, PointF pivot)
  {
    // Each call starts from the committed offset, so repeated calls during one drag do not
    // compound.
    Vector2 offset = GetOffset();
    if (transform == null)
    {
      // Without a transform, only the editing offset changes, through TransformOffset with factor
      // 1 for a plain move. The editing angle is left as it is.
      if (moveMode == EditorHost.MoveMode.Move)
        offset = ISelectable.TransformOffset(offset, origin, 1f, pivot);
      else
        offset = ISelectable.TransformOffset(offset, origin, factor, pivot);
      SetSecondaryOffset(offset);
      return;
    }

    // Scaling modes multiply the offset by factor before the transform; for example, offset (4,2)
    // with factor 0.5 becomes (2,1).
    if (moveMode != EditorHost.MoveMode.Move)
    {
      offset.SetX(offset.GetX() * factor);
      offset.SetY(offset.GetY() * factor);
    }

    using (MatrixScope scope = new MatrixScope(view))
    {
      float angle = GetAngle();

      //変換後に文字列の上方向がどちらを向くかを調べます。
      scope.GetMatrix().Rotate(-angle, MatrixOrder.Append);
      // MultiplyWithExtra feeds only the sign test on the text's up vector; the angle and offset
      // below use Multiply.
      transform.MultiplyWithExtra(scope.GetMatrix(), MatrixOrder.Append);
      PointF[] vectors = new PointF[1];
      vectors[0] = new PointF(0f, 1f);
      scope.GetMatrix().TransformVectors(vectors);
      // side records whether the transformed up vector has positive, negative or zero Y.
      int side = 0;
      if (vectors[0].Y > 0f)
        side = 1;
      else if (vectors[0].Y < 0f)
        side = -1;

      // The matrix is reset and rebuilt, so the second pass does not stack on the first.
      scope.GetMatrix().Reset();
      scope.GetMatrix().Rotate(-angle, MatrixOrder.Append);
      transform.Multiply(scope.GetMatrix(), MatrixOrder.Append);
      vectors = new PointF[3];
      vectors[0] = new PointF(1f, 0f);
      vectors[1] = new PointF(0f, 1f);
      vectors[2] = new PointF(offset.GetX(), offset.GetY());
      // The vectors are transformed without translation, so vectors[2] is the transformed offset
      // rather than a moved point.
      scope.GetMatrix().TransformVectors(vectors);

      // The new angle is the direction of the transformed x unit vector, normalised into the range
      // 0 to below 360.
      float newAngle = (float)(Math.Atan2(vectors[0].Y, vectors[0].X) * 180d / Math.PI);
      while (newAngle >= 360f)
        newAngle -= 360f;
      while (newAngle < 0f)
        newAngle += 360f;

      //文字列が逆さまにならないように補正します。
      if (side < 0 && newAngle < 90f)
        newAngle += 180f;
      if (side < 0 && newAngle > 270f)
        newAngle -= 180f;
      // Examples: side -1 turns 30 into 210 and 300 into 120. Side 1 turns 135 into 315 and 200
      // into 20. Side 0 leaves the angle unchanged.
      if (side > 0 && 90f < newAngle && newAngle < 180f)
        newAngle += 180f;
      if (side > 0 && 180f < newAngle && newAngle < 270f)
        newAngle -= 180f;

      // The results go only into the editing copy; CommitEdit makes them permanent.
      SetSecondaryAngle(newAngle);
      SetSecondaryOffset(new Vector2(vectors[2].X, vectors[2].Y));
    }
  }

  /// <summary>移動中の位置と角度を確定します。</summary>
  protected override void CommitEdit()
  {
    // This must run while the editing copy still exists, because leaving tracking discards it and
    // the copied values would be lost.
    SetAngle(GetSecondaryAngle());
    SetOffset(GetSecondaryOffset());
  }

  /// <summary>XMLノードから内容を読み込みます。</summary>
  public override bool LoadXml(XmlNode node, StyleConfig style, Dictionary<int, string> map)
  {
    ((ISelectable)this).CurrentEngine = null;

    // Only the first child with the matching name, compared case-insensitively, is read. It holds
    // the caption key and ten numbered part attributes starting at 1.
    string key = string.Empty;
    string[] parts = new string[10];
    bool found = false;
    foreach (XmlNode child in node)
    {
      XmlAttributeCollection childAttributes = child.Attributes;
      if (string.Compare(child.Name, StringResourceLoader.LookupString(-622450058), true) != 0)
        continue;

      key = XmlAttributeParser.GetTrimmedValue(childAttributes[StringResourceLoader.LookupString(-622450101)], false);
      for (int i = 0; i < parts.Length; i++)
        parts[i] = XmlAttributeParser.GetTrimmedValue(childAttributes[StringResourceLoader.LookupString(-622450090) + (i + 1).ToString()], false);
      found = true;
      break;
    }

    XmlAttributeCollection attributes = node.Attributes;
    // Reference and entry are cleared first, so a node without that child loads as unbound.
    Index = XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622460827)]);
    _reference = null;
    _entry = null;
    if (found)
    {
      // Replace turns the key and parts into an entry and reference for this label kind's table.
      if (IsTotalLabel())
        _entry = style.layout.PageTable.Replace(style.layout, key, parts, out _reference);
      else
        _entry = style.layout.ColumnTable.Replace(style.layout, key, parts, out _reference);
    }

    XmlAttribute offsetAttribute = attributes[StringResourceLoader.LookupString(-622450013)];
    // An offset attribute marks the offset-based layout. Without it, the position-based layout is
    // read and turned into an offset from the current base point, so GetBasePoint must already
    // return the right point here.
    if (offsetAttribute != null && offsetAttribute.Value != null)
    {
      SetOffset(XmlAttributeParser.GetFloatPair(offsetAttribute));
      Alignment = (ContentAlignment)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622449989)]);
      SetAngle((float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622450032)]));
    }
    else
    {
      //位置で保存された形式を読み込みます。
      PointF position = XmlAttributeParser.GetPointF(attributes[StringResourceLoader.LookupString(-622449944)]);
      PointF basePoint = GetBasePoint();
      SetOffset(new Vector2(position.X - basePoint.X, position.Y - basePoint.Y));
      Alignment = (ContentAlignment)XmlAttributeParser.GetInt(attributes[StringResourceLoader.LookupString(-622449926)]);
      SetAngle((float)XmlAttributeParser.GetDecimal(attributes[StringResourceLoader.LookupString(-622449972)]));
    }
    // Loading always reports success.
    return true;
  }

  /// <summary>XMLノードに内容を書き込みます。</summary>
  public override bool SaveXml(XmlNode node, StyleConfig style, Dictionary<int, string> map)
  {
    XmlDocument document = node.OwnerDocument;
    // The path child is written only for bound labels, with parts numbered from 1 to match
    // LoadXml.
    if (_reference != null)
    {
      XmlElement element = document.CreateElement(StringResourceLoader.LookupString(-622450058));
      XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622450101), _reference.GetCaption().ToString());
      for (int i = 0; i < _reference.GetPath().Count; i++)
        XmlAttributeWriter2.AppendAttribute(document, element.Attributes, StringResourceLoader.LookupString(-622450090) + (i + 1).ToString(), _reference.GetPath()[i].ToString());
      node.AppendChild(element);
    }

    // The offset form is always written, so a node read in the position form is saved back in the
    // offset form.
    XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622460827), Index);
    XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622450013), GetOffset());
    XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622449989), (int)Alignment);
    XmlAttributeWriter2.AppendAttribute(document, node.Attributes, StringResourceLoader.LookupString(-622450032), (decimal)GetAngle());
    return true;
  }

  /// <summary>ストリームから内容を読み込みます。</summary>
  public override bool ReadBinary(Stream stream, StyleConfig style, ExportFormat format, float scale, int version)
  {
    ((ISelectable)this).CurrentEngine = null;

    string key = string.Empty;
    bool hasReference;
    // The binary order is: reference flag, then caption key and exactly ten parts when set, an
    // int, a decimal for non-total labels only, the offset, the alignment and the angle.
    // WriteBinary writes the same order.
    bool ok = ItemSequence.Read(stream, out hasReference);
    string[] parts = null;
    if (hasReference)
    {
      parts = new string[10];
      // Reads are chained with &&, so after the first failure later reads are skipped, their
      // locals keep defaults, and ok reports the failure.
      ok = ok && ItemSequence.Read(stream, out key);
      for (int i = 0; i < parts.Length; i++)
        ok = ok && ItemSequence.Read(stream, out parts[i]);
    }

    int value = 0;
    // This reads the int from the slot where WriteBinary puts Index.
    ok = ok && ItemSequence.Read(stream, out value);

    decimal reserved;
    if (!IsTotalLabel())
    {
      // Non-total labels carry one decimal, which WriteBinary writes as 0; it is read here and not
      // used.
      reserved = 0m;
      ok = ok && ItemSequence.Read(stream, out reserved);
    }

    // A stream without a reference leaves _reference and _entry as they were.
    if (parts != null)
    {
      if (IsTotalLabel())
        _entry = style.layout.PageTable.Replace(style.layout, key, parts, out _reference);
      else
        _entry = style.layout.ColumnTable.Replace(style.layout, key, parts, out _reference);
    }

    Vector2 offset = default(Vector2);
    ok = ok && ItemSequence.Read(stream, out offset);
    // Unless NoScale is set, the stored offset is multiplied by scale, undoing WriteBinary's
    // division; stored (3,2) with scale 2 gives (6,4).
    if ((format & ExportFormat.NoScale) == 0)
    {
      offset.SetX(offset.GetX() * scale);
      offset.SetY(offset.GetY() * scale);
    }
    SetOffset(offset);

    ok = ok && ItemSequence.Read(stream, out value);
    Alignment = (ContentAlignment)value;

    float angle = 0f;
    ok = ok && ItemSequence.Read(stream, out angle);
    SetAngle(angle);
    return ok;
  }

  /// <summary>ストリームに内容を書き込みます。</summary>
  public override bool WriteBinary(Stream stream, StyleConfig style, ExportFormat format, PointF origin, float scale)
  {
    // A false flag on its own stands for no reference.
    if (_reference == null)
      ItemSequence.Write(stream, false);
    else
    {
      ItemSequence.Write(stream, true);
      ItemSequence.Write(stream, _reference.GetCaption().ToString());
      // At most ten parts are written, and shorter paths are padded with empty strings, so
      // ReadBinary can always read exactly ten.
      for (int i = 0; i < _reference.GetPath().Count && i < 10; i++)
        ItemSequence.Write(stream, _reference.GetPath()[i].ToString());
      for (int i = _reference.GetPath().Count; i < 10; i++)
        ItemSequence.Write(stream, string.Empty);
    }

    ItemSequence.Write(stream, Index);
    if (!IsTotalLabel())
      ItemSequence.Write(stream, 0m);

    Vector2 offset = GetOffset();
    // Dividing by scale is the inverse of ReadBinary's multiplication; offset (6,4) with scale 2
    // is stored as (3,2).
    if ((format & ExportFormat.NoScale) == 0)
    {
      offset.SetX(offset.GetX() / scale);
      offset.SetY(offset.GetY() / scale);
    }
    ItemSequence.Write(stream, offset);
    ItemSequence.Write(stream, (int)Alignment);
    ItemSequence.Write(stream, GetAngle());
    return true;
  }

  /// <summary>ラベルのオフセットと角度を保持します。</summary>
  sealed class LabelOffset
  {
    /// <summary>基準位置からのオフセットを保持します。</summary>
    public Vector2 Offset;

    /// <summary>角度を保持します。</summary>
    public float Angle;

    /// <summary>
    /// Zero offset and angle; the setters and OnEditingChanged use this when they need an object
    /// before any value exists.
    /// </summary>
    public LabelOffset()
    {
      Offset = default(Vector2);
      Angle = 0f;
    }

    /// <summary>
    /// The constructor of AnnotationLabel uses this to start from the base coordinate with a given
    /// angle.
    /// </summary>
    public LabelOffset(Vector2 offset, float angle)
    {
      Offset = offset;
      Angle = angle;
    }

    /// <summary>
    /// Seeds a new object with the source's offset and angle; OnEditingChanged uses it to start the
    /// editing copy from the committed values.
    /// </summary>
    public LabelOffset(LabelOffset source)
    {
      Offset = source.Offset;
      Angle = source.Angle;
    }
  }
}
