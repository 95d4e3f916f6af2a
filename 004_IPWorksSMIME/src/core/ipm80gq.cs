namespace nsoftware.core
{

/// <summary>
/// An OCTET STRING (a). Marked as a cut (jx), it stands for a content streamed after the encoding.
/// </summary>
internal class ipm80gq : ipm80d9
{

	internal byte[] a = ipm80h4.b;

	public ipm80gq() : base(4)
	{
	}

	public ipm80gq(byte[] value) : this()
	{
		a = value;
	}

	public ipm80gq(int tag) : base(tag)
	{
	}

	protected internal override byte[] jl()
	{
		return a;
	}

	protected internal override void jn()
	{
		a = jd;
	}

}

}
