using System;

namespace nsoftware.core
{

/// <summary>
/// An error of decryption.
/// </summary>
internal class ipm80et : ipm80o
{

	public ipm80et(int code, string message) : base(code, message)
	{
	}

	public ipm80et(Exception inner, int code, string message) : base(inner, code, message)
	{
	}

}

}
