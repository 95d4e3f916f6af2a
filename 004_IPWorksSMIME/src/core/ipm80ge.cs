namespace nsoftware.core
{

/// <summary>
/// An X.509 certificate: the signed part (a), the signature algorithm (b) and the signature (c).
/// Its encoding is kept as read.
/// </summary>
internal class ipm80ge : ipm80d9
{

	internal Tbs a = new Tbs();

	internal ipm80d8 b = new ipm80d8();

	internal ipm80d9.Bits c = new ipm80d9.Bits();

	public ipm80ge() : base(0x30)
	{
		jh = true;
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c };
	}

	/// <summary>
	/// TBSCertificate: version (a), serial number (b), signature (c), issuer (d), validity (e), subject (f),
	/// public key (g), unique ids (h, i), extensions (j).
	/// </summary>
	internal class Tbs : ipm80d9
	{
		internal ipm80d9 a = new ipm80d9.Any { jc = 0xa0 }.Absent();

		internal ipm80d9.Big b = new ipm80d9.Big();

		internal ipm80d8 c = new ipm80d8();

		internal ipm80d9.Name d = new ipm80d9.Name();

		internal ipm80d9 e = new ipm80d9.Any { jc = 0x30 };

		internal ipm80d9.Name f = new ipm80d9.Name();

		internal ipm80d9.Spki g = new ipm80d9.Spki();

		internal ipm80d9 h = new ipm80d9.Any { jc = 0x81 }.Absent();

		internal ipm80d9 i = new ipm80d9.Any { jc = 0x82 }.Absent();

		internal ipm80d9 j = new ipm80d9.Any { jc = 0xa3 }.Absent();

		public Tbs() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b, c, d, e, f, g, h, i, j };
		}
	}

}

}
