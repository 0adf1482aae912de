namespace StoreModel
{
	/// <summary>
	/// A string value held by the store.
	/// </summary>
	internal abstract class StoreText
	{
		protected abstract string Text { get; set; }

		protected abstract void Clear();
	}
}
