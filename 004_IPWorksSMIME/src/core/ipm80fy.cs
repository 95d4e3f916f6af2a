namespace nsoftware.core
{

/// <summary>
/// Stands for the SignerInfo while a signed message is written: i zero bytes that the SignerInfo made once the
/// content is digested replaces. Holds what the SignerInfo is made of: whether attributes are signed (alq),
/// digest algorithm (b), private exponent (c), modulus (d), certificate (e), digest (f).
/// </summary>
internal class ipm80fy : ipm80d9
{

	internal bool alq;

	internal ipm80d8 b;

	internal byte[] c;

	internal byte[] d;

	internal ipm80ge e;

	internal byte[] f;

	/// <summary>Length of the placeholder: long enough to be found alone in the encoding.</summary>
	internal int i = 48;

	public ipm80fy() : base(0x30)
	{
	}

	protected internal override bool jo()
	{
		return true;
	}

	protected internal override int W(System.IO.MemoryStream m)
	{
		m.Write(new byte[i], 0, i);
		return -1;
	}

}

}
