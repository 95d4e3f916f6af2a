namespace nsoftware.core
{

/// <summary>
/// An attribute of a name: its type (a) and value (b).
/// </summary>
internal class ipm80a5 : ipm80d9
{

	internal ipm80dj a = new ipm80dj();

	internal ipm80d9 b = new ipm80d9.Any();

	public ipm80a5() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
