/*
 * Holds a tint color and hands out a SolidBrush of that color from one static cache that every
 * instance shares. GetBrush compares this color with the last cached one through ColorComparer and
 * rebuilds the brush only when they differ. ClearCache disposes the brush and empties the cache.
 */
using System;
using System.Drawing;


internal sealed class CachedColorBrush : IComparable<CachedColorBrush>
{
    public Color TintColor;
    public CachedColorBrush()
    {
        TintColor = Color.Empty;
    }
    public CachedColorBrush(Color a)
    {
        TintColor = a;
    }
    public CachedColorBrush(CachedColorBrush a)
    {
        TintColor = a.TintColor;
    }
    static CachedColorBrush()
    {
    }
    public void SetColor(Color a)
    {
        TintColor = a;
    }
    public void SetColor(CachedColorBrush a)
    {
        TintColor = a.TintColor;
    }
    public int CompareTo(CachedColorBrush a)
    {
        if (a == null)
        {
            return (1);
        }
        return (ColorComparer.Compare(TintColor, a.TintColor));
    }
    private SolidBrush CreateBrush()
    {
        CachedColorBrush a = this;
        return (new SolidBrush(a.TintColor));
    }
    public SolidBrush GetBrush()
    {
        // The cached key starts as null, and CompareTo(null) returns 1, so the first call builds a
        // brush.
        if (CompareTo(m_wbLatePenColor) != 0)
        {
            if (m_wbBrush != null)
            {
                m_wbBrush.Dispose();
            }
            m_wbBrush = CreateBrush();
            // The key is stored as a copy, so a later SetColor on this instance still differs from
            // it and causes a rebuild.
            m_wbLatePenColor = new CachedColorBrush(this);
        }
        return (m_wbBrush);
    }
    public static void ClearCache()
    {
        if (m_wbBrush != null)
        {
            m_wbBrush.Dispose();
            m_wbBrush = null;
        }
        m_wbLatePenColor = null;
    }

    private static CachedColorBrush m_wbLatePenColor;
    /// <summary>
    /// The returned brush is disposed on the next color change or by ClearCache, so callers should
    /// not keep it.
    /// </summary>
    private static SolidBrush m_wbBrush;
}
