/*
 * Constructing this writer always fails: CreateTransform throws ipm80o code 702 before the
 * EncryptingWriter constructor runs.
 */
using nsoftware.core.j2cs;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	
	internal 
	class Rc4EncryptingWriter : nsoftware.core.EncryptingWriter
	{
		internal  Rc4EncryptingWriter(nsoftware.core.j2cs.ipm80g output, byte[] key, byte[] prefix) : base(output, CreateTransform(key), prefix)
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key)
		{
			throw new ipm80o(702, "RC4 is not supported unless UseCryptoAPI is true.");
		}
	}
}
