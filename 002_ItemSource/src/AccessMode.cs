/// <summary>
/// Direction of a BinarySerializer.
/// </summary>
internal enum AccessMode
{
	Read,
	Write,
}
