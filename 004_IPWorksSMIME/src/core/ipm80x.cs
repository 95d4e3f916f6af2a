namespace nsoftware.core
{

/// <summary>A PKCS #10 CertificationRequest: request info (a), signature algorithm (b), signature (c).</summary>
internal class ipm80x : ipm80d9
{

	internal Info a = new Info();

	internal ipm80d8 b = new ipm80d8();

	internal ipm80d9.Bits c = new ipm80d9.Bits();

	public ipm80x() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		// The order here is the order the fields are encoded and read.
		return new ipm80d9[] { a, b, c };
	}

	/// <summary>CertificationRequestInfo: version (v), subject (b, its DER in a), public key (c), attributes (d, [0]).</summary>
	internal class Info : ipm80d9
	{
		internal ipm80d9.Int v = new ipm80d9.Int();

		internal Raw b = new Raw();

		internal ipm80d9.Spki c = new ipm80d9.Spki();

		/// <summary>
		/// 0xa0 is the constructed context tag [0] that holds the attributes.
		/// </summary>
		internal ipm80d9 d = new ipm80d9.Any { jc = 0xa0 };

		public Info() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { v, b, c, d };
		}
	}

	/// <summary>A value kept as its DER encoding (a).</summary>
	internal class Raw : ipm80d9
	{
		internal byte[] a = ipm80h4.b;

		public Raw() : base(0x30)
		{
			jh = true;
		}

		protected internal override int W(System.IO.MemoryStream m)
		{
			// Writes the kept encoding as it is, with no tag or length added.
			m.Write(a, 0, a.Length);
			return -1;
		}

		protected internal override void R(ipm80cd r, int tag, long len)
		{
			// The value is read unparsed so its exact bytes can be kept.
			r.Raw(len);
		}

		protected internal override void jn()
		{
			a = jq;
		}
	}

}

}
