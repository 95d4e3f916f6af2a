namespace nsoftware.core
{

/// <summary>PKCS #12 PBE parameters: salt (a) and iterations (b).</summary>
internal class ipm80p : ipm80d9
{

	internal ipm80gq a = new ipm80gq();

	internal ipm80d9.Int b = new ipm80d9.Int();

	/// <summary>
	/// 0x30 is the DER tag of a SEQUENCE.
	/// </summary>
	public ipm80p() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		// Salt comes before iterations, as in the encoding.
		return new ipm80d9[] { a, b };
	}

}

}
