using System;

namespace nsoftware.core
{

/// <summary>
/// The error raised inside the components: a code and a description.
/// </summary>
internal class ipm80o : Exception
{

	private int code;

	public ipm80o(int code, string message) : base(message)
	{
		this.code = code;
	}

	public ipm80o(Exception inner) : this(inner, -1, inner.Message)
	{
	}

	public ipm80o(Exception inner, int code, string message) : base(message, inner)
	{
		this.code = inner is ipm80o && code == -1 ? ((ipm80o)inner).code : code;
	}

	public int a()
	{
		return code;
	}

	public string b()
	{
		return Message;
	}

	/// <summary>
	/// The message of an error, with the code for errors of the components.
	/// </summary>
	public static string c(Exception e)
	{
		return e is ipm80o ? "[" + ((ipm80o)e).code + "] " + e.Message : e.Message;
	}

}

}
