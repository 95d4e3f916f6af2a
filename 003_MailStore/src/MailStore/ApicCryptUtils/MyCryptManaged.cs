using System;
using CryptoSupport;

namespace ApicCryptUtils
{
	// Local encryption with the user's password (options file, mailbox): AES through RijndaelCipher.
	public class MyCryptManaged
	{
		private RijndaelCipher cipher;

		public int setPassword(string password)
		{
			if (string.IsNullOrEmpty(password)) return -1;
			cipher = new RijndaelCipher(password);
			return 0;
		}

		public unsafe byte[] cryptBytes(byte[] data)
		{
			byte[] output = null;
			int length;
			if (cipher == null) throw new InvalidOperationException("Mot de passe non défini");
			return cipher.Encrypt(data, data.Length, ref output, &length) == 0 ? output : null;
		}

		// null when the password does not decrypt the data
		public unsafe byte[] decryptBytes(byte[] data)
		{
			byte[] output = null;
			int length;
			if (cipher == null) throw new InvalidOperationException("Mot de passe non défini");
			return cipher.Decrypt(data, data.Length, ref output, &length) == 0 ? output : null;
		}
	}
}
