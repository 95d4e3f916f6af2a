namespace nsoftware.core
{

/// <summary>DSA parameters: p (a, v()), q (b, w()), g (c, x()).</summary>
internal class ipm80em : ipm80d9
{

	internal ipm80d9.Big a = new ipm80d9.Big(), b = new ipm80d9.Big(), c = new ipm80d9.Big();

	public ipm80em() : base(0x30)
	{
	}

	/// <summary>
	/// Members are listed in the fixed order a, b, c, which the summary maps to p, q, g.
	/// </summary>
	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c };
	}

	public ipm80eh v() { return new ipm80eh(1, a.a); }

	public ipm80eh w() { return new ipm80eh(1, b.a); }

	public ipm80eh x() { return new ipm80eh(1, c.a); }

}

}
