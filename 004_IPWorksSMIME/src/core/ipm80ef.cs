using System;
using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A MIME part: its headers (the source of content type, disposition, encoding, name, filename,
/// boundary), and its data: decoded bytes (mp), a decoded file, an input stream, or for a part
/// found by the engine, the place of its encoded body in the message (mt, mu), decoded on demand.
/// </summary>
internal class ipm80ef : ipm80d5
{

	/// <summary>
	/// The index into this array is the value used by t() and a(int), so the order must not change.
	/// </summary>
	private static readonly string[] encodings = { "7bit", "quoted-printable", "base64", "8bit", "binary", "x-uuencode" };

	internal byte[] mp;

	/// <summary>
	/// Offset of the encoded body in the parsed message, or -1 when the part has none; mu is its
	/// length, which c() reports before decoding.
	/// </summary>
	internal long mt = -1;

	internal long mu;

	private ipm80dg o;

	/// <summary>
	/// Set only for parts of the engine; only then does the finalizer delete the decoded file.
	/// </summary>
	private bool deleteFile;

	private ipm80i hl = new ipm80i();

	private string df = "";

	private ipm80g ins, outs;

	public ipm80ef()
	{
	}

	public ipm80ef(string decodedFile)
	{
		k(decodedFile);
	}

	public ipm80ef(byte[] decoded)
	{
		mp = decoded;
	}

	public ipm80ef(ipm80g input)
	{
		ins = input;
	}

	public ipm80ef(ipm80g input, string encoding)
	{
		ins = input;
		H("Content-Transfer-Encoding", encoding);
	}

	/// <summary>A part of the engine; a decoded file it writes is deleted with the part when asked.</summary>
	public ipm80ef(bool deleteDecodedFile, ipm80dg owner)
	{
		deleteFile = deleteDecodedFile;
		o = owner;
	}

	private string H(string name)
	{
		for (int x = 0; x < hl.a(); x++)
		{
			ipm80dz h = (ipm80dz)hl.b(x);
			if (h.b(name)) return h.a();
		}
		return "";
	}

	private void H(string name, string value)
	{
		// An empty value removes the header. Only the first header of that name is changed or
		// removed.
		value = ipm80dl.j(value).Trim();
		for (int x = 0; x < hl.a(); x++)
		{
			ipm80dz h = (ipm80dz)hl.b(x);
			if (!h.b(name)) continue;
			if (value.Length == 0) hl.Remove(x); else h.c(value);
			return;
		}
		if (value.Length > 0) hl.a(new ipm80dz(name, value));
	}

	private static string Main(string value)
	{
		// The main value is the text before the first ';', e.g. "text/plain; charset=x" gives
		// "text/plain".
		int semi = value.IndexOf(';');
		return (semi < 0 ? value : value.Substring(0, semi)).Trim();
	}

	private static ipm80i Params(string value)
	{
		int semi = value.IndexOf(';');
		return semi < 0 ? new ipm80i() : ipm80fo.a(value.Substring(semi + 1));
	}

	private static string Attrs(string value, string skip1, string skip2)
	{
		string r = "";
		foreach (ipm80fo p in Params(value))
		{
			// These attributes are rebuilt separately by CT or CD, so skipping them here keeps
			// them from being written twice.
			if (p.c(skip1) || p.c(skip2)) continue;
			r += (r.Length > 0 ? "; " : "") + p.ToString();
		}
		return r;
	}

	private static string Param(string name, string value, bool quote)
	{
		// An empty value adds no parameter at all.
		return value.Length == 0 ? "" : "; " + name + "=" + (quote ? "\"" + value + "\"" : value);
	}

	private void CT(string type, string attr, string name, string boundary)
	{
		// The name is always quoted; the boundary is quoted without an owner, and with one only
		// when o.s() is false.
		bool quote = o == null || !o.s();
		// All four empty removes the header. A missing type becomes multipart/mixed when there is
		// a boundary and text/plain otherwise, e.g. only boundary b gives multipart/mixed;
		// boundary="b".
		H("Content-Type", type.Length == 0 && attr.Length == 0 && name.Length == 0 && boundary.Length == 0 ? "" :
			(type.Length > 0 ? type : boundary.Length > 0 ? "multipart/mixed" : "text/plain") + Param("name", name, true) + (attr.Length > 0 ? "; " + attr : "") + Param("boundary", boundary, quote));
	}

	private void CD(string disposition, string attr, string filename)
	{
		// All empty removes the header; a filename with no disposition becomes "attachment".
		H("Content-Disposition", disposition.Length == 0 && filename.Length == 0 ? "" :
			(disposition.Length > 0 ? disposition : "attachment") + Param("filename", filename, true) + (attr.Length > 0 ? "; " + attr : ""));
	}

	/// <summary>Content type.</summary>
	public string g() { return Main(H("Content-Type")); }

	/// <summary>
	/// Each setter rebuilds the whole header from the current values of the other parts, so
	/// changing one keeps the rest.
	/// </summary>
	public void l(string value) { CT(ipm80dl.j(value), i(), l(), u()); }

	/// <summary>Content type attributes (besides name and boundary).</summary>
	public string i() { return Attrs(H("Content-Type"), "name", "boundary"); }

	public void e(string value) { CT(g(), ipm80dl.j(value).Trim(), l(), u()); }

	/// <summary>Name (name attribute of the content type).</summary>
	public string l() { return ipm80fo.a(Params(H("Content-Type")), "name"); }

	public void i(string value) { CT(g(), i(), ipm80dl.j(value), u()); }

	/// <summary>Boundary of a multipart part.</summary>
	public string u() { return ipm80fo.a(Params(H("Content-Type")), "boundary"); }

	public void g(string value) { CT(g(), i(), l(), ipm80dl.j(value)); }

	/// <summary>Content disposition.</summary>
	public string q() { return Main(H("Content-Disposition")); }

	public void h(string value) { CD(ipm80dl.j(value), f(), v()); }

	/// <summary>Content disposition attributes (besides filename).</summary>
	public string f() { return Attrs(H("Content-Disposition"), "filename", "filename"); }

	public void c(string value) { CD(q(), ipm80dl.j(value).Trim(), v()); }

	/// <summary>Filename (filename attribute of the disposition).</summary>
	public string v() { return ipm80fo.a(Params(H("Content-Disposition")), "filename"); }

	public void b(string value) { CD(q(), f(), ipm80dl.j(value)); }

	/// <summary>Content ID.</summary>
	public string h() { return H("Content-ID"); }

	public void j(string value) { H("Content-ID", value); }

	/// <summary>Transfer encoding: 0 7bit, 1 quoted-printable, 2 base64, 3 8bit, 4 binary, 5 uuencode.</summary>
	public int t()
	{
		string e = Main(H("Content-Transfer-Encoding"));
		for (int x = 0; x < encodings.Length; x++)
		{
			if (ipm80dl.c(e, encodings[x])) return x;
		}
		// A missing or unknown encoding reads as 0 (7bit).
		return 0;
	}

	public void a(int encoding)
	{
		// Only 0 to 5 are accepted.
		if (encoding < 0 || encoding >= encodings.Length) throw new ipm80o(283, "Invalid encoding.");
		H("Content-Transfer-Encoding", encodings[encoding]);
	}

	/// <summary>The headers, one "Name: value" line each.</summary>
	public string d()
	{
		string r = "";
		foreach (ipm80dz h in hl)
		{
			r += h.b() + ": " + h.a() + ipm80h4.ko;
		}
		return r;
	}

	public void f(string headers)
	{
		ipm80a.b(hl, ipm80dl.j(headers));
	}

	/// <summary>The list of headers.</summary>
	public ipm80i s() { return hl; }

	/// <summary>Takes the headers found in a message; a part other than the message drops its former data.</summary>
	public void a(ipm80i headers, bool replace, bool message)
	{
		// Without replace, the first header of the same name is removed before adding, so a found
		// header takes the place of the old one instead of duplicating it.
		if (replace) hl.Clear();
		foreach (ipm80dz h in headers)
		{
			if (!replace) H(h.b(), "");
			hl.a(h);
		}
		if (!message)
		{
			// Former data is dropped so that r() and p() decode the body at mt instead of
			// returning stale bytes.
			mp = null;
			df = "";
		}
	}

	/// <summary>The decoded data; a part found by the engine is decoded now.</summary>
	public byte[] r()
	{
		// Decoded once on first use; later calls return mp.
		if (mp == null && o != null && mt >= 0) o.a(this, false);
		return mp == null ? ipm80h4.b : mp;
	}

	public void a(byte[] value)
	{
		mp = value;
		// Explicit data detaches the part from the message, so r() never decodes over it.
		mt = -1;
		df = "";
		ins = null;
	}

	public void a(byte[] value, int offset, int length)
	{
		a(ipm80dl.h(value, offset, length));
	}

	/// <summary>The decoded file; a part found by the engine is decoded into a temporary file now.</summary>
	public string p()
	{
		if (df.Length == 0 && o != null && mt >= 0) o.a(this, true);
		return df;
	}

	public void k(string path)
	{
		df = ipm80dl.j(path);
		// A file path clears the bytes, because c() and r() look at mp first.
		if (df.Length > 0) mp = null;
	}

	public ipm80g e() { return ins; }

	public void b(ipm80g value) { ins = value; }

	public ipm80g m() { return outs; }

	public void c(ipm80g value) { outs = value; }

	/// <summary>Size of the data.</summary>
	public int c()
	{
		// Size precedence: bytes, then file, then input stream, then the encoded body length.
		if (mp != null) return mp.Length;
		if (df.Length > 0) return (int)new ipm80f(df).c();
		if (ins != null) return ins.ac() ? ins.b3() : 0;
		return mt >= 0 ? (int)mu : 0;
	}

	public override object Clone()
	{
		ipm80ef r = (ipm80ef)base.Clone();
		// A new list keeps header additions and removals on the copy away from the original.
		r.hl = new ipm80i();
		foreach (ipm80dz h in hl) r.hl.a(h.Clone());
		r.mp = ipm80dl.h(mp);
		// Only one instance may delete an engine-written file: a clone of a parsed part drops the
		// path and decodes its own, and any other clone never deletes.
		if (deleteFile && mt >= 0) r.df = ""; else r.deleteFile = false;
		return r;
	}

	~ipm80ef()
	{
		// Only a decoded file this part owns is deleted; failures are ignored because a finalizer
		// must not throw.
		if (deleteFile && df.Length > 0)
		{
			try { File.Delete(df); } catch (Exception) { }
		}
	}

}

}
