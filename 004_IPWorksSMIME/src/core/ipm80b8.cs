using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>PKCS #12 SafeContents: its SafeBags (a).</summary>
internal class ipm80b8 : ipm80d9.List
{

	/// <summary>
	/// 0x30 is the DER SEQUENCE tag, and each element is read as an ipm80c9.
	/// </summary>
	public ipm80b8() : base(0x30, () => new ipm80c9())
	{
	}

	internal ipm80i a { get { return jr; } }

}

}
