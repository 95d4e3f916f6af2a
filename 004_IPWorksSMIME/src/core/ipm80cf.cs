namespace nsoftware.core
{

/// <summary>A PKCS #8 PrivateKeyInfo: version (a), algorithm (b), private key (c), attributes ([0], kept as read).</summary>
internal class ipm80cf : ipm80d9
{

	internal ipm80d9.Int a = new ipm80d9.Int();

	internal ipm80d8 b = new ipm80d8();

	internal ipm80gq c = new ipm80gq();

	/// <summary>
	/// Optional [0] field. The jk order must follow the encoded field order.
	/// </summary>
	private ipm80d9 attributes = new ipm80d9.Any { jc = 0xa0 }.Absent();

	public ipm80cf() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c, attributes };
	}

}

}
