namespace nsoftware.core
{

/// <summary>DSA public key values: y, p, q, g.</summary>
internal class ipm80ct : ipm80i9
{

	/// <summary>
	/// Arguments pass to the base in the same order: y, p, q, g.
	/// </summary>
	public ipm80ct(ipm80eh y, ipm80eh p, ipm80eh q, ipm80eh g) : base(y, p, q, g)
	{
	}

}

}
