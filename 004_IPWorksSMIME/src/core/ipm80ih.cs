namespace nsoftware.core
{

/// <summary>A public key: its encoding (lr: PKCS #1 RSAPublicKey for RSA, INTEGER y for DSA).</summary>
internal class ipm80ih
{

	internal byte[] lr;

	/// <summary>
	/// The encoding is kept as given; df returns it through ipm80dl.h.
	/// </summary>
	public ipm80ih(byte[] encoded)
	{
		lr = encoded;
	}

	public byte[] df()
	{
		return ipm80dl.h(lr);
	}

}

}
