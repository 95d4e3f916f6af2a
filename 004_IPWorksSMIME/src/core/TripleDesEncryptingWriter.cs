/*
 * Builds a PKCS7-padded encryptor from the algorithm that ipm80g9.d returns for "3des" for
 * EncryptingWriter; any error becomes ipm80o code 220.
 */
using System;
using nsoftware.core.j2cs;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	
	internal 
	class TripleDesEncryptingWriter : nsoftware.core.EncryptingWriter
	{
		internal  TripleDesEncryptingWriter(nsoftware.core.j2cs.ipm80g output, byte[] key, byte[] iv, byte[] prefix) : base(output, CreateTransform(key, iv), prefix)
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv)
		{
			try
			{
				System.Security.Cryptography.ICryptoTransform transform = null;
				System.Security.Cryptography.SymmetricAlgorithm algorithm = ipm80g9.d("3des");
				ipm80g9.a(algorithm, System.Security.Cryptography.PaddingMode.PKCS7);
				// CreateEncryptor receives a fresh array of iv's length, filled from iv by
				// ipm80h.a, rather than the caller's iv array.
				byte[] ivCopy = new byte[iv.Length];
				ipm80h.a(iv, 0, ivCopy, 0, iv.Length);
				transform = algorithm.CreateEncryptor(key, ivCopy);
				return transform;
			}
			catch (System.Exception ex)
			{
				throw new ipm80o(220, "Unable to encrypt data: " + ipm80o.c(ex));
			}
		}
	}
}
