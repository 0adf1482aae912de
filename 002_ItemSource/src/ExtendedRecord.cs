/// <summary>
/// Reads or writes nine numeric fields and then two strings after the base element's own data,
/// choosing the direction from the serializer, so both branches must keep exactly the same field
/// order.
/// </summary>
sealed class ExtendedRecord : SerializableElement
{
	public double X;
	public double Y;
	public double Z;
	public double Width;
	public uint Count;
	public double Top;
	public double Bottom;
	public double Left;
	public double Right;
	public string Label;
	public string Caption;

	public override void Serialize(BinarySerializer r)
	{
		base.Serialize(r);

		if (r.IsWriting())
		{
			r.Write(X);
			r.Write(Y);
			r.Write(Z);
			r.Write(Width);
			r.Write(Count);
			r.Write(Top);
			r.Write(Bottom);
			r.Write(Left);
			r.Write(Right);
			r.WriteString(Label, 0);
			r.WriteString(Caption, 0);
		}
		else
		{
			r.Read(out X);
			r.Read(out Y);
			r.Read(out Z);
			r.Read(out Width);
			r.Read(out Count);
			r.Read(out Top);
			r.Read(out Bottom);
			r.Read(out Left);
			r.Read(out Right);
			r.ReadString(out Label, 0);
			r.ReadString(out Caption, 0);
		}
	}

	/// <summary>
	/// Returns the same resource-looked-up string that SaveFile.RegisterTypes uses as the key for
	/// this type.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string ClassId()
	{
		return StringResourceLoader.LookupString(-622420226);
	}
}
