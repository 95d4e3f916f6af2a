namespace nsoftware.core
{

/// <summary>A DSA public key: parameters (de) and y (bi).</summary>
internal class ipm80de : ipm80ih
{

	private ipm80em p;

	private ipm80eh y;

	/// <summary>
	/// The base key gets y as a big integer. p, q and g are kept in that order.
	/// </summary>
	public ipm80de(ipm80eh y, ipm80eh p, ipm80eh q, ipm80eh g) : base(new ipm80d9.Big { a = y.k() }.d())
	{
		this.y = y;
		this.p = new ipm80em();
		this.p.a.a = p.k();
		this.p.b.a = q.k();
		this.p.c.a = g.k();
	}

	public ipm80em de()
	{
		return p;
	}

	public ipm80eh bi()
	{
		return y;
	}

}

}
