namespace nsoftware.core
{

/// <summary>
/// A message of a mailbox listing (MessageInfo): id, subject, date, from, flags, size.
/// </summary>
internal class ipm80bs : ipm80d5
{

	private string id, subject, date, from, flags;

	private int size;

	public ipm80bs() : this("", "", "", "", "", 0)
	{
	}

	public ipm80bs(string id, string subject, string date, string from, string flags, int size)
	{
		this.id = ipm80dl.j(id);
		this.subject = ipm80dl.j(subject);
		this.date = ipm80dl.j(date);
		this.from = ipm80dl.j(from);
		this.flags = ipm80dl.j(flags);
		this.size = size;
	}

	public string a() { return date; }

	public string b() { return id; }

	public string c() { return from; }

	public string d() { return subject; }

	public int e() { return size; }

	public string f() { return flags; }

}

}
