/*
 * Parses a separator-delimited list of name=value parameters into an ipm80i of ipm80fo entries,
 * trimming each value and removing its quotes. A separator inside quotes does not end a value.
 * After parsing, parameters split as name*0*, name*1*, and so on are merged into one entry. That
 * entry's charset prefix is read, its %-escaped bytes are decoded through ipm80ee, and it is
 * renamed to the bare name. a(list, name) returns the first matching value, or "" when there is
 * none.
 */
using nsoftware.core.j2cs;

namespace nsoftware.core
{

internal class ipm80fo {

	/// <summary>
	/// Trims whitespace first, then removes at most one leading and one trailing quote, each on its
	/// own. For example, ` "abc" ` becomes abc, and `"abc` becomes abc.
	/// </summary>
	private static string Slice(char[] chars, int start, int end, bool trim, bool unquote)
	{
		if (trim)
		{
			while (start < chars.Length && char.IsWhiteSpace(chars[start]))
			{
				start++;
			}
			while (end > start && char.IsWhiteSpace(chars[end - 1]))
			{
				end--;
			}
		}
		if (unquote)
		{
			if (start < end && chars[start] == '"')
			{
				start++;
			}
			if (start < end && chars[end - 1] == '"')
			{
				end--;
			}
		}
		return new string(chars, start, end - start);
	}

	public static ipm80i a(string text)
	{
		return a(text, ';');
	}

	public static ipm80i a(string text, char separator)
	{
		ipm80i list = new ipm80i();
		// State 0 collects a name up to '='. State 1 collects a value up to a separator that is
		// not inside quotes.
		int state = 0;
		int pos;
		int start;
		string name = "";
		string value = "";
		bool quoted = false;
		char[] chars = new char[0];
		if (text != null && text.Length > 0)
		{
			chars = text.ToCharArray();
		}
		pos = start = 0;
		while (pos < chars.Length)
		{
			char ch = chars[pos];
			switch (state)
			{
			case 0:
				// In state 0 a separator is not handled, so "a;b=c" yields a single name "a;b".
				// Text with no '=' yields no entries.
				if (ch == '=')
				{
					name = Slice(chars, start, pos, true, false);
					start = pos + 1;
					state = 1;
				}
				break;
			case 1:
				if (ch == '"')
				{
					// Quotes toggle protection of separators, so `a="x;y";b=1` gives a=x;y and
					// b=1.
					quoted = !quoted;
				}
				else if (ch == separator && !quoted)
				{
					value = Slice(chars, start, pos, true, true);
					list.a(new ipm80fo(name, value));
					start = pos + 1;
					state = 0;
				}
				break;
			}
			pos++;
		}
		// The last value has no closing separator, so it is flushed here.
		if (state == 1)
		{
			value = Slice(chars, start, pos, true, true);
			list.a(new ipm80fo(name, value));
		}
		for (int j = 0; j < list.a(); j++)
		{
			ipm80fo param = (ipm80fo)list.b(j);
			// Only names ending in "*0*" start a merge. Every other entry is left as parsed.
			if (param.b().EndsWith("*0*"))
			{
				name = param.b();
				name = ipm80dl.a(name, 0, name.Length - 3);
				value = param.a();
				int part = 1;
				int k = 0;
				// Each later part is found by scanning the whole list again from 0. After a
				// removal k is not advanced, and j is moved back when an earlier entry goes. For
				// example, t*0*=us-ascii'en'a%20 and t*1*=b merge into t with the value
				// us-ascii'en'a%20b.
				while (k < list.a())
				{
					ipm80fo continuation = (ipm80fo)list.b(k);
					if (continuation.c(name + "*" + part + "*"))
					{
						value += continuation.a();
						list.Remove(k);
						if (k < j)
						{
							j--;
						}
						part++;
						continue;
					}
					k++;
				}
				// The charset is the text before the first apostrophe. The encoded bytes start
				// after the second apostrophe.
				int first = value.IndexOf('\'', 0);
				int second = value.IndexOf('\'', first + 1);
				string charset = ipm80dl.a(value, 0, first);
				ipm80dl.a(value, first + 1, second);
				byte[] bytes = ipm80dl.e(ipm80dl.a(value, second + 1));
				ipm80ee decoder = new ipm80ee();
				decoder.b(charset);
				int index = 0;
				while (index < bytes.Length)
				{
					byte b = bytes[index++];
					// Byte 37 is '%'. ipm80ap.a turns the next two bytes into one byte, and the
					// loop then skips past them.
					if (b == 37)
					{
						b = ipm80ap.a(bytes, index);
						index += 2;
					}
					decoder.e((int)b);
				}
				// The merged entry takes the bare name and the decoded text.
				param.b(name);
				param.d(decoder.b());
			}
		}
		return list;
	}

	public static string a(ipm80i list, string name)
	{
		for (int i = 0; i < list.a(); i++)
		{
			ipm80fo param = (ipm80fo)list.b(i);
			if (param.c(name))
			{
				return param.a();
			}
		}
		return "";
	}

	private string paramName = "";

	private string paramValue = "";

	public ipm80fo(string name, string value)
	{
		paramName = name;
		paramValue = value;
	}

	public void b(string name)
	{
		paramName = name;
	}

	public string b()
	{
		return paramName;
	}

	public void d(string value)
	{
		paramValue = value;
	}

	public string a()
	{
		return paramValue;
	}

	public bool c(string name)
	{
		return ipm80dl.c(name, paramName);
	}

	public override string ToString()
	{
		// The value is always written in quotes, even when it was not quoted in the input.
		return paramName + "=\"" + paramValue + "\"";
	}
}
}
