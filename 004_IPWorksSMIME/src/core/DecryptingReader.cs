/*
 * Decrypts a wrapped ipm80g stream with an ICryptoTransform, using a buffer of
 * ipm80g9.a(decryptor) times 10000 bytes. Each fill holds back its last blockSize bytes, so the
 * final block of the stream reaches TransformFinalBlock, while earlier bytes go through
 * TransformBlock. The decrypted bytes overwrite the front of buffer and are served by cw and cx
 * until the next fill.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	internal 
	class DecryptingReader : nsoftware.core.j2cs.ipm80g
	{
		private  System.Security.Cryptography.ICryptoTransform transform = null;
		
		private  nsoftware.core.j2cs.ipm80g source = null;
		
		private  byte[] buffer = null;
		
		private  int position = 0;
		
		private  int count = 0;
		
		private  int blockSize = 0;
		
		/// <summary>
		/// Offset of the held-back block in buffer; -1 until the first fill.
		/// </summary>
		private  int tailOffset = - 1;
		
		/// <summary>
		/// Set after TransformFinalBlock, after which every fill yields nothing.
		/// </summary>
		private  bool finished = false;
		
		internal  DecryptingReader(nsoftware.core.j2cs.ipm80g input, System.Security.Cryptography.ICryptoTransform decryptor) : base()
		{
			source = input;
			transform = decryptor;
			blockSize = ipm80g9.a(decryptor);
			buffer = new byte[ipm80g9.a(decryptor) * 10000];
		}
		
		public  override int cw()
		{
			if (position >= count)
			{
				FillBuffer();
				if (count <= 0)
				{
					return -1;
				}
			}
			return buffer[position++];
		}
		
		public  override int a0(byte[] destination)
		{
			return cx(destination, 0, destination.Length);
		}
		
		public  override int cx(byte[] destination, int offset, int length)
		{
			int copied = 0;
			while (copied < length)
			{
				if (position >= count)
				{
					FillBuffer();
				}
				if (count <= 0)
				{
					break;
				}
				int chunk = System.Math.Min(length - copied, count - position);
				ipm80h.a(buffer, position, destination, offset + copied, chunk);
				copied += chunk;
				position += chunk;
			}
			return copied;
		}
		
		public  override int b3()
		{
			int remaining = count - position + source.b3();
			return remaining > 0 ? remaining : 0;
		}
		
		public  override void d0()
		{
			source.d0();
		}
		
		private  int ReadFully(byte[] target, int offset, int length)
		{
			int total = 0;
			while (total < length)
			{
				int n = source.cx(target, offset + total, length - total);
				if (n <= 0)
				{
					break;
				}
				total += n;
			}
			return total;
		}
		
		private  void  FillBuffer()
		{
			count = position = 0;
			if (finished)
			{
				return ;
			}
			// On later fills the held block moves to the front and new data is read after it.
			// count then equals tailOffset, so the last blockSize bytes are held again. With
			// blockSize 16 and 16 new bytes, bytes 0..15 are decrypted and bytes 16..31 are held.
			if (tailOffset > - 1)
			{
				ipm80h.a(buffer, tailOffset, buffer, 0, blockSize);
				count = ReadFully(buffer, blockSize, buffer.Length - blockSize);
				tailOffset = count;
			}
			else
			{
				// On the first fill the whole buffer is read and its last blockSize bytes become
				// the tail. For example, 160000 bytes with blockSize 16 give tailOffset 159984.
				count = ReadFully(buffer, 0, buffer.Length);
				tailOffset = count - blockSize;
			}
			if (count > 0 && tailOffset > 0)
			{
				byte[] decrypted = new byte[tailOffset];
				try
				{
					count = transform.TransformBlock(buffer, 0, tailOffset, decrypted, 0);
				}
				catch (System.Exception ex)
				{
					throw new ipm80et(220, "Unknown crypto error: " + ipm80o.c(ex));
				}
				ipm80h.a(decrypted, 0, buffer, 0, decrypted.Length);
				// A transform may output nothing for this call, so another fill is tried rather
				// than reporting end of data.
				if (count == 0)
				{
					FillBuffer();
				}
			}
			else
			{
				// Reached when no new data arrived, so only the held block remains to be
				// finalised. A failure here, such as invalid padding, becomes code 192.
				try
				{
					buffer = transform.TransformFinalBlock(buffer, tailOffset, blockSize);
					count = buffer.Length;
					finished = true;
				}
				catch (System.Exception)
				{
					throw new ipm80et(192, "Could not decode message.");
				}
			}
		}
	}
}
