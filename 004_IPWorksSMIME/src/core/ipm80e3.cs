namespace nsoftware.core
{

/// <summary>
/// A PKCS #1 RSAPrivateKey: version (v), modulus (b), public exponent (c), private exponent (d), primes (e, f),
/// exponents (g, h), coefficient (i).
/// </summary>
internal class ipm80e3 : ipm80d9
{

	internal ipm80d9.Int v = new ipm80d9.Int();

	internal ipm80d9.Big b = new ipm80d9.Big(), c = new ipm80d9.Big(), d = new ipm80d9.Big(), e = new ipm80d9.Big(), f = new ipm80d9.Big(), g = new ipm80d9.Big(), h = new ipm80d9.Big(), i = new ipm80d9.Big();

	/// <summary>
	/// 0x30 is the DER tag of a SEQUENCE.
	/// </summary>
	public ipm80e3() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		// The ASN.1 field order of the structure; reordering the array changes the encoding.
		return new ipm80d9[] { v, b, c, d, e, f, g, h, i };
	}

}

}
