namespace nsoftware.core
{

/// <summary>
/// A KeyTransRecipientInfo: version (a), issuer and serial number (b), key encryption algorithm (c),
/// encrypted key (d).
/// </summary>
internal class ipm80ib : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d9.IssuerSerial b = new ipm80d9.IssuerSerial();

	internal ipm80d8 c = new ipm80d8();

	internal ipm80gq d = new ipm80gq();

	public ipm80ib() : base(0x30)
	{
	}

	internal override bool Takes(int tag)
	{
		return tag == 0x30;
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c, d };
	}

}

}
