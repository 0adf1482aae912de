/// <summary>
/// エディタが保持している項目を取得する機能を提供します。
/// </summary>
internal class ItemStateAccessor : ImageButtonControl
{
	/// <summary>
	/// This always builds a non-selection button whose model is the host's cpg entry, so clicks
	/// reach that entry and its enabled changes are tracked.
	/// </summary>
	public ItemStateAccessor(EditorHost host, string caption, System.Drawing.Font font, System.Drawing.Image img)
		: base(false, GetState(host), caption, font, img)
	{
	}

	/// <summary>
	/// エディタが保持している項目を取得します。
	/// </summary>
	/// <param name="frame">処理対象のエディタ。</param>
	public static ListEntry GetState( EditorHost frame )
	{
		return frame.cpg;
	}
}
