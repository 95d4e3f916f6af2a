using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>A PKCS #12 AuthenticatedSafe: its ContentInfos (a).</summary>
internal class ipm80bi : ipm80d9.List
{

	/// <summary>
	/// 0x30 is the DER SEQUENCE tag, and each element is read as an ipm80i5.
	/// </summary>
	public ipm80bi() : base(0x30, () => new ipm80i5())
	{
	}

	internal ipm80i a { get { return jr; } }

}

}
