using System.Security.Cryptography;

namespace nsoftware.core
{

/// <summary>
/// Random numbers for keys, IVs and padding.
/// </summary>
internal class ipm80e
{

	private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

	/// <summary>Fills the array with random bytes.</summary>
	public void a(byte[] data)
	{
		lock (rng) rng.GetBytes(data);
	}

	/// <summary>A random number from 0 to bound - 1.</summary>
	public int a(int bound)
	{
		byte[] b = new byte[4];
		a(b);
		return (int)((System.BitConverter.ToUInt32(b, 0) & 0x7fffffff) % bound);
	}

}

}
