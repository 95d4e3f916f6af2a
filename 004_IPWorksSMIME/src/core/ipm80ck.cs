namespace nsoftware.core
{

/// <summary>
/// An attribute of a signer: its type (a) and values (b).
/// </summary>
internal class ipm80ck : ipm80d9
{

	internal ipm80dj a = new ipm80dj();

	internal ipm80d9.Values b = new ipm80d9.Values();

	public ipm80ck() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
