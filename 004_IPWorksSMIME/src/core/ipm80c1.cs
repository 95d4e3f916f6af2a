using System;
using System.Globalization;

namespace nsoftware.core
{

/// <summary>
/// A UTCTime.
/// </summary>
internal class ipm80c1 : ipm80d9
{

	internal DateTime a;

	public ipm80c1() : base(0x17)
	{
	}

	/// <summary>Sets the time to now.</summary>
	public void b()
	{
		a = DateTime.UtcNow;
	}

	protected internal override byte[] jl()
	{
		return ipm80dl.f(a.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "Z");
	}

}

}
