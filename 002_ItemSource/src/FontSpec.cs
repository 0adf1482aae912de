using System;
using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>
/// フォント。
/// </summary>
internal sealed class FontSpec : IComparable<FontSpec> {

    /// <summary>
    /// 直前にフォントを生成した設定。
    /// </summary>
    private static FontSpec cachedSpec = null;

    /// <summary>
    /// 直前に生成したフォント。
    /// </summary>
    private static Font cachedFont = null;

    /// <summary>
    /// フォント名。
    /// </summary>
    public string FamilyName;

    /// <summary>
    /// 縦字かどうか。true:縦字。
    /// </summary>
    private bool vertical;

    /// <summary>
    /// 文字種。
    /// </summary>
    public byte GdiCharset;

    /// <summary>
    /// 書体。
    /// </summary>
    public FontStyle Style;

    /// <summary>
    /// サイズ。
    /// </summary>
    public float Size;

    public FontSpec(string familyName, float size, FontStyle style, byte gdiCharset, bool vertical) {
        FamilyName = familyName;
        Size = size;
        Style = style;
        GdiCharset = gdiCharset;
        this.vertical = vertical;
    }

    /// <summary>
    /// The default GUI font at its size.
    /// </summary>
    public FontSpec() {
        this.Assign(SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Size);
    }

    /// <summary>
    /// Regular style, charset 1, vertical taken from the name, as Assign(string, float).
    /// </summary>
    public FontSpec(string familyName, float size) {
        this.Assign(familyName, size);
    }

    public FontSpec(FontSpec other) {
        FamilyName = other.FamilyName;
        Size = other.Size;
        Style = other.Style;
        GdiCharset = other.GdiCharset;
        vertical = other.vertical;
    }

    /// <summary>
    /// フォント名が縦書き用フォント名かどうか判定する。
    /// </summary>
    /// <param name="familyName">フォント名。</param>
    /// <returns>true:縦字。</returns>
    private static bool IsVerticalName(string familyName) {
        // A null or empty name is treated as not vertical.
        if (familyName == null) {
            return false;
        }
        if (familyName.Length <= 0) {
            return false;
        }
        // A leading '@' marks a vertical name, e.g. "@Name" gives true.
        return familyName[0] == '@';
    }

    /// <summary>
    /// プロパティ値を設定する。
    /// </summary>
    public void Assign(string familyName, float size) {
        // These overloads default the charset to 1 and take the vertical flag from the name.
        this.Assign(familyName, size, System.Drawing.FontStyle.Regular, 1, IsVerticalName(familyName));
    }

    /// <summary>
    /// プロパティ値を設定する。
    /// </summary>
    public void Assign(string familyName, float size, FontStyle style) {
        this.Assign(familyName, size, style, 1, IsVerticalName(familyName));
    }

    /// <summary>
    /// プロパティ値を設定する。
    /// </summary>
    public void Assign(string familyName, float size, FontStyle style, byte gdiCharset) {
        this.Assign(familyName, size, style, gdiCharset, IsVerticalName(familyName));
    }

    /// <summary>
    /// プロパティ値を設定する。
    /// </summary>
    public void Assign(string familyName, float size, FontStyle style, byte gdiCharset, bool vertical) {
        FamilyName = familyName;
        Size = size;
        Style = style;
        GdiCharset = gdiCharset;
        this.vertical = vertical;
    }

    /// <summary>
    /// プロパティ値を設定する。
    /// </summary>
    public void Assign(FontSpec other) {
        FamilyName = other.FamilyName;
        Size = other.Size;
        Style = other.Style;
        GdiCharset = other.GdiCharset;
        vertical = other.vertical;
    }

    #region IComparable<FontSpec>

    /// <summary>
    /// Orders by family name, then vertical (false first), charset, style, and finally size. A null
    /// other sorts first.
    /// </summary>
    public int CompareTo(FontSpec other) {
        if (other == null) {
            return 1;
        }
        int result = string.Compare(FamilyName, other.FamilyName);
        if (result != 0) {
            return result;
        }
        if (vertical != other.vertical) {
            return (vertical ? 1 : 0) - (other.vertical ? 1 : 0);
        }
        if (GdiCharset != other.GdiCharset) {
            return GdiCharset - other.GdiCharset;
        }
        if (Style != other.Style) {
            return (int)Style - (int)other.Style;
        }
        // Sizes are compared exactly, so sizes differing by any fraction make different cache
        // keys.
        if (Size != other.Size) {
            if (Size < other.Size) {
                return -1;
            }
            return 1;
        }
        return 0;
    }

    #endregion IComparable<FontSpec>

    /// <summary>
    /// フォントオブジェクトを生成する。
    /// </summary>
    /// <returns>フォントオブジェクト。</returns>
    public Font CreateFont()
    {
        // Size is in millimetres, not points.
        return new Font(FamilyName, Size, Style, GraphicsUnit.Millimeter, GdiCharset, vertical);
    }

    /// <summary>
    /// 直前と同じ設定ならば、直前の生成オブジェクトを返す。
    /// </summary>
    /// <returns>フォントオブジェクト。</returns>
    public Font GetCachedFont() {
        // On the first call cachedSpec is null and CompareTo returns 1, so a font is created.
        if (this.CompareTo(cachedSpec) != 0) {
            if (cachedFont != null) {
                // Any font returned by an earlier call is disposed here. Callers must not keep or
                // dispose the returned font.
                cachedFont.Dispose();
            }
            cachedFont = this.CreateFont();
            // Stores a copy so that later Assign calls on this instance cannot change the cache
            // key.
            cachedSpec = new FontSpec(this);
        }
        return cachedFont;
    }

    /// <summary>
    /// Disposes the shared font, which makes every font handed out so far unusable.
    /// </summary>
    public static void ClearCache() {
        if (cachedFont != null) {
            cachedFont.Dispose();
            cachedFont = null;
        }
        cachedSpec = null;
    }
}
