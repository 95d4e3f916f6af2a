using System;

namespace nsoftware.core
{

/// <summary>
/// An error of the certificate store.
/// </summary>
internal class ipm80bh : ipm80o
{

	public ipm80bh(int code, string message) : base(code, message)
	{
	}

	public ipm80bh(Exception inner, int code, string message) : base(inner, code, message)
	{
	}

}

}
