/// <summary>
/// Nearest features found by a hit test: squared distances with the index of the vertex, the
/// segment and the rounded corner they belong to, and the distance to the label text.
/// </summary>
internal struct HitInfo
{
	public float PointDistance;
	public int PointIndex;
	public float SegmentDistance;
	public int SegmentIndex;
	public float CornerDistance;
	public int CornerIndex;
	public float LabelDistance;
}
