using System;

namespace nsoftware.core
{

/// <summary>
/// Progress of one transfer direction: the total expected and the share of it reached.
/// </summary>
internal class ipm80cs
{

	/// <summary>Bytes expected; 0 when unknown.</summary>
	public long tq = 0;

	/// <summary>Percentage done after the given number of bytes.</summary>
	public int a(long done)
	{
		return tq <= 0 ? 0 : (int)Math.Min(100, done * 100 / tq);
	}

}

}
