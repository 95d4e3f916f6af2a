using System;
using System.Text;
using System.Text.RegularExpressions;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// The text charset of a component: converts text to and from bytes, encodes (RFC 2047) and folds header
/// values, decodes encoded words, and escapes message lines that begin with a dot.
/// </summary>
internal class ipm80e4
{

	private string f = "";

	private string g = "";

	/// <summary>Sets the charset of the component (null or "": none, bytes pass as ISO-8859-1).</summary>
	public void b(string charset)
	{
		f = ipm80dl.j(charset);
	}

	/// <summary>Forgets the charset found in the last message.</summary>
	public void b()
	{
		g = "";
	}

	/// <summary>1 when a charset is set, 0 when bytes pass unchanged.</summary>
	public int c()
	{
		return f.Length > 0 ? 1 : 0;
	}

	/// <summary>The charset of the text sent.</summary>
	public string e()
	{
		return f;
	}

	/// <summary>The charset headers are written in.</summary>
	public string d()
	{
		return f;
	}

	/// <summary>Takes the charset named in a Content-Type value.</summary>
	public void e(string contentType)
	{
		int semi = contentType.IndexOf(';');
		g = semi < 0 ? "" : ipm80fo.a(ipm80fo.a(contentType.Substring(semi + 1)), "charset");
	}

	/// <summary>The charset found in the last Content-Type.</summary>
	public string a()
	{
		return g;
	}

	public byte[] a(string text)
	{
		return ipm80dl.a(text, f);
	}

	public string a(byte[] data)
	{
		return a(data, 0, data.Length);
	}

	public string a(byte[] data, int offset, int count)
	{
		return ipm80dl.a(data, offset, count, g.Length > 0 ? g : f);
	}

	/// <summary>Decodes the encoded words (RFC 2047) of a header value.</summary>
	public string d(string value)
	{
		if (value == null || value.IndexOf("=?") < 0)
		{
			return ipm80dl.j(value);
		}
		value = Regex.Replace(value, @"(\?=)\s+(=\?)", "$1$2");
		return Regex.Replace(value, @"=\?([^?\s]+)\?([BbQq])\?([^?\s]*)\?=", delegate(Match m)
		{
			string cs = m.Groups[1].Value;
			int star = cs.IndexOf('*');
			if (star > 0) cs = cs.Substring(0, star);
			byte[] text = ipm80dl.f(m.Groups[3].Value);
			try
			{
				return ipm80dl.a(char.ToUpperInvariant(m.Groups[2].Value[0]) == 'B' ? ipm80dl.b(1, text) : ipm80dl.b(2, ipm80dl.f(m.Groups[3].Value.Replace('_', ' '))), cs);
			}
			catch (ipm80o)
			{
				return m.Value;
			}
		});
	}

	/// <summary>The header line "name" + value, the value's non-ASCII words encoded, folded to the width.</summary>
	public string a(string name, string value, int width)
	{
		return a(name + Encode(ipm80dl.j(value)), width);
	}

	/// <summary>Folds a header line at spaces so that its lines keep within the width where they can.</summary>
	public string a(string line, int width)
	{
		if (line.IndexOf('\n') >= 0 || line.Length <= width)
		{
			return line;
		}
		StringBuilder sb = new StringBuilder();
		string[] words = line.Split(' ');
		string cur = words[0];
		for (int k = 1; k < words.Length; k++)
		{
			if (cur.Trim().Length > 0 && cur.Length + 1 + words[k].Length > width)
			{
				sb.Append(cur).Append("\r\n");
				cur = " " + words[k];
			}
			else
			{
				cur += " " + words[k];
			}
		}
		return sb.Append(cur).ToString();
	}

	private string Encode(string value)
	{
		if (!Regex.IsMatch(value, "[^\\x09\\x20-\\x7e]"))
		{
			return value;
		}
		value = Regex.Replace(value, "\"([^\"]*[^\\x09\\x20-\\x7e][^\"]*)\"", m => Words(m.Groups[1].Value));
		return Regex.Replace(value, "[^ ]*[^\\x09\\x20-\\x7e][^ ]*( +[^ ]*[^\\x09\\x20-\\x7e][^ ]*)*", m => m.Value.StartsWith("=?") ? m.Value : Words(m.Value));
	}

	private string Words(string text)
	{
		string cs = f.Length > 0 ? f : "utf-8";
		Encoding enc = ipm80dl.i(cs);
		StringBuilder sb = new StringBuilder();
		for (int k = 0; k < text.Length; )
		{
			int n = Math.Min(text.Length - k, 15);
			if (char.IsHighSurrogate(text[k + n - 1]) && k + n < text.Length) n++;
			sb.Append(sb.Length > 0 ? " " : "").Append("=?").Append(cs).Append("?B?").Append(Convert.ToBase64String(enc.GetBytes(text.Substring(k, n)))).Append("?=");
			k += n;
		}
		return sb.ToString();
	}

	/// <summary>The data with a dot added before every line that begins with a dot.</summary>
	public static ipm80ee a(ipm80ee data)
	{
		ipm80ee r = new ipm80ee();
		byte[] d = data.e();
		int start = 0;
		for (int k = 0; k <= d.Length; k++)
		{
			if (k == d.Length || (d[k] == '\n'))
			{
				if (start < d.Length && d[start] == '.')
				{
					r.a((byte)'.');
				}
				r.b(d, start, k == d.Length ? k : k + 1);
				start = k + 1;
			}
		}
		return r;
	}

}

}
