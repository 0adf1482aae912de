using OptionsModel=Options.OptionsModel;

/// <summary>
/// 数値入力のオプションを表します。
/// </summary>
internal sealed class MeasurementOptions:OptionsModel.MeasurementBase {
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
}
