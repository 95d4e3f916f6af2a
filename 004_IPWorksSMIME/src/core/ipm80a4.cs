using System;

namespace nsoftware.core
{
	/* package */ 
	internal class ipm80a4 : nsoftware.core.j2cs.ipm80g
	{

		/// <summary>
		/// The input stream.
		/// </summary>
		internal nsoftware.core.j2cs.ipm80g e;

		/// <summary>
		/// The remaining characters, if needed.
		/// </summary>
		private byte[] buf = new byte[0];

		/// <summary>
		/// The current position in the remainder buffer.
		/// </summary>
		private int pos = 0;

		/// <summary>
		/// The remaining count.
		/// </summary>
		private int ct = 0;

		/// <summary>
		/// Whether the last byte seen was a LF.
		/// </summary>
		private bool first = true;

		/// <summary>
		/// Creates a new stream that doubles dots at the start of lines.
		/// </summary>
		/// <param name="input">The input stream</param>
		internal ipm80a4(nsoftware.core.j2cs.ipm80g input): base()
		{
			this.e = input;
		}

		/// <summary>
		/// Reads a single byte from the stream.
		/// </summary>
		/// <returns>The integer value of the byte read, or -1 if there are no more bytes to read.</returns>
		/// <exception cref="Exception">if an error occurred while processing the byte(s) read from the underlying stream</exception>
		public override int cw()
		{
			byte[] buf = new byte[1];
			// Masking to 0..255 keeps a 0xFF byte apart from the -1 that marks the end of the
			// stream.
			return cx(buf, 0, 1) == -1?- 1 :buf[0]&unchecked((int)(0xff));
		}

		/// <summary>
		/// Attempts to read up to the specified number of bytes from the stream.
		/// </summary>
		/// <param name="buf">The buffer to store the bytes read into</param>
		/// <param name="off">The offset to start storing the read bytes into</param>
		/// <param name="nbytes">The maximum number of bytes to read in</param>
		/// <returns>The number of bytes actually read in, or -1 if there are no more bytes to read</returns>
		/// <exception cref="Exception">if an error occurred while processing the byte(s) read in from the underlying stream</exception>
		public override int cx(byte[] buf, int off, int nbytes)
		{
			// Refill only when the remainder cannot cover the request: the unread remainder moves
			// to the front of a new buffer of nbytes, and the underlying stream fills the rest
			// after it.
			if (nbytes > this.ct)
			{
				// Data runs out before reaching nbytes.
				byte[] tbuf = this.buf;
                this.buf = new byte[nbytes];
				nsoftware.core.j2cs.ipm80h.a((System.Array)tbuf, this.pos, (System.Array)this.buf, 0, this.ct);
				int n = e.cx(this.buf, this.ct, nbytes - this.ct);
				if (n == -1)
				{
					// End of input is reported only once the remainder is used up; until then the
					// remainder is still returned.
					if (this.ct == 0)
					{
						return -1;
					}
				}
				else
				{
					this.ct += n;
				}
				this.pos = 0;
			}

			int i = 0;
			int end = this.pos + this.ct;
			for (; i < nbytes && this.pos < end;)
			{
				if (this.buf[this.pos] == '.')
				{
					// At a line start the extra dot is written without advancing pos, so the same
					// dot is copied again on the next pass. If the output fills first, that copy
					// comes on the next call, because first is already false.
					if (this.first)
					{
						buf[off + i++] = (byte)'.';
						this.first = false;
						continue;
					}
				}
				this.first = this.buf[this.pos] == '\n';
				buf[off + i++] = this.buf[this.pos++];
			}
			// Bytes not delivered, for example when doubled dots fill the output, stay as the
			// remainder for the next call.
			this.ct = end - this.pos;

			return i;
		}

		/// <summary>
		/// Closes the stream, and releases its resources.
		/// </summary>
		/// <exception cref="Exception">if the stream could not be closed correctly</exception>
		public override void d0()
		{
			e.d0();
		}

	}
}
