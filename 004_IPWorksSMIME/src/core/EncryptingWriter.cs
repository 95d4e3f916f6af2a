/*
 * Encrypts the bytes written to it with an ICryptoTransform and writes the ciphertext to target.
 * Plaintext collects in buffer, and a full buffer goes through TransformBlock. Closing pushes the
 * remainder through TransformFinalBlock before target.b7 and target.d0 are called. prefix is
 * written first, so it is encrypted ahead of the caller's data.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	internal 
	class EncryptingWriter : nsoftware.core.j2cs.ipm80g
	{
		private  System.Security.Cryptography.ICryptoTransform transform = null;
		
		private  nsoftware.core.j2cs.ipm80g target = null;
		
		private  byte[] buffer = null;
		
		private  int count = 0;
		
		internal  EncryptingWriter(nsoftware.core.j2cs.ipm80g output, System.Security.Cryptography.ICryptoTransform encryptor, byte[] prefix)
		{
			target = output;
			transform = encryptor;
			buffer = new byte[ipm80g9.a(encryptor) * 10000];
			// prefix must be non-null; an empty array adds nothing.
			dy(prefix);
		}
		
		public  override void dx(int value)
		{
			if (count >= buffer.Length)
			{
				Flush(false);
			}
			buffer[count++] = (byte) value;
		}
		
		public  override void dy(byte[] data)
		{
			dz(data, 0, data.Length);
		}
		
		public  override void dz(byte[] data, int offset, int length)
		{
			int written = 0;
			while (written < length)
			{
				if (count >= buffer.Length)
				{
					Flush(false);
				}
				int chunk = System.Math.Min(length - written, buffer.Length - count);
				ipm80h.a(data, offset + written, buffer, count, chunk);
				written += chunk;
				count += chunk;
			}
		}

		/// <summary>
		/// The final block must be encrypted before target is finished, so Flush(true) comes first.
		/// </summary>
		public override void d0()
		{
			Flush(true);
			target.b7();

			target.d0();
		}
		
		public  void  Flush(bool final)
		{
			try
			{
				// Only a full buffer with final false goes through TransformBlock. A partial
				// buffer takes the TransformFinalBlock path even when final is false.
				if (count == buffer.Length && !final)
				{
					byte[] encrypted = new byte[ipm80g9.b(transform) * 10000];
					int encryptedCount = transform.TransformBlock(buffer, 0, count, encrypted, 0);
					target.dz(encrypted, 0, encryptedCount);
				}
				else
				{
					target.dy(transform.TransformFinalBlock(buffer, 0, count));
				}
			}
			catch (System.Exception ex)
			{
				throw new ipm80o(220, "Error Encrypting data: " + ipm80o.c(ex));
			}
			// The buffer restarts empty after either path; any error becomes code 220.
			count = 0;
		}
	}
}
