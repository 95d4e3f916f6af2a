/*
 * Reads the content octets of one BER element, taking the header bytes passed in before anything
 * from the source. The constructor parses the outer tag and length. With a definite length, reads
 * stop after length bytes in total. With an indefinite length, the content is read as a run of
 * inner elements, each parsed from its own header, until an end-of-contents marker leaves
 * bufferCount at zero.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{
	using  ipm80g = nsoftware.core.j2cs.ipm80g;
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	internal 
	class BerContentReader : nsoftware.core.j2cs.ipm80g
	{
		/// <summary>
		/// These header bytes are served one per ReadHeaderByte call before the source is touched.
		/// </summary>
		private  byte[] pending = null;
		
		internal  int tag = 0;
		
		internal  int length = 0;
		
		/// <summary>
		/// Bytes read from the current inner segment when the outer length is indefinite. Zero
		/// means the next fill must parse a new inner header.
		/// </summary>
		internal  int segmentRead = 0;
		
		internal  bool outerIndefinite = false;
		
		internal  bool innerIndefinite = false;
		
		internal  bool endOfContents = false;
		
		internal  int totalRead = 0;
		
		private  byte[] buffer = null;
		
		internal  int bufferCount = 0;
		
		internal  int bufferPosition = 0;
		
		internal  ipm80g source = null;
		
		internal  BerContentReader(ipm80g input, byte[] header)
		{
			source = input;
			pending = header;
			ReadHeader(true);
		}
		
		internal  int ReadHeaderByte()
		{
			{
				if (source != null)
				{
					try
					{
						if ((pending != null) && (pending.Length > 0))
						{
							int value = (pending[0] & 0xff);
							if (pending.Length > 1)
							{
								pending = ipm80dl.h(pending, 1, pending.Length - 1);
							}
							else
							{
								pending = null;
							}
							return value;
						}
						else
						{
							return (source.cw() & 0xff);
						}
					}
					catch (Exception)
					{
						// If taking a byte from pending fails, the byte is read from source
						// instead; a second failure becomes ipm80o code 447.
						try
						{
							return (source.cw() & 0xff);
						}
						catch (Exception)
						{
							throw new ipm80o(447, "No more data.");
						}
					}
				}
				else
				{
					throw new ipm80o(447, "No more data.");
				}
			}
		}
		
		internal  void  ReadLength(bool outer)
		{
			int value = ReadHeaderByte();
			// A zero tag and a zero length byte, with bit 0x20 ignored in both, form the
			// end-of-contents marker, so no length is parsed.
			endOfContents = (tag & ~0x20) == 0 && (value & ~0x20) == 0;
			if (endOfContents)
				return ;
			// In the long form, the low seven bits count the following length bytes, at most four,
			// read big-endian. For example, 0x82 0x01 0x00 gives length 256, and 0x80 alone means
			// an indefinite length.
			if ((value & 0x80) > 0)
			{
				value = (byte)(value & ~0x80);
				if (outer)
				{
					outerIndefinite = value == 0;
					if (outerIndefinite)
						return ;
				}
				else
				{
					innerIndefinite = value == 0;
					if (innerIndefinite)
						return ;
				}
				if (value > 4)
				{
					throw new ipm80o(446, "Error decoding.");
				}
				length = 0;
				for (int n = 0; n < value; n++)
				{
					length = ((length << 8) | ReadHeaderByte());
				}
			}
			else
			{
				length = value;
			}
		}
		
		internal  void  ReadHeader(bool outer)
		{
			tag = ReadHeaderByte();
			// Multi-byte tag numbers (low five bits all set) are refused with code 305.
			if ((tag & 0x1f) == 0x1f)
			{
				throw new ipm80o(305, "Unsupported version.");
			}
			ReadLength(outer);
		}
		
		internal  void  FillBuffer()
		{
			// At the start of a new inner segment, its header is parsed first. An end-of-contents
			// header leaves bufferCount at 0, so cw and cx report the end of data.
			if (outerIndefinite && segmentRead == 0)
			{
				ReadHeader(false);
				buffer = new byte[System.Math.Min(65536, length)];
				if (endOfContents)
				{
					bufferCount = 0;
				}
			}
			else if (outerIndefinite)
			{
				buffer = new byte[System.Math.Min(65536, length - segmentRead)];
			}
			else
			{
				// In the definite form, a fill asks for no more than what remains of length,
				// capped at 65536; once totalRead reaches length the buffer is empty.
				buffer = new byte[System.Math.Min(65536, length - totalRead)];
			}
			if ((source != null) && (!endOfContents))
			{
				bufferCount = source.a0(buffer);
				// Once a segment's read count reaches its length, segmentRead returns to 0 so the
				// next fill reads the following header.
				if ((outerIndefinite) && (segmentRead + bufferCount < length))
				{
					segmentRead += bufferCount;
				}
				else if (outerIndefinite)
				{
					segmentRead = 0;
				}
				totalRead += (bufferCount > 0 ? bufferCount : 0);
			}
			bufferPosition = 0;
		}
		
		public  override int cw()
		{
			if (bufferPosition >= bufferCount)
			{
				FillBuffer();
			}
			if (bufferCount <= 0)
			{
				return -1;
			}
			return buffer[bufferPosition++] & 0xff;
		}
		
		public  override int cx(byte[] destination, int offset, int count)
		{
			int copied = 0;
			while (copied < count)
			{
				if (bufferPosition >= bufferCount)
				{
					FillBuffer();
				}
				if (bufferCount <= 0)
					break;
				int chunk = System.Math.Min(count - copied, bufferCount - bufferPosition);
				ipm80h.a(buffer, bufferPosition, destination, offset + copied, chunk);
				copied += chunk;
				bufferPosition += chunk;
			}
			return copied;
		}
	}
}
