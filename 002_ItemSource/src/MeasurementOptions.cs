using StoreModel;

/// <summary>
/// 数値入力のオプションを表します。
/// </summary>
internal sealed class MeasurementOptions:StoreNode {
  #region プロパティを設定する.

  /// <summary>
  /// 最小値を取得、または設定します。
  /// </summary>
  protected override decimal Minimum { get; set; }

  /// <summary>
  /// 最大値を取得、または設定します。
  /// </summary>
  protected override decimal Maximum { get; set; }

  /// <summary>
  /// 増分を取得、または設定します。
  /// </summary>
  protected override decimal Increment { get; set; }

  /// <summary>
  /// 精度を取得、または設定します。
  /// </summary>
  protected override uint Precision { get; set; }

  #endregion

  /// <summary>
  /// 文字幅を取得します。
  /// </summary>
  public decimal Width { get { return Minimum; } }

  /// <summary>
  /// 文字高さを取得します。
  /// </summary>
  public decimal Height { get { return Maximum; } }

  /// <summary>
  /// 文字間隔を取得します。
  /// </summary>
  public decimal Scale { get { return Increment; } }

  /// <summary>
  /// ペン番号を取得します。
  /// </summary>
  public uint PenIndex { get { return Precision; } }
}
