namespace nsoftware.core
{

/// <summary>
/// A certificate of a signed message: an X.509 certificate (a) or a PKCS #6 extended certificate (b, holding
/// its certificate in b.a.b).
/// </summary>
internal class ipm80ds : ipm80d9
{

	internal ipm80ge a;

	internal Extended b;

	internal override bool Takes(int tag)
	{
		return tag == 0x30 || tag == 0xa0;
	}

	public override void eq(ipm80cd r)
	{
		if (r.Peek() == 0x30)
		{
			a = new ipm80ge();
			a.eq(r);
		}
		else
		{
			b = new Extended();
			b.eq(r);
		}
	}

	protected internal override int W(System.IO.MemoryStream m)
	{
		return a != null ? a.W(m) : b.W(m);
	}

	/// <summary>ExtendedCertificate: its information (a), signature algorithm (b) and signature (c).</summary>
	internal class Extended : ipm80d9
	{
		internal Info a = new Info();

		internal ipm80d8 b = new ipm80d8();

		internal ipm80d9.Bits c = new ipm80d9.Bits();

		public Extended() : base(0xa0)
		{
			jh = true;
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b, c };
		}
	}

	/// <summary>ExtendedCertificateInfo: version (a), certificate (b), attributes (c).</summary>
	internal class Info : ipm80d9
	{
		internal ipm80d9.Int a = new ipm80d9.Int();

		internal ipm80ge b = new ipm80ge();

		internal ipm80d9 c = new ipm80d9.Any { jc = 0x31 };

		public Info() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b, c };
		}
	}

}

}
