/*
 * Writes a reflection across a line through the origin at m_degree degrees onto a matrix;
 * ToggleFlag only flips the flag.
 */
using System.Drawing.Drawing2D;

/// <summary>
/// 反転操作の情報を持つのみの構造体です
/// </summary>
internal sealed class MirrorTransform : MatrixTransform
{
	//鏡が映す2点なす線と水平軸とのなす角（0度以上180度未満）
	private float m_degree;

	public MirrorTransform(float degree)
		: base(TransformKind.Flip)
	{
		//度数が0°以上180°未満となるようにする
		this.m_degree = degree;
		// Examples: -30 becomes 150, and 200 becomes 20.
		while (this.m_degree < 0.0f)
			this.m_degree += 180.0f;
		while (this.m_degree >= 180.0f)
			this.m_degree -= 180.0f;
	}

	/// <summary>
	/// In Append order, an axis flip followed by a rotation of twice the angle reflects across the
	/// line. The ranges pick the flip that keeps the rotation within ±90 degrees; for example, 100
	/// gives a flip in x, then a 20-degree rotation.
	/// </summary>
	public override void ApplyTransform(Matrix matrix, MatrixOrder order)
	{
		//操作の順序によって特異な操作が必要
		if (order == MatrixOrder.Append)
		{
			//0°～45°なら
			if (this.m_degree <= 45.0F)
			{
				//Y軸を中心に反転させて、原点を中心に回転させる
				matrix.Scale(1.0F, -1.0F, order);
				matrix.Rotate(this.m_degree * 2.0F, order);
			}
			//45°～135°なら
			else if (this.m_degree <= 135.0F)
			{
				//X軸を中心に反転させて、原点を中心に回転させる
				matrix.Scale(-1.0F, 1.0F, order);
				matrix.Rotate((this.m_degree - 90.0F) * 2.0F, order);
			}
			//135°～180°なら
			else
			{
				//Y軸を中心に反転させて、原点を中心に回転させる
				matrix.Scale(1.0F, -1.0F, order);
				matrix.Rotate((this.m_degree - 180.0F) * 2.0F, order);
			}
		}
		//Prepend
		else
		{
			//0°～45°なら
			if (this.m_degree <= 45.0F)
			{
				//原点を中心に反回転させて、Y軸を中心に反転させる
				matrix.Rotate(-this.m_degree * 2.0F, order);
				// In Prepend order the rotation is issued first with its sign reversed, then the
				// same axis flip.
				matrix.Scale(1.0F, -1.0F, order);
			}
			//45°～135°なら
			else if (this.m_degree <= 135.0F)
			{
				//原点を中心に反回転させて、X軸を中心に反転させる
				matrix.Rotate(-(this.m_degree - 90.0F) * 2.0F, order);
				matrix.Scale(-1.0F, 1.0F, order);
			}
			//135°～180°なら
			else
			{
				//原点を中心に反回転させて、Y軸を中心に反転させる
				matrix.Rotate(-(this.m_degree - 180.0F) * 2.0F, order);
				matrix.Scale(1.0F, -1.0F, order);
			}
		}

		return;
	}

	public override void ToggleFlag(ref bool flip, Matrix matrix, MatrixOrder order)
	{
		// matrix and order are not used.
		flip = !flip;
	}
}
