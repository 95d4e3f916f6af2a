namespace nsoftware.core
{

/// <summary>
/// An attribute of an HTML tag: its name as written and its value (unquoted, entities as marker characters).
/// </summary>
internal class ipm80aj
{

	private string name, value;

	/// <summary>
	/// Both parts are kept as given; nothing here checks or decodes them.
	/// </summary>
	public ipm80aj(string name, string value)
	{
		this.name = name;
		this.value = value;
	}

	public string a()
	{
		return value;
	}

	public string b()
	{
		return name;
	}

}

}
