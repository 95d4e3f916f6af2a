/*
 * Reads a wrapped ipm80g stream and, if the first block looks like Base64 text, yields the decoded
 * bytes; otherwise it passes the raw bytes through. The constructor reads that first block and
 * makes the choice once for the whole stream. Each later refill reads rawBuffer again and, in
 * Base64 mode, decodes it into decodedBuffer. position and available index whichever buffer is
 * current.
 */
using nsoftware.core.j2cs;
using System;
using System.IO;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	internal 
	class Base64DecodingReader : nsoftware.core.j2cs.ipm80g
	{
		/// <summary>
		/// Maps a character code to its 6-bit Base64 value; -1 marks a character to skip, such as a
		/// line break.
		/// </summary>
		private static  sbyte[] decodeTable;
		
		private static  int decodeTableLength;
		
		static Base64DecodingReader()
		{
			decodeTable = new sbyte[128];
			decodeTableLength = decodeTable.Length;
			for (int index = 0; index <= 'z'; index++)
			{
				decodeTable[index] = -1;
			}
			string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
			for (int value = 0; value < alphabet.Length; value++)
			{
				decodeTable[alphabet[value]] = (sbyte) value;
			}
			// '=' gets 99, a value outside 0..63 that DecodeBuffer treats as padding.
			decodeTable['='] = 99;
		}
		private  ipm80g source = null;
		
		public  Base64DecodingReader(ipm80g input)
		{
			source = input;
			try
			{
				// This is the priming read. A read error or an empty first read leaves isBase64
				// false and available at zero or below, so later reads refill from the source in
				// raw mode.
				available = input.a0(rawBuffer);
			}
			catch (System.IO.IOException)
			{
				return ;
			}
			if (available <= 0)
			{
				return ;
			}
			// The choice is never revisited, so Base64 text that starts after some other text is
			// passed through raw.
			isBase64 = LooksLikeBase64(rawBuffer, 0, available);
			position = 0;
			if (isBase64)
			{
				try
				{
					DecodeBuffer();
				}
				catch (System.IO.IOException)
				{
					return ;
				}
			}
		}
		/// <summary>
		/// Holds up to four 6-bit values. quadCount persists, so a group split across two refills
		/// is completed on the next one.
		/// </summary>
		private  sbyte[] quad = new sbyte[4];
		
		private  byte[] rawBuffer = new byte[0x40000];
		
		/// <summary>
		/// This is three quarters of the raw buffer, which is the most that 4-to-3 decoding of a
		/// full rawBuffer can produce.
		/// </summary>
		private  byte[] decodedBuffer = new byte[0x30000];
		
		private  int quadCount = 0;
		
		private  int position = 0;
		
		private  int available = 0;
		
		private  bool isBase64 = false;
		
		/// <summary>
		/// Scans indexes up to 5000 or count, whichever is smaller. A byte below 43 that is not 32,
		/// 13, 10 or 9, or any byte above 122, makes the result false. An empty range returns true.
		/// </summary>
		internal static  bool LooksLikeBase64(byte[] data, int offset, int count)
		{
			{
				int limit = 5000;
				int index;
				if (count < 5000)
				{
					limit = count;
				}
				for (index = offset; index < limit; index++)
				{
					if ((data[index] < 43 && data[index] != 32 && data[index] != 13 && data[index] != 10 && data[index] != 9) || data[index] > 122)
						return false;
				}
				return true;
			}
		}
		
		public  override void d0()
		{
			source.d0();
		}
		
		public  override int b3()
		{
			int remaining = available - position + source.b3();
			return remaining > 0 ? remaining : 0;
		}
		
		public  override int cw()
		{
			// Refills until a block yields bytes; a read of zero or less ends the stream with -1.
			while (position >= available)
			{
				available = source.a0(rawBuffer);
				if (available <= 0)
				{
					return -1;
				}
				position = 0;
				if (isBase64)
				{
					DecodeBuffer();
				}
			}
			if (isBase64)
			{
				return decodedBuffer[position++] & 0xff;
			}
			else
			{
				return rawBuffer[position++] & 0xff;
			}
		}
		
		public  override int a0(byte[] destination)
		{
			return cx(destination, 0, destination.Length);
		}
		
		public  override int cx(byte[] destination, int offset, int count)
		{
			int copied = 0;
			// Keeps filling across refills until count bytes are delivered, or returns the shorter
			// count once the source runs out.
			while (copied < count)
			{
				if (position >= available)
				{
					available = source.a0(rawBuffer);
					if (available <= 0)
					{
						return copied;
					}
					position = 0;
					if (isBase64)
					{
						DecodeBuffer();
					}
				}
				if (available > 0)
				{
					int chunk = 0;
					if (isBase64)
					{
						chunk = System.Math.Min(count - copied, available - position);
						ipm80h.a(decodedBuffer, position, destination, offset + copied, chunk);
					}
					else
					{
						chunk = System.Math.Min(count - copied, available - position);
						ipm80h.a(rawBuffer, position, destination, offset + copied, chunk);
					}
					copied += chunk;
					position += chunk;
				}
				else
				{
					continue;
				}
			}
			return copied;
		}
		
		/// <summary>
		/// Decodes rawBuffer[0..available) into decodedBuffer and resets available to the decoded
		/// length, skipping characters that map below zero. Padding markers in a full group choose
		/// the output size: two 99s give one byte, one gives two, and none gives three. For "QQ=="
		/// the values are 16, 16, 99 and 99, so one byte, (16 &lt;&lt; 2) | (16 &gt;&gt; 4) = 65,
		/// is written. A group still short of four values when the input ends stays in quad.
		/// </summary>
		private  void  DecodeBuffer()
		{
			int rawCount = available;
			available = 0;
			int index = 0;
			while (index < rawCount)
			{
				while (quadCount < 4)
				{
					if (index >= rawCount)
					{
						return ;
					}
					if (rawBuffer[index] < decodeTableLength && decodeTable[rawBuffer[index]] >= 0)
					{
						quad[quadCount++] = decodeTable[rawBuffer[index]];
					}
					index++;
				}
				switch ((quad[3] == 99?(quad[2] == 99?1:2):3))
				{
					
					case 1: 
						decodedBuffer[available++] = (byte) ((((quad[0] << 2) | (quad[1] >> 4))) & 0xff);
						break;
					
					case 2: 
						decodedBuffer[available++] = (byte) ((((quad[0] << 2) | (quad[1] >> 4))) & 0xff);
						decodedBuffer[available++] = (byte) ((((quad[1] << 4) | (quad[2] >> 2))) & 0xff);
						break;
					
					case 3: 
						decodedBuffer[available++] = (byte) ((((quad[0] << 2) | (quad[1] >> 4))) & 0xff);
						decodedBuffer[available++] = (byte) ((((quad[1] << 4) | (quad[2] >> 2))) & 0xff);
						decodedBuffer[available++] = (byte) ((((quad[2] << 6) | ((byte) quad[3]))) & 0xff);
						break;
					}
				quadCount = 0;
			}
		}
	}
}
