using System;
using System.Runtime.InteropServices;

namespace CryptoSupport
{
	// The native CryptUtils (keys of a mail): Apicrypt key folder and user key, read by Email.crypt and initFromCryptEml;
	// the S/MIME session (PkcsSession*) of the mail session, read by crypt(2), crypt(3) and the opening of S/MIME mail.
	public unsafe struct CryptUtils
	{
		public fixed sbyte KeyFolder[260];
		public fixed sbyte UserKey[64];
		internal IntPtr Pkcs;

		// A new native CryptUtils (freed with Marshal.FreeHGlobal).
		public static CryptUtils* create(string keyFolder, string userKey)
		{
			CryptUtils* utils = (CryptUtils*)Marshal.AllocHGlobal(sizeof(CryptUtils));
			byte[] folder = System.Text.Encoding.UTF8.GetBytes(keyFolder ?? ""), key = System.Text.Encoding.UTF8.GetBytes(userKey ?? "");
			for (int i = 0; i < 260; i++) utils->KeyFolder[i] = i < folder.Length && i < 259 ? (sbyte)folder[i] : (sbyte)0;
			for (int i = 0; i < 64; i++) utils->UserKey[i] = i < key.Length && i < 63 ? (sbyte)key[i] : (sbyte)0;
			utils->Pkcs = IntPtr.Zero;
			return utils;
		}
	}
}
