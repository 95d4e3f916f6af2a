namespace nsoftware.core
{

/// <summary>
/// A CompressedData: version (a), compression algorithm (b), content (c; reading stops at its octets).
/// </summary>
internal class ipm80e9 : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d8 b = new ipm80d8();

	internal ipm80d9.Encap c = new ipm80d9.Encap();

	public ipm80e9() : base(0x30)
	{
		c.b.jp = delegate { ipm80gq content = new ipm80gq(); content.jx = true; return content; };
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c };
	}

}

}
