using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// The certificates of a signed message ([0] SET OF, afa).
/// </summary>
internal class ipm80m : ipm80d9.List
{

	public ipm80m() : base(0xa0, () => new ipm80ds())
	{
		jg = true;
	}

	internal ipm80i afa { get { return jr; } }

}

}
