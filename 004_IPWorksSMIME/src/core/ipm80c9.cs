using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>A PKCS #12 SafeBag: type (a), value (b, [0]: ipm80cw for a certificate, ipm80bf for a shrouded key),
/// attributes (c, aes).</summary>
internal class ipm80c9 : ipm80d9
{

	internal const string Shrouded = "1.2.840.113549.1.12.10.1.2", Cert = "1.2.840.113549.1.12.10.1.3";

	internal ipm80dj a = new ipm80dj();

	internal ipm80d9.Explicit b = new ipm80d9.Explicit(0xa0);

	/// <summary>
	/// Optional, so a bag without attributes still decodes.
	/// </summary>
	internal Attributes c = (Attributes)new Attributes().Opt();

	public ipm80c9() : base(0x30)
	{
		// The value's type is chosen from the bag type, so a must be decoded before b. Any other
		// bag type is read as Any.
		b.jp = () => a.a == Cert ? new ipm80cw() : a.a == Shrouded ? (ipm80d9)new ipm80bf() : new ipm80d9.Any();
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c };
	}

	/// <summary>The attributes (aes) of a bag.</summary>
	internal class Attributes : ipm80d9.List
	{
		public Attributes() : base(0x31, () => new ipm80hm())
		{
		}

		internal ipm80i aes { get { return jr; } }
	}

}

}
