/*
 * Constructing this reader always fails: CreateTransform throws ipm80o code 702 before the
 * DecryptingReader constructor can run.
 */
using nsoftware.core.j2cs;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	
	internal 
	class Rc4DecryptingReader : nsoftware.core.DecryptingReader
	{
		internal  Rc4DecryptingReader(nsoftware.core.j2cs.ipm80g source, byte[] key) : base(source, CreateTransform(key))
		{
		}
		
		private static  System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key)
		{
			throw new ipm80o(702, "RC4 is not supported unless UseCryptoAPI is true.");
		}
	}
}
