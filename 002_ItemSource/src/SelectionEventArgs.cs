using System;
using System.Windows.Forms;

/// <summary>選択イベント引数クラス</summary>
sealed class SelectionEventArgs : EventArgs {
	/// <summary>キー</summary>
	public string Key;

	/// <summary>有効のとき true</summary>
	public bool IsActive;

	/// <summary>説明</summary>
	public string Description;


	/// <summary>選択イベント引数クラスの初期化をします。</summary>
	/// <param name="key">キー。</param>
	/// <param name="isActive">有効のとき true。</param>
	/// <param name="description">説明。</param>
	public SelectionEventArgs(string key, bool isActive, string description) {
		// Values are stored as given, and a null key or description is accepted.
		this.Key = key;
		this.IsActive = isActive;
		this.Description = description;
	}
}
