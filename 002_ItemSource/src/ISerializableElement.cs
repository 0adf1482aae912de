/// <summary>
/// An element BinarySerializer can read and write: its data, its registered class name and the
/// class version written with a new class tag.
/// </summary>
internal interface ISerializableElement
{
	void Serialize(BinarySerializer serializer);

	string ClassId();

	ushort ClassVersion();
}
