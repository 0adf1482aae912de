using System.IO;

/// <summary>
/// An image embedded in a drawing file: its name and bytes.
/// </summary>
internal sealed class BinaryRecord
{
	public string Name;

	public byte[] Data;

	public BinaryRecord(string name, byte[] data)
	{
		this.Name = name;
		this.Data = data;
	}

	/// <summary>
	/// Writes the bytes to a new temporary file and returns its path; the caller deletes it.
	/// </summary>
	public string SaveToTempFile()
	{
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, this.Data);
		return path;
	}

	/// <summary>
	/// Drops the bytes once they have been written out.
	/// </summary>
	public void ReleaseData()
	{
		this.Data = null;
	}
}
