namespace nsoftware.core
{

/// <summary>An EncryptedData: version (a) and encrypted content (b: type, algorithm, octets).</summary>
internal class ipm80ez : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d9.Encrypted b = new ipm80d9.Encrypted();

	/// <summary>
	/// 0x30 is the DER SEQUENCE tag. jk lists the members in encoding order, a before b.
	/// </summary>
	public ipm80ez() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
