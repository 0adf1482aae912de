using System;

/// <summary>
/// 注記ラベルの角度の変更を元に戻す・やり直すための記録
/// </summary>
internal sealed class ScalarTween : IDisposable, IRenderSink
{
	/// <summary>
	/// 対象の注記ラベル
	/// </summary>
	private AnnotationLabel MLabel;


	/// <summary>
	/// 変更前の角度
	/// </summary>
	private float MOldAngle;


	/// <summary>
	/// 変更後の角度
	/// </summary>
	private float MNewAngle;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="Label">対象の注記ラベル</param>
	/// <param name="Angle">変更後の角度</param>
	public ScalarTween(AnnotationLabel Label, float Angle)
	{
		// Selection, mode and preview angle are cleared before the old angle is read.
		Label.SetSelected(false);
		Label.SetMode(Bounds2.None);
		((ISelectable)Label).SetPreviewAngle(null);
		this.MLabel = Label;
		((ISelectable)this.MLabel).BeginUpdate();
		// The old angle is read after BeginUpdate.
		this.MOldAngle = this.MLabel.GetAngle();
		this.MNewAngle = Angle;
	}


	/// <summary>
	/// 各リソースの開放処理
	/// </summary>
	public void Dispose()
	{
		if (this.MLabel != null)
		{
			((ISelectable)this.MLabel).EndUpdate();
			// Clearing the label makes a second Dispose do nothing. Any later Revert or Release
			// also does nothing.
			this.MLabel = null;
		}
	}


	/// <summary>
	/// 他の記録とまとめられるか
	/// </summary>
	/// <returns>常に false</returns>
	public bool CanMerge()
	{
		return false;
	}


	/// <summary>
	/// 変更前の状態に戻す
	/// </summary>
	/// <param name="Host">エディタ</param>
	public void Revert(EditorHost Host)
	{
		if (this.MLabel != null)
		{
			this.MLabel.SetAngle(this.MOldAngle);
			Host.NotifyChanged(EditorHost.ActionKind.Refresh);
		}
	}


	/// <summary>
	/// 変更後の状態にする
	/// </summary>
	/// <param name="Host">エディタ</param>
	public void Release(EditorHost Host)
	{
		if (this.MLabel != null)
		{
			this.MLabel.SetAngle(this.MNewAngle);
			Host.NotifyChanged(EditorHost.ActionKind.Refresh);
		}
	}


	/// <summary>
	/// 記録の完了処理
	/// </summary>
	public void Complete()
	{
	}
}
