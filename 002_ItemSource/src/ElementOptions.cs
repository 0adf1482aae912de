using StoreModel;

/// <summary>
/// 要素のオプションを表します。
/// </summary>
internal sealed class ElementOptions:StoreCell {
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

  /// <summary>
  /// 名前を取得します。
  /// </summary>
  public string Name { get { return Title; } }

  /// <summary>
  /// 状態を取得します。0 は非表示です。
  /// </summary>
  public uint Visible { get { return Weight; } }
}
