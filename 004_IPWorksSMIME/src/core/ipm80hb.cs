namespace nsoftware.core
{

/// <summary>
/// An EnvelopedData: version (a), originator info (g, [0]), recipient infos (b), encrypted content info (c,
/// whose content is streamed: reading stops there, writing is cut there), unprotected attributes (h, [1]).
/// </summary>
internal class ipm80hb : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d9 g = new ipm80d9.Any { jc = 0xa0 }.Absent();

	internal Recipients b = new Recipients();

	internal ipm80d9.Encrypted c = new ipm80d9.Encrypted();

	internal ipm80d9 h = new ipm80d9.Any { jc = 0xa1 }.Absent();

	public ipm80hb() : base(0x30)
	{
		c.c.jx = true;
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, g, b, c, h };
	}

	/// <summary>The recipient infos.</summary>
	internal class Recipients : ipm80d9.List
	{
		public Recipients() : base(0x31, () => new ipm80ib())
		{
		}

		public ipm80ib a(int index)
		{
			return (ipm80ib)jr.b(index);
		}
	}

}

}
