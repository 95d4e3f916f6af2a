using System;
using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// An ASN.1 value: its tag (jc) and, for a primitive value, its contents (jd). Structured values list their
/// parts in jk() and are read from BER (eq, a) and written (d) from them. A value may be optional (jg) and
/// absent (e false). A placeholder for a streamed content makes the values around it use the indefinite
/// length; a cut (jx) ends the writing there, leaving jf values open for the streamed content to close.
/// </summary>
internal class ipm80d9
{

	internal int jc;

	internal byte[] jd;

	internal bool e = true;

	internal bool jg;

	internal bool jx;

	internal int jf;

	internal bool jh;

	internal byte[] jq;

	public ipm80d9()
	{
	}

	public ipm80d9(int tag)
	{
		jc = tag;
	}

	internal ipm80d9 Opt()
	{
		jg = true;
		return this;
	}

	internal ipm80d9 Absent()
	{
		jg = true;
		e = false;
		return this;
	}

	/// <summary>Whether the value is present.</summary>
	public void b(bool present)
	{
		e = present;
	}

	/// <summary>The parts of a structured value, in order; null for a primitive value.</summary>
	protected internal virtual ipm80d9[] jk()
	{
		return null;
	}

	/// <summary>Called before a part is read (a part may depend on those before it).</summary>
	protected internal virtual void jm(int index)
	{
	}

	/// <summary>Called once the value is read.</summary>
	protected internal virtual void jn()
	{
	}

	/// <summary>The contents of a primitive value.</summary>
	protected internal virtual byte[] jl()
	{
		return jd == null ? ipm80h4.b : jd;
	}

	/// <summary>Whether a streamed content stands in this value.</summary>
	protected internal virtual bool jo()
	{
		if (jx) return true;
		ipm80d9[] k = jk();
		if (k != null)
		{
			foreach (ipm80d9 c in k)
			{
				if (c != null && c.e && c.jo()) return true;
			}
		}
		return false;
	}

	/// <summary>The encoding (BER; DER unless a streamed content stands inside).</summary>
	public byte[] d()
	{
		MemoryStream m = new MemoryStream();
		int open = W(m);
		jf = open < 0 ? 0 : open;
		return m.ToArray();
	}

	internal static void Head(Stream m, int tag, long len)
	{
		m.WriteByte((byte)tag);
		if (len < 0x80)
		{
			m.WriteByte((byte)len);
			return;
		}
		int n = 0;
		for (long l = len; l > 0; l >>= 8) n++;
		m.WriteByte((byte)(0x80 | n));
		for (int k = n - 1; k >= 0; k--) m.WriteByte((byte)(len >> (8 * k)));
	}

	/// <summary>Writes the value; returns -1 when it is whole, or the number of values left open at a cut.</summary>
	protected internal virtual int W(MemoryStream m)
	{
		if (jx) return 0;
		if (jq != null)
		{
			m.Write(jq, 0, jq.Length);
			return -1;
		}
		ipm80d9[] k = jk();
		if (k == null)
		{
			byte[] c = jl();
			Head(m, jc, c.Length);
			m.Write(c, 0, c.Length);
			return -1;
		}
		if (!jo())
		{
			MemoryStream inner = new MemoryStream();
			foreach (ipm80d9 c in k)
			{
				if (c != null && c.e) c.W(inner);
			}
			Head(m, jc, inner.Length);
			inner.WriteTo(m);
			return -1;
		}
		m.WriteByte((byte)jc);
		m.WriteByte(0x80);
		foreach (ipm80d9 c in k)
		{
			if (c == null || !c.e) continue;
			int r = c.W(m);
			if (r >= 0) return r + 1;
		}
		m.WriteByte(0);
		m.WriteByte(0);
		return -1;
	}

	/// <summary>Reads the value from its encoding.</summary>
	public void a(byte[] encoded)
	{
		eq(new ipm80cd(new ipm80l(encoded), null));
	}

	/// <summary>Reads the value from the reader.</summary>
	public virtual void eq(ipm80cd r)
	{
		if (jh) r.Capture();
		int tag = r.Tag();
		long len = r.Len();
		e = true;
		R(r, tag, len);
		if (jh && !r.x) jq = r.Captured();
		if (!r.x) jn();
	}

	/// <summary>Whether a value with the tag can be read into this one.</summary>
	internal virtual bool Takes(int tag)
	{
		return jc == 0 || tag == jc || tag == (jc | 0x20);
	}

	/// <summary>Reads the contents of a value whose tag and length are read.</summary>
	protected internal virtual void R(ipm80cd r, int tag, long len)
	{
		if (jc == 0) jc = tag;
		if (jx)
		{
			r.Stop();
			return;
		}
		ipm80d9[] k = jk();
		if (k == null)
		{
			jd = r.Octets(tag, len);
			return;
		}
		long end = len < 0 ? -1 : r.p + len;
		for (int i = 0; i < k.Length; i++)
		{
			jm(i);
			ipm80d9 c = jk()[i];
			if (r.End(end) || !c.Takes(r.Peek()))
			{
				if (!c.jg) throw new ipm80o(446, "Error decoding: a required value is missing.");
				c.e = false;
				continue;
			}
			c.eq(r);
			if (r.x) return;
		}
		r.Finish(end);
	}

	/// <summary>A value of any type, kept as it is.</summary>
	internal class Any : ipm80d9
	{
		protected internal override void R(ipm80cd r, int tag, long len)
		{
			jc = tag;
			jd = (tag & 0x20) != 0 ? r.Raw(len) : r.Octets(tag, len);
		}
	}

	/// <summary>An INTEGER that fits an int.</summary>
	internal class Int : ipm80d9
	{
		internal int a;

		public Int() : base(2)
		{
		}

		protected internal override byte[] jl()
		{
			return new ipm80eh(a < 0 ? -1 : 1, ipm80dl.a((long)Math.Abs(a), 4)).k();
		}

		protected internal override void jn()
		{
			a = 0;
			foreach (byte x in jd) a = (a << 8) | x;
		}
	}

	/// <summary>An INTEGER of any size, as its bytes.</summary>
	internal class Big : ipm80d9
	{
		internal byte[] a = ipm80h4.b;

		public Big() : base(2)
		{
		}

		protected internal override byte[] jl()
		{
			return a.Length > 0 && a[0] >= 0x80 ? new ipm80eh(1, a).k() : a;
		}

		protected internal override void jn()
		{
			a = jd;
		}
	}

	/// <summary>A BIT STRING, its contents with the count of unused bits first.</summary>
	internal class Bits : ipm80d9
	{
		internal byte[] a = new byte[] { 0 };

		public Bits() : base(3)
		{
		}

		protected internal override byte[] jl()
		{
			return a;
		}

		protected internal override void jn()
		{
			a = jd;
		}
	}

	/// <summary>An explicitly tagged value (aez), made by jp when read.</summary>
	internal class Explicit : ipm80d9
	{
		internal ipm80d9 aez;

		internal Func<ipm80d9> jp;

		public Explicit(int tag) : base(tag)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { aez };
		}

		protected internal override void jm(int index)
		{
			aez = jp != null ? jp() : new Any();
		}
	}

	/// <summary>A SET OF or SEQUENCE OF values made by jp.</summary>
	internal class List : ipm80d9
	{
		internal ipm80i jr = new ipm80i();

		internal Func<ipm80d9> jp;

		public List(int tag, Func<ipm80d9> make) : base(tag)
		{
			jp = make;
		}

		public void a(ipm80d9 value)
		{
			jr.Add(value);
		}

		public int a()
		{
			return jr.a();
		}

		protected internal override ipm80d9[] jk()
		{
			return (ipm80d9[])jr.ToArray(typeof(ipm80d9));
		}

		protected internal override void R(ipm80cd r, int tag, long len)
		{
			jc = tag;
			jr.Clear();
			long end = len < 0 ? -1 : r.p + len;
			while (!r.End(end))
			{
				ipm80d9 v = jp();
				if (!v.Takes(r.Peek()))
				{
					r.Skip();
					continue;
				}
				v.eq(r);
				jr.Add(v);
				if (r.x) return;
			}
			r.Finish(end);
		}
	}

	/// <summary>A SET OF values of an attribute.</summary>
	internal class Values : List
	{
		public Values() : base(0x31, () => new Any())
		{
		}

		internal ipm80i aet { get { return jr; } }
	}

	/// <summary>A Name: its RDNSequence (a).</summary>
	internal class Name : ipm80d9
	{
		internal Rdns a = new Rdns();

		public Name() : base(0x30)
		{
		}

		protected internal override int W(MemoryStream m)
		{
			return a.W(m);
		}

		protected internal override void R(ipm80cd r, int tag, long len)
		{
			a.R(r, tag, len);
		}
	}

	/// <summary>The RDNs of a name (aew).</summary>
	internal class Rdns : List
	{
		public Rdns() : base(0x30, () => new ipm80dq())
		{
		}

		internal ipm80i aew { get { return jr; } }
	}

	/// <summary>An issuer name (a) and serial number (b).</summary>
	internal class IssuerSerial : ipm80d9
	{
		internal Name a = new Name();

		internal Big b = new Big();

		public IssuerSerial() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b };
		}
	}

	/// <summary>A content type (a) and its content (b, explicit [0]).</summary>
	internal class Encap : ipm80d9
	{
		internal ipm80dj a = new ipm80dj();

		internal Explicit b = (Explicit)new Explicit(0xa0).Opt();

		public Encap() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b };
		}
	}

	/// <summary>A SubjectPublicKeyInfo: algorithm (a), key bits (b), and the RSA key read from them (c).</summary>
	internal class Spki : ipm80d9
	{
		internal ipm80d8 a = new ipm80d8();

		internal Bits b = new Bits();

		internal ipm80d9 c;

		public Spki() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b };
		}

		protected internal override void jn()
		{
			c = new Any();
			if (a.a.a != ipm80ff.c) return;
			c = new ipm80fe();
			c.a(ipm80dl.h(b.a, 1, b.a.Length - 1));
		}
	}

	/// <summary>An encrypted content: its type (a), algorithm (b) and octets (c, [0]).</summary>
	internal class Encrypted : ipm80d9
	{
		internal ipm80dj a = new ipm80dj();

		internal ipm80d8 b = new ipm80d8();

		internal ipm80gq c = (ipm80gq)new ipm80gq(0x80).Opt();

		public Encrypted() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b, c };
		}
	}

}

}
