using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A SignerInfo: version (a), issuer and serial number (b), digest algorithm (c), authenticated attributes
/// (d, [0], kept as read), signature algorithm (e), signature (f), unauthenticated attributes (g, [1]).
/// </summary>
internal class ipm80hz : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d9.IssuerSerial b = new ipm80d9.IssuerSerial();

	internal ipm80d8 c = new ipm80d8();

	internal Attributes d = new Attributes();

	internal ipm80d8 e = new ipm80d8();

	internal ipm80gq f = new ipm80gq();

	internal ipm80d9 g = new ipm80d9.Any { jc = 0xa1 }.Absent();

	public ipm80hz() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c, d, e, f, g };
	}

	/// <summary>The authenticated attributes (aeu).</summary>
	internal class Attributes : ipm80d9.List
	{
		public Attributes() : base(0xa0, () => new ipm80ck())
		{
			jg = true;
			jh = true;
			e = false;
		}

		internal ipm80i aeu { get { return jr; } }
	}

}

}
