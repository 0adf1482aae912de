/*
 * Using-block scope for a target's transform: the constructor resets it to identity, callers edit
 * GetMatrix's matrix, and Dispose calls Refresh once.
 */
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

/// <summary>
/// 座標変換行列計算に用いるクラス
/// </summary>
internal sealed class MatrixScope : IDisposable
{
	//対象の行列を持つオブジェクト
	private IRefreshable m_receptionMatrix;

	/// <summary>
	/// 座標変換行列計算用
	/// </summary>
	public MatrixScope(IRefreshable appearanceMatrix)
	{
		//対象の行列を初期化する
		m_receptionMatrix = appearanceMatrix;
		m_receptionMatrix.Transform.Reset();
	}

	//対象の行列を返す
	public Matrix GetMatrix()
	{
		return m_receptionMatrix.Transform;
	}

	public void Dispose()
	{
		if (this.m_receptionMatrix != null)
		{
			this.m_receptionMatrix.Refresh();
			// Clearing the target makes a second Dispose do nothing.
			this.m_receptionMatrix = null;
		}
	}
}
