/*
 * Builds a PKCS7-padded decryptor from the algorithm that ipm80g9.d returns for "3des" and passes
 * it to DecryptingReader; any error becomes ipm80o code 220.
 */
using System;
using nsoftware.core.j2cs;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	
	internal 
	class TripleDesDecryptingReader : nsoftware.core.DecryptingReader
	{
		internal  TripleDesDecryptingReader(nsoftware.core.j2cs.ipm80g source, byte[] key, byte[] iv) : base(source, CreateTransform(key, iv))
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv)
		{
			try
			{
				System.Security.Cryptography.ICryptoTransform transform = null;
				System.Security.Cryptography.SymmetricAlgorithm algorithm = ipm80g9.d("3des");
				ipm80g9.a(algorithm, System.Security.Cryptography.PaddingMode.PKCS7);
				// CreateDecryptor receives a fresh array of iv's length, filled from iv by
				// ipm80h.a, rather than iv itself.
				byte[] ivCopy = new byte[iv.Length];
				ipm80h.a(iv, 0, ivCopy, 0, iv.Length);
				transform = algorithm.CreateDecryptor(key, ivCopy);
				return transform;
			}
			catch (System.Exception ex)
			{
				throw new ipm80o(220, "Unknown crypto error: " + ipm80o.c(ex));
			}
		}
	}
}
