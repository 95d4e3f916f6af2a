/*
 * Builds a decryptor from ipm80h1 with the given keySize and PKCS7 padding for DecryptingReader,
 * refusing when ipm80h4.q is set.
 */
using System.Security.Cryptography;

namespace nsoftware.core
{
	internal 
	class Rc2DecryptingReader : nsoftware.core.DecryptingReader
	{
		internal  Rc2DecryptingReader(nsoftware.core.j2cs.ipm80g source, byte[] key, byte[] iv, int keySize) : base(source, CreateTransform(key, iv, keySize))
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv, int keySize)
		{
			// There is no try block here, so this CryptographicException and any error from
			// CreateDecryptor reach the caller unwrapped.
			if (ipm80h4.q)
			{
				throw new System.Security.Cryptography.CryptographicException("Symmetric algorithm \"RC2\" is not supported in FIPS compliance mode.");
			}

			System.Security.Cryptography.ICryptoTransform transform = null;
			System.Security.Cryptography.SymmetricAlgorithm algorithm = new ipm80h1();
			((nsoftware.core.ipm80h1) algorithm).KeySize = keySize;
			algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			transform = algorithm.CreateDecryptor(key, iv);
			return transform;
		}
	}
}
