using System.Security.Cryptography;

namespace nsoftware.core
{

/// <summary>
/// The symmetric ciphers by name, and their settings.
/// </summary>
internal class ipm80g9
{

	/// <summary>The cipher of the name: 3des, des, aes, rc2.</summary>
	public static SymmetricAlgorithm d(string name)
	{
		switch (name.ToLowerInvariant())
		{
		case "3des": return TripleDES.Create();
		case "des": return DES.Create();
		case "aes": return Rijndael.Create();
		case "rc2": return new ipm80h1();
		}
		throw new ipm80o(194, "Unsupported cipher \"" + name + "\".");
	}

	public static void a(SymmetricAlgorithm algorithm, PaddingMode padding)
	{
		algorithm.Padding = padding;
	}

	public static void a(SymmetricAlgorithm algorithm, CipherMode mode)
	{
		algorithm.Mode = mode;
	}

	/// <summary>Sets the key size in bits.</summary>
	public static void a(SymmetricAlgorithm algorithm, int keyBits)
	{
		algorithm.KeySize = keyBits;
	}

	/// <summary>Input block size of the transform.</summary>
	public static int a(ICryptoTransform transform)
	{
		return transform.InputBlockSize;
	}

	/// <summary>Output block size of the transform.</summary>
	public static int b(ICryptoTransform transform)
	{
		return transform.OutputBlockSize;
	}

}

}
