namespace nsoftware.core
{

/// <summary>A private key: its encoding (lr: PKCS #1 RSAPrivateKey for RSA, the OpenSSL DSA structure for DSA).</summary>
internal class ipm80gj
{

	internal byte[] lr;

	/// <summary>
	/// The array is kept as given, not copied, so later changes by the caller show through lr.
	/// </summary>
	public ipm80gj(byte[] encoded)
	{
		lr = encoded;
	}

	public byte[] df()
	{
		return ipm80dl.h(lr);
	}

}

}
