/*
 * Holds a nested Record of plain public index, position, size and layer fields.
 */
namespace App;

public class DataFormat
{
	public class Record
	{
		public int Index;

		public long StartPosition;

		public long EndPosition;

		public int Width;

		public int Height;

		public int Layer;
	}
}
