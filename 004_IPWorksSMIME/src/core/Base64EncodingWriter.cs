/*
 * Buffers the bytes written to it and, when the buffer fills or the writer is closed, encodes them
 * as Base64 characters into the target ipm80g, inserting a two-byte break every 76 characters. A
 * full buffer holds a multiple of three bytes, so '=' padding is only produced by the encode that
 * runs on close. lineLength carries across encodes, so the breaks stay evenly spaced over the
 * whole output.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	internal 
	class Base64EncodingWriter : nsoftware.core.j2cs.ipm80g
	{
		private static  char[] encodeTable;
		
		static Base64EncodingWriter()
		{
			encodeTable = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/".ToCharArray();
		}
		
		/// <summary>
		/// When true, closing this writer also closes target. The one-argument constructor keeps
		/// this default.
		/// </summary>
		private  bool closeTarget = true;
		
		/// <summary>
		/// 0x30000 is divisible by three, so an encode triggered by a full buffer never emits
		/// padding.
		/// </summary>
		private  byte[] buffer = new byte[0x30000];
		
		private  int count = 0;
		
		private  int lineLength = 0;
		
		private  nsoftware.core.j2cs.ipm80g target = null;
		
		public  Base64EncodingWriter(nsoftware.core.j2cs.ipm80g output, bool closeOutput)
		{
			target = output;
			closeTarget = closeOutput;
		}
		
		public  Base64EncodingWriter(nsoftware.core.j2cs.ipm80g output)
		{
			target = output;
		}
		
		public  override void dz(byte[] data, int offset, int length)
		{
			int written = 0;
			while (written < length)
			{
				if (count >= buffer.Length)
				{
					EncodeBuffer();
				}
				int chunk = System.Math.Min(length - written, buffer.Length - count);
				ipm80h.a(data, offset + written, buffer, count, chunk);
				written += chunk;
				count += chunk;
			}
		}
		
		public  override void dy(byte[] data)
		{
			dz(data, 0, data.Length);
		}
		
		public  override void dx(int value)
		{
			buffer[count++] = (byte) value;
			if (count == buffer.Length)
			{
				EncodeBuffer();
			}
		}
		
		public  override void b7()
		{
			target.b7();
		}
		
		/// <summary>
		/// Encodes whatever is still buffered, with padding, before optionally closing target.
		/// </summary>
		public  override void d0()
		{
			EncodeBuffer();
			if (closeTarget)
			{
				target.d0();
			}
		}
		
		private  void  EncodeBuffer()
		{
			// Starts at the last byte of the first three-byte group, or at byte 0 when count is 1.
			// With count 4, position 2 encodes bytes 0 to 2; step 1 then moves to 3, where (3 + 1)
			// % 3 = 1 emits that byte plus "==". With count 5, step 2 lands on 4, and case 2 emits
			// two bytes plus "=".
			int position = count > 0 ? System.Math.Min(2, count - 1) : 0;
			int length = 0;
			// 0x30000 input bytes encode to 0x40000 characters plus two bytes per 76 characters,
			// which fits in 0x50000.
			byte[] output = new byte[0x50000];
			while (position < count)
			{
				switch (((position + 1) % 3))
				{
					
					case 0: 
						output[length++] = (byte) encodeTable[(buffer[position - 2] >> 2) & 0x3f];
						output[length++] = (byte) encodeTable[((buffer[position - 2] << 4) & 0x30) + ((buffer[position - 1] >> 4) & 0xf)];
						output[length++] = (byte) encodeTable[((buffer[position - 1] << 2) & 0x3c) + ((buffer[position] >> 6) & 0x3)];
						output[length++] = (byte) encodeTable[buffer[position] & 0x3f];
						break;
					
					case 1: 
						output[length++] = (byte) encodeTable[(buffer[position] >> 2) & 0x3f];
						output[length++] = (byte) encodeTable[((buffer[position] << 4) & 0x30)];
						output[length++] = (byte) '=';
						output[length++] = (byte) '=';
						break;
					
					case 2: 
						output[length++] = (byte) encodeTable[(buffer[position - 1] >> 2) & 0x3f];
						output[length++] = (byte) encodeTable[((buffer[position - 1] << 4) & 0x30) + ((buffer[position] >> 4) & 0xf)];
						output[length++] = (byte) encodeTable[((buffer[position] << 2) & 0x3c)];
						output[length++] = (byte) '=';
						break;
					}
				lineLength += 4;
				// After every 19 groups the bytes ipm80h4.i[0] and ipm80h4.j[0] are appended and
				// the line count restarts.
				if (lineLength == 76)
				{
					output[length++] = ipm80h4.i[0];
					output[length++] = ipm80h4.j[0];
					lineLength = 0;
				}
				// A step of 0 means position is the last buffered byte, which ends the loop.
				int step = System.Math.Min(3, count - position - 1);
				if (step == 0)
				{
					break;
				}
				position += step;
			}
			target.dz(output, 0, length);
			count = 0;
		}
	}
}
