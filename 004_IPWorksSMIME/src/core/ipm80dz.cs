/*
 * Holds a mutable name/value pair. Names are matched through ipm80dl.c, and text appended with d
 * is joined to the value by a space.
 */
namespace nsoftware.core
{

internal class ipm80dz : ipm80d5
{

	public ipm80dz() : this("", "")
	{
	}

	private string name = "";

	private string value = "";

	public ipm80dz(string headerName, string headerValue)
	{
		name = headerName;
		value = headerValue;
	}

	public void a(string headerName)
	{
		name = headerName;
	}

	public string b()
	{
		return name;
	}

	public void c(string headerValue)
	{
		value = headerValue;
	}

	public string a()
	{
		return value;
	}

	public void d(string text)
	{
		// The space is added only after existing text, so "" then "a" then "b" gives "a b".
		if (value.Length > 0)
		{
			value += " ";
		}
		value += text;
	}

	public bool b(string headerName)
	{
		return ipm80dl.c(headerName, name);
	}

}

}
