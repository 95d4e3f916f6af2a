namespace nsoftware.core
{

/// <summary>A PKCS #12 CertBag: certificate type (a) and value (b, [0]: ipm80hn holding the certificate).</summary>
internal class ipm80cw : ipm80d9
{

	internal ipm80dj a = new ipm80dj();

	/// <summary>
	/// The value is always read as ipm80hn, whatever certificate type a names.
	/// </summary>
	internal ipm80d9.Explicit b = new ipm80d9.Explicit(0xa0) { jp = () => new ipm80hn() };

	public ipm80cw() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
