using System;

/// <summary>
/// A 2D float vector. Zero is the default value (0, 0).
/// </summary>
internal struct Vector2 {
    public static readonly Vector2 Zero = new Vector2();

    private float x;

    private float y;

    public Vector2(float x, float y) {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// ゼロかどうか判定する。
    /// </summary>
    /// <returns>true:ゼロ。</returns>
    public bool IsZero()
    {
        // Compares exactly with no tolerance. -0f equals 0f, so (-0, 0) counts as zero.
        if (x != 0f)
        {
            return false;
        }
        return y == 0f;
    }

    public float GetX()
    {
        return x;
    }

    public void SetX(float value) {
        x = value;
    }

    public float GetY()
    {
        return y;
    }

    public void SetY(float value) {
        y = value;
    }

    public static bool operator ==(Vector2 left, Vector2 right) {
        return left.GetX() == right.GetX() && left.GetY() == right.GetY();
    }

    public static bool operator !=(Vector2 left, Vector2 right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Only a boxed Vector2 can be equal. Components are compared exactly, so a vector holding NaN
    /// never equals anything, itself included.
    /// </summary>
    public override bool Equals(object obj) {
        if (!(obj is Vector2)) {
            return false;
        }
        Vector2 other = (Vector2)obj;
        if (other.GetX() == this.GetX()) {
            if (other.GetY() == this.GetY()) {
                return obj.GetType().Equals(this.GetType());
            }
        }
        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        string format = StringResourceLoader.LookupString(-622420374);
        return string.Format(format, (object)x, (object)y);
    }
}
