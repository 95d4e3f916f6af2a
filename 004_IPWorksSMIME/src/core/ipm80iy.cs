using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Writes a streamed content as a constructed value of the tag with the indefinite length, in OCTET STRING
/// segments; closing ends it and the given number of values left open around it, and closes the output
/// when asked.
/// </summary>
internal class ipm80iy : ipm80g
{

	private ipm80g o;

	private int open;

	private bool close;

	private byte[] buf = new byte[8192];

	private int n;

	internal ipm80iy(int tag, ipm80g output, int openValues, bool closeOutput) : base()
	{
		o = output;
		open = openValues;
		close = closeOutput;
		o.dz(new byte[] { (byte)tag, 0x80 }, 0, 2);
	}

	private void Segment()
	{
		if (n == 0) return;
		System.IO.MemoryStream m = new System.IO.MemoryStream();
		ipm80d9.Head(m, 4, n);
		m.Write(buf, 0, n);
		o.dz(m.ToArray(), 0, (int)m.Length);
		n = 0;
	}

	public override void dx(int b)
	{
		if (n == buf.Length) Segment();
		buf[n++] = (byte)b;
	}

	public override void dy(byte[] data)
	{
		dz(data, 0, data.Length);
	}

	public override void dz(byte[] data, int offset, int count)
	{
		while (count > 0)
		{
			if (n == buf.Length) Segment();
			int c = System.Math.Min(count, buf.Length - n);
			System.Array.Copy(data, offset, buf, n, c);
			n += c;
			offset += c;
			count -= c;
		}
	}

	public override void b7()
	{
		Segment();
		o.b7();
	}

	public override void d0()
	{
		Segment();
		o.dz(new byte[2 * (open + 1)], 0, 2 * (open + 1));
		o.b7();
		if (close) o.d0();
	}

}

}
