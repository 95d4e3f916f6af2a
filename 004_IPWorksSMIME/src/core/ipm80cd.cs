using System.Collections.Generic;
using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Reads BER encoded values from a stream, one byte ahead at most, so that a content met on the way can be
/// handed to another reader (its header bytes kept in d()) or streamed to the output o.
/// </summary>
internal class ipm80cd
{

	private ipm80g s;

	internal ipm80g o;

	private int pk = -2;

	internal long p;

	internal bool x;

	private byte[] h = ipm80h4.b;

	private MemoryStream hdr = new MemoryStream();

	private MemoryStream cap = new MemoryStream();

	private Stack<long> caps = new Stack<long>();

	public ipm80cd(ipm80g input, ipm80g output)
	{
		s = input;
		o = output;
	}

	/// <summary>The header bytes (tag and length) of the value the reading stopped at.</summary>
	public byte[] d()
	{
		return h;
	}

	/// <summary>Stops the reading at the value whose header was just read.</summary>
	internal void Stop()
	{
		h = hdr.ToArray();
		x = true;
	}

	internal int Peek()
	{
		if (pk == -2) pk = s.cw();
		return pk;
	}

	internal int Byte()
	{
		int b = pk != -2 ? pk : s.cw();
		pk = -2;
		if (b < 0) throw new ipm80o(447, "Missing data.");
		p++;
		if (caps.Count > 0) cap.WriteByte((byte)b);
		hdr.WriteByte((byte)b);
		return b;
	}

	/// <summary>Reads up to count bytes of a value's contents.</summary>
	internal int Read(byte[] buf, int count)
	{
		if (count == 0) return 0;
		int n;
		if (pk != -2 || caps.Count > 0)
		{
			buf[0] = (byte)Byte();
			n = 1;
		}
		else
		{
			n = s.cx(buf, 0, count);
			if (n <= 0) throw new ipm80o(447, "Missing data.");
			p += n;
		}
		return n;
	}

	internal int Tag()
	{
		hdr.SetLength(0);
		int t = Byte();
		if ((t & 0x1f) == 0x1f) throw new ipm80o(446, "Error decoding: tag numbers above 30 are not supported.");
		return t;
	}

	/// <summary>The length, or -1 for the indefinite form.</summary>
	internal long Len()
	{
		int b = Byte();
		if (b < 0x80) return b;
		if (b == 0x80) return -1;
		long n = 0;
		for (int k = b & 0x7f; k > 0; k--) n = (n << 8) | (long)Byte();
		return n;
	}

	/// <summary>Whether the contents ending at end (-1: at an end-of-contents) are all read.</summary>
	internal bool End(long end)
	{
		return end >= 0 ? p >= end : Peek() <= 0;
	}

	/// <summary>Passes over the rest of the contents, and the end-of-contents of the indefinite form.</summary>
	internal void Finish(long end)
	{
		if (end >= 0)
		{
			while (p < end) Byte();
			return;
		}
		while (Peek() > 0) Skip();
		if (Peek() == 0)
		{
			Byte();
			Byte();
		}
	}

	/// <summary>Passes over one whole value.</summary>
	internal void Skip()
	{
		Tag();
		long len = Len();
		Finish(len < 0 ? -1 : p + len);
	}

	internal void Capture()
	{
		caps.Push(cap.Length);
	}

	internal byte[] Captured()
	{
		long start = caps.Pop();
		byte[] all = cap.ToArray();
		byte[] r = new byte[all.Length - start];
		System.Array.Copy(all, start, r, 0, r.Length);
		if (caps.Count == 0) cap.SetLength(0);
		return r;
	}

	/// <summary>The contents as they stand (the values inside a constructed indefinite value, without its end).</summary>
	internal byte[] Raw(long len)
	{
		Capture();
		if (len >= 0)
		{
			long end = p + len;
			while (p < end) Byte();
			return Captured();
		}
		while (Peek() > 0) Skip();
		byte[] r = Captured();
		Finish(-1);
		return r;
	}

	/// <summary>The octets of a string value, joining the segments of the constructed form.</summary>
	internal byte[] Octets(int tag, long len)
	{
		if ((tag & 0x20) == 0) return Raw(len);
		MemoryStream m = new MemoryStream();
		long end = len < 0 ? -1 : p + len;
		while (!End(end))
		{
			int t = Tag();
			byte[] seg = Octets(t, Len());
			m.Write(seg, 0, seg.Length);
		}
		Finish(end);
		return m.ToArray();
	}

}

}
