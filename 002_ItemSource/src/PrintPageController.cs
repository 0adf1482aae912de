/*
 * Prints the drawing as a single page and computes the on-screen frame that the paper covers.
 * Paper sizes come from the printer settings, which System.Drawing gives in hundredths of an inch,
 * and are converted to drawing units through the host's millimetres-per-unit measure.
 * UpdatePrintArea uses that size for the frame; OnPrintPage uses it, together with device pixels
 * from the printer DPI, to size the print viewport. Both centre on position minus offset, so
 * SetPosition and SetOffset should be called before either. Print names the document and calls
 * PrintDocument.Print, which raises PrintPage and so runs OnPrintPage, where the visible item
 * groups are attached to a Canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

/// <summary>
/// 用紙設定のクラスです
/// </summary>
internal sealed class PrintPageController : IRefreshable
{
    // 編集ホスト
    private readonly EditorHost host;
    // 印刷用ビュー
    private ViewportTransform printView;
    // 印刷クラス
    public PrintDocument Document;
    // 印刷イメージ表示枠
    private RectangleF printArea;
    // 用紙中心点
    private PointF position;
    // 用紙移動座標
    private PointF offset;
    // コンストラクタ
    // 引数：編集ホスト
    public PrintPageController(EditorHost a)
    {
        // 内部変数格納
        host = a;
        // 印刷イベント宣言
        Document = new System.Drawing.Printing.PrintDocument();
        // 初期サイズ10x10の印刷用ビュー
        printView = new ViewportTransform(new Size(10, 10), host.GetProject(), host.GetStyleConfig(), host.GetItemSequence(), 1f, false);

        // Print() only starts the job; this subscription is what routes each PrintPage event to
        // OnPrintPage for drawing.
        Document.PrintPage += new PrintPageEventHandler(OnPrintPage);
    }

    /// <summary>
    /// 編集ホスト取得
    /// </summary>
    /// <returns>編集ホスト</returns>
    public EditorHost GetOwner()
    {
        return host;
    }

    /// <summary>
    /// 図面
    /// </summary>
    public Project Project
    {
        get
        {
            // With no host this returns null instead of throwing; Style and Items below follow the
            // same pattern.
            if (host == null)
            {
                return null;
            }
            return host.GetProject();
        }
    }

    /// <summary>
    /// スタイル設定
    /// </summary>
    public StyleConfig Style
    {
        get
        {
            if (host == null)
            {
                return null;
            }
            return host.GetStyleConfig();
        }
    }

    /// <summary>
    /// 図形一覧
    /// </summary>
    public ItemSequence Items
    {
        get
        {
            if (host == null)
            {
                return null;
            }
            return host.GetItemSequence();
        }
    }

    /// <summary>
    /// 表示範囲（常に空）
    /// </summary>
    public RectangleF Bounds
    {
        get
        {
            // A default RectangleF has X, Y, Width and Height all zero, and nothing here ever
            // changes it.
            RectangleF a = new RectangleF();
            return a;
        }
    }

    /// <summary>
    /// 変換行列
    /// </summary>
    public System.Drawing.Drawing2D.Matrix Transform
    {
        get
        {
            // Without a host a new identity matrix is created on each call.
            if (host == null)
            {
                return new System.Drawing.Drawing2D.Matrix();
            }
            return host.Transform;
        }
    }

    /// <summary>
    /// 再描画
    /// </summary>
    public void Redraw()
    {
        // Delegates to the host with the Redraw action kind; this class does no drawing of its own
        // here.
        host.cru(EditorHost.ActionKind.Redraw);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Refresh()
    {
        host.Refresh();
    }

    /// <summary>
    /// 印刷用図面
    /// </summary>
    public ViewportTransform Viewport
    {
        get
        {
            return printView;
        }
    }

    /// <summary>
    /// 印刷イメージ表示枠の取得
    /// </summary>
    public RectangleF GetPrintArea()
    {
        // Holds whatever the last UpdatePrintArea computed and stays an empty rectangle until that
        // method runs.
        return printArea;
    }

    /// <summary>
    /// 図面中心　スクリーン座標値を取得
    /// </summary>
    public PointF GetPosition()
    {
        return position;
    }

    /// <summary>
    /// 図面中心　スクリーン座標値を設定
    /// </summary>
    public void SetPosition(PointF a)
    {
        position = a;
    }

    /// <summary>
    /// 移動距離の取得
    /// </summary>
    public PointF GetOffset()
    {
        return offset;
    }

    /// <summary>
    /// 移動距離の設定
    /// </summary>
    public void SetOffset(PointF a)
    {
        offset = a;
    }

    /// <summary>
    /// 印刷イメージ枠を計算
    /// </summary>
    public void UpdatePrintArea()
    {
        //------------------
        // 印刷プリント領域
        //------------------
        host.SetPrintColorMode(Document.DefaultPageSettings.Color ? EditorHost.ColorMode.Color : EditorHost.ColorMode.Monochrome);
        // PaperSize is in hundredths of an inch: value × 25.4 / 100 gives millimetres, which are
        // then divided by GetMillimetersPerUnit to get drawing units. For example, a width of 827
        // at 1 mm per unit gives 827 × 25.4 / 100 = 210.058, which rounds to 210.
        Size printsize;
        // In landscape the paper's height becomes the frame width and its width becomes the frame
        // height.
        if (Document.DefaultPageSettings.Landscape)
        {
            printsize = new Size(Convert.ToInt32(Math.Round(Convert.ToDouble(Document.DefaultPageSettings.PaperSize.Height) * 25.4 / (host.Measure.GetMillimetersPerUnit() * 100f), MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(Convert.ToDouble(Document.DefaultPageSettings.PaperSize.Width) * 25.4 / (host.Measure.GetMillimetersPerUnit() * 100f), MidpointRounding.AwayFromZero)));
        }
        else
        {
            // Portrait keeps width and height in order. The frame built below is centred on
            // position minus offset: with position (500, 400), offset (100, 0) and a 210 × 297
            // size, the centre is (400, 400) and the rectangle starts at (295, 251.5).
            printsize = new Size(Convert.ToInt32(Math.Round(Convert.ToDouble(Document.DefaultPageSettings.PaperSize.Width) * 25.4 / (host.Measure.GetMillimetersPerUnit() * 100f), MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(Convert.ToDouble(Document.DefaultPageSettings.PaperSize.Height) * 25.4 / (host.Measure.GetMillimetersPerUnit() * 100f), MidpointRounding.AwayFromZero)));
        }

        //-------------------
        // 図面枠範囲領域　　
        //-------------------
        PointF adjustpoint = new PointF(Convert.ToSingle(position.X - offset.X), Convert.ToSingle(position.Y - offset.Y));

        //プリンタ用印刷枠寸法
        printArea = new RectangleF(adjustpoint.X - (printsize.Width / 2f), adjustpoint.Y - (printsize.Height / 2f), Convert.ToSingle(printsize.Width), Convert.ToSingle(printsize.Height));
    }

    /// <summary>
    /// 文書名を設定し、印刷
    /// </summary>
    public void Print()
    {
        // When the title is null or empty, this falls back to the same resource string the tree
        // root shows for an untitled drawing.
        Document.DocumentName = !string.IsNullOrEmpty(Items.Title) ? Items.Title : StringResourceLoader.LookupString(-622457029);
        // This raises PrintPage, which is handled by OnPrintPage; that handler ends the job after
        // one page.
        Document.Print();
    }

    /// <summary>
    /// 印刷が呼ばれると、各図形を印刷し、印刷物を用紙に作図する。
    /// </summary>
    /// <param name="a">呼び出し元</param>
    /// <param name="e">印刷イベント</param>
    private void OnPrintPage(object a, System.Drawing.Printing.PrintPageEventArgs e)
    {
        // プリンタ出力領域の単位を定義
        e.Graphics.PageUnit = GraphicsUnit.Pixel;

        // 計算用
        Size printsize;
        // printsize is the page in drawing units, as in UpdatePrintArea but read from this page's
        // e.PageSettings. printresolution is the page in device pixels, computed as hundredths of
        // an inch × DPI / 100, for example 827 × 600 / 100 = 4962. Landscape swaps the paper sides
        // in both.
        Size printresolution;

        //印刷用紙のスクリーン出力枠を計算
        if (e.PageSettings.Landscape)
        {
            // 印刷枠計算
            printsize = new Size(Convert.ToInt32(Math.Round(Convert.ToDouble(e.PageSettings.PaperSize.Height) * 25.4 / ((host.Measure.GetMillimetersPerUnit() * 100f)), MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(Convert.ToDouble(e.PageSettings.PaperSize.Width) * 25.4 / ((host.Measure.GetMillimetersPerUnit() * 100f)), MidpointRounding.AwayFromZero)));

            // プリンタ解像度枠計算
            printresolution = new Size(Convert.ToInt32(Math.Round(e.PageSettings.PaperSize.Height * e.Graphics.DpiY / 100f, MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(e.PageSettings.PaperSize.Width * e.Graphics.DpiX / 100f, MidpointRounding.AwayFromZero)));
        }
        else
        {
            // 印刷枠計算
            printsize = new Size(Convert.ToInt32(Math.Round(Convert.ToDouble(e.PageSettings.PaperSize.Width) * 25.4 / ((host.Measure.GetMillimetersPerUnit() * 100f)), MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(Convert.ToDouble(e.PageSettings.PaperSize.Height) * 25.4 / ((host.Measure.GetMillimetersPerUnit() * 100f)), MidpointRounding.AwayFromZero)));

            // プリンタ解像度枠計算
            printresolution = new Size(Convert.ToInt32(Math.Round(e.PageSettings.PaperSize.Width * e.Graphics.DpiX / 100f, MidpointRounding.AwayFromZero)), Convert.ToInt32(Math.Round(e.PageSettings.PaperSize.Height * e.Graphics.DpiY / 100f, MidpointRounding.AwayFromZero)));
        }

        // 印刷用紙
        printView.SetPageSize(printresolution);
        // The page size gets device pixels, matching PageUnit Pixel, and the view size gets
        // drawing units. The origin below uses the same position minus offset that centres
        // printArea.
        printView.SetViewSize(printsize);

        // 印刷基準点
        printView.SetOrigin(new PointF(position.X - offset.X, position.Y - offset.Y));

        // ■■■■■■■■■　主作図メソッド　■■■■■■■■■
        using (Canvas cs = new Canvas(e.Graphics, this))
        {
            Vector2 origin = new Vector2(0f, 0f);
            // The colour mode is read from DefaultPageSettings, the same setting UpdatePrintArea
            // pushed to the host, not from this page's e.PageSettings.
            DrawMode2 mode = Document.DefaultPageSettings.Color ? DrawMode2.PrintColor : DrawMode2.PrintMonochrome;
            cs.BeginDraw();

            // The primary, secondary and tertiary groups are walked in that order, each filtered
            // to visible items. Locked items and items whose IsActive is true are skipped, and the
            // rest are attached with this controller, the shared mode and a zero origin.
            foreach ( var one in Items.GetItems(ItemFilter.Visible)) {
                if ( one.IsLocked() )
                    continue;
                if ( !one.IsActive() ) {
                    one.Attach( cs, this, mode, origin );
                }
            }
            foreach ( var one in Items.GetSecondaryItems(ItemFilter.Visible)){
                if ( one.IsLocked() )
                    continue;
                if ( !one.IsActive() ) {
                    one.Attach( cs, this, mode, origin );
                }
            }
            foreach ( var one in Items.GetTertiaryItems(ItemFilter.Visible)){
                if ( one.IsLocked() )
                    continue;
                if ( !one.IsActive() ) {
                    one.Attach( cs, this, mode, origin );
                }
            }
        }

        // 印刷終了処理
        e.HasMorePages = false;
        // 描画キャッシュを破棄
        PenSpec.ClearCache();
        CachedColorBrush.ClearCache();
        FontSpec.ClearCache();
    }
}
