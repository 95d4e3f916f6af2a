namespace nsoftware.core
{

/// <summary>
/// An article of a group overview (ArticleInfo), as the XOVER line gives it.
/// </summary>
internal class ipm80bg : ipm80d5
{

	private int number;

	private string subject;

	private string from;

	private string date;

	private string messageId;

	private string references;

	private int size;

	private int lines;

	private string otherHeaders;

	public ipm80bg() : this(0, "", "", "", "", "", 0, 0, "")
	{
	}

	public ipm80bg(int number, string subject, string from, string date, string messageId, string references, int size, int lines, string otherHeaders)
	{
		this.number = number;
		this.subject = ipm80dl.j(subject);
		this.from = ipm80dl.j(from);
		this.date = ipm80dl.j(date);
		this.messageId = ipm80dl.j(messageId);
		this.references = ipm80dl.j(references);
		this.size = size;
		this.lines = lines;
		this.otherHeaders = ipm80dl.j(otherHeaders);
	}

	public string a()
	{
		return from;
	}

	public string b()
	{
		return messageId;
	}

	public int c()
	{
		return number;
	}

	public int d()
	{
		return size;
	}

	public string e()
	{
		return otherHeaders;
	}

	public string f()
	{
		return subject;
	}

	public string g()
	{
		return references;
	}

	public string h()
	{
		return date;
	}

	public int i()
	{
		return lines;
	}

}

}
