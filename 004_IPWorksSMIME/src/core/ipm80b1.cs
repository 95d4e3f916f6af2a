namespace nsoftware.core
{

/// <summary>The private key read from a PEM store (lq) and the alias of the certificate it belongs to (a).</summary>
internal class ipm80b1
{

	internal ipm80gj lq;

	internal string a = ipm80h4.km;

	/// <summary>
	/// Only the key is set here; the alias keeps its ipm80h4.km default until assigned.
	/// </summary>
	public ipm80b1(ipm80gj key)
	{
		lq = key;
	}

}

}
