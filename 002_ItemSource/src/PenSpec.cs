/*
 * Describes a GDI+ pen as a colour, a width and an optional set of extended options, and turns
 * that description into a System.Drawing.Pen. The options live in a nested PenOptions object. The
 * first Set call for any option creates it, and ClearOptions, SetColor or SetColorAndWidth drop
 * it. While it is absent, every getter reports the GDI+ default. CompareTo gives an order that
 * treats settings CreatePen would not apply as equal. GetCachedPen relies on that order to reuse
 * one static Pen until a spec that differs from the last one asks for a pen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class PenSpec: IComparable<PenSpec>
{
   public Color Color;
   public float Width;

   /// <summary>
   /// Null until an option setter runs; null means every option reports its default, and CompareTo
   /// orders it before any non-null options object even when every stored value equals its default.
   /// </summary>
   private PenOptions  options;

   public PenSpec (Color color, float width)
   {
      Color = color;
      Width = width;
      options = null;
   }

   /// <summary>
   /// An empty colour, one unit wide, as Reset leaves it.
   /// </summary>
   public PenSpec ()
   {
      Reset ();
   }

   /// <summary>
   /// Width defaults to 1, the same width that Reset and SetColor use.
   /// </summary>
   public PenSpec (Color color) : this (color, 1)
   {
   }

   public PenSpec (PenSpec source)
   {
      // Options are copied deeply, so later changes to either spec do not reach the other.
      CopyFrom (source);
   }

   static PenSpec ()
   {
   }
   public void  Reset ()
   {
      SetColorAndWidth (Color.Empty, 1);
   }


   /// <summary>
   /// 色を設定し、線の太さを 1 にする。
   /// </summary>
   public void  SetColor (Color color)
   {
      SetColorAndWidth (color, 1);
   }

   /// <summary>
   /// 色、線の太さを設定する。
   /// 拡張書式設定は破棄されます。
   /// </summary>
   public void  SetColorAndWidth (Color color, float  width)
   {
      Color = color;
      Width = width;
      options = null;
   }

   /// <summary>
   /// 複製する。
   /// </summary>
   /// <param name="source">複製元の PenSpec です。</param>
   public void  CopyFrom (PenSpec source)
   {
      Color = source.Color;
      Width = source.Width;
      // Without source options, the copy drops its own as well, so no option set earlier on this
      // spec survives.
      if (source.options == null) {
         options = null;
         return;
      }
      // Every option is written through its setter, which creates options if needed and overwrites
      // each field, so nothing from this spec's previous options is left behind.
      SetAlignment (source.Alignment ());
      // The getter already returns a copy and the setter copies again, so the two specs never
      // share an array.
      if (source.CompoundArray () == null)
         SetCompoundArray (null);
      else
         SetCompoundArray (source.CompoundArray ().Clone () as float[]);
      SetStartCap (source.StartCap ());
      SetEndCap (source.EndCap ());
      SetLineJoin (source.LineJoin ());
      SetMiterLimit (source.MiterLimit ());
      SetDashStyle (source.DashStyle ());
      if (source.DashPattern () == null)
         SetDashPattern (null);
      else
         SetDashPattern (source.DashPattern ().Clone () as float[]);
      SetDashCap (source.DashCap ());
   }

   /// <summary>
   /// <para>線の配置を取得する。</para>
   /// <para>詳細は PenAlignment 列挙型です。</para>
   /// </summary>
   public PenAlignment  Alignment ()
   {
      if (options == null)
         return PenOptions.DefaultAlignment ();
      return options.Alignment;
   }

   ///  <param name="alignment">線の配置を指定する の値。</param>
   /// 線の配置を指定する。
   public void  SetAlignment (PenAlignment alignment)
   {
      // Any option setter creates the options object with every field at its default before
      // writing its one field, so setting a single option makes this spec compare as having
      // options.
      if (options == null)
         options =  new  PenOptions ();
      options.Alignment = alignment;
   }

   /// <summary>
   /// <para>複数線の中空線の太さの比率を取得する。</para>
   /// <para>詳細は float[] 配列です。</para>
   /// </summary>
   public float[]  CompoundArray ()
   {
      // Returns a copy, so a caller editing the array cannot alter the stored ratios; null means
      // no compound lines.
      if (options == null)
         return PenOptions.DefaultCompoundArray ();
      if (options.CompoundArray == null)
         return null;
      return options.CompoundArray.Clone () as float[];
   }

   ///  <param name="array">複数線の中空線の太さの比率を設定する の値。</param>
   /// 複数線の中空線の太さの比率を設定する。
   public void  SetCompoundArray (float[] array)
   {
      if (options == null)
         options =  new  PenOptions ();
      // Null clears the compound array; otherwise the caller's array is copied, so later edits to
      // it do not reach this spec.
      if (array == null) {
         options.CompoundArray = null;
         return;
      }
      PenOptions target = options;
      float[] copy = array.Clone () as float[];
      
      target.CompoundArray = copy;
   }

   ///  <summary>
   /// <para>線の開始点で使用される先端の図形を取得する。</para>
   /// <para>詳細は LineCap 列挙型です。</para>
   /// </summary>
   public LineCap  StartCap ()
   {
      if (options == null)
         return PenOptions.DefaultStartCap ();
      return options.StartCap;
   }

   ///  <param name="cap">線の開始点で使用される先端の図形を設定する の値。</param>
   /// 線の開始点で使用される先端の図形を設定する。 詳細は LineCap 列挙型です。
   public void  SetStartCap (LineCap cap)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.StartCap = cap;
   }

   /// <summary>
   /// <para>線の終点で使用される先端の図形を取得する。</para>
   /// <para>詳細は LineCap 列挙型です。</para>
   /// </summary>
   public LineCap  EndCap ()
   {
      if (options == null)
         return PenOptions.DefaultEndCap ();
      return options.EndCap;
   }

   ///  <param name="cap">線の終点で使用される先端の図形を設定する の値。</param>
   /// 線の終点で使用される先端の図形を設定する。
   public void  SetEndCap (LineCap cap)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.EndCap = cap;
   }

   /// <summary>
   /// <para>同じ Pen オブジェクトで指定された線のつなぎ目に使用される結合の種類を取得する。</para>
   /// <para>詳細は LineJoin 列挙型です。</para>
   /// </summary>
   public LineJoin  LineJoin ()
   {
      if (options == null)
         return PenOptions.DefaultLineJoin ();
      return options.LineJoin;
   }

   ///  <param name="join">同じ Pen オブジェクトで指定された線のつなぎ目に使用される結合の種類を設定する の値。</param>
   /// 同じ Pen オブジェクトで指定された線のつなぎ目に使用される結合の種類を設定する。
   public void  SetLineJoin (LineJoin join)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.LineJoin = join;
   }

   /// <summary>
   /// <para>線の接合部の先端が鋭くなっている (つまり傾斜長によって指定される限界を超えている) ときのマイターの最大長を取得する。</para>
   /// </summary>
   public float  MiterLimit ()
   {
      if (options == null)
         return PenOptions.DefaultMiterLimit ();
      return options.MiterLimit;
   }

   ///  <param name="limit">線の接合部の先端が鋭くなっている (つまり傾斜長によって指定される限界を超えている) ときのマイターの最大長を設定する の値。</param>
   /// 線の接合部の先端が鋭くなっている (つまり傾斜長によって指定される限界を超えている) ときのマイターの最大長を設定する。
   public void  SetMiterLimit (float limit)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.MiterLimit = limit;
   }

   /// <summary>
   /// <para>指定されたパターンの一部として使用されている線の書式設定を取得する。</para>
   /// <para>詳細は DashStyle 列挙型です。</para>
   /// </summary>
   public DashStyle  DashStyle ()
   {
      if (options == null)
         return PenOptions.DefaultDashStyle ();
      return options.DashStyle;
   }

   ///  <param name="style">指定されたパターンの一部として使用されている線の書式設定を設定する の値。</param>
   /// 指定されたパターンの一部として使用されている線の書式設定を設定する。
   public void  SetDashStyle (DashStyle style)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.DashStyle = style;
   }

   /// <summary>
   /// <para>指定された線の破線のスペースと長さに関するユーザー定義の書式設定を取得する。</para>
   /// <para>詳細は float[] 配列です。</para>
   /// </summary>
   public float[]  DashPattern ()
   {
      // Follows the same copying rule as CompoundArray: callers get their own array, and null
      // stands for no custom pattern.
      if (options == null)
         return PenOptions.DefaultDashPattern ();
      if (options.DashPattern == null)
         return null;
      return options.DashPattern.Clone () as float[];
   }

   ///  <param name="pattern">指定された線の破線のスペースと長さに関するユーザー定義の書式設定を設定する の値。</param>
   /// 指定された線の破線のスペースと長さに関するユーザー定義の書式設定を設定する。
   public void  SetDashPattern (float[] pattern)
   {
      if (options == null)
         options =  new  PenOptions ();
      // A non-null pattern makes CreatePen draw with a Custom dash style whatever DashStyle holds;
      // null leaves DashStyle in effect.
      if (pattern == null) {
         options.DashPattern = null;
         return;
      }
      PenOptions target = options;
      float[] copy = pattern.Clone () as float[];
      
      target.DashPattern = copy;
   }

   /// <summary>
   /// <para>線の破線を構成するダッシュの先端の図形を取得する。</para>
   /// <para>詳細は DashCap 列挙型です。</para>
   /// </summary>
   public DashCap  DashCap ()
   {
      if (options == null)
         return PenOptions.DefaultDashCap ();
      return options.DashCap;
   }

   ///  <param name="cap">線の破線を構成するダッシュの先端の図形を設定する の値。</param>
   /// 線の破線を構成するダッシュの先端の図形を設定する。
   public void  SetDashCap (DashCap cap)
   {
      if (options == null)
         options =  new  PenOptions ();
      options.DashCap = cap;
   }

   /// <summary>
   /// 拡張書式設定を破棄する。
   /// </summary>
   public void  ClearOptions ()
   {
      // After this the spec reports GDI+ defaults again and compares equal to a spec of the same
      // colour and width that never had options.
      options = null;
   }

   /// <summary>
   /// Orders by colour through ColorComparer, then by width, then by options, and a null other
   /// sorts first. Example: two specs of the same colour with widths 1 and 2 return -1 at the width
   /// test without looking at options.
   /// </summary>
   public int  CompareTo (PenSpec other)
   {
      if (other == null)
         return 1;
      int result = ColorComparer.Compare (Color, other.Color);
      if (result != 0)
         return result;
      if (Width != other.Width) {
         if (Width < other.Width)
            return -1;
         return 1;
      }
      // Null options sort before any options object, even one whose fields all hold defaults.
      if (options == null) {
         if (other.options == null)
            return 0;
         return -1;
      }
      return options.CompareTo (other.options);
   }

   /// <summary>
   /// Builds a new Pen that the caller owns from the effective settings, normalising caps and dash
   /// style in the same way PenOptions.CompareTo does.
   /// </summary>
   private Pen  CreatePen ()
   {
      Pen pen =  new  Pen (Color, Width);
      if (Alignment () != (PenAlignment)(-1))
         pen.Alignment = Alignment ();
      // The compound array is not applied under Inset alignment, and CompareTo ignores it there
      // too.
      if (Alignment () != PenAlignment.Inset && CompoundArray () != null)
         pen.CompoundArray = CompoundArray ();
      // No custom cap object is kept, so a Custom cap is drawn as Flat.
      if (StartCap () == LineCap.Custom)
         pen.StartCap = LineCap.Flat;
      else
         pen.StartCap = StartCap ();
      if (EndCap () == LineCap.Custom)
         pen.EndCap = LineCap.Flat;
      else
         pen.EndCap = EndCap ();
      pen.LineJoin = LineJoin ();
      // 10 is the default miter limit from PenOptions, so only other values are written.
      if (MiterLimit () != 10)
         pen.MiterLimit = MiterLimit ();
      DashStyle style = DashStyle ();
      // A dash pattern always wins and forces the Custom style; without a pattern, a Custom style
      // has nothing to draw and falls back to Solid.
      if (DashPattern () == null) {
         if (style == System.Drawing.Drawing2D.DashStyle.Custom)
            style = System.Drawing.Drawing2D.DashStyle.Solid;
      }
      else {
         style = System.Drawing.Drawing2D.DashStyle.Custom;
         pen.DashPattern = DashPattern ();
      }
      switch (style) {
      // Solid pens return here, so DashCap and DashOffset are left untouched for them.
      case System.Drawing.Drawing2D.DashStyle.Solid:
         return pen;
      // The Custom style already took effect when DashPattern was assigned above.
      case System.Drawing.Drawing2D.DashStyle.Custom:
         break;
      default:
         pen.DashStyle = style;
         break;
      }
      if (DashCap () != (DashCap)(-1))
         pen.DashCap = DashCap ();
      pen.DashOffset = 0;
      return pen;
   }

   /// <summary>
   /// Returns one Pen shared by all specs through static fields. The caller must not dispose it,
   /// and it is disposed as soon as a differing spec asks for a pen or ClearCache runs. The first
   /// call compares against a null cachedSpec, which gives 1 and builds the pen.
   /// </summary>
   public Pen  GetCachedPen ()
   {
      if (CompareTo (cachedSpec) != 0) {
         if (cachedPen != null)
            cachedPen.Dispose ();
         cachedPen = CreatePen ();
         // A snapshot copy is stored, so later changes to this spec make the next call rebuild the
         // pen instead of returning the old one.
         cachedSpec = new PenSpec (this);
      }
      return cachedPen;
   }
    private static PenSpec cachedSpec = null;
    private static Pen cachedPen = null;

   /// <summary>
   /// キャッシュした Pen を開放する。
   /// </summary>
   public static void  ClearCache ()
   {
      if (cachedPen != null) {
         cachedPen.Dispose ();
         cachedPen = null;
      }
      cachedSpec = null;
   }

   private sealed partial class PenOptions: IComparable<PenOptions>
   {
      public PenAlignment  Alignment;
      public float[]  CompoundArray;
      public LineCap  StartCap;
      public LineCap  EndCap;
      public LineJoin  LineJoin;
      public float  MiterLimit;
      public DashStyle  DashStyle;
      public float[]  DashPattern;
      public DashCap  DashCap;

      /// <summary>
      /// Starts every field at the value its matching Default method returns, which is what the
      /// getters report while a spec has no options.
      /// </summary>
      public PenOptions ()
      {
         Alignment = DefaultAlignment ();
         CompoundArray = DefaultCompoundArray ();
         StartCap = DefaultStartCap ();
         EndCap = DefaultEndCap ();
         LineJoin = DefaultLineJoin ();
         MiterLimit = DefaultMiterLimit ();
         DashStyle = DefaultDashStyle ();
         DashPattern = DefaultDashPattern ();
         DashCap = DefaultDashCap ();
      }

      // GDI+ pen defaults, reported while a spec has no options.
      public static PenAlignment  DefaultAlignment () { return PenAlignment.Center; }
      public static float[]  DefaultCompoundArray () { return null; }
      public static LineCap  DefaultStartCap () { return LineCap.Flat; }
      public static LineCap  DefaultEndCap () { return LineCap.Flat; }
      public static LineJoin  DefaultLineJoin () { return LineJoin.Miter; }
      public static float  DefaultMiterLimit () { return 10; }
      public static DashStyle  DefaultDashStyle () { return DashStyle.Solid; }
      public static float[]  DefaultDashPattern () { return null; }
      public static DashCap  DefaultDashCap () { return DashCap.Flat; }
      /// <summary>
      /// Compares fields in the order CreatePen applies them, normalising values the way CreatePen
      /// does, so that specs which build the same pen compare equal; enum fields compare by their
      /// integer difference.
      /// </summary>
      public int  CompareTo (PenOptions other)
      {
         if (other == null)
            return 1;
         if (Alignment != other.Alignment)
            return (int) Alignment - (int) other.Alignment;
         // Compound arrays count only when alignment is not Inset, matching CreatePen; they
         // compare by length first, then element by element.
         if (Alignment != PenAlignment.Inset) {
            if (CompoundArray == null) {
               if (other.CompoundArray != null)
                  return -1;
            }
            else {
               if (other.CompoundArray == null)
                  return 1;
               if (CompoundArray.Length != other.CompoundArray.Length)
                  return CompoundArray.Length - other.CompoundArray.Length;
               for (int i = 0; i < CompoundArray.Length; i++) {
                  if (CompoundArray[i] != other.CompoundArray[i]) {
                     if (CompoundArray[i] < other.CompoundArray[i])
                        return -1;
                     return 1;
                  }
               }
            }
         }
         LineCap capA = StartCap;
         LineCap capB = other.StartCap;
         // Custom caps count as Flat, since that is how CreatePen draws them.
         if (capA == LineCap.Custom)
            capA = LineCap.Flat;
         if (capB == LineCap.Custom)
            capB = LineCap.Flat;
         if (capA != capB)
            return (int) capA - (int) capB;
         capA = EndCap;
         capB = other.EndCap;
         if (capA == LineCap.Custom)
            capA = LineCap.Flat;
         if (capB == LineCap.Custom)
            capB = LineCap.Flat;
         if (capA != capB)
            return (int) capA - (int) capB;
         if (LineJoin != other.LineJoin)
            return (int) LineJoin - (int) other.LineJoin;
         if (MiterLimit != other.MiterLimit) {
            if (MiterLimit < other.MiterLimit)
               return -1;
            return 1;
         }
         DashStyle styleA = DashStyle;
         DashStyle styleB = other.DashStyle;
         // The effective style of each side is worked out as in CreatePen: a pattern forces
         // Custom, and Custom without a pattern becomes Solid. Example: Custom with no pattern
         // against Solid with no pattern gives Solid on both sides, and the comparison continues.
         if (DashPattern == null) {
            if (other.DashPattern != null)
               return -1;
            if (styleA == DashStyle.Custom)
               styleA = DashStyle.Solid;
         }
         else
            styleA = DashStyle.Custom;
         if (other.DashPattern == null) {
            if (DashPattern != null)
               return 1;
            if (styleB == DashStyle.Custom)
               styleB = DashStyle.Solid;
         }
         else
            styleB = DashStyle.Custom;
         if (styleA != styleB)
            return (int) styleA - (int) styleB;
         // Dash pattern and dash cap matter only for non-solid styles, since CreatePen leaves them
         // off Solid pens; when this pattern is non-null the other is too, because a null other
         // pattern already returned 1 above.
         if (styleA != DashStyle.Solid) {
            if (DashPattern != null) {
               // Length is compared first: [2, 1] against [2, 1, 1] returns 2 - 3 = -1.
               if (DashPattern.Length != other.DashPattern.Length)
                  return DashPattern.Length - other.DashPattern.Length;
               for (int j = 0; j < DashPattern.Length; j++) {
                  if (DashPattern[j] != other.DashPattern[j]) {
                     if (DashPattern[j] < other.DashPattern[j])
                        return -1;
                     return 1;
                  }
               }
            }
            if (DashCap != other.DashCap)
                return (int) DashCap - (int) other.DashCap;
         }
         return 0;
      }
   }
}
