using System.Security.Cryptography;

namespace nsoftware.core
{

/// <summary>
/// HMAC-MD5 of a key (CRAM-MD5 answers).
/// </summary>
internal class ipm80j
{

	private byte[] key;

	public ipm80j(byte[] key)
	{
		this.key = key;
	}

	public byte[] a(byte[] data)
	{
		using (HMACMD5 mac = new HMACMD5(key))
		{
			return mac.ComputeHash(data);
		}
	}

}

}
