/*
 * Both static methods take data and a key but always throw, reporting that RC4 needs UseCryptoAPI.
 */
using System;

namespace nsoftware.core
{
	/* package */ 
	internal class ipm80f9
	{

		public static byte[] b(byte[] data, byte[] key)
		{
			{
				throw new Exception("RC4 is not supported unless UseCryptoAPI is true.");
			}
		}

		public static byte[] a(byte[] data, byte[] key)
		{
			{
				throw new Exception("RC4 is not supported unless UseCryptoAPI is true.");
			}
		}

	}
}
