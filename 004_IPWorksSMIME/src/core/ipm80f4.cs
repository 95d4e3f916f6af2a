using System;

namespace nsoftware.core
{

/// <summary>
/// One configuration setting passed to Config: "Name", "Name=Value", "Name[index]=Value".
/// </summary>
internal class ipm80f4
{

	private string name;

	private string value = "";

	private int index = -1;

	private bool query;

	public ipm80f4(string setting)
	{
		setting = setting == null ? "" : setting;
		int eq = setting.IndexOf('=');
		query = eq < 0;
		name = (query ? setting : setting.Substring(0, eq)).Trim();
		if (!query)
		{
			value = setting.Substring(eq + 1);
		}
		int open = name.IndexOf('[');
		if (open > 0 && name.EndsWith("]"))
		{
			if (!int.TryParse(name.Substring(open + 1, name.Length - open - 2), out index))
			{
				throw new ipm80o(201, "Invalid index in configuration setting \"" + name + "\".");
			}
			name = name.Substring(0, open).Trim();
		}
	}

	/// <summary>The setting's name.</summary>
	public string i()
	{
		return name;
	}

	/// <summary>Whether this is the setting of the given name (case does not matter).</summary>
	public bool a(string settingName)
	{
		return string.Equals(name, settingName, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Whether the value is asked for rather than set.</summary>
	public bool b()
	{
		return query;
	}

	/// <summary>The value, trimmed.</summary>
	public string c()
	{
		return value.Trim();
	}

	/// <summary>The index given in brackets, or -1.</summary>
	public int d()
	{
		return index;
	}

	public long e()
	{
		long n;
		if (!long.TryParse(c(), out n))
		{
			throw new ipm80o(201, "Invalid value for configuration setting \"" + name + "\": a number is expected.");
		}
		return n;
	}

	/// <summary>The value as given.</summary>
	public string f()
	{
		return value;
	}

	public int g()
	{
		return (int)e();
	}

	public bool h()
	{
		string v = c().ToLowerInvariant();
		if (v == "true" || v == "1" || v == "yes" || v == "on")
		{
			return true;
		}
		if (v == "false" || v == "0" || v == "no" || v == "off" || v.Length == 0)
		{
			return false;
		}
		throw new ipm80o(201, "Invalid value for configuration setting \"" + name + "\": true or false is expected.");
	}

}

}
