using System.Security.Cryptography;

namespace nsoftware.core
{

/// <summary>
/// RC2 whose key size (the effective key bits, 40 to 128) is set before the key.
/// </summary>
internal class ipm80h1 : SymmetricAlgorithm
{

	public ipm80h1()
	{
		LegalKeySizesValue = new KeySizes[] { new KeySizes(40, 1024, 8) };
		LegalBlockSizesValue = new KeySizes[] { new KeySizes(64, 64, 0) };
		BlockSizeValue = 64;
		FeedbackSizeValue = 64;
		KeySizeValue = 128;
	}

	private SymmetricAlgorithm Cipher(byte[] key)
	{
		RC2 rc2 = RC2.Create();
		rc2.Mode = Mode;
		rc2.Padding = Padding;
		rc2.KeySize = key.Length * 8;
		rc2.EffectiveKeySize = KeySize;
		return rc2;
	}

	public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
	{
		return Cipher(rgbKey).CreateEncryptor(rgbKey, rgbIV);
	}

	public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
	{
		return Cipher(rgbKey).CreateDecryptor(rgbKey, rgbIV);
	}

	public override void GenerateKey()
	{
		KeyValue = new byte[KeySizeValue / 8];
		new ipm80e().a(KeyValue);
	}

	public override void GenerateIV()
	{
		IVValue = new byte[8];
		new ipm80e().a(IVValue);
	}

}

}
