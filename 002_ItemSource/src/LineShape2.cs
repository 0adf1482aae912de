/*
 * Wraps a single LineShape as a drawable, selectable item that carries two style indices through
 * its IndexPair base. Most state and geometry calls are passed on to the wrapped line held in hdu.
 * When hdu is null, the plain readers return a fixed default, while the setters and the
 * control-point readers first create an empty line so the call has something to act on. Attach
 * builds the pen from the style entries picked by the two indices, then hands drawing to the line.
 * Of the line's own data, only its start and end points travel through XML, binary, clone, copy
 * and export.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

// ==========================================================================
// @brief	任意の場所への線分専用クラス.
internal sealed class LineShape2 : IndexPair, IHitTarget
{
    // @brief クラスメンバ
    // ==========================================================================
    // 線分データ
    private LineShape hdu;

    // @brief コンストラクタ
    // ==========================================================================
    public LineShape2(System.Drawing.PointF up, System.Drawing.PointF un, int petIndex, int bodyIndex)
        : base(petIndex, bodyIndex)
    {
        // Starts with a pen of Color.Empty; Attach sets the colour and width from the layer styles
        // each time it draws.
        hdu = new LineShape(new PenSpec(System.Drawing.Color.Empty), up, un);
    }

    // @brief クラスメソッド
    // ==========================================================================
    // プロパティ
    public override bool IsActive()
    {
        // Reports inactive instead of creating a line when none exists; most other plain readers
        // below follow the same pattern.
        if (hdu == null)
        {
            return false;
        }
        return hdu.IsActive();
    }

    public override void SetLocked(bool been)
    {
        // Setters build an empty line through LineShape(true) when none exists, so a value set
        // after release or before loading is kept on that new line.
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }
        hdu.SetLocked(been);
    }

    public override bool IsLocked()
    {
        if (hdu == null)
        {
            return false;
        }
        return hdu.IsLocked();
    }

    public override void SetVisible(bool been)
    {
        // was empty core ...?
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetVisible(been);
    }

    public override string ToString()
    {
        return StringResourceLoader.LookupString(-622458254);
    }

    /// <summary>
    /// Returns (0,0) when there is no line, unlike GetPointLocation, which returns NaN coordinates.
    /// </summary>
    public System.Drawing.PointF StartPoint()
    {
        if (hdu == null)
        {
            return new System.Drawing.PointF();
        }
        return hdu.GetStartPoint();
    }

    public void StartPoint(System.Drawing.PointF up)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetStartPoint(up);
    }

    public System.Drawing.PointF EndPoint()
    {
        if (hdu == null)
        {
            return new System.Drawing.PointF();
        }
        return hdu.GetEndPoint();
    }

    public void EndPoint(System.Drawing.PointF un)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetEndPoint(un);
    }

    /// <summary>
    /// Unlike StartPoint and EndPoint, this reader creates the line when it is missing, so reading
    /// a control point on an empty item leaves a new line behind; ControlPointB and ExtraPoint do
    /// the same.
    /// </summary>
    public System.Drawing.PointF ControlPointA()
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }
        return hdu.GetMovedStart();
    }
    public void ControlPointA(System.Drawing.PointF up)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetMovedStart(up);
    }

    public System.Drawing.PointF ControlPointB()
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }
        return hdu.GetMovedEnd();
    }

    public void ControlPointB(System.Drawing.PointF un)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetMovedEnd(un);
    }

    /// <summary>
    /// The bend point is nullable, so a missing bend passes through both the getter and the setter
    /// as null.
    /// </summary>
    public System.Nullable<System.Drawing.PointF> ExtraPoint()
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }
        return hdu.GetMovedBend();
    }

    public void ExtraPoint(System.Nullable<System.Drawing.PointF> up)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }
        hdu.SetMovedBend(up);
    }

    protected override void OnEditingChanged(bool been)
    {
        // was core empty ...?
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetEditing(been);
        base.OnEditingChanged(been);
    }

    public override Bounds2 GetEditMode()
    {
        return base.GetEditMode();
    }

    /// <summary>
    /// Here the base records the mode before the line does, the reverse of the order in
    /// OnEditingChanged.
    /// </summary>
    public override void SetMode(Bounds2 obrr)
    {
        base.SetMode(obrr);

        // was core empty ...?
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetMode(obrr);
    }

    public System.Drawing.PointF GetPointLocation(int parameter)
    {
        if (hdu == null)
        {
            return new System.Drawing.PointF(float.NaN, float.NaN);
        }
        return hdu.GetPointLocation(parameter);
    }

    public bool HasCorner(int parameter)
    {
        if (hdu == null)
        {
            return false;
        }
        return hdu.HasCorner(parameter);
    }

    /// <summary>
    /// Returns -1 when there is no line; otherwise returns the line's edit control id.
    /// </summary>
    public int PointIndex()
    {
        if (hdu == null)
        {
            return -1;
        }
        return hdu.GetEditControlId();
    }

    public void PointIndex(int value)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.SetEditControlId(value);
    }

    /// <summary>
    /// Reads -1 when there is no line; writing creates one.
    /// </summary>
    public int Priority
    {
        get
        {
        if (hdu == null)
        {
            return -1;
        }
        return hdu.Priority;
        }

        set
        {
        // was core empty ...?
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.Priority = value;
        }
    }

    /// <summary>
    /// Clearing hdu after Release makes the plain readers fall back to their defaults, the hit
    /// tests and Attach return early, and the setters build a fresh line.
    /// </summary>
    protected override void ReleaseResources()
    {
        base.ReleaseResources();
        if (hdu != null)
        {
            hdu.Release();
            hdu = null;
        }
    }

    public override ShapeKind GetKind()
    {
        return ShapeKind.Line;
    }

    /// <summary>
    /// The loop either returns on its first pass, when FirstIndex() is below the CellStyles count,
    /// or never returns. An index that is out of range or negative falls back to entry 0, so the
    /// list needs at least one entry. For example, index 3 with 2 styles gives entry 0.
    /// </summary>
    protected StyleConfig.CellStyle2 ResolveStyle(IRefreshable layerStorage)
    {
        for (int i = 0; i <= FirstIndex(); i++)
        {
            if ((FirstIndex()) < layerStorage.Style.CellStyles.Count)
            {
                return layerStorage.Style.CellStyles[(FirstIndex())];
            }
        }
        return layerStorage.Style.CellStyles[0];
    }

    /// <summary>
    /// Same rule over PenStyles, driven by SecondIndex(). For example, index 1 with 4 pen styles
    /// gives entry 1.
    /// </summary>
    protected StyleConfig.PenStyle ResolveFill(IRefreshable layerStorage)
    {
        for (int i = 0; i <= SecondIndex(); i++)
        {
            if ((SecondIndex()) < layerStorage.Style.PenStyles.Count)
            {
                return layerStorage.Style.PenStyles[(SecondIndex())];
            }
        }
        return layerStorage.Style.PenStyles[0];
    }

    /// <summary>
    /// Reports HandleMode.Normal when there is no line.
    /// </summary>
    public HandleMode Anchor()
    {
        if (hdu == null)
        {
            return HandleMode.Normal;
        }
        return hdu.PointMode;
    }

    public void Anchor(HandleMode accuracy)
    {
        if (hdu == null)
        {
            hdu = new LineShape(true);
        }

        hdu.PointMode = accuracy;
    }

    /// <summary>
    /// データを描画する
    /// </summary>
    public override void Attach(Canvas pape, IRefreshable layerStorage, DrawMode2 mode, Vector2 cxtype)
    {
        // Draws only when IsVisible() is true and IsLocked() is false. The hit tests below use
        // the same gate.
        if ((!IsVisible())
                || (IsLocked())
                || (hdu == null))
        {
            return;
        }

        // ペンツールの流用
        StyleConfig.CellStyle2 layer = ResolveStyle(layerStorage);
        PenSpec pentool = hdu.GetPen();
        // Tool previews use StrokeColor with cem(). Printer previews use a gray with Weight in all
        // three channels and cen(). Every other mode uses FillColor with cel(). Weight must lie in
        // 0 to 255 for Color.FromArgb, so a Weight of 128 gives RGB(128,128,128).
        if ((mode == DrawMode2.PreviewTool) || (mode == DrawMode2.SummaryTool))
        {
            // プレビューツールではセットされていないので、個別に設定
            pentool.SetColorAndWidth(layer.StrokeColor, (float)layer.cem());
        }
        else if ((mode == DrawMode2.PreviewPrinter) || (mode == DrawMode2.SummaryPrinter))
        {
            // プレビューツールではセットされていないので、個別に設定
            pentool.SetColorAndWidth(Color.FromArgb((int)layer.Weight, (int)layer.Weight, (int)layer.Weight), (float)layer.cen());
        }
        else
        {
            pentool.SetColorAndWidth(layer.FillColor, (float)layer.cel());
        }

        // ペンのライン実線値がゼロをさしていたら１に矯正
        if (pentool.Width <= 0)
        {
            // This correction runs before the dash loop, which divides each entry by Width, so
            // that division never uses a zero or negative width.
            pentool.Width = 1.0f;
        }
        StyleConfig.PenStyle pet = ResolveFill(layerStorage);
        float[] cso = pet.DashPattern();
        // Each dash entry is scaled by the summary or normal factor, then divided by the pen
        // width, so pattern lengths are given relative to the width. For example, an entry of 4
        // with factor 2 and width 2 gives 4. DashPattern() gives a copy, so the stored pattern stays.
        if (cso != null)
        {
            for (int i = 0; i < cso.Length; i++)
            {
                // Summary modes scale the pattern by ceu(), and all other modes scale it by jdx().
                if ((mode == DrawMode2.SummaryTool) || (mode == DrawMode2.SummaryPrinter))
                {
                    cso[i] *= pet.ceu();
                }
                else
                {
                    cso[i] *= pet.jdx();
                }

                cso[i] /= (pentool.Width);
            }
            pentool.SetDashPattern(cso);
        }

        // ペンのセットのみで、描画処理へ
        hdu.Attach(pape, layerStorage, mode, cxtype);
    }

    public void MeasureHit(Graphics pape, IRefreshable layerStorage, System.Drawing.Point treat, System.Drawing.PointF auth, ref HitInfo shiftStatus)
    {
        if ((!IsVisible()) || (IsLocked()) || (hdu == null))
        {
            return;
        }
        hdu.MeasureHit(pape, layerStorage, treat, auth, ref shiftStatus);
    }

    public override bool HitTest(Graphics pape, IRefreshable layerStorage, System.Drawing.Point tp, System.Drawing.PointF dp, float trim)
    {
        if ((!this.IsVisible()) || (this.IsLocked()) || (hdu == null))
        {
            return false;
        }
        return hdu.HitTest(pape, layerStorage, tp, dp, trim);
    }

    public override bool Intersects(Graphics pape, IRefreshable layerStorage, Vector2 distribution, Vector2 universal, System.Drawing.PointF papyrus, Vector2 point, Vector2 party, System.Drawing.PointF precision)
    {
        if ((!IsVisible()) || (IsLocked()) || (hdu == null))
        {
            return false;
        }
        return hdu.Intersects(pape, layerStorage, distribution, universal, papyrus, point, party, precision);
    }

    // 選択矩形の中に入っているか
    public override bool IsInside(Graphics pape, IRefreshable layerStorage, System.Drawing.Rectangle papyrus, System.Drawing.RectangleF area0)
    {
        if ((!IsVisible()) || (IsLocked()) || (hdu == null))
        {
            return false;
        }
        return hdu.IsInside(pape, layerStorage, papyrus, area0);
    }

    public override bool TrySnap(Graphics pape, IRefreshable layerStorage, ref System.Drawing.PointF dp, float sc)
    {
        if ((!IsVisible()) || (IsLocked()) || (hdu == null))
        {
            return false;
        }
        return hdu.TrySnap(pape, layerStorage, ref dp, sc);
    }

    /// <summary>
    /// Dragging skips the visibility and lock gate used by the hit tests; it only needs a line to
    /// exist.
    /// </summary>
    public override void Drag(Graphics pape, IRefreshable layerStorage, ref System.Drawing.PointF tp, ref System.Drawing.PointF dp)
    {
        if (hdu != null)
        {
            hdu.Drag(pape, layerStorage, ref tp, ref dp);
        }
    }

    /// <summary>
    /// The new item gets a line built from just the start and end points, plus the two indices. An
    /// empty item clones to null.
    /// </summary>
    public override IShape Clone()
    {
        if (hdu == null)
        {
            return null;
        }
        return new LineShape2(hdu.GetStartPoint(), hdu.GetEndPoint(), FirstIndex(), SecondIndex());
    }

    /// <summary>
    /// The base copy runs first and must succeed, and the target must be a LineShape2. An empty
    /// source releases and clears the target's line. Otherwise the target gets a new line, or its
    /// existing line is moved to the source's start and end, which leaves that line's other
    /// settings as they were.
    /// </summary>
    public override bool CopyTo(IShape ifuid)
    {
        LineShape2 objectDraw;
        if (!base.CopyTo(ifuid))
        {
            return false;
        }
        objectDraw = ifuid as LineShape2;
        if (objectDraw == null)
        {
            return false;
        }

        if (hdu == null)
        {
            if (objectDraw.hdu != null)
            {
                objectDraw.hdu.Release();
                objectDraw.hdu = null;
            }
            return true;
        }

        if (objectDraw.hdu == null)
        {
            objectDraw.hdu = new LineShape(
                new PenSpec(Color.Empty), hdu.GetStartPoint(), hdu.GetEndPoint());
        }
        else
        {
            objectDraw.hdu.SetStartPoint(hdu.GetStartPoint());
            objectDraw.hdu.SetEndPoint(hdu.GetEndPoint());
        }
        return true;
    }

    public override void Render(Graphics pape, IRefreshable layerStorage, System.Drawing.PointF front, TransformMatrix direction, EditorHost.MoveMode lineShift, float diagonal, System.Drawing.PointF corner)
    {
        // Rendering skips the visibility and lock gate used by Attach; the base renders first,
        // then the line.
        base.Render(pape, layerStorage, front, direction, lineShift, diagonal, corner);
        if (hdu != null)
        {
            hdu.RenderWithShadow(pape, layerStorage, front, direction, lineShift, diagonal, corner, false);
        }
    }

    protected override void CommitEdit()
    {
        base.CommitEdit();
        if (hdu != null)
        {
            hdu.Commit();
        }
    }

    /// <summary>
    /// Returns 0 when there is no line. Without an owner the divisor is 1000, so a line length of
    /// 2500 gives 2.5. An aspect ratio of 0 makes the decimal division throw.
    /// </summary>
    public decimal GetLength()
    {
        if (hdu == null)
        {
            return 0;
        }

        // 基本ライン幅は１/１０００に。有効数字は３桁
        float accuracy = 1;
        if (((ISelectable)this).GetOwner() != null)
        {
            accuracy = ((ISelectable)this).GetOwner().GetAspectRatio();
        }

        // Divides by the owning layer's aspect ratio times 1000 and rounds to 3 decimals, with halves rounded
        // away from zero. For example, a width of 1234.5 with factor 1 gives 1.235.
        return decimal.Round(hdu.GetLength() / ((decimal)(float)accuracy * 1000),
            3, System.MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// After the base loads, a new line is built from the same two attributes that SaveXml writes,
    /// replacing any existing line along with its control points and flags.
    /// </summary>
    public override bool LoadXml(XmlNode xn, StyleConfig comparison,
            Dictionary<int, string> sf)
    {
        if (!base.LoadXml(xn, comparison, sf))
        {
            return false;
        }

        XmlAttributeCollection xac = xn.Attributes;
        System.Drawing.PointF up
            = XmlAttributeParser.GetPointF(xac[StringResourceLoader.LookupString(-622449782)]);
        System.Drawing.PointF un
            = XmlAttributeParser.GetPointF(xac[StringResourceLoader.LookupString(-622449770)]);

        hdu = new LineShape(new PenSpec(Color.Empty),
            up, un);

        // とりあえずこれで終了
        return true;
    }
    /// <summary>
    /// Nothing is written, not even the base attributes, when there is no line, because this check
    /// comes before the base call.
    /// </summary>
    public override bool SaveXml(XmlNode xn, StyleConfig comparison,
            Dictionary<int, string> sf)
    {
        if (hdu == null)
        {
            return false;
        }

        if (!base.SaveXml(xn, comparison, sf))
        {
            return false;
        }

        // 要素
        XmlDocument bec = xn.OwnerDocument;
        XmlAttributeWriter2.AppendAttribute(bec, xn.Attributes, StringResourceLoader.LookupString(-622449782),
            hdu.GetStartPoint());
        XmlAttributeWriter2.AppendAttribute(bec, xn.Attributes, StringResourceLoader.LookupString(-622449770),
            hdu.GetEndPoint());

        return true;
    }
    /// <summary>
    /// Reads the start point, then the end point, the order WriteBinary writes them. If the first
    /// read fails the second is skipped, but a new line is still built and replaces the old one,
    /// and the result reports the failure.
    /// </summary>
    public override bool ReadBinary(Stream aat, StyleConfig comparison,
            ExportFormat ccc, float magnification, int cry)
    {
        // base
        if (!base.ReadBinary(aat, comparison, ccc, magnification, cry))
        {
            return false;
        }

        // option
        PointF up = new PointF();
        PointF un = new PointF();
        bool success = ItemSequence.Read(aat, out up);
        success = success && ItemSequence.Read(aat, out un);
        // Non-native data is only scaled here. For example, (50, 25) with magnification 2 becomes
        // (100, 50).
        if ((ccc & ExportFormat.Naitive) == 0)
        {
            up.X *= magnification;
            up.Y *= magnification;
            un.X *= magnification;
            un.Y *= magnification;
        }

        hdu = new LineShape(new PenSpec(Color.Empty),
            up, un);

        // とりあえずこれで終了
        return success;
    }
    public override bool WriteBinary(Stream aat, StyleConfig comparison,
            ExportFormat ccc, System.Drawing.PointF rotate, float cry)
    {
        if (hdu == null)
        {
            return false;
        }

        if (!base.WriteBinary(aat, comparison, ccc, rotate, cry))
        {
            return false;
        }

        // option... データ個々
        PointF up = this.hdu.GetStartPoint();
        PointF un = this.hdu.GetEndPoint();

        // For non-native formats, each point is shifted by rotate and divided by cry. For example,
        // (110, 60) with rotate (10, 10) and cry 2 is written as (50, 25). A cry of 0 gives
        // infinite or NaN coordinates. Native data is written unchanged.
        if ((ccc & ExportFormat.Naitive) == 0)
        {
            up.X -= rotate.X;
            up.Y -= rotate.Y;
            up.X /= cry;
            up.Y /= cry;
            un.X -= rotate.X;
            un.Y -= rotate.Y;
            un.X /= cry;
            un.Y /= cry;
        }


        ItemSequence.Write(aat, up);
        ItemSequence.Write(aat, un);

        // とりあえずこれで終了
        return true;
    }

    /// <summary>
    /// Appends one LineSegment to model.objectStore. Its width comes from the first style item's
    /// Level and its flags from the second item's Order, narrowed by the ushort and byte casts.
    /// </summary>
    public override bool Import(DataModel model, Graphics pape, StyleConfig layerStorage,
        System.Drawing.PointF rotate,
        float cry)
    {
        if (hdu == null)
        {
            return false;
        }

        LineSegment pLine = new LineSegment();
        pLine.ResetDefaults();

        StyleConfig.CellStyle2 layer = ResolveFirstItem(layerStorage);

        pLine.LineWidth = (ushort)layer.Level;

        StyleConfig.PenStyle pet = ResolveSecondItem(layerStorage);
        pLine.Flags = (byte)pet.Order;

        PointF up = this.hdu.GetStartPoint();
        PointF un = this.hdu.GetEndPoint();

        // Unlike WriteBinary, the shift and scale here apply whatever the format, using the same
        // arithmetic: (110, 60) with rotate (10, 10) and cry 2 gives a segment starting at (50,
        // 25).
        up.X -= rotate.X;
        up.Y -= rotate.Y;
        up.X /= cry;
        up.Y /= cry;
        un.X -= rotate.X;
        un.Y -= rotate.Y;
        un.X /= cry;
        un.Y /= cry;

        pLine.StartX = up.X;
        pLine.StartY = up.Y;
        pLine.EndX = un.X;
        pLine.EndY = un.Y;

        model.objectStore.Add(pLine);

        return true;
    }
}
