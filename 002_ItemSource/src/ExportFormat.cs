/// <summary>
/// Options of the binary shape format.
/// </summary>
[System.Flags]
internal enum ExportFormat
{
	None = 0,
	/// <summary>Coordinates are stored raw, without scale or offset.</summary>
	RawCoordinates = 1,
	Raw = RawCoordinates,
	NoScale = RawCoordinates,
	Unscaled = RawCoordinates,
	Naitive = RawCoordinates,
	Absolute = RawCoordinates,
	SavePointSize = RawCoordinates,
}
