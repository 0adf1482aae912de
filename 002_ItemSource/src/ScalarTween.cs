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
		// Editing, mode and scale override are cleared before the old angle is read.
		Label.SetEditing(false);
		Label.SetMode(Bounds2.None);
		((ISelectable)Label).SetOpacity(null);
		this.MLabel = Label;
		((ISelectable)this.MLabel).AddRef();
		// The old angle is read after AddRef.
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
			((ISelectable)this.MLabel).Release();
			// Clearing the label makes a second Dispose do nothing. Any later Undo or Release
			// also does nothing.
			this.MLabel = null;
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
		if (this.MLabel != null)
		{
			this.MLabel.SetAngle(this.MOldAngle);
			Host.cru(EditorHost.ActionKind.Refresh);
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
