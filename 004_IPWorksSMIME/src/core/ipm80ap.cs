using System;
using System.IO;
using System.Security.Cryptography;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Encoder and decoder of data: 1 base64, 2 quoted-printable, 3 URL, 6 MD5, 7 SHA-1, 8 hex, 13 SHA-256.
/// Works on the byte arrays it is given or, when set, from the stream wv into the stream ww.
/// </summary>
internal class ipm80ap
{

	internal ipm80g wv;

	internal ipm80g ww;

	internal int xc = 1;

	private object lck;

	private byte[] encoded = ipm80h4.b;

	private byte[] decoded = ipm80h4.b;

	private bool wrap = true;

	public ipm80ap(object callback, object lockObject)
	{
		lck = lockObject == null ? this : lockObject;
	}

	/// <summary>Sets the format.</summary>
	public void e(int format)
	{
		xc = format;
	}

	/// <summary>Sets the encoded data.</summary>
	public void a(byte[] data)
	{
		encoded = data == null ? ipm80h4.b : data;
	}

	/// <summary>Sets the stream the encoded data is read from.</summary>
	public void a(ipm80g input)
	{
		wv = input;
	}

	/// <summary>Sets the decoded data.</summary>
	public void b(byte[] data)
	{
		decoded = data == null ? ipm80h4.b : data;
	}

	/// <summary>Sets the stream the decoded data is written to.</summary>
	public void b(ipm80g output)
	{
		ww = output;
	}

	/// <summary>Whether encoded base64 and quoted-printable text is cut in lines.</summary>
	public void c(bool lineBreaks)
	{
		wrap = lineBreaks;
	}

	/// <summary>1 decodes, 2 encodes.</summary>
	public void c(int action)
	{
		if (action == 1)
		{
			r();
		}
		else if (action == 2)
		{
			t();
		}
		else
		{
			throw new ipm80o(100, "Unknown action " + action + ".");
		}
	}

	public byte[] s()
	{
		return encoded;
	}

	public byte[] ag()
	{
		return decoded;
	}

	/// <summary>Decodes: from wv or the encoded data, into ww or the decoded data.</summary>
	public void r()
	{
		lock (lck)
		{
			byte[] r = Decode(xc, wv != null ? ReadAll(wv) : encoded, false);
			if (ww != null) ww.dz(r, 0, r.Length); else decoded = r;
		}
	}

	/// <summary>Encodes: from wv or the decoded data, into ww or the encoded data.</summary>
	public void t()
	{
		lock (lck)
		{
			byte[] r = Encode(xc, wv != null ? ReadAll(wv) : decoded, wrap);
			if (ww != null) ww.dz(r, 0, r.Length); else encoded = r;
		}
	}

	/// <summary>Decodes quoted-printable text from wv into ww.</summary>
	public void d(bool ignoreInvalid)
	{
		byte[] r = Decode(2, ReadAll(wv), ignoreInvalid);
		ww.dz(r, 0, r.Length);
	}

	/// <summary>Decodes base64 text from wv into ww.</summary>
	public void k()
	{
		byte[] r = Decode(1, ReadAll(wv), false);
		ww.dz(r, 0, r.Length);
	}

	/// <summary>Encodes wv into quoted-printable text in ww.</summary>
	public void u()
	{
		byte[] r = Encode(2, ReadAll(wv), true);
		ww.dz(r, 0, r.Length);
	}

	/// <summary>Encodes wv into base64 text in ww.</summary>
	public void z()
	{
		byte[] r = Encode(1, ReadAll(wv), true);
		ww.dz(r, 0, r.Length);
	}

	/// <summary>The byte written as two hex digits at the position.</summary>
	public static byte a(byte[] data, int index)
	{
		int h = Hex(data[index]), l = Hex(data[index + 1]);
		if (h < 0 || l < 0)
		{
			throw new ipm80o(101, "Invalid hex digits.");
		}
		return (byte)(h * 16 + l);
	}

	private static int Hex(int c)
	{
		return c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'F' ? c - 'A' + 10 : c >= 'a' && c <= 'f' ? c - 'a' + 10 : -1;
	}

	private static byte[] ReadAll(ipm80g input)
	{
		MemoryStream m = new MemoryStream();
		byte[] buf = new byte[65536];
		int n;
		while ((n = input.a0(buf)) > 0)
		{
			m.Write(buf, 0, n);
		}
		return m.ToArray();
	}

	private static byte[] Encode(int format, byte[] data, bool wrap)
	{
		switch (format)
		{
		case 1:
			return ipm80dl.f(Convert.ToBase64String(data, wrap ? Base64FormattingOptions.InsertLineBreaks : Base64FormattingOptions.None));
		case 2:
			return QpEncode(data, wrap);
		case 3:
		{
			MemoryStream m = new MemoryStream();
			foreach (byte c in data)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') m.WriteByte(c);
				else if (c == ' ') m.WriteByte((byte)'+');
				else { byte[] h = ipm80dl.f("%" + c.ToString("X2")); m.Write(h, 0, 3); }
			}
			return m.ToArray();
		}
		case 6:
			return MD5.Create().ComputeHash(data);
		case 7:
			return SHA1.Create().ComputeHash(data);
		case 8:
			return ipm80dl.f(ipm80dl.e(data, 0, data.Length).ToLowerInvariant());
		case 13:
			return SHA256.Create().ComputeHash(data);
		}
		throw new ipm80o(102, "Unsupported format " + format + ".");
	}

	private static byte[] Decode(int format, byte[] data, bool ignoreInvalid)
	{
		MemoryStream m = new MemoryStream();
		switch (format)
		{
		case 1:
		{
			int acc = 0, bits = 0;
			foreach (byte c in data)
			{
				int v = c >= 'A' && c <= 'Z' ? c - 'A' : c >= 'a' && c <= 'z' ? c - 'a' + 26 : c >= '0' && c <= '9' ? c - '0' + 52 : c == '+' || c == '-' ? 62 : c == '/' || c == '_' ? 63 : -1;
				if (c == '=') break;
				if (v < 0) continue;
				acc = (acc << 6) | v;
				bits += 6;
				if (bits >= 8)
				{
					bits -= 8;
					m.WriteByte((byte)(acc >> bits));
				}
			}
			return m.ToArray();
		}
		case 2:
			for (int k = 0; k < data.Length; k++)
			{
				byte c = data[k];
				if (c != '=')
				{
					m.WriteByte(c);
					continue;
				}
				int e = k + 1;
				while (e < data.Length && (data[e] == ' ' || data[e] == '\t')) e++;
				if (e < data.Length && (data[e] == '\r' || data[e] == '\n'))
				{
					k = e + (data[e] == '\r' && e + 1 < data.Length && data[e + 1] == '\n' ? 1 : 0);
				}
				else if (e == data.Length)
				{
					k = e;
				}
				else if (k + 2 < data.Length && Hex(data[k + 1]) >= 0 && Hex(data[k + 2]) >= 0)
				{
					m.WriteByte(a(data, k + 1));
					k += 2;
				}
				else if (ignoreInvalid)
				{
					m.WriteByte(c);
				}
				else
				{
					throw new ipm80o(103, "Invalid quoted-printable encoding at offset " + k + ".");
				}
			}
			return m.ToArray();
		case 3:
			for (int k = 0; k < data.Length; k++)
			{
				if (data[k] == '+') m.WriteByte((byte)' ');
				else if (data[k] == '%' && k + 2 < data.Length) { m.WriteByte(a(data, k + 1)); k += 2; }
				else m.WriteByte(data[k]);
			}
			return m.ToArray();
		case 8:
			for (int k = 0; k + 1 < data.Length; k += 2)
			{
				m.WriteByte(a(data, k));
			}
			return m.ToArray();
		}
		throw new ipm80o(102, "Format " + format + " cannot be decoded.");
	}

	private static byte[] QpEncode(byte[] data, bool wrap)
	{
		MemoryStream m = new MemoryStream();
		int col = 0;
		for (int k = 0; k < data.Length; k++)
		{
			byte c = data[k];
			if (c == '\r' && k + 1 < data.Length && data[k + 1] == '\n')
			{
				m.WriteByte(13);
				m.WriteByte(10);
				k++;
				col = 0;
				continue;
			}
			bool lineEnd = k + 1 == data.Length || data[k + 1] == '\r';
			bool plain = (c >= 33 && c <= 126 && c != '=') || ((c == ' ' || c == '\t') && !lineEnd);
			int len = plain ? 1 : 3;
			if (wrap && col + len > 75)
			{
				m.WriteByte((byte)'=');
				m.WriteByte(13);
				m.WriteByte(10);
				col = 0;
			}
			if (plain)
			{
				m.WriteByte(c);
			}
			else
			{
				byte[] h = ipm80dl.f("=" + c.ToString("X2"));
				m.Write(h, 0, 3);
			}
			col += len;
		}
		return m.ToArray();
	}

}

}
