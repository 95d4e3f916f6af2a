namespace nsoftware.core
{

/// <summary>
/// An RSA public key: modulus (a) and public exponent (b).
/// </summary>
internal class ipm80fe : ipm80d9
{

	internal ipm80d9.Big a = new ipm80d9.Big();

	internal ipm80d9.Big b = new ipm80d9.Big();

	public ipm80fe() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b };
	}

}

}
