namespace nsoftware.core
{

/// <summary>DSA private key values: x, p, q, g.</summary>
internal class ipm80u : ipm80i9
{

	/// <summary>
	/// The base receives the values in the order x, p, q, g.
	/// </summary>
	public ipm80u(ipm80eh x, ipm80eh p, ipm80eh q, ipm80eh g) : base(x, p, q, g)
	{
	}

}

}
