/*
 * Encrypts and decrypts byte buffers with Rijndael, taking the key and IV from the SHA-1 hash of
 * an ASCII-encoded password. The constructor fills the shared key and iv arrays and builds a first
 * encryptor and decryptor. Encrypt rebuilds its encryptor with PKCS7 padding on every call.
 * Decrypt reuses its decryptor and, when that fails, rebuilds it with PKCS7, then ANSIX923, then
 * ISO10126 padding. Both return 0 on success and -1 on CryptographicException, handing back a new
 * output array and writing its length through the pointer.
 */
using System;
using System.Security;

namespace CryptoSupport
{
	internal class RijndaelCipher
	{
		/// <summary>
		/// Set to 128 bits, then converted in the constructor to a byte count of 16, which it holds
		/// from then on.
		/// </summary>
		private int keySize;

		/// <summary>
		/// Starts as the algorithm's BlockSize in bits and ends as a byte count, for example 128
		/// becomes 16, which is also the iv length.
		/// </summary>
		private int blockSize;

		private byte[] key;

		private byte[] iv;

		private System.Security.Cryptography.RijndaelManaged rijndael;

		private System.Security.Cryptography.ICryptoTransform encryptor;

		private System.Security.Cryptography.ICryptoTransform decryptor;

		public RijndaelCipher(string password)
		{
			int keyLength;
			byte[] keyBuffer;
			int ivLength;
			byte[] hash;
			System.Security.Cryptography.RijndaelManaged algorithm = new System.Security.Cryptography.RijndaelManaged();
			rijndael = algorithm;
			keySize = 128;
			blockSize = algorithm.BlockSize;
			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			// ASCII encoding turns characters outside 0–127 into '?', so passwords that differ
			// only in such characters hash the same. SHA-1 yields 20 bytes, which covers both the
			// 16-byte key and the 16-byte iv.
			hash = new System.Security.Cryptography.SHA1CryptoServiceProvider().ComputeHash(encoding.GetBytes(password));
			keyLength = keySize / 8;
			keySize = keyLength;
			ivLength = blockSize / 8;
			blockSize = ivLength;
			keyBuffer = new byte[keyLength];
			key = keyBuffer;
			iv = new byte[ivLength];
			System.Array.Copy(hash, keyBuffer, keyLength);
			// Both copies start at hash[0], so with a 16-byte key and a 16-byte block the key and
			// iv hold the same 16 bytes.
			System.Array.Copy(hash, iv, blockSize);
			try
			{
				rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				encryptor = rijndael.CreateEncryptor(key, iv);
				decryptor = rijndael.CreateDecryptor(key, iv);
			}
			catch (System.Exception)
			{
			}
		}

		public void ResetState()
		{
		}

		/// <summary>
		/// output is replaced by a new array rather than filled in, so callers must read the ref
		/// result. Only the first length bytes of input are read. PKCS7 always adds padding, so
		/// both 20 and 16 input bytes come out as 32.
		/// </summary>
		public unsafe int Encrypt(byte[] input, int length, ref byte[] output, int* outputLength)
		{
			byte[] result;
			System.Security.Cryptography.ICryptoTransform transform;
			try
			{
				// The padding is reset here because Decrypt may have left rijndael set to ANSIX923
				// or ISO10126.
				rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				transform = rijndael.CreateEncryptor(key, iv);
				encryptor = transform;
				result = transform.TransformFinalBlock(input, 0, length);
				output = result;
				*outputLength = result.Length;
			}
			catch (System.Security.Cryptography.CryptographicException)
			{
				return -1;
			}
			return 0;
		}

		public unsafe int Decrypt(byte[] input, int length, ref byte[] output, int* outputLength)
		{
			byte[] result;
			try
			{
				// This first attempt reuses whatever decryptor the last fallback left behind, so
				// after a successful ISO10126 retry later calls start with ISO10126.
				result = decryptor.TransformFinalBlock(input, 0, length);
				output = result;
				*outputLength = result.Length;
			}
			catch (System.Security.Cryptography.CryptographicException)
			{
				rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				decryptor = rijndael.CreateDecryptor(key, iv);
				try
				{
					result = decryptor.TransformFinalBlock(input, 0, length);
					output = result;
					*outputLength = result.Length;
				}
				catch (System.Security.Cryptography.CryptographicException)
				{
					// Each fallback changes rijndael.Padding as well as the decryptor, and that
					// change carries over to later calls.
					rijndael.Padding = System.Security.Cryptography.PaddingMode.ANSIX923;
					decryptor = rijndael.CreateDecryptor(key, iv);
					try
					{
						result = decryptor.TransformFinalBlock(input, 0, length);
						output = result;
						*outputLength = result.Length;
					}
					catch (System.Security.Cryptography.CryptographicException)
					{
						rijndael.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
						decryptor = rijndael.CreateDecryptor(key, iv);
						try
						{
							result = decryptor.TransformFinalBlock(input, 0, length);
							output = result;
							*outputLength = result.Length;
						}
						catch (System.Security.Cryptography.CryptographicException)
						{
							// This is reached only when all four attempts fail, and output and
							// outputLength are left untouched.
							return -1;
						}
					}
				}
			}
			return 0;
		}
	}
}
