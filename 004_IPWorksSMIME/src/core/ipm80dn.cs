using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Reads a range of another stream: skips to the start, then reads the given length.
/// </summary>
internal class ipm80dn : ipm80g
{

	private ipm80g src;

	private long skip, left;

	private bool close;

	internal ipm80dn(ipm80g source, long start, long length, bool closeSource) : base()
	{
		src = source;
		skip = start;
		left = length;
		close = closeSource;
	}

	public override int cw()
	{
		byte[] b = new byte[1];
		return cx(b, 0, 1) > 0 ? b[0] : -1;
	}

	public override int cx(byte[] b, int o, int n)
	{
		byte[] t = new byte[8192];
		while (skip > 0)
		{
			int r = src.cx(t, 0, (int)Math.Min(t.Length, skip));
			if (r <= 0) return -1;
			skip -= r;
		}
		if (left <= 0) return -1;
		int c = src.cx(b, o, (int)Math.Min(n, left));
		if (c > 0) left -= c;
		return c;
	}

	public override void d0()
	{
		if (close) src.d0();
	}

}

}
