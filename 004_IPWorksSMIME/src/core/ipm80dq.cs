using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A relative distinguished name: a SET OF attributes (aev).
/// </summary>
internal class ipm80dq : ipm80d9.List
{

	public ipm80dq() : base(0x31, () => new ipm80a5())
	{
	}

	internal ipm80i aev { get { return jr; } }

}

}
