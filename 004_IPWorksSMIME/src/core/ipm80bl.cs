using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A SignedData: version (a), digest algorithms (b, afb), content (c, read into ipm80ft), certificates
/// (d, [0]), CRLs (e, [1]), signer infos (f).
/// </summary>
internal class ipm80bl : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal Algorithms b = new Algorithms();

	internal ipm80d9.Encap c = new ipm80d9.Encap();

	internal ipm80m d = new ipm80m();

	internal ipm80d9 e = new ipm80d9.Any { jc = 0xa1 }.Absent();

	internal Signers f = new Signers();

	public ipm80bl() : base(0x30)
	{
		c.b.jp = () => new ipm80ft();
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c, d, e, f };
	}

	/// <summary>The digest algorithms (afb).</summary>
	internal class Algorithms : ipm80d9.List
	{
		public Algorithms() : base(0x31, () => new ipm80d8())
		{
		}

		internal ipm80i afb { get { return jr; } }
	}

	/// <summary>The signer infos.</summary>
	internal class Signers : ipm80d9.List
	{
		public Signers() : base(0x31, () => new ipm80hz())
		{
		}

		public ipm80hz a(int index)
		{
			return (ipm80hz)jr.b(index);
		}
	}

}

}
