namespace nsoftware.core
{

/// <summary>A certificate extension: OID (a), value (b, DER), critical (c).</summary>
internal class ipm80hh
{

	internal string a;

	internal byte[] b;

	internal bool c;

	public ipm80hh(string oid, byte[] value)
	{
		a = oid;
		b = value;
	}

	public ipm80hh Clone()
	{
		// The critical flag is copied after construction because the constructor only takes the
		// OID and the value.
		return new ipm80hh(a, ipm80dl.h(b)) { c = c };
	}

}

}
