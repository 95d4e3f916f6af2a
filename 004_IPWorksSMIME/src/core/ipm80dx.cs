using System.IO;
using System.IO.Compression;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Inflates a zlib (RFC 1950) stream, or raw deflate data when the header is left out.
/// </summary>
internal class ipm80dx : ipm80g
{

	internal ipm80dx(ipm80g source, bool noHeader) : base(new DeflateStream(new Src(source, noHeader ? 0 : 2), CompressionMode.Decompress))
	{
	}

	public override int cw()
	{
		return wi.ReadByte();
	}

	/// <summary>The source as a stream, its first bytes (the zlib header) passed over.</summary>
	private class Src : Stream
	{
		private ipm80g s;

		private int skip;

		internal Src(ipm80g source, int header)
		{
			s = source;
			skip = header;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			for (; skip > 0; skip--) s.cw();
			int n = s.cx(buffer, offset, count);
			return n < 0 ? 0 : n;
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new System.NotSupportedException(); } }
		public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
		public override void SetLength(long value) { throw new System.NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
	}

}

}
