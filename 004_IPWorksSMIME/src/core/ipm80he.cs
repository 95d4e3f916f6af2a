using System;

namespace nsoftware.core
{

/// <summary>
/// An error of signature verification.
/// </summary>
internal class ipm80he : ipm80o
{

	public ipm80he(int code, string message) : base(code, message)
	{
	}

	public ipm80he(Exception inner, int code, string message) : base(inner, code, message)
	{
	}

}

}
