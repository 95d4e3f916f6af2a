using System;
using System.Text;

namespace nsoftware.core
{

/// <summary>
/// String and byte array utilities. Bytes and strings without a named charset convert one byte to one
/// character (ISO-8859-1), so that data passes through strings unchanged.
/// </summary>
internal class ipm80dl
{

	private static readonly Encoding latin1 = Encoding.GetEncoding(28591);

	public static readonly string aae = "iso-8859-1";

	/// <summary>The encoding used where no charset is named.</summary>
	public static Encoding a()
	{
		return latin1;
	}

	/// <summary>The encoding of the charset name; unknown names fall back to the default.</summary>
	public static Encoding i(string charset)
	{
		if (charset == null || charset.Length == 0)
		{
			return latin1;
		}
		try
		{
			return Encoding.GetEncoding(charset.Trim().Trim('"'));
		}
		catch (ArgumentException)
		{
			return latin1;
		}
	}

	public static string a(byte[] data)
	{
		return data == null ? "" : latin1.GetString(data);
	}

	/// <summary>The four bytes of the number, high byte first.</summary>
	public static byte[] a(int value)
	{
		return a((long)value, 4);
	}

	/// <summary>The given number of low bytes of the number, high byte first.</summary>
	public static byte[] a(long value, int count)
	{
		byte[] r = new byte[count];
		for (int k = count - 1; k >= 0; k--, value >>= 8)
		{
			r[k] = (byte)value;
		}
		return r;
	}

	/// <summary>Substring from the position.</summary>
	public static string a(string s, int start)
	{
		return s.Substring(start);
	}

	/// <summary>Substring from start to end (exclusive).</summary>
	public static string a(string s, int start, int end)
	{
		return s.Substring(start, end - start);
	}

	public static byte[] a(string s, string charset)
	{
		return i(charset).GetBytes(s == null ? "" : s);
	}

	public static string a(byte[] data, string charset)
	{
		return i(charset).GetString(data);
	}

	public static string a(byte[] data, int offset, int count, string charset)
	{
		return i(charset).GetString(data, offset, count);
	}

	/// <summary>Splits at the separator, trimming the pieces when asked.</summary>
	public static string[] a(string s, string separator, bool trim)
	{
		string[] r = s.Split(new string[] { separator }, StringSplitOptions.None);
		if (trim)
		{
			for (int k = 0; k < r.Length; k++)
			{
				r[k] = r[k].Trim();
			}
		}
		return r;
	}

	/// <summary>Encodes the data in the format of the codec (1 base64, 2 quoted-printable, 3 URL, 8 hex ...).</summary>
	public static byte[] a(int format, byte[] data)
	{
		ipm80ap codec = new ipm80ap(null, new object());
		codec.e(format);
		codec.b(data);
		codec.t();
		return codec.s();
	}

	/// <summary>Decodes data in the format of the codec.</summary>
	public static byte[] b(int format, byte[] data)
	{
		ipm80ap codec = new ipm80ap(null, new object());
		codec.e(format);
		codec.a(data);
		codec.r();
		return codec.ag();
	}

	public static string b(int format, string data)
	{
		return a(b(format, f(data)));
	}

	/// <summary>The text (Latin-1) encoded in the format of the codec, as text.</summary>
	public static string a(int format, string data)
	{
		return a(a(format, f(data)));
	}

	/// <summary>The number in lowercase hexadecimal.</summary>
	public static string b(int value)
	{
		return value.ToString("x");
	}

	public static string b(byte[] data)
	{
		return a(data);
	}

	public static char b(j2cs.ipm80k buffer, int index)
	{
		return buffer.a()[index];
	}

	/// <summary>Whether the strings are equal, case aside.</summary>
	public static bool c(string a, string b)
	{
		return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Whether the data holds bytes that are not text.</summary>
	public static bool c(byte[] data)
	{
		foreach (byte x in data)
		{
			if ((x < 32 && x != 9 && x != 10 && x != 13) || x > 126)
			{
				return true;
			}
		}
		return false;
	}

	public static string c(byte[] data, int offset, int count)
	{
		return latin1.GetString(data, offset, count);
	}

	/// <summary>The byte of the number, as a one-byte array.</summary>
	public static byte[] d(int value)
	{
		return new byte[] { (byte)value };
	}

	/// <summary>The pieces between the separators, empty ones left out (a tokenizer).</summary>
	public static string[] d(string s, string separator)
	{
		return s.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static string d(byte[] data, int offset, int count)
	{
		return latin1.GetString(data, offset, count);
	}

	public static byte[] e(string s)
	{
		return f(s);
	}

	/// <summary>The data in hexadecimal.</summary>
	public static string e(byte[] data, int offset, int count)
	{
		StringBuilder sb = new StringBuilder(count * 2);
		for (int k = offset; k < offset + count; k++)
		{
			sb.Append(data[k].ToString("X2"));
		}
		return sb.ToString();
	}

	public static byte[] f(string s)
	{
		return s == null ? new byte[0] : latin1.GetBytes(s);
	}

	/// <summary>The data in base64, in lines of 76 characters.</summary>
	public static byte[] f(byte[] data, int offset, int count)
	{
		return f(Convert.ToBase64String(data, offset, count, Base64FormattingOptions.InsertLineBreaks));
	}

	public static byte[] f(byte[] data)
	{
		return f(data, 0, data.Length);
	}

	/// <summary>Decodes base64 text, skipping what is not base64.</summary>
	public static byte[] g(byte[] data)
	{
		return b(1, data);
	}

	public static string g(string s)
	{
		return j(s).Trim();
	}

	public static byte[] h(byte[] data)
	{
		return data == null ? null : (byte[])data.Clone();
	}

	public static byte[] h(byte[] data, int offset, int count)
	{
		byte[] r = new byte[count];
		Array.Copy(data, offset, r, 0, count);
		return r;
	}

	/// <summary>The text with every line ending made CRLF.</summary>
	public static string h(string s)
	{
		return j(s).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
	}

	/// <summary>The string, or "" for null.</summary>
	public static string j(string s)
	{
		return s == null ? "" : s;
	}

	/// <summary>The data PEM armoured under the label.</summary>
	public static byte[] c(byte[] data, string label)
	{
		return f("-----BEGIN " + label + "-----\r\n" + Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks) + "\r\n-----END " + label + "-----\r\n");
	}

	/// <summary>The data of PEM text (the block of the label, else the first), or of base64 text; DER is kept.</summary>
	public static byte[] b(byte[] pem, string label)
	{
		if (pem.Length > 0 && pem[0] == 0x30 && c(pem)) return pem;
		string text = a(pem);
		int start = text.IndexOf("-----BEGIN " + label + "-----");
		if (start < 0) start = text.IndexOf("-----BEGIN ");
		if (start >= 0)
		{
			start = text.IndexOf('\n', start) + 1;
			text = text.Substring(start, text.IndexOf("-----END", start) - start);
		}
		return g(f(text));
	}

	/// <summary>The data armoured as RFC 4716 text (label, indent of the header, line width, comment).</summary>
	public static byte[] a(byte[] data, string label, int indent, int width, string comment)
	{
		StringBuilder sb = new StringBuilder("---- BEGIN " + label + " ----\r\n");
		if (comment != null && comment.Length > 0) sb.Append("Comment: \"" + comment + "\"\r\n");
		string b64 = Convert.ToBase64String(data);
		for (int k = 0; k < b64.Length; k += width) sb.Append(b64.Substring(k, Math.Min(width, b64.Length - k)) + "\r\n");
		return f(sb.Append("---- END " + label + " ----\r\n").ToString());
	}

	/// <summary>The strings joined by the separator.</summary>
	public static string a(string[] values, string separator)
	{
		return string.Join(separator, values);
	}

	/// <summary>The characters of the string, zero ended.</summary>
	public static char[] a(string s)
	{
		return (j(s) + "\0").ToCharArray();
	}

	/// <summary>Whether the arrays hold the same bytes.</summary>
	public static bool a(byte[] x, byte[] y)
	{
		if (x == null || y == null) return x == y;
		if (x.Length != y.Length) return false;
		for (int k = 0; k < x.Length; k++)
		{
			if (x[k] != y[k]) return false;
		}
		return true;
	}

}

}
