namespace nsoftware.core
{

/// <summary>
/// A mail address with its display name, its SMTP options (RCPT parameters) and its kind: 0 To, 1 Cc, 2 Bcc.
/// </summary>
internal class ipm80er : ipm80d5
{

	private string name;

	private string address;

	private string options;

	private int type;

	/// <summary>
	/// The default kind is 0, which is To.
	/// </summary>
	public ipm80er() : this("", "", "", 0)
	{
	}

	public ipm80er(string address) : this("", address, "", 0)
	{
	}

	public ipm80er(string address, int type) : this("", address, "", type)
	{
	}

	public ipm80er(string name, string address, string options, int type)
	{
		this.name = ipm80dl.j(name);
		this.address = ipm80dl.j(address);
		this.options = ipm80dl.j(options);
		this.type = type;
	}

	public int a()
	{
		return type;
	}

	public void a(int value)
	{
		type = value;
	}

	/// <summary>The address as written in a header: "Name" &lt;address&gt;, or the bare address.</summary>
	public string b()
	{
		// Double quotes in the name are escaped so the quoted display name stays one token. For
		// example, name A "B" with address a@b gives "A \"B\"" <a@b>. An empty name gives the bare
		// address.
		return name.Length == 0 ? address : "\"" + name.Replace("\"", "\\\"") + "\" <" + address + ">";
	}

	public string c()
	{
		return address;
	}

	public string d()
	{
		return name;
	}

	public string e()
	{
		return options;
	}

	/// <summary>MessageRecipientData of the public MessageRecipient.</summary>
	public string GetAddress() { return address; }
	/// <summary>
	/// Setters pass the value through ipm80dl.j, as the constructor does, so later values are
	/// treated the same way.
	/// </summary>
	public void SetAddress(string value) { address = ipm80dl.j(value); }
	public string GetName() { return name; }
	public void SetName(string value) { name = ipm80dl.j(value); }
	public string GetOptions() { return options; }
	public void SetOptions(string value) { options = ipm80dl.j(value); }
	public int GetRecipientType() { return type; }
	public void SetRecipientType(int value) { type = value; }

}

}
