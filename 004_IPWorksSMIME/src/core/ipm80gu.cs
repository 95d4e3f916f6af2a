namespace nsoftware.core
{

/// <summary>RSA private key values: modulus, public and private exponents, primes, exponents, coefficient.</summary>
internal class ipm80gu : ipm80i9
{

	/// <summary>
	/// All eight values go to the base unchanged and in this order; nothing here checks that they
	/// belong together.
	/// </summary>
	public ipm80gu(ipm80eh n, ipm80eh e, ipm80eh d, ipm80eh p, ipm80eh q, ipm80eh dp, ipm80eh dq, ipm80eh qi) : base(n, e, d, p, q, dp, dq, qi)
	{
	}

}

}
