namespace nsoftware.core
{

/// <summary>
/// An RSA private key with its CRT values: modulus (b2), public exponent (bj), primes (bk, bl), exponents (bm, bn),
/// coefficient (bo), private exponent (bp).
/// </summary>
internal class ipm80bb : ipm80gj
{

	private ipm80e3 k;

	public ipm80bb(ipm80e3 key) : base(key.d())
	{
		k = key;
	}

	/// <summary>The key of its PKCS #1 encoding, or of a PKCS #8 PrivateKeyInfo holding it.</summary>
	public static ipm80bb a(byte[] encoded)
	{
		ipm80e3 key = new ipm80e3();
		// PKCS #1 is tried first, and only an ipm80o failure falls back to PrivateKeyInfo.
		try
		{
			key.a(encoded);
		}
		catch (ipm80o)
		{
			ipm80cf info = new ipm80cf();
			info.a(encoded);
			// Any algorithm other than ipm80ff.c is rejected with error 280.
			if (!info.b.a.a.Equals(ipm80ff.c)) throw new ipm80o(280, "Unsupported key algorithm " + info.b.a.a + ".");
			// A fresh object is used, so nothing from the failed parse carries over.
			key = new ipm80e3();
			key.a(info.c.a);
		}
		return new ipm80bb(key);
	}

	private static ipm80eh V(ipm80d9.Big v)
	{
		return new ipm80eh(1, v.a);
	}

	public ipm80eh b2() { return V(k.b); }

	public ipm80eh bj() { return V(k.c); }

	public ipm80eh bp() { return V(k.d); }

	public ipm80eh bk() { return V(k.e); }

	public ipm80eh bl() { return V(k.f); }

	public ipm80eh bm() { return V(k.g); }

	public ipm80eh bn() { return V(k.h); }

	public ipm80eh bo() { return V(k.i); }

	/// <summary>The public key.</summary>
	public RsaPublicKey a()
	{
		return new RsaPublicKey(b2(), bj());
	}

}

}
