namespace nsoftware.core
{

/// <summary>
/// An AlgorithmIdentifier: the algorithm (a) and its parameters (b, NULL unless set).
/// </summary>
internal class ipm80d8 : ipm80d9
{

	internal ipm80dj a = new ipm80dj();

	internal ipm80d9 b = new ipm80c6();

	public ipm80d8() : base(0x30)
	{
		b.jg = true;
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

	protected internal override void jm(int index)
	{
		if (index == 1) b = new ipm80d9.Any().Opt();
	}

}

}
