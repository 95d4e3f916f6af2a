using System;

using nsoftware.core.j2cs;

namespace nsoftware.core
{
	/// <summary>
	/// Data structure for manipulating message headers, in message or HTTP format.  
	/// </summary>
	/// <remarks>
	/// <para>
	/// A message headers object stores a collection of name/value pairs.  It parses
	/// headers from string data and can write a header list back into raw form.
	/// </para>
	/// </remarks>
	internal class ipm80a 
	{

		private static bool IsWhitespace(char c)
		{
			// Only space and TAB count, as in header folding. CR and LF do not.
			return c == '\u0020' || c == '\u0009';
		}

		/// <summary>
		/// The raw message headers 
		/// </summary>
		private string rawHeaders = "";
		/// <summary>
		/// The header array 
		/// </summary>
		private nsoftware.core.j2cs.ipm80i headerList = new nsoftware.core.j2cs.ipm80i();

		/// <summary>
		/// Initialize with the given string contents. 
		/// </summary>
		internal ipm80a(string headers)
		{
			this.SetHeaders(headers);
			this.Parse();
		}

		/// <summary>
		/// Set the headers string. 
		/// </summary>
		/// <param name="headers">the new string of headers
		/// </param>
		public void SetHeaders(string headers)
		{
			this.rawHeaders = headers;
		}

		/// <summary>
		/// Get the number of headers in the list. 
		/// </summary>
		/// <returns>the number of headers
		/// </returns>
		public int a()
		{
			return this.headerList.a();
		}

		/// <summary>
		/// Get the name of the header at the given index.
		/// </summary>
		/// <param name="index">the header index
		/// </param>
		/// <returns>the name of the header
		/// </returns>
		public string a(int index)
		{
			return ((ipm80dz) this.headerList.b(index)).b();
		}

		/// <summary>
		/// Get the value of the header at the given index.
		/// </summary>
		/// <param name="index">the header index
		/// </param>
		/// <returns>the value of the header
		/// </returns>
		public string b(int index)
		{
			return ((ipm80dz) this.headerList.b(index)).a();
		}

		/// <summary>
		/// Store the headers string into the Collection. 
		/// </summary>
		public void Parse()
		{
			b(this.headerList, this.rawHeaders);
		}

		internal static string c(string line)
		{
			int colon;
			// An empty line, or one starting with whitespace (a continuation), has no name. A line
			// without a colon is all name; for example, "To: x" gives "To".
			bool valid = line != null && line.Length != 0 && !IsWhitespace(line[0]);
			if (!valid)
			{
				return "";
			}
			else
			{
				colon = line.IndexOf(':');
				valid = !(colon == - 1);
				if (!valid)
				{
					colon = line.Length;
				}
				return ipm80dl.a(line, 0, colon);
			}
		}

		internal static string b(string line)
		{
			int colon;
			bool valid = line != null && line.Length != 0 && !IsWhitespace(line[0]);
			if (!valid)
			{
				return ipm80dl.a(line, 0);
			}
			else
			{
				// ": " is preferred, so "To: x" and "To:x" both give "x". A line without a colon
				// gives an empty string.
				colon = line.IndexOf(": ");
				valid = colon == -1;
				if (!valid)
				{
					return ipm80dl.a(line, colon + 2);
				}
				else
				{
					colon = line.IndexOf(':');
					return colon == -1 ? "" : ipm80dl.a(line, colon + 1);
				}
			}
		}

		/// <summary>
		/// Create a header list from the given raw headers.  Continuation lines are joined to
		/// the header they follow; lines without a colon are skipped.
		/// </summary>
		/// <param name="list">the list to populate
		/// </param>
		/// <param name="raw">the raw headers
		/// </param>
		public static void b(ipm80i list, string raw)
		{
			list.Clear();
			if (raw == null || raw.Length == 0)
			{
				return;
			}
			int position = 0;
			while (position < raw.Length)
			{
				string line = "";
				while (position < raw.Length)
				{
					int lineEnd = raw.IndexOf("\r\n", position);
					if (lineEnd == -1)
					{
						// Lines may end with "\r\n". A following line that starts with a space or
						// TAB is joined to this one with ipm80h4.ko between them.
						line += ipm80dl.a(raw, position);
						position = raw.Length;
						break;
					}
					line += ipm80dl.a(raw, position, lineEnd);
					position = lineEnd + 2;
					if (position == raw.Length || !IsWhitespace(raw[position]))
					{
						break;
					}
					line += ipm80h4.ko;
				}
				if (line.Length == 0)
				{
					continue;
				}
				int colon = line.IndexOf(':');
				if (colon < 0)
				{
					continue;
				}
				string name = ipm80dl.a(line, 0, colon++).Trim();
				while (colon < line.Length && IsWhitespace(line[colon]))
				{
					colon++;
				}
				string value = ipm80dl.a(line, colon).Trim();
				// With an empty name, the value is added to the last header already in the list.
				if (name.Length == 0)
				{
					((ipm80dz) list.c()).d(value);
				}
				else
				{
					list.a(new ipm80dz(name, value));
				}
			}
		}

		/// <summary>
		/// Write the given list of headers into a string. 
		/// </summary>
		/// <param name="list">the list of headers</param>
		/// <returns>the resulting raw headers</returns>
		public static string WriteHeaders(ipm80i list)
		{
			string result = "";
			for (int index = 0; index < list.a(); index++)
			{
				ipm80dz header = (ipm80dz) list.b(index);
				// A header with an empty name is written as " value\r\n", a continuation line. For
				// example, name "To" and value "x" give "To: x\r\n".
				if (header.b().Length > 0)
				{
					result = result + header.b() + ":";
				}
				result = result + " " + header.a() + "\r\n";
			}
			return result;
		}

		/// <summary>
		/// Check if the list contains a header with the given name. 
		/// </summary>
		/// <param name="list">the list to search
		/// </param>
		/// <param name="name">the header name to match
		/// </param>
		/// <returns><code>true</code> if the header was found
		/// </returns>
		public static bool a(ipm80i list, string name)
		{
			for (int index = 0; index < list.a(); index++)
			{
				ipm80dz header = (ipm80dz) list.b(index);
				if (header.b(name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unfold the header lines in the given string. 
		/// <para>
		/// Lines end with a CRLF sequence; a line that is followed by one starting with TAB or space
		/// is joined to it without the CRLF.
		/// </para>
		/// </summary>
		/// <param name="text">the string to unfold
		/// </param>
		/// <returns>the unfolded lines
		/// </returns>
		public static string UnfoldLines(string text)
		{
			// Example: "a\r\n b\r\nc" becomes "a b\r\nc". A final CRLF is dropped, because nothing
			// follows it.
			string result = "";
			int position = 0;
			while (position < text.Length)
			{
				int lineEnd = text.IndexOf("\r\n", position);
				if (lineEnd < 0)
				{
					result += ipm80dl.a(text, position);
					position = text.Length;
				}
				else
				{
					result += ipm80dl.a(text, position, lineEnd);
					position = lineEnd + 2;
					if (!(position >= text.Length || IsWhitespace(text[position])))
					{
						result += "\r\n";
					}
				}
			}
			return result;
		}
	}
}
