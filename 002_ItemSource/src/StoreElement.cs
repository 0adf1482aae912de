namespace StoreModel
{
	/// <summary>
	/// One drawing element of the store (line, arc, point, text, dimension, solid, block
	/// reference, block definition or image). Each keeps its values in a HeaderBase record.
	/// </summary>
	internal abstract class StoreElement
	{
		/// <summary>
		/// The record this element fills; a block definition collects its children's records.
		/// </summary>
		internal abstract HeaderBase GetHeader();
	}
}
