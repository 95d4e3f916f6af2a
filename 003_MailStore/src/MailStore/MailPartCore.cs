using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace MailStore
{
	// One MIME part behind the native MailPart: type, encoding, disposition, file name and decoded content.
	internal class MailPartCore
	{
		/// <summary>
		/// Only ContentType has a default, "text/plain"; the other fields start as null.
		/// </summary>
		internal string ContentType = "text/plain", Charset, ContentEncoding, FileName, ContentDisposition;
		internal byte[] Content = new byte[0];

		internal MailPartCore Copy()
		{
			// MemberwiseClone would share the Content array, so it is cloned. Edits to the copy's
			// bytes then never reach the source.
			MailPartCore copy = (MailPartCore)MemberwiseClone();
			copy.Content = (byte[])Content.Clone();
			return copy;
		}

		/// <summary>
		/// Any file name makes the part an attachment. Otherwise the disposition is tested without
		/// regard to case.
		/// </summary>
		internal bool IsAttachment => FileName != null || (ContentDisposition ?? "").StartsWith("attachment", StringComparison.OrdinalIgnoreCase);

		internal string Text => Enc(Charset).GetString(Content);

		internal static Encoding Enc(string charset)
		{
			// A null or empty charset gives UTF-8. An unknown name throws ArgumentException and
			// falls back to ISO-8859-1.
			try { return string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset); }
			catch (ArgumentException) { return Encoding.GetEncoding("iso-8859-1"); }
		}

		// Headers of a MIME entity (unfolded, encoded words decoded) and its body.
		internal static List<KeyValuePair<string, string>> Headers(string text, out string body)
		{
			// The first blank line ends the headers. Without one, the whole text is headers and
			// the body is empty.
			Match m = Regex.Match(text, "\r?\n\r?\n");
			string head = m.Success ? text.Substring(0, m.Index) : text;
			body = m.Success ? text.Substring(m.Index + m.Length) : "";
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			// Folded lines are joined with one space. A stray \r left by the split is trimmed from
			// values, and lines with no colon or a leading colon are dropped.
			foreach (string line in Regex.Replace(head, "\r?\n[ \t]+", " ").Split('\n'))
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
					list.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim(), DecodeWords(line.Substring(colon + 1).Trim('\r', ' ', '\t'))));
			}
			return list;
		}

		internal static string Param(string value, string name)
		{
			// name goes into the pattern unescaped. The "(^|;)" anchor keeps "name" from matching
			// inside "filename". A quoted value comes back without its quotes.
			Match m = Regex.Match(value ?? "", "(?:^|;)\\s*" + name + "\\*?=\\s*(\"([^\"]*)\"|[^;\\s]+)", RegexOptions.IgnoreCase);
			return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[1].Value) : null;
		}

		internal static string DecodeWords(string value)
		{
			// Whitespace between two adjacent encoded words is removed, so they join without a
			// gap.
			value = Regex.Replace(value, "(=\\?[^?]+\\?[BbQq]\\?[^?]*\\?=)\\s+(?==\\?)", "$1");
			return Regex.Replace(value, "=\\?([^?]+)\\?([BbQq])\\?([^?]*)\\?=", m =>
			{
				byte[] bytes;
				// Q text uses '_' for a space. Invalid base64 leaves the encoded word as written.
				try { bytes = char.ToUpper(m.Groups[2].Value[0]) == 'B' ? Convert.FromBase64String(m.Groups[3].Value) : QpDecode(m.Groups[3].Value.Replace('_', ' ')); }
				catch (FormatException) { return m.Value; }
				return Enc(m.Groups[1].Value).GetString(bytes);
			});
		}

		internal static string EncodeWords(string value)
		{
			// Each space-delimited run containing a non-ASCII character becomes one UTF-8 B word.
			// In "café au lait", only "café" is encoded.
			return Regex.Replace(value ?? "", "[^ \\r\\n]*[^\\x00-\\x7F][^ \\r\\n]*", m => "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(m.Value)) + "?=");
		}

		internal static byte[] QpDecode(string text)
		{
			List<byte> bytes = new List<byte>();
			text = Regex.Replace(text, "=\r?\n", "");
			for (int i = 0; i < text.Length; i++)
			{
				// An '=' needs two hex digits after it to be decoded. For example, "=3D" gives
				// '=', while "=4" at the end is copied as is.
				if (text[i] == '=' && i + 2 < text.Length + 0 && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2]))
				{
					bytes.Add(byte.Parse(text.Substring(i + 1, 2), NumberStyles.HexNumber));
					i += 2;
				}
				else
					bytes.Add((byte)text[i]);
			}
			return bytes.ToArray();
		}

		static string QpEncode(byte[] data)
		{
			StringBuilder sb = new StringBuilder();
			int col = 0;
			for (int i = 0; i < data.Length; i++)
			{
				byte b = data[i];
				// CR and LF pass through raw, and '=' or any byte outside 33..126 except space
				// becomes =XX. For example, '=' gives "=3D".
				string s = b == '\r' || b == '\n' ? ((char)b).ToString() : (b >= 33 && b <= 126 && b != '=') || b == ' ' ? ((char)b).ToString() : "=" + b.ToString("X2");
				// A soft break is added before a line would pass 75 characters. The column count
				// resets only at LF.
				if (col + s.Length > 75 && s != "\n" && s != "\r") { sb.Append("=\r\n"); col = 0; }
				sb.Append(s);
				col = s == "\n" ? 0 : col + s.Length;
			}
			return sb.ToString();
		}

		// Parses one entity; multipart bodies are flattened into their leaf parts.
		internal static void Parse(List<KeyValuePair<string, string>> headers, string body, List<MailPartCore> into)
		{
			MailPartCore part = new MailPartCore();
			string type = "text/plain";
			foreach (KeyValuePair<string, string> h in headers)
			{
				string name = h.Key.ToLowerInvariant();
				if (name == "content-type") type = h.Value;
				else if (name == "content-transfer-encoding") part.ContentEncoding = h.Value.Trim().ToLowerInvariant();
				else if (name == "content-disposition") part.ContentDisposition = h.Value;
			}
			part.ContentType = type.Split(';')[0].Trim();
			string boundary = Param(type, "boundary");
			if (part.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary != null)
			{
				// Text after the closing boundary is cut off. pieces[0] is the preamble, so the
				// loop starts at 1.
				Match end = Regex.Match(body, "(?:^|\r?\n)--" + Regex.Escape(boundary) + "--");
				string[] pieces = Regex.Split(end.Success ? body.Substring(0, end.Index) : body, "(?:^|\r?\n)--" + Regex.Escape(boundary) + "[ \t]*(?:\r?\n|$)");
				for (int i = 1; i < pieces.Length; i++)
				{
					string sub = pieces[i].Substring(pieces[i].StartsWith("\r\n") ? 2 : pieces[i].StartsWith("\n") ? 1 : 0);
					// A piece that starts with a newline has no headers and keeps its defaults.
					// Otherwise its headers are parsed off.
					Parse(sub.Length == pieces[i].Length ? Headers(pieces[i], out sub) : new List<KeyValuePair<string, string>>(), sub, into);
				}
				return;
			}
			part.Charset = Param(type, "charset");
			// A filename in the disposition wins over a name in the content type.
			part.FileName = Param(part.ContentDisposition, "filename") ?? Param(type, "name");
			if (part.ContentDisposition != null) part.ContentDisposition = part.ContentDisposition.Split(';')[0].Trim();
			// Line breaks and other non-alphabet characters are stripped first. Malformed base64
			// still throws FormatException out of Parse.
			if (part.ContentEncoding == "base64") part.Content = Convert.FromBase64String(Regex.Replace(body, "[^A-Za-z0-9+/=]", ""));
			else if (part.ContentEncoding == "quoted-printable") part.Content = QpDecode(body);
			else part.Content = Enc(part.Charset).GetBytes(body);
			into.Add(part);
		}

		internal void Write(StringBuilder sb)
		{
			bool text = ContentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase);
			// Text types without a charset are written as utf-8. Other types get no charset
			// parameter.
			string charset = Charset ?? (text ? "utf-8" : null);
			sb.Append("Content-Type: ").Append(ContentType).Append(charset != null ? "; charset=" + charset : "").Append(FileName != null ? "; name=\"" + EncodeWords(FileName) + "\"" : "").Append("\r\n");
			string encoding = ContentEncoding ?? (text ? "quoted-printable" : "base64");
			sb.Append("Content-Transfer-Encoding: ").Append(encoding).Append("\r\n");
			if (ContentDisposition != null || FileName != null)
				sb.Append("Content-Disposition: ").Append(ContentDisposition ?? "attachment").Append(FileName != null ? "; filename=\"" + EncodeWords(FileName) + "\"" : "").Append("\r\n");
			sb.Append("\r\n");
			// InsertLineBreaks splits the output into 76-character lines.
			if (encoding == "base64") sb.Append(Convert.ToBase64String(Content, Base64FormattingOptions.InsertLineBreaks));
			else if (encoding == "quoted-printable") sb.Append(QpEncode(Content));
			else sb.Append(Enc(charset).GetString(Content));
			sb.Append("\r\n");
		}
	}
}
