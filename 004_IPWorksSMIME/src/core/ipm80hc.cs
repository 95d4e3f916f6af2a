namespace nsoftware.core
{

/// <summary>
/// A DigestInfo: digest algorithm (a) and digest (b).
/// </summary>
internal class ipm80hc : ipm80d9
{

	internal ipm80d8 a = new ipm80d8();

	internal ipm80gq b = new ipm80gq();

	public ipm80hc() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
