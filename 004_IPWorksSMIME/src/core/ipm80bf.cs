namespace nsoftware.core
{

/// <summary>A PKCS #8 EncryptedPrivateKeyInfo: encryption algorithm (a) and encrypted PrivateKeyInfo (b).</summary>
internal class ipm80bf : ipm80d9
{

	internal ipm80d8 a = new ipm80d8();

	internal ipm80gq b = new ipm80gq();

	public ipm80bf() : base(0x30)
	{
	}

	/// <summary>
	/// The fields are encoded in this order: algorithm first, then the encrypted data.
	/// </summary>
	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
