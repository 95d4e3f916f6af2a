using System;

namespace nsoftware.core
{

/// <summary>
/// An error of decompression.
/// </summary>
internal class ipm80iw : ipm80o
{

	public ipm80iw(int code, string message) : base(code, message)
	{
	}

	public ipm80iw(Exception inner, int code, string message) : base(inner, code, message)
	{
	}

}

}
