/*
 * A text label that wraps a TextShape data model and adds a font name plus italic and bold bits
 * kept in one byte. Nearly every member checks the model for null and then forwards to it. Queries
 * fall back to defaults when the model is absent, while setters and the draft-value getters first
 * create a default TextShape. Attach and Import rebuild the FontSpec from fontName, the area width
 * and the style bits before drawing or exporting, and Attach takes its colour from the cell style
 * chosen by FirstIndex. LoadXml/SaveXml and ReadBinary/WriteBinary persist the same nine values in
 * the same order, and the loaders build a new model instead of updating the current one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

/// <summary>
/// 文字（表示専用）クラス
/// </summary>
internal sealed class TextLabel : IndexPair
{
    #region メンバ変数
    /// <summary>
    /// データ モデル
    /// </summary>
    private TextShape mData;

    /// <summary>
    /// フォント名
    /// </summary>
    public string fontName;

    /// <summary>
    /// イタリック・ボールドのフラグ
    /// </summary>
    private byte mRuntimeFlag;
    #endregion

    #region コンストラクタ・デストラクタ
    /// <summary>
    /// コンストラクター
    /// </summary>
    /// <param name="text">文字列</param>
    /// <param name="typeface">フォント名</param>
    /// <param name="isItalic">イタリックか否か</param>
    /// <param name="isBold">ボールドか否か</param>
    /// <param name="loc">指定位置</param>
    /// <param name="alignment">アライメント</param>
    /// <param name="sz">限界サイズ</param>
    /// <param name="sizeInPt">ポイントサイズ</param>
    /// <param name="angle">角度</param>
    /// <param name="at">インデックス</param>
    public TextLabel(string text, string typeface, bool isItalic, bool isBold,
        PointF loc, ContentAlignment alignment, SizeF sz, float sizeInPt, float angle, int at)
        : base(at, 1)
    {
        // The size width is passed as the FontSpec's second argument, and the brush starts as
        // Color.Empty. Attach resets both the brush colour and the font from fontName and the
        // current size before each draw.
        this.mData = new TextShape(text, new FontSpec(typeface, sz.Width), new CachedColorBrush(Color.Empty), loc, alignment, sz, angle, sizeInPt);
        // fontName is held outside the model because Attach, Import, Bind, CopyTo and the
        // serialisers read it directly to rebuild or copy the font.
        this.fontName = typeface;
        // Italic and bold live only in mRuntimeFlag, not in the TextShape; for example italic true
        // and bold false leaves the flag at 0x01.
        this.SetItalic(isItalic);
        this.SetBold(isBold);
    }
    #endregion

    #region メソッド
    /// <summary>
    /// 有効か否か
    /// </summary>
    /// <returns>有効か否か</returns>
    public override bool IsActive()
    {
        // A label whose model has been released (mData null) reports inactive instead of throwing.
        if (this.mData == null)
        {
            return false;
        }
        // The explicit ISelectable cast routes the call to the model's interface implementation.
        return ((ISelectable)this.mData).IsActive();
    }

    /// <summary>
    /// 選択状態の設定
    /// </summary>
    /// <param name="enabled">選択状態</param>
    public override void SetLocked(bool enabled)
    {
        if (this.mData == null)
        {
            return;
        }
        // Locked labels are skipped by HitTest, Intersects and IsInside, which all consult
        // IsLocked.
        this.mData.SetLocked(enabled);
    }

    /// <summary>
    /// 選択されているか否か
    /// </summary>
    /// <returns>選択されているか否か</returns>
    public override bool IsLocked()
    {
        // With no model this returns false, so a released label never counts as locked.
        return this.mData == null ? false : ((ISelectable)this.mData).IsLocked();
    }

    /// <summary>
    /// 表示/非表示の設定
    /// </summary>
    /// <param name="enabled">表示するか否か</param>
    public override void SetVisible(bool enabled)
    {
        // With no model, the visibility request is ignored.
        if (this.mData == null)
        {
            return;
        }
        ((ISelectable)this.mData).SetVisible(enabled);
    }

    /// <summary>
    /// 表示文に変換
    /// </summary>
    /// <returns>文字列</returns>
    public override String ToString()
    {
        if (this.mData == null)
        {
            // A separate resource string is returned when there is no model, so ToString never
            // touches mData.text on a released label.
            return StringResourceLoader.LookupString(-622458281);
        }

        // The looked-up resource string is the format, and the model's text is its only argument.
        return string.Format(
            StringResourceLoader.LookupString(-622445723),
            this.mData.text
        );
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// 文字列の取得
    /// </summary>
    public string GetText()
    {
        if (this.mData == null)
        {
            // Null here means "no model", which is distinct from an empty text.
            return null;
        }
        return this.mData.text;
    }

    /// <summary>
    /// 文字列の設定
    /// </summary>
    public void SetText(string value)
    {
        if (this.mData == null)
        {
            // Every setter creates a default TextShape(true) when the model is missing, so a value
            // can still be stored after release.
            this.mData = new TextShape(true);
        }
        this.mData.text = value;
    }

    /// <summary>
    /// 文字座標の取得
    /// </summary>
    public PointF GetLocation()
    {
        if (this.mData == null)
        {
            // Returns (0,0) when there is no model.
            return new PointF();
        }
        else
        {
            return this.mData.GetPosition();
        }
    }

    /// <summary>
    /// 文字座標の設定
    /// </summary>
    public void SetLocation(PointF value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetPosition(value);
    }

    /// <summary>
    /// 表示アラインメントの取得
    /// </summary>
    public ContentAlignment GetAlignment()
    {
        if (this.mData == null)
        {
            // ContentAlignment has no member with value 0. The switches in TryGetLocation and
            // Import therefore treat this default as left-aligned with no vertical shift.
            return (ContentAlignment)0;
        }
        else
        {
            return this.mData.textAlignment;
        }
    }

    /// <summary>
    /// 表示アラインメントの設定
    /// </summary>
    public void SetAlignment(ContentAlignment value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.textAlignment = value;
    }

    /// <summary>
    /// フォントサイズ [pt] の取得
    /// </summary>
    public float GetBorderWidth()
    {
        if (this.mData == null)
        {
            return 0.0f;
        }
        else
        {
            // This is the model's spacing value. The constructor receives it as sizeInPt, and the
            // serialisers store it under the point-size key.
            return this.mData.GetSpacing();
        }
    }

    /// <summary>
    /// フォントサイズ [pt] の設定
    /// </summary>
    public void SetBorderWidth(float value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Writes the same model slot that GetBorderWidth reads and that Import copies into
        // jt.Left.
        this.mData.SetSpacing(value);
    }

    /// <summary>
    /// 文字列表示エリアのサイズ [mm] の取得
    /// </summary>
    public SizeF GetSize()
    {
        if (this.mData == null)
        {
            return new SizeF();
        }
        else
        {
            // Non-draft area size. Attach uses it outside editing, and Import always uses it.
            return this.mData.GetSize();
        }
    }

    /// <summary>
    /// 文字列表示エリアのサイズ [mm] の設定
    /// </summary>
    public void SetSize(SizeF value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetSize(value);
    }

    /// <summary>
    /// 角度 [deg] の取得
    /// </summary>
    public float GetRotation()
    {
        if (this.mData == null)
        {
            return 0.0f;
        }
        else
        {
            // Degrees; Import converts this to radians for its rotation.
            return this.mData.GetAngle();
        }
    }

    /// <summary>
    /// 角度 [deg] の設定
    /// </summary>
    public void SetRotation(float value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Stored in degrees, as read back by GetRotation.
        this.mData.SetAngle(value);
    }

    /// <summary>
    /// 下書き位置の取得
    /// </summary>
    public PointF GetOffset()
    {
        if (this.mData == null)
        {
            // Unlike the non-draft getters, the draft getters allocate a default model when none
            // exists, so reading one on a released label brings a model back.
            this.mData = new TextShape(true);
        }
        // Returns the model's draft position, separate from GetLocation.
        return this.mData.GetDraftPosition();
    }

    /// <summary>
    /// 下書き位置の設定
    /// </summary>
    public void SetOffset(PointF value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetDraftPosition(value);
    }

    /// <summary>
    /// 下書きのフォントサイズの取得
    /// </summary>
    public float GetPadding()
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Draft counterpart of GetBorderWidth, read from the model's draft spacing.
        return this.mData.GetDraftSpacing();
    }

    /// <summary>
    /// 下書きのフォントサイズの設定
    /// </summary>
    public void SetPadding(float value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetDraftSpacing(value);
    }

    /// <summary>
    /// 下書きの文字列表示エリアのサイズ [mm] の取得
    /// </summary>
    public SizeF GetInnerSize()
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Attach uses this draft size while editing, except in the AutoGasMetalArcWelding mode
        // outside Primitive projection.
        return this.mData.GetDraftSize();
    }

    /// <summary>
    /// 下書きの文字列表示エリアのサイズ [mm] の設定
    /// </summary>
    public void SetInnerSize(SizeF value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetDraftSize(value);
    }

    /// <summary>
    /// 下書きの角度の取得
    /// </summary>
    public float GetSpacing()
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Returns the model's draft angle, whereas GetBorderWidth returns the non-draft spacing.
        return this.mData.GetDraftAngle();
    }

    /// <summary>
    /// 下書きの角度の設定
    /// </summary>
    public void SetSpacing(float value)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // Writes the model's draft angle, the value GetSpacing returns.
        this.mData.SetDraftAngle(value);
    }

    /// <summary>
    /// 有効状態の設定
    /// </summary>
    /// <param name="enabled">有効か否か</param>
    protected override void OnEditingChanged(bool enabled)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // The model's editing flag is set before the base handler runs.
        this.mData.SetEditing(enabled);
        base.OnEditingChanged(enabled);
    }

    /// <summary>
    /// データ アクセスの取得
    /// </summary>
    /// <returns>データ アクセス</returns>
    public override Bounds2 GetEditMode()
    {
        // The mode is held by the base class; TextLabel adds nothing to it.
        return base.GetEditMode();
    }

    /// <summary>
    /// データ アクセスの設定
    /// </summary>
    /// <param name="functor">データ アクセス</param>
    public override void SetMode(Bounds2 functor)
    {
        // The base stores the mode first, so GetEditMode (read by Attach) and the model hold the
        // same value.
        base.SetMode(functor);

        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        this.mData.SetMode(functor);
    }

    /// <summary>
    /// イタリック表示するか否か
    /// </summary>
    public bool IsItalic()
    {
        // Bit 0 is italic, bit 1 is bold; other bits are not used in this class.
        return (this.mRuntimeFlag & 0x01) != 0; // 0000 0001
    }

    /// <summary>
    /// イタリック表示の設定
    /// </summary>
    public void SetItalic(bool value)
    {
        if (value)
        {
            this.mRuntimeFlag |= 0x01; // 0000 0001
        }
        else
        {
            // Clears only bit 0. For example 0x03 & 0xFE = 0x02, which keeps bold.
            this.mRuntimeFlag &= 0xFE; // 1111 1110
        }
    }

    /// <summary>
    /// ボールド表示するか否か
    /// </summary>
    public bool IsBold()
    {
        // Bit 1 holds bold. For example 0x02 or 0x03 gives true.
        return (this.mRuntimeFlag & 0x02) != 0; // 0000 0010
    }

    /// <summary>
    /// ボールド表示の設定
    /// </summary>
    public void SetBold(bool value)
    {
        if (value)
        {
            this.mRuntimeFlag |= 0x02; // 0000 0010
        }
        else
        {
            // Clears only bit 1. For example 0x03 & 0xFD = 0x01, which keeps italic.
            this.mRuntimeFlag &= 0xFD; // 1111 1101
        }
    }
    #endregion

    #region 解放
    /// <summary>
    /// 文字オブジェクトの解放
    /// </summary>
    protected override void ReleaseResources()
    {
        // Base resources are released before the model. Afterwards mData is null, so getters
        // return defaults and setters recreate a model.
        base.ReleaseResources();

        if (this.mData != null)
        {
            ((ISelectable)this.mData).Release();
            this.mData = null;
        }
    }
    #endregion

    #region メタデータを取得
    /// <summary>
    /// 種類を取得
    /// </summary>
    /// <returns>種類</returns>
    public override ShapeKind GetKind()
    {
        return ShapeKind.Text;
    }

    /// <summary>
    /// 表示モードを取得
    /// </summary>
    /// <returns>表示モード</returns>
    public HandleMode GetFontStyleSource()
    {
        if (this.mData == null)
        {
            // Falls back to HandleMode.Normal when there is no model.
            return HandleMode.Normal;
        }
        return this.mData.renderMode;
    }
    #endregion

    #region メタデータを設定
    /// <summary>
    /// 表示モードを設定
    /// </summary>
    /// <param name="tp">表示モード</param>
    public void SetFontStyleSource(HandleMode tp)
    {
        if (this.mData == null)
        {
            this.mData = new TextShape(true);
        }
        // The render mode is stored only in the model. Clone and CopyTo do not carry it over, and
        // neither do the serialisers.
        this.mData.renderMode = tp;
    }
    #endregion

    #region 【メタデータ投影】描画
    /// <summary>
    /// 描画
    /// </summary>
    /// <param name="dc">デバイス コンテキスト</param>
    /// <param name="aPair">ペア</param>
    /// <param name="projection">画面投影状態</param>
    /// <param name="offsetMm">オフセット [mm]</param>
    public override void Attach(Canvas dc, IRefreshable aPair, DrawMode2 projection, Vector2 offsetMm)
    {
        // Hidden or released labels draw nothing and skip the style lookup entirely.
        if (!((ISelectable)this).IsVisible() || this.mData == null)
        {
            return;
        }

        StyleConfig Valuator = aPair.Style;
        StyleConfig.CellStyle2 Style;
        // An out-of-range FirstIndex falls back to the first cell style. For example index 5 with
        // three styles uses CellStyles[0], and so does index -1.
        Style =
            (0 <= this.FirstIndex() && this.FirstIndex() < Valuator.CellStyles.Count) ? Valuator.CellStyles[this.FirstIndex()] :
            Valuator.CellStyles[0];

        CachedColorBrush pen = this.mData.GetFillStyle();
        // Template and true projection draw in the stroke colour, the opaque variants draw in a
        // grey, and every other mode draws in the fill colour.
        if (projection == DrawMode2.TrueProjection || projection == DrawMode2.Template)
        {
            pen.SetColor(Style.StrokeColor);
        }
        else if (projection == DrawMode2.TrueProjectionOpac || projection == DrawMode2.TemplateOpac)
        {
            // Weight is used as an equal R, G and B level and must lie in 0–255 for
            // Color.FromArgb. For example a Weight of 128 gives (128,128,128).
            pen.SetColor(Color.FromArgb((int)Style.Weight, (int)Style.Weight, (int)Style.Weight));
        }
        else
        {
            pen.SetColor(Style.FillColor);
        }

        SizeF sizeMm;
        // While editing, the draft size is used unless the edit mode is AutoGasMetalArcWelding
        // with a non-Primitive projection; outside editing, the normal size is always used.
        if (((ISelectable)this).IsEditing())
        {
            if (this.GetEditMode() != Bounds2.AutoGasMetalArcWelding ||
                projection == DrawMode2.Primitive)
            {
                sizeMm = this.GetInnerSize();
            }
            else
            {
                sizeMm = this.GetSize();
            }
        }
        else
        {
            sizeMm = this.GetSize();
        }

        FontSpec fmt = this.mData.GetFont();

        // The font is reassigned on every draw, so changes to fontName or the size show up on the
        // next Attach without rebuilding the model.
        fmt.Assign(this.fontName, sizeMm.Width);
        // The two bits map onto the four FontStyle combinations: neither gives Regular, and both
        // gives Bold | Italic.
        if (this.IsItalic())
        {
            if (this.IsBold())
            {
                fmt.Style = FontStyle.Bold | FontStyle.Italic;
            }
            else
            {
                fmt.Style = FontStyle.Italic;
            }
        }
        else if (this.IsBold())
        {
            fmt.Style = FontStyle.Bold;
        }
        else
        {
            fmt.Style = FontStyle.Regular;
        }

        // The model draws with the brush colour and font set just above; the order matters because
        // it reads them from its own fill style and font.
        this.mData.Attach(dc, aPair, projection, offsetMm);
    }
    #endregion

    #region 【メタデータ投影】押下判定
    /// <summary>
    /// 押下判定
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="aPair">自分・ペア</param>
    /// <param name="pick">ピック位置 [pixel]</param>
    /// <param name="scroll">スクロール中の座標基点 [mm]</param>
    /// <param name="zoom">ズーム</param>
    /// <returns></returns>
    public override bool HitTest(Graphics g, IRefreshable aPair, Point pick, PointF scroll, float zoom)
    {
        // Hidden, locked or released labels are never hit, so they cannot be picked with the
        // mouse.
        if (!((ISelectable)this).IsVisible() || this.IsLocked() || this.mData == null)
        {
            return false;
        }
        return this.mData.HitTest(g, aPair, pick, scroll, zoom);
    }

    /// <summary>
    /// 押下判定
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="aPair">自分・ペア</param>
    /// <param name="pickM">左上 [mm]</param>
    /// <param name="pickP">右下 [mm]</param>
    /// <param name="scroll">スクロール位置 [mm]</param>
    /// <param name="pickOriginM">ピック左上位置 [mm]</param>
    /// <param name="pickEndM">ピック右下位置 [mm]</param>
    /// <param name="scrollOrigin">スクロール位置 [mm]</param>
    /// <returns></returns>
    public override bool Intersects(Graphics g, IRefreshable aPair, Vector2 pickM, Vector2 pickP, PointF scroll, Vector2 pickOriginM, Vector2 pickEndM, PointF scrollOrigin)
    {
        // This uses the same exclusions as HitTest, so rubber-band selection skips hidden, locked
        // or released labels.
        if (!((ISelectable)this).IsVisible() || this.IsLocked() || this.mData == null)
        {
            return false;
        }
        return this.mData.Intersects(g, aPair, pickM, pickP, scroll, pickOriginM, pickEndM, scrollOrigin);
    }
    #endregion

    #region 【メタデータ投影】包括判定
    /// <summary>
    /// 包括判定
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="pairType">ペア</param>
    /// <param name="pickP">範囲 [pixel]</param>
    /// <param name="pickM">範囲 [mm]</param>
    /// <returns></returns>
    public override bool IsInside(Graphics g, IRefreshable pairType, Rectangle pickP, RectangleF pickM)
    {
        // This uses the same exclusions as HitTest. Only visible, unlocked labels that have a
        // model can be enclosed.
        if (!((ISelectable)this).IsVisible() || this.IsLocked() || this.mData == null)
        {
            return false;
        }
        return this.mData.IsInside(g, pairType, pickP, pickM);
    }
    #endregion

    #region 【メタデータ投影】バウンディング（描画範囲 [mm]）の取得
    /// <summary>
    /// バウンディング（描画範囲 [mm]）の取得
    /// </summary>
    /// <param name="g">グラフィックス</param>
    /// <param name="aPair">ペア</param>
    /// <param name="sMin">バウンディング（描画範囲 [mm]） 始点</param>
    /// <param name="sMax">バウンディング（描画範囲 [mm]） 終点</param>
    public override void Drag(Graphics g, IRefreshable aPair, ref PointF sMin, ref PointF sMax)
    {
        // With no model, sMin and sMax are left exactly as passed in.
        if (this.mData == null)
        {
            return;
        }
        this.mData.Drag(g, aPair, ref sMin, ref sMax);
    }
    #endregion

    #region メタデータ クローン
    /// <summary>
    /// 自分：メタデータ クローン
    /// </summary>
    /// <returns>メタデータ</returns>
    public override IShape Clone()
    {
        if (this.mData == null)
        {
            // A released label clones to null, so callers must handle a null IShape.
            return null;
        }

        string text = this.mData.text;
        // A fresh model is built through the constructor from the non-draft values and the style
        // bits. Draft values and render mode start at the TextShape defaults.
        return new TextLabel(text, this.fontName, this.IsItalic(), this.IsBold(), this.GetLocation(), this.GetAlignment(), this.GetSize(), this.GetBorderWidth(), this.GetRotation(), this.FirstIndex());
    }
    #endregion

    #region 【自分タプル】複写
    /// <summary>
    /// 自分の文字設定を相手へ複写する
    /// </summary>
    /// <param name="bbd">複写先</param>
    /// <returns>複写したか否か</returns>
    public override bool CopyTo(IShape bbd)
    {
        // Base state must copy first; a failure there, or a target that is not a TextLabel,
        // returns false and leaves the text settings alone.
        if (!base.CopyTo(bbd))
        {
            return false;
        }

        TextLabel moji = bbd as TextLabel;

        if (moji == null)
        {
            return false;
        }

        // 自分の文字オブジェクトがヌルなら相手の文字オブジェクトを解放する
        if (this.mData == null)
        {
            // The source's null state is mirrored onto the target: its model is released, and the
            // method still returns true.
            if (moji.mData != null)
            {
                ((ISelectable)moji.mData).Release();
                moji.mData = null;
            }
            return true;
        }

        if (moji.mData == null)
        {
            SizeF sz = this.GetSize();
            // The argument order matches the constructor, with rotation before the point value.
            moji.mData = new TextShape(this.GetText(), new FontSpec(this.fontName, sz.Width), new CachedColorBrush(Color.Empty), this.GetLocation(), this.GetAlignment(), this.GetSize(), this.GetRotation(), this.GetBorderWidth());
        }
        else
        {
            // An existing target model is updated in place through the public setters, so its
            // draft values and render mode stay as they were.
            moji.SetText(this.GetText());
            moji.SetLocation(this.GetLocation());
            moji.SetAlignment(this.GetAlignment());
            moji.SetSize(this.GetSize());
            moji.SetRotation(this.GetRotation());
            moji.SetBorderWidth(this.GetBorderWidth());
        }

        // Font name and style bits are copied in both branches because they live outside the
        // model.
        moji.fontName = this.fontName;
        moji.SetItalic(this.IsItalic());
        moji.SetBold(this.IsBold());
        return true;
    }
    #endregion

    /// <summary>
    /// 文字座標を取得し、左寄せ・中央寄せか否かを返す
    /// </summary>
    /// <param name="location">文字座標</param>
    /// <returns>右寄せ、または文字オブジェクトが無い場合は false</returns>
    public bool TryGetLocation(out PointF location)
    {
        if (this.mData == null)
        {
            // With no model, location becomes (0,0) and the result is false.
            location = default(PointF);
            return false;
        }

        location = this.GetLocation();
        // For right-aligned labels the location is still filled in, but the result is false. Left,
        // centre and the undefined value 0 return true.
        switch (this.GetAlignment())
        {
            case ContentAlignment.TopRight:
            case ContentAlignment.MiddleRight:
            case ContentAlignment.BottomRight:
                return false;
        }
        return true;
    }

    /// <summary>
    /// 文字設定をバリュエータへ書き出す
    /// </summary>
    /// <param name="aPair">ペア</param>
    public override void Bind(IRefreshable aPair)
    {
        // Writes the label's settings into Project fields: the size goes to CellSize, the font
        // name to CellLabel, italic to ShowCellBorders, bold to ShowCellNumbers, the point value
        // to CellSpacingY and the index to CellCount.
        aPair.Project.CellSize = this.GetSize();
        aPair.Project.CellLabel = this.fontName;
        aPair.Project.ShowCellBorders = this.IsItalic();
        aPair.Project.ShowCellNumbers = this.IsBold();
        aPair.Project.CellSpacingY = this.GetBorderWidth();
        aPair.Project.CellCount = this.FirstIndex();
    }

    /// <summary>
    /// 移動・変形中の描画
    /// </summary>
    public override void Render(Graphics g, IRefreshable aPair, PointF origin, TransformMatrix matrix, EditorHost.MoveMode mode, float zoom, PointF scroll)
    {
        // The base draws first, then the model draws its shadowed preview with the final flag
        // false.
        base.Render(g, aPair, origin, matrix, mode, zoom, scroll);

        if (this.mData != null)
        {
            this.mData.RenderWithShadow(g, aPair, origin, matrix, mode, zoom, scroll, false);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void CommitEdit()
    {
        // After the base commit, the model commits its own pending edit state when it exists.
        base.CommitEdit();

        if (this.mData != null)
        {
            ((ISelectable)this.mData).Commit();
        }
    }

    /// <summary>
    /// 文字列の配置
    /// </summary>
    public void DrawText(Graphics g, IRefreshable aPair, ContentAlignment alignment, bool enabled)
    {
        if (this.mData == null)
        {
            return;
        }
        // Placement is left entirely to the model; a released label does nothing.
        this.mData.PlaceText(g, aPair, alignment, enabled);
    }

    #region 【XML からの読込】解析
    /// <summary>
    /// XML から読込
    /// </summary>
    /// <param name="buf">読込ノード</param>
    /// <param name="valuator">バリュエータ</param>
    /// <param name="dic">列挙索引変数</param>
    /// <returns>読込失敗は false, それ以外は true</returns>
    public override bool LoadXml(System.Xml.XmlNode buf, StyleConfig valuator, Dictionary<int, string> dic)
    {
        // The base attributes must parse first; if they fail, no label attributes are read and the
        // model stays as it was.
        if (!base.LoadXml(buf, valuator, dic))
        {
            return false;
        }

        // Attribute names come from string resources and are the same keys SaveXml writes, so load
        // and save must use them in step.
        string text = XmlAttributeParser.GetTrimmedValue(buf.Attributes[StringResourceLoader.LookupString(-622445702)], false);
        string typeface = XmlAttributeParser.GetTrimmedValue(buf.Attributes[StringResourceLoader.LookupString(-622459566)], false);
        bool isItalic = XmlAttributeParser.GetBool(buf.Attributes[StringResourceLoader.LookupString(-622457204)]);
        bool isBold = XmlAttributeParser.GetBool(buf.Attributes[StringResourceLoader.LookupString(-622457191)]);
        PointF location = XmlAttributeParser.GetPointF(buf.Attributes[StringResourceLoader.LookupString(-622453871)]);
        // Alignment is stored as its integer enum value.
        ContentAlignment alignment = (ContentAlignment)XmlAttributeParser.GetInt(buf.Attributes[StringResourceLoader.LookupString(-622445751)]);
        XmlAttributeParser.GetFloatPair(buf.Attributes[StringResourceLoader.LookupString(-622445739)]);
        SizeF sz = XmlAttributeParser.GetSizeF(buf.Attributes[StringResourceLoader.LookupString(-622458473)]);
        // The point value and angle are read as decimals and narrowed to float.
        float sizeInPt = (float)XmlAttributeParser.GetDecimal(buf.Attributes[StringResourceLoader.LookupString(-622459474)]);
        float angle = (float)XmlAttributeParser.GetDecimal(buf.Attributes[StringResourceLoader.LookupString(-622459485)]);

        // コンストラクター代わり
        this.mData = new TextShape(text, new FontSpec(typeface, sz.Width), new CachedColorBrush(Color.Empty), location, alignment, sz, angle, sizeInPt);
        // Italic and bold are restored after the new model exists, which mirrors the constructor.
        this.fontName = typeface;
        this.SetItalic(isItalic);
        this.SetBold(isBold);
        // Once the base load succeeds, this always returns true; the attribute readers' results
        // are not checked.
        return true;
    }
    #endregion

    #region 【XML・バイナリへの書込】解析
    /// <summary>
    /// XML へ書込
    /// </summary>
    /// <param name="buf">書込ノード</param>
    /// <param name="valuator">バリュエータ</param>
    /// <param name="dic">列挙索引変数</param>
    /// <returns>書込失敗は false,それ以外は true</returns>
    public override bool SaveXml(System.Xml.XmlNode buf, StyleConfig valuator, Dictionary<int, string> dic)
    {
        // Without a model nothing is written, not even the base attributes, and false is returned.
        if (this.mData == null)
        {
            return false;
        }

        if (!base.SaveXml(buf, valuator, dic))
        {
            return false;
        }

        System.Xml.XmlDocument doc = buf.OwnerDocument;

        // Keys and order match LoadXml; italic and bold are written as booleans.
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622445702), this.mData.text);
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622459566), this.fontName);
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622457204), this.IsItalic());
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622457191), this.IsBold());
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622453871), this.GetLocation());
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622445751), (int)this.GetAlignment());
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622458473), this.GetSize());
        // The point value and rotation are widened to decimal, matching LoadXml's GetDecimal.
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622459474), (decimal)this.GetBorderWidth());
        XmlAttributeWriter2.AppendAttribute(doc, buf.Attributes, StringResourceLoader.LookupString(-622459485), (decimal)this.GetRotation());

        return true;
    }

    /// <summary>
    /// バイナリ データから読込
    /// </summary>
    /// <param name="stream">Stream</param>
    /// <param name="valuator">Valuator</param>
    /// <param name="format">保存形式</param>
    /// <param name="scale">1mm あたりの物理画素数など</param>
    /// <param name="version">バージョン</param>
    /// <returns>読込失敗は false,それ以外は true</returns>
    public override bool ReadBinary(Stream stream, StyleConfig valuator, ExportFormat format, float scale, int version)
    {
        // The base record must read successfully before the label fields, or the stream position
        // would be wrong for them.
        if (!base.ReadBinary(stream, valuator, format, scale, version))
        {
            return false;
        }

        // These defaults remain for every field after the first failed read.
        string text = string.Empty;
        string typeface = string.Empty;
        bool isItalic = false;
        bool isBold = false;
        PointF location = new PointF();
        SizeF sz = new SizeF();
        float sizeInPt = 0;
        float angle = 0;
        int n = 0;

        // The && chain stops reading at the first failure, so the later fields are never read from
        // the stream and keep their defaults.
        bool result = ItemSequence.Read(stream, out text);
        result = result && ItemSequence.Read(stream, out typeface);
        result = result && ItemSequence.Read(stream, out isItalic);
        result = result && ItemSequence.Read(stream, out isBold);
        result = result && ItemSequence.Read(stream, out location);
        ContentAlignment alignment;
        // The cast runs even if the read was skipped. In that case n stays 0, which gives the
        // undefined alignment 0.
        result = result && ItemSequence.Read(stream, out n); alignment = (ContentAlignment)n;
        result = result && ItemSequence.Read(stream, out sz);
        result = result && ItemSequence.Read(stream, out sizeInPt);
        result = result && ItemSequence.Read(stream, out angle);

        // Without the SavePointSize flag, only the location is multiplied by scale. For example
        // (10,20) with scale 2 becomes (20,40), while the size, point value and angle are used as
        // stored.
        if ((format & ExportFormat.SavePointSize) == 0)
        {
            location.X *= scale;
            location.Y *= scale;
        }

        // コンストラクター代わり
        this.mData = new TextShape(text, new FontSpec(typeface, sz.Width), new CachedColorBrush(Color.Empty), location, alignment, sz, angle, sizeInPt);
        this.fontName = typeface;
        this.SetItalic(isItalic);
        this.SetBold(isBold);
        // A model is built even when a read failed, so a truncated record yields a label with
        // default fields and a false result.
        return result;
    }

    /// <summary>
    /// バイナリ データへ書込
    /// </summary>
    /// <param name="stream">Stream</param>
    /// <param name="valuator">Valuator</param>
    /// <param name="format">保存形式</param>
    /// <param name="origin">座標系の始点</param>
    /// <param name="scale">1mm あたりの物理画素数など</param>
    /// <returns>書込失敗は false,それ以外は true</returns>
    public override bool WriteBinary(Stream stream, StyleConfig valuator, ExportFormat format, PointF origin, float scale)
    {
        // Without a model, nothing is written and false is returned before the base record, so the
        // stream is left untouched.
        if (this.mData == null)
        {
            return false;
        }

        if (!base.WriteBinary(stream, valuator, format, origin, scale))
        {
            return false;
        }

        // The field order must match ReadBinary exactly: text, font, italic, bold, location,
        // alignment, size, point value, rotation.
        ItemSequence.Write(stream, this.mData.text);
        ItemSequence.Write(stream, this.fontName);
        ItemSequence.Write(stream, this.IsItalic());
        ItemSequence.Write(stream, this.IsBold());

        PointF point = this.GetLocation();
        // Without SavePointSize, the location is made relative to origin and divided by scale. For
        // example (30,50) with origin (10,10) and scale 2 is written as (10,20).
        if ((format & ExportFormat.SavePointSize) == 0)
        {
            point.X -= origin.X;
            point.Y -= origin.Y;
            point.X /= scale;
            point.Y /= scale;
        }

        ItemSequence.Write(stream, point);
        ItemSequence.Write(stream, (int)this.GetAlignment());
        // The size, point value and rotation are written unscaled, just as ReadBinary reads them.
        ItemSequence.Write(stream, this.GetSize());
        ItemSequence.Write(stream, this.GetBorderWidth());
        ItemSequence.Write(stream, this.GetRotation());
        return true;
    }
    #endregion

    /// <summary>
    /// データ モデルへテキスト レコードを出力
    /// </summary>
    /// <param name="mgp">出力先データ モデル</param>
    /// <param name="at">グラフィックス</param>
    /// <param name="valuator">バリュエータ</param>
    /// <param name="offsetMm">座標系の始点</param>
    /// <param name="scale">拡大率</param>
    /// <returns>出力に成功した場合は true,それ以外は false</returns>
    public override bool Import(DataModel mgp, Graphics at, StyleConfig valuator, PointF offsetMm, float scale)
    {
        // Without a model, no record is added and false is returned.
        if (this.mData == null)
        {
            return false;
        }

        ExtendedRecord jt = new ExtendedRecord();
        // Defaults are reset before any field is filled, so fields not set below keep the record's
        // defaults.
        jt.ResetDefaults();
        jt.Caption = this.GetText();
        jt.Label = this.fontName;

        StyleConfig.CellStyle2 Style = this.ResolveFirstItem(valuator);
        // The cell style's Level is narrowed to ushort for the line width.
        jt.LineWidth = (ushort)Style.Level;

        SizeF sizeMm = this.GetSize();
        FontSpec fmt = this.mData.GetFont();

        // The font is rebuilt as Attach does it, but always from the non-draft size, even while
        // editing.
        fmt.Assign(this.fontName, sizeMm.Width);
        // The style bits are encoded into Count: italic 10000, bold 20000, both 30000, and none 0.
        if (this.IsItalic())
        {
            if (this.IsBold())
            {
                jt.Count = 30000;
                fmt.Style = FontStyle.Bold | FontStyle.Italic;
            }
            else
            {
                jt.Count = 10000;
                fmt.Style = FontStyle.Italic;
            }
        }
        else if (this.IsBold())
        { 
            jt.Count = 20000;
            fmt.Style = FontStyle.Bold;
        }
        else
        { 
            jt.Count = 0;
            fmt.Style = FontStyle.Regular;
        }

        // The text is measured with the rebuilt font inside the label area. The result is used
        // unscaled as the record's extent in the scaled coordinates below.
        SizeF size = Canvas.MeasureText(at, this.GetText(), fmt, this.GetSize().Width, this.GetSize().Height, this.GetBorderWidth());

        PointF loc = this.GetLocation();
        double x, y;
        {
            // The anchor is shifted by offsetMm and divided by scale. For example loc (50,20),
            // offset (10,0) and scale 2 give x=20 and y=10.
            x = (loc.X - offsetMm.X) / scale;
            y = (loc.Y - offsetMm.Y) / scale;
        }
        jt.X = x;
        jt.Y = y;

        // Right alignment moves the start left by the full width and centre by half; left and 0 do
        // not move it. For example centre with width 8 takes X from 20 to 16.
        switch (this.GetAlignment())
        {
            case ContentAlignment.TopRight:
            case ContentAlignment.MiddleRight:
            case ContentAlignment.BottomRight:
                jt.X -= size.Width;
                break;
            case ContentAlignment.TopCenter:
            case ContentAlignment.MiddleCenter:
            case ContentAlignment.BottomCenter:
                jt.X -= size.Width / 2.0f;
                break;
        }

        // Top alignment lowers Y by the full height and middle by half; bottom and 0 leave it. For
        // example middle with height 4 takes Y from 10 to 8.
        switch (this.GetAlignment())
        {
            case ContentAlignment.TopLeft:
            case ContentAlignment.TopCenter:
            case ContentAlignment.TopRight:
                jt.Y -= size.Height;
                break;
            case ContentAlignment.MiddleLeft:
            case ContentAlignment.MiddleCenter:
            case ContentAlignment.MiddleRight:
                jt.Y -= size.Height / 2.0f;
                break;
        }

        // The second point is the far end of the baseline at the same Y, so in the example Z=24
        // and Width=8.
        jt.Z = jt.X + size.Width;
        jt.Width = jt.Y;

        // Right carries the rotation in degrees, even when it is zero.
        jt.Right = GetRotation();
        // Both points are rotated about the anchor (x,y) by the label angle; with no rotation they
        // stay axis-aligned.
        if (GetRotation() != 0.0f)
        {
            // The angle is converted from degrees to radians.
            double r = GetRotation() * Math.PI / 180.0f;
            // A point that coincides with the anchor is skipped, since rotating it would leave it
            // where it is.
            if (jt.X != x || jt.Y != y) {
                double p = jt.X - x;
                double q = jt.Y - y;
                // The offset is rotated through polar form. For example (16,8) about (20,10) by
                // 90° has offset (-4,-2), which becomes (2,-4), so the point moves to (22,6).
                double rx = Math.Atan2(q, p) + r;
                double L = Math.Sqrt(p * p + q * q);
                jt.X = L * Math.Cos(rx) + x;
                jt.Y = L * Math.Sin(rx) + y;
            }
            // The second point is rotated about the same anchor, so both ends stay on one rotated
            // baseline.
            if (jt.Z != x || jt.Width != y)
            {
                double p = jt.Z - x;
                double q = jt.Width - y;
                double rx = Math.Atan2(q, p) + r;
                double L = Math.Sqrt(p * p + q * q);
                jt.Z = L * Math.Cos(rx) + x;
                jt.Width = L * Math.Sin(rx) + y;
            }
        }

        // Top and Bottom carry the area width and height in mm, and Left carries the point value,
        // all unscaled.
        jt.Top = sizeMm.Width;
        jt.Bottom = sizeMm.Height;
        jt.Left = this.GetBorderWidth();

        // The record is appended to the model's object store, and each call adds one more record.
        mgp.objectStore.Add(jt);
        return true;
    }
}
