using OptionsModel=Options.OptionsModel;

/// <summary>
/// 要素のオプションを表します。
/// </summary>
internal sealed class ElementOptions:OptionsModel.ElementBase {
  #region プロパティの設定.

  /// <summary>
  /// タイトルを取得、または設定します。
  /// </summary>
  protected override string Title { get; set; }

  /// <summary>
  /// 重みを取得、または設定します。
  /// </summary>
  protected override uint Weight { get; set; }

  /// <summary>
  /// フラグを取得、または設定します。
  /// </summary>
  protected override uint Flags { get; set; }

  #endregion
}
