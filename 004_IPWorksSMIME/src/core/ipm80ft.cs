using System.Security.Cryptography;

namespace nsoftware.core
{

/// <summary>
/// The content of a signed message. Written, it stands for the content streamed after the encoding
/// (an OCTET STRING of 9 zero bytes). Read, the octets go to the reader's output, the header block kept
/// apart (alp, without the blank line), while their MD5 (aln) and SHA-1 (alo) digests are made.
/// </summary>
internal class ipm80ft : ipm80d9
{

	internal byte[] aln;

	internal byte[] alo;

	internal string alp = "";

	public ipm80ft() : base(4)
	{
	}

	protected internal override bool jo()
	{
		return true;
	}

	protected internal override int W(System.IO.MemoryStream m)
	{
		m.WriteByte(4);
		m.WriteByte(9);
		m.Write(new byte[9], 0, 9);
		return -1;
	}

	protected internal override void R(ipm80cd r, int tag, long len)
	{
		HashAlgorithm md5 = ipm80h4.q ? null : (HashAlgorithm)new ipm80cp(), sha1 = new ipm80c0();
		ipm80ee head = new ipm80ee();
		bool inHead = true;
		Octets(r, tag, len, delegate(byte[] b, int n)
		{
			if (md5 != null) md5.TransformBlock(b, 0, n, null, 0);
			sha1.TransformBlock(b, 0, n, null, 0);
			int start = 0;
			if (inHead)
			{
				int old = head.a();
				head.b(b, 0, n);
				int end = head.b(ipm80h4.l);
				if (end < 0 && head.a() < 65536) return;
				inHead = false;
				alp = end < 0 ? "" : ipm80dl.a(head.b(0, end));
				start = end < 0 ? 0 : end + 4 - old;
				if (end < 0 && r.o != null) r.o.dz(head.e(), 0, old);
			}
			if (r.o != null && n > start) r.o.dz(b, start, n - start);
		});
		if (inHead && r.o != null) r.o.dz(head.e(), 0, head.a());
		if (md5 != null)
		{
			md5.TransformFinalBlock(ipm80h4.b, 0, 0);
			aln = md5.Hash;
		}
		sha1.TransformFinalBlock(ipm80h4.b, 0, 0);
		alo = sha1.Hash;
	}

	private delegate void Sink(byte[] b, int n);

	private static void Octets(ipm80cd r, int tag, long len, Sink sink)
	{
		long end = len < 0 ? -1 : r.p + len;
		if ((tag & 0x20) == 0)
		{
			byte[] b = new byte[65536];
			while (r.p < end)
			{
				int n = r.Read(b, (int)System.Math.Min(b.Length, end - r.p));
				sink(b, n);
			}
			return;
		}
		while (!r.End(end))
		{
			int t = r.Tag();
			Octets(r, t, r.Len(), sink);
		}
		r.Finish(end);
	}

}

}
