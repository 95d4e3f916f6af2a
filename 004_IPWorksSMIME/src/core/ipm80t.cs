using System;
using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Reads a stream up to a delimiter: reads stop at the delimiter (which is passed over), and a new
/// delimiter lets the reading go on. Keeps the position reached and the bytes read ahead.
/// </summary>
internal class ipm80t : ipm80g
{

	private ipm80g src;

	private byte[] delim;

	private byte[] buf = new byte[65536];

	private int bp, be;

	private bool eof, hit, found;

	private long pos;

	internal ipm80t(ipm80g source, byte[] delimiter) : base()
	{
		src = source;
		delim = delimiter;
	}

	/// <summary>Reads next up to this delimiter.</summary>
	public void a(byte[] delimiter)
	{
		delim = delimiter;
		hit = false;
	}

	/// <summary>Passes over the data up to and with the delimiter.</summary>
	public void a(ipm80e4 charset)
	{
		f();
	}

	/// <summary>Passes over the data up to and with the delimiter; false if the data ended first.</summary>
	public bool f()
	{
		byte[] b = new byte[8192];
		while (cx(b, 0, b.Length) > 0) { }
		return found;
	}

	/// <summary>The data up to the delimiter.</summary>
	public byte[] g()
	{
		MemoryStream m = new MemoryStream();
		byte[] b = new byte[8192];
		int n;
		while ((n = cx(b, 0, b.Length)) > 0) m.Write(b, 0, n);
		return m.ToArray();
	}

	/// <summary>Whether the reading stopped, at the delimiter or the end.</summary>
	public bool c()
	{
		return hit;
	}

	/// <summary>Bytes passed so far.</summary>
	public long d()
	{
		return pos;
	}

	/// <summary>Bytes read ahead from the stream and not passed yet.</summary>
	public int e()
	{
		return be - bp;
	}

	public override int cw()
	{
		byte[] b = new byte[1];
		return cx(b, 0, 1) > 0 ? b[0] : -1;
	}

	public override int cx(byte[] b, int o, int n)
	{
		if (hit) return -1;
		while (true)
		{
			int i = ipm80ee.b(buf, delim, bp, be);
			int avail = i >= 0 ? i : eof ? be : be - delim.Length + 1;
			if (avail > bp)
			{
				int c = Math.Min(n, avail - bp);
				Array.Copy(buf, bp, b, o, c);
				bp += c;
				pos += c;
				return c;
			}
			if (i >= 0)
			{
				bp += delim.Length;
				pos += delim.Length;
				hit = found = true;
				return -1;
			}
			if (eof)
			{
				hit = true;
				found = false;
				return -1;
			}
			if (bp > 0)
			{
				Array.Copy(buf, bp, buf, 0, be - bp);
				be -= bp;
				bp = 0;
			}
			if (be == buf.Length) Array.Resize(ref buf, buf.Length * 2);
			int r = src.cx(buf, be, buf.Length - be);
			if (r <= 0) eof = true; else be += r;
		}
	}

	public override void d0()
	{
		src.d0();
	}

}

}
