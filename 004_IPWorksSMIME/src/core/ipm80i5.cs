namespace nsoftware.core
{

/// <summary>
/// A ContentInfo: content type (a) and content (b, explicit [0]; aez of the type's class when read).
/// </summary>
internal class ipm80i5 : ipm80d9
{

	internal ipm80dj a = new ipm80dj();

	internal ipm80d9.Explicit b = (ipm80d9.Explicit)new ipm80d9.Explicit(0xa0).Opt();

	public ipm80i5() : base(0x30)
	{
		b.jp = () => Make(a.a);
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

	/// <summary>The content of the type.</summary>
	internal static ipm80d9 Make(string type)
	{
		switch (type)
		{
		case ipm80ff.g: return new ipm80v();
		case ipm80ff.i: return new ipm80bl();
		case ipm80ff.h: return new ipm80hb();
		case "1.2.840.113549.1.9.16.1.9": return new ipm80e9();
		case "1.2.840.113549.1.7.6": return new ipm80ez();
		}
		return new ipm80d9.Any();
	}

}

}
