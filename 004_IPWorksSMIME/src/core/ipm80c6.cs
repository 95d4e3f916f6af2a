namespace nsoftware.core
{

/// <summary>
/// A NULL (algorithm parameters).
/// </summary>
internal class ipm80c6 : ipm80d9
{

	public ipm80c6() : base(5)
	{
	}

}

}
