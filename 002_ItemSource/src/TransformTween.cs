using System;
using System.Drawing;

/// <summary>
/// 画像要素の位置と倍率の変更を元に戻す・やり直すための記録
/// </summary>
internal sealed class TransformTween : IDisposable, IRenderSink
{
	/// <summary>
	/// 対象の画像要素
	/// </summary>
	private ImageElement MElement;


	/// <summary>
	/// 変更前の位置
	/// </summary>
	private PointF MOldOffset;


	/// <summary>
	/// 変更前の倍率
	/// </summary>
	private float MOldScale;


	/// <summary>
	/// 変更後の位置
	/// </summary>
	private PointF MNewOffset;


	/// <summary>
	/// 変更後の倍率
	/// </summary>
	private float MNewScale;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="Element">対象の画像要素</param>
	/// <param name="Offset">変更後の位置</param>
	/// <param name="Scale">変更後の倍率</param>
	/// <param name="BKeepState">更新を開始しない場合は true</param>
	public TransformTween(ImageElement Element, PointF Offset, float Scale, bool BKeepState)
	{
		// Editing, mode and scale override are cleared before the old offset and scale are
		// captured.
		Element.SetEditing(false);
		((ISelectable)Element).SetMode(Bounds2.None);
		((ISelectable)Element).SetOpacity(null);
		this.MElement = Element;
		// With BKeepState true, no reference is taken here, but Dispose still calls Release.
		if (!BKeepState)
		{
			((ISelectable)this.MElement).AddRef();
		}
		// The old values come from the element as it is now. The new values come from the
		// arguments.
		this.MOldOffset = this.MElement.Offset;
		this.MOldScale = this.MElement.Scale;
		this.MNewOffset = Offset;
		this.MNewScale = Scale;
	}


	/// <summary>
	/// 各リソースの開放処理
	/// </summary>
	public void Dispose()
	{
		if (this.MElement != null)
		{
			((ISelectable)this.MElement).Release();
		}
	}


	/// <summary>
	/// 他の記録とまとめられるか
	/// </summary>
	/// <returns>常に false</returns>
	public bool GetMergeable()
	{
		return false;
	}


	/// <summary>
	/// 変更前の状態に戻す
	/// </summary>
	/// <param name="Host">エディタ</param>
	public void Undo(EditorHost Host)
	{
		// Offset and scale are both assigned before one refresh is requested.
		if (this.MElement != null)
		{
			this.MElement.Offset = this.MOldOffset;
			this.MElement.Scale = this.MOldScale;
			Host.cru(EditorHost.ActionKind.Refresh);
		}
	}


	/// <summary>
	/// 変更後の状態にする
	/// </summary>
	/// <param name="Host">エディタ</param>
	public void Release(EditorHost Host)
	{
		if (this.MElement != null)
		{
			this.MElement.Offset = this.MNewOffset;
			this.MElement.Scale = this.MNewScale;
			Host.cru(EditorHost.ActionKind.Refresh);
		}
	}


	/// <summary>
	/// 記録の完了処理
	/// </summary>
	public void Complete()
	{
	}
}
