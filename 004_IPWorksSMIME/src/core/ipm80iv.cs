namespace nsoftware.core
{

/// <summary>
/// A newsgroup of a group list (GroupInfo): name, first and last article, whether posting is allowed.
/// </summary>
internal class ipm80iv : ipm80d5
{

	private string group;

	private int first;

	private int last;

	private bool canPost;

	public ipm80iv() : this("", 0, 0, false)
	{
	}

	public ipm80iv(string group, int first, int last, bool canPost)
	{
		this.group = ipm80dl.j(group);
		this.first = first;
		this.last = last;
		this.canPost = canPost;
	}

	public int a()
	{
		return first;
	}

	public string b()
	{
		return group;
	}

	public int c()
	{
		return last;
	}

	public bool d()
	{
		return canPost;
	}

}

}
