namespace nsoftware.core
{

/// <summary>
/// A mailbox of an IMAP listing (Mailbox, whose file calls it MailboxData): name, hierarchy separator, flags.
/// </summary>
internal class ipm80hd : ipm80d5
{

	private string name, separator, flags;

	public ipm80hd() : this("", "", "")
	{
	}

	public ipm80hd(string name, string separator, string flags)
	{
		this.name = ipm80dl.j(name);
		this.separator = ipm80dl.j(separator);
		this.flags = ipm80dl.j(flags);
	}

	public string GetName() { return name; }

	public string GetSeparator() { return separator; }

	public string GetFlags() { return flags; }

}

}
