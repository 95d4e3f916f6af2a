namespace nsoftware.core
{

/// <summary>Reads the values of a DER encoding one after the other: enters a SEQUENCE (g), reads an INTEGER (ah).</summary>
internal class ipm80jg
{

	private byte[] d;

	private int p;

	public ipm80jg(byte[] data)
	{
		d = data;
	}

	private int Head()
	{
		// Skips the tag byte; the length octets follow it.
		p++;
		int len = d[p++];
		if (len < 0x80) return len;
		// Long form: the low seven bits count the big-endian length octets, so 0x82 0x01 0x00
		// gives 256.
		int n = len & 0x7f;
		len = 0;
		while (n-- > 0) len = (len << 8) | d[p++];
		return len;
	}

	public void g()
	{
		if (d[p] != 0x30) throw new ipm80o(280, "The key could not be decoded: a SEQUENCE was expected.");
		Head();
	}

	public byte[] ah()
	{
		if (d[p] != 2) throw new ipm80o(280, "The key could not be decoded: an INTEGER was expected.");
		int len = Head();
		byte[] r = ipm80dl.h(d, p, len);
		p += len;
		return r;
	}

}

}
