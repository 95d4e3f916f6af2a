namespace nsoftware.core
{

/// <summary>
/// RC2-CBC parameters: version (c, standing for the effective key bits) and IV (b).
/// </summary>
internal class ipm80fx : ipm80d9
{

	internal ipm80d9.Int c = (ipm80d9.Int)new ipm80d9.Int().Absent();

	internal ipm80gq b = new ipm80gq();

	public ipm80fx() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { c, b };
	}

	/// <summary>The effective key bits.</summary>
	public int a()
	{
		if (!c.e) return 32;
		switch (c.a)
		{
		case 160: return 40;
		case 120: return 64;
		case 58: return 128;
		}
		return c.a;
	}

	public void a(int bits)
	{
		c.e = true;
		c.a = bits == 40 ? 160 : bits == 64 ? 120 : bits == 128 ? 58 : bits;
	}

}

}
