/*
 * Builds a PKCS7-padded encryptor from key and iv, using the SymmetricAlgorithm that ipm80g9.d
 * returns for "des", and gives it to EncryptingWriter, which encrypts prefix and then the written
 * data into output.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
	
	internal 
	class DesEncryptingWriter : nsoftware.core.EncryptingWriter
	{
		internal  DesEncryptingWriter(nsoftware.core.j2cs.ipm80g output, byte[] key, byte[] iv, byte[] prefix) : base(output, CreateTransform(key, iv), prefix)
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv)
		{
			try
			{
				System.Security.Cryptography.ICryptoTransform transform = null;
				System.Security.Cryptography.SymmetricAlgorithm algorithm = ipm80g9.d("des");
				ipm80g9.a(algorithm, System.Security.Cryptography.PaddingMode.PKCS7);
				transform = algorithm.CreateEncryptor(key, iv);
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
