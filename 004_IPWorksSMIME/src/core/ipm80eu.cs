namespace nsoftware.core
{

/// <summary>Events of the certificate manager: a certificate of a chain (bw), of a store (bx), an error (by),
/// a key (bz), a store (b0).</summary>
internal interface ipm80eu
{

	/// <summary>
	/// Each event carries its values as plain arguments, so implementers need no event object.
	/// </summary>
	void bw(byte[] certEncoded, string subject, string issuer, string serialNumber, int trustStatus, int trustInfo);

	void bx(byte[] certEncoded, string subject, string issuer, string serialNumber, bool hasPrivateKey);

	void by(int code, string description);

	void bz(string keyContainer, int keyType, string algorithm, int keyLength);

	void b0(string certStore);

}

}
