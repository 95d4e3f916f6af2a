namespace nsoftware.core
{

/// <summary>
/// An RSA public key: public exponent (b1) and modulus (b2). The Certmgr engine calls it ipm80i, a name that in
/// nsoftware.core would take the place of the list j2cs.ipm80i in every engine: it stands here under this name.
/// </summary>
internal class RsaPublicKey : ipm80ih
{

	/// <summary>
	/// k.a holds the modulus and k.b the public exponent. b1 and b2 read them in that cross order.
	/// </summary>
	private ipm80fe k = new ipm80fe();

	/// <summary>The key of its PKCS #1 encoding.</summary>
	public RsaPublicKey(byte[] encoded) : base(encoded)
	{
		k.a(encoded);
	}

	/// <summary>
	/// The base receives null, and lr is then set to the encoding of k, so it reflects the given
	/// modulus and exponent.
	/// </summary>
	public RsaPublicKey(ipm80eh modulus, ipm80eh exponent) : base(null)
	{
		k.a.a = modulus.k();
		k.b.a = exponent.k();
		lr = k.d();
	}

	public ipm80eh b1()
	{
		return new ipm80eh(1, k.b.a);
	}

	public ipm80eh b2()
	{
		return new ipm80eh(1, k.a.a);
	}

}

}
