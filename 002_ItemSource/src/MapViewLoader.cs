/*
 * An item whose Apply puts the host's cqu settings into cqi and passes RunSequence's result to the
 * host's crt. RebuildTransform turns cqu's current values into one TransformMatrix, kept in
 * transformer until the next rebuild or until ResetTransform disposes it. DrawItems, called by the
 * state and style handlers, rebuilds that matrix and renders the host's jgb shapes with it and
 * with transformMode. OnReset discards the transform and restores the host's default cursor mode,
 * and DragState uses the same transformer to build transformed copies.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

sealed partial class MapViewLoader : ItemBase
{
    /// <summary>
    /// 変換行列
    /// </summary>
    TransformMatrix transformer = null;

    /// <summary>
    /// 移動モード
    /// </summary>
    EditorHost.MoveMode transformMode;

    /// <summary>
    /// 設定
    /// </summary>
    CellStripControl2 settings;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MapViewLoader(EditorHost host) : base(host, StringResourceLoader.LookupString(-622458212), -1)
    {
        this.settings = this.Host.cqu;
    }

    /// <summary>
    /// 変換行列作成
    /// </summary>
    private void RebuildTransform()
    {
        // The previous matrix is disposed before a new one is built, so only one is held at a
        // time.
        if (this.transformer != null)
        {
            this.transformer.Dispose();
            this.transformer = null;
        }

        ShapeList transforms = new ShapeList();
        if (this.Host.cqu.IsEditing())
        {
            transforms.Add(new MirrorTransform(this.Host.cqu.GetPrimaryValue()));
        }
        float a = this.Host.cqu.GetQuantity();
        // Zero and one both add no scale step: a quantity of 2 adds ScaleTransform(2, 2), while 0
        // or 1 leaves scaling out.
        if (a != 0 && a != 1)
        {
            transforms.Add(new ScaleTransform(a, a)); // 拡大縮小
        }
        if (this.Host.cqu.GetSecondaryValue() != 0)
        {
            transforms.Add(new RotateTransform(this.Host.cqu.GetSecondaryValue()));  // 回転行列
        }

        // With no steps, transformer stays null after the disposal above; for example, when cqu is
        // not editing, the quantity is 1 and the secondary value is 0.
        if (!transforms.IsEmpty())
        {
            Matrix 矢領域行列 = new Matrix(), 矢行列 = new Matrix();
            transforms.Transform(矢領域行列);
            bool flag = false;
            // The second matrix is filled by TransformWithFlag with the flag starting false, and
            // it becomes the wrapper's extra matrix.
            transforms.TransformWithFlag(ref flag, 矢行列);

            this.transformer = new TransformMatrix(矢領域行列);
            this.transformer.SetExtraMatrix(矢行列);
        }
    }
    #region 図形
    /// <summary>
    /// 図形を描く
    /// </summary>
    private void DrawItems()
    {
        // Nothing is drawn while transformMode holds its default value.
        if (this.transformMode == default(EditorHost.MoveMode)) { return; }

        // The matrix is rebuilt from cqu on every draw, so rendering uses the current settings.
        this.RebuildTransform();
        this.Host.GetItemSequence().MarkModified();

        float px_mm = this.Host.cqy.GetActiveValue().GetAspectRatio();

        #region 描画
        using (Graphics gr = this.Host.CreateGraphics())
        {
            foreach (var shape in this.Host.jgb())
            {
                shape.RenderWithShadow(gr, this.Host, this.Host.jfw(), this.transformer, this.transformMode, px_mm, this.Host.jfw(), false);
                shape.SetMode((Bounds2)(byte)2);
                shape.SetOpacity(px_mm);
            }
        }
        #endregion
        // The moved copies show as the host's transform preview until OnReset clears it.
        this.Host.crv(this.Host.jfx());
    }

    /// <summary>
    /// 変換をリセット
    /// </summary>
    private void ResetTransform()
    {
        if (this.transformer != null)
        {
            this.transformer.Dispose();
            this.transformer = null;
        }
        // Restoring the default cursor mode changes the second value that EnumerateDrawItems
        // yields.
        this.Host.cre = default(EditorHost.CursorMode);
    }

    /// <summary>
    /// レイヤを適用
    /// </summary>
    protected override void Apply()
    {
        this.Host.cqi.SetContent(this.settings);

        // 再描画
        this.Host.crt(this.RunSequence());
    }
    #endregion

    #region イベント
    private void OnStateChanged(object a, SelectionEventArgs2 e)
    {
        SelectionEventArgs2.ItemInfo mode = e.Info;

        // Only 図形更新 triggers a redraw; every other info value is ignored.
        switch (mode)
        {
            case SelectionEventArgs2.ItemInfo.図形更新:
                // 図形の状態に変更があったら
                this.DrawItems();
                break;
        }
    }

    private void OnStyleChanged(object a, ValueEventArgs e)
    {
        // A bit test: a payload with the fcf flag set, alone or with other flags, causes a redraw,
        // and a payload without it does nothing.
        if ((e.Payload & StyleConfig.StyleFlags.fcf) == StyleConfig.StyleFlags.fcf) { this.DrawItems(); }
    }

    /// <summary>
    /// カーソル
    /// </summary>
    private System.Collections.Generic.IEnumerable<IEventHub> EnumerateDrawItems()
    {
        // This first value is always yielded. The switch adds one more for each listed cursor
        // mode: the default mode repeats this same value, さ and け yield the same one, and any
        // other mode adds nothing.
        yield return this.Host.__n33e433e987055174c4ec2ad6();
        switch (this.Host.cre)
        {
            case default(EditorHost.CursorMode): yield return this.Host.__n33e433e987055174c4ec2ad6(); break;
            case EditorHost.CursorMode.ぎ: yield return this.Host.__n38af2558ef738a26216fa88a(); break;
            case EditorHost.CursorMode.さ: yield return this.Host.__n0d7eb5a855f812df349db103(); break;
            case EditorHost.CursorMode.け: yield return this.Host.__n0d7eb5a855f812df349db103(); break;
            case EditorHost.CursorMode.き: yield return this.Host.__nb483ecb7f2457a406b4311bb(); break;
        }
    }

    private void OnClick(object a, System.Windows.Forms.MouseEventArgs e)
    {
        this.Host.cru(EditorHost.ActionKind.app操);
    }
    private void OnReset(object a, System.EventArgs e)
    {
        // 変換を破棄
        this.ResetTransform();

        // The transform is discarded before the host's preview is cleared, so later drawing does
        // not use an old matrix.
        this.Host.csl();
        this.Host.ClearPreview();

        Host.csb();
        Host.cru(EditorHost.ActionKind.app操);
    }
    #endregion

    private sealed class DragState
    {
        public PointF Start;
        public PointF End;
        public MapViewLoader Owner;

        /// <summary>
        /// Copies of the shapes being previewed, each put through the preview's transform and
        /// placed at Start.
        /// </summary>
        public List<IShape> gob()
        {
            List<IShape> items = new List<IShape>();
            EditorHost host = this.Owner.Host;
            float scale = host.cqy.GetActiveValue().GetAspectRatio();
            using (Graphics g = host.CreateGraphics())
            {
                foreach (IShape shape in host.jgb())
                {
                    IShape copy = shape.Clone();
                    // Shapes whose Clone returns null are skipped, so the list can be shorter than
                    // jgb.
                    if (copy == null)
                    {
                        continue;
                    }
                    // Uses the owner's transformer as it is at call time; it is null when
                    // RebuildTransform found no step or after ResetTransform has run.
                    copy.RenderWithShadow(g, host, host.jfw(), this.Owner.transformer, this.Owner.transformMode, scale, this.Start, true);
                    items.Add(copy);
                }
            }
            return items;
        }
    }

    /// <summary>
    /// Matches the signature of DragState.gob, so that method can be bound to it.
    /// </summary>
    private delegate List<IShape> ItemListFactory();
}
