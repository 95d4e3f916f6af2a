/*
 * Builds a PKCS7-padded decryptor from key and iv, using the SymmetricAlgorithm that ipm80g9.d
 * returns for "aes", and hands it to DecryptingReader, which reads the wrapped source and decrypts
 * it.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
	
	internal 
	class AesDecryptingReader : nsoftware.core.DecryptingReader
	{
		internal  AesDecryptingReader(nsoftware.core.j2cs.ipm80g source, byte[] key, byte[] iv) : base(source, CreateTransform(key, iv))
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv)
		{
			try
			{
				System.Security.Cryptography.ICryptoTransform transform = null;
				System.Security.Cryptography.SymmetricAlgorithm algorithm = ipm80g9.d("aes");
				ipm80g9.a(algorithm, System.Security.Cryptography.PaddingMode.PKCS7);
				transform = algorithm.CreateDecryptor(key, iv);
				return transform;
			}
			catch (System.Exception ex)
			{
				// Any failure while building the transform, such as a key or IV size the algorithm
				// rejects, is rethrown as ipm80o code 220.
				throw new ipm80o(220, "Unknown crypto error: " + ipm80o.c(ex));
			}
		}
	}
}
