/*
 * Builds an encryptor from ipm80h1 with the given keySize and PKCS7 padding for EncryptingWriter,
 * which encrypts prefix and then the written data into output.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
	
	internal 
	class Rc2EncryptingWriter : nsoftware.core.EncryptingWriter
	{
		internal  Rc2EncryptingWriter(nsoftware.core.j2cs.ipm80g output, byte[] key, byte[] iv, int keySize, byte[] prefix) : base(output, CreateTransform(key, iv, keySize), prefix)
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv, int keySize)
		{
			try
			{
				// When ipm80h4.q is set the algorithm is refused. This exception is caught below
				// and rethrown as ipm80o code 220, like any error from CreateEncryptor.
				if (ipm80h4.q)
				{
					throw new System.Security.Cryptography.CryptographicException("Symmetric algorithm \"RC2\" is not supported in FIPS compliance mode.");
				}
				System.Security.Cryptography.ICryptoTransform transform = null;
				System.Security.Cryptography.SymmetricAlgorithm algorithm = new ipm80h1();
				((nsoftware.core.ipm80h1) algorithm).KeySize = keySize;
				algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				transform = algorithm.CreateEncryptor(key, iv);
				return transform;
			}
			catch (System.Exception ex)
			{
				throw new ipm80o(220, "Unknown crypto error: " + ipm80o.c(ex));
			}
		}
	}
}
