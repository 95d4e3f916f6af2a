using System;
using System.Text;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// HTML parser: takes the text in pieces (a), parses it when told the input is complete (f) and hands every
/// piece to its owner (ipm80bv). The attributes of the tag being handed are in y. "HTMLComments": whether
/// comments are handed on (else dropped).
/// </summary>
internal class ipm80f5 : ipm80h4
{

	internal ipm80i y = new ipm80i();

	private ipm80bv owner;

	private StringBuilder input = new StringBuilder();

	private bool comments = false;

	private string charset = km;

	private static readonly string[] empty = { "AREA", "BASE", "BR", "COL", "EMBED", "HR", "IMG", "INPUT", "LINK", "META", "PARAM", "SOURCE", "TRACK", "WBR" };

	public ipm80f5(object A_0, object A_1) : base(A_1)
	{
		owner = A_0 as ipm80bv;
	}

	protected internal override string dk(ipm80f4 A_0)
	{
		if (!A_0.a("HTMLComments")) return base.dk(A_0);
		if (A_0.b()) return km + comments;
		comments = A_0.h();
		return km;
	}

	/// <summary>Forgets the input and the tag.</summary>
	public void m()
	{
		input.Length = 0;
		y.Clear();
	}

	/// <summary>Charset of the text the owner builds.</summary>
	public void aq(string A_0)
	{
		charset = ipm80dl.j(A_0);
	}

	public void a(char[] A_0, int A_1, int A_2)
	{
		input.Append(A_0, A_1, A_2);
	}

	/// <summary>Parses the input taken so far; with false, the input is complete and is forgotten.</summary>
	public void f(bool A_0)
	{
		string html = input.ToString();
		int p = 0, n = html.Length;
		string raw = null;
		while (p < n)
		{
			int lt = html.IndexOf('<', p);
			if (raw != null)
			{
				int end = html.IndexOf("</" + raw, p, StringComparison.OrdinalIgnoreCase);
				if (end < 0) end = n;
				if (end > p && owner != null) owner.co(html.Substring(p, end - p));
				p = end;
				raw = null;
				continue;
			}
			if (lt != p)
			{
				Text(html.Substring(p, (lt < 0 ? n : lt) - p));
				p = lt < 0 ? n : lt;
				continue;
			}
			string rest = html.Substring(p);
			if (rest.StartsWith("<!--"))
			{
				p = Section(html, p, 4, "-->", out string text);
				if (comments && owner != null) owner.ct(text);
			}
			else if (rest.StartsWith("<![CDATA[", StringComparison.OrdinalIgnoreCase))
			{
				p = Section(html, p, 9, "]]>", out string text);
				if (owner != null) owner.cu("CDATA", text);
			}
			else if (rest.StartsWith("<!["))
			{
				p = Section(html, p, 3, "]>", out string text);
				if (owner != null) owner.cu(text, km);
			}
			else if (rest.StartsWith("<!"))
			{
				p = Section(html, p, 2, ">", out string text);
				if (owner != null) owner.cv(text);
			}
			else if (rest.StartsWith("<?"))
			{
				p = Section(html, p, 2, ">", out string text);
				if (owner != null) owner.cs(text);
			}
			else if (rest.Length > 2 && rest[1] == '/' && char.IsLetter(rest[2]))
			{
				p = Section(html, p, 2, ">", out string text);
				string name = Name(text, 0);
				if (owner != null) owner.cr("/" + text, name, name.ToUpperInvariant(), false);
			}
			else if (rest.Length > 1 && char.IsLetter(rest[1]))
			{
				p = Tag(html, p + 1, out string text, out bool closed);
				string name = Name(text, 0), upper = name.ToUpperInvariant();
				bool isEmpty = closed || Array.IndexOf(empty, upper) >= 0;
				if (owner != null)
				{
					owner.cq(text, name, upper, isEmpty);
					if (isEmpty) owner.cr(text, name, upper, true);
				}
				if (!isEmpty && (upper == "SCRIPT" || upper == "STYLE")) raw = name;
			}
			else
			{
				Text("<");
				p++;
			}
		}
		if (!A_0) m();
	}

	/// <summary>From a start (of the given length) to the end mark, or to the end of the input.</summary>
	private static int Section(string html, int p, int start, string endMark, out string text)
	{
		int end = html.IndexOf(endMark, p + start, StringComparison.Ordinal);
		if (end < 0) end = html.Length;
		text = html.Substring(p + start, end - p - start);
		return Math.Min(html.Length, end + endMark.Length);
	}

	private static string Name(string text, int p)
	{
		int q = p;
		while (q < text.Length && !char.IsWhiteSpace(text[q]) && text[q] != '/' && text[q] != '=' && text[q] != '>') q++;
		return text.Substring(p, q - p);
	}

	/// <summary>A start tag from its name to its '&gt;' (quotes kept whole): the attributes go to y.</summary>
	private int Tag(string html, int p, out string text, out bool closed)
	{
		y.Clear();
		int q = p + Name(html, p).Length;
		closed = false;
		while (q < html.Length && html[q] != '>')
		{
			char c = html[q];
			if (char.IsWhiteSpace(c) || c == '/')
			{
				closed = c == '/';
				q++;
				continue;
			}
			closed = false;
			string name = Name(html, q), value = km;
			if (name.Length == 0) name = c.ToString();
			q += name.Length;
			while (q < html.Length && char.IsWhiteSpace(html[q])) q++;
			if (q < html.Length && html[q] == '=')
			{
				q++;
				while (q < html.Length && char.IsWhiteSpace(html[q])) q++;
				int start = q;
				if (q < html.Length && (html[q] == '"' || html[q] == '\''))
				{
					int end = html.IndexOf(html[q], q + 1);
					if (end < 0) end = html.Length;
					value = html.Substring(q + 1, end - q - 1);
					q = Math.Min(html.Length, end + 1);
				}
				else
				{
					while (q < html.Length && !char.IsWhiteSpace(html[q]) && html[q] != '>') q++;
					value = html.Substring(start, q - start);
				}
			}
			y.Add(new ipm80aj(name, Entities(value)));
		}
		text = html.Substring(p, q - p);
		return Math.Min(html.Length, q + 1);
	}

	private void Text(string text)
	{
		if (owner != null && text.Length > 0) owner.cl(ipm80dl.f(Entities(text)));
	}

	/// <summary>
	/// Entities the owner knows become its marker characters; numeric and other named ones the character;
	/// characters past Latin-1 and unknown entities stay as written.
	/// </summary>
	private string Entities(string text)
	{
		StringBuilder r = new StringBuilder();
		string[] marker = new string[1];
		for (int p = 0; p < text.Length; p++)
		{
			char c = text[p];
			int semi = c == '&' ? text.IndexOf(';', p) : -1;
			if (semi > p + 1 && semi - p < 12)
			{
				string entity = text.Substring(p + 1, semi - p - 1);
				int code = -1;
				if (entity[0] == '#')
				{
					try { code = entity.Length > 1 && (entity[1] == 'x' || entity[1] == 'X') ? Convert.ToInt32(entity.Substring(2), 16) : int.Parse(entity.Substring(1)); }
					catch (Exception) { code = -1; }
					if (code == '<') entity = "lt"; else if (code == '>') entity = "gt"; else if (code == '&') entity = "amp"; else if (code == '"') entity = "quot"; else if (code == 160) entity = "nbsp";
				}
				marker[0] = null;
				if (owner != null) owner.cp(entity, marker);
				if (code < 0 && marker[0] == null)
				{
					string named = System.Net.WebUtility.HtmlDecode("&" + entity + ";");
					if (named.Length == 1) code = named[0];
				}
				if (marker[0] != null || (code >= 0 && code < 256))
				{
					r.Append(marker[0] != null ? marker[0] : ((char)code).ToString());
					p = semi;
					continue;
				}
			}
			r.Append(c > 255 ? "&#" + (int)c + ";" : c.ToString());
		}
		return r.ToString();
	}

}

}
