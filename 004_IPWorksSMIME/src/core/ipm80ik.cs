namespace nsoftware.core
{

/// <summary>Makes keys of their values (a("RSA"), a("DSA")): public (en) and private (eo).</summary>
internal class ipm80ik
{

	private string k;

	private ipm80ik(string algorithm)
	{
		k = algorithm;
	}

	public static ipm80ik a(string algorithm)
	{
		// Any name other than exactly "RSA" or "DSA" (case-sensitive) fails with error 280.
		if (algorithm != "RSA" && algorithm != "DSA") throw new ipm80o(280, "Unsupported key algorithm " + algorithm + ".");
		return new ipm80ik(algorithm);
	}

	public ipm80ih en(ipm80i9 spec)
	{
		ipm80eh[] v = spec.a;
		// RSA uses the first two values and DSA the first four, in the spec's order.
		return k == "RSA" ? (ipm80ih)new RsaPublicKey(v[0], v[1]) : new ipm80de(v[0], v[1], v[2], v[3]);
	}

	public ipm80gj eo(ipm80i9 spec)
	{
		ipm80eh[] v = spec.a;
		if (k == "RSA")
		{
			ipm80e3 key = new ipm80e3();
			ipm80d9.Big[] parts = { key.b, key.c, key.d, key.e, key.f, key.g, key.h, key.i };
			// Eight values fill the private fields in order. A spec with fewer values throws
			// IndexOutOfRangeException.
			for (int n = 0; n < parts.Length; n++) parts[n].a = v[n].k();
			return new ipm80bb(key);
		}
		// OpenSSL's DSA private key: version, p, q, g, y = g^x mod p, x.
		ipm80d9.List dsa = new ipm80d9.List(0x30, null);
		dsa.a(new ipm80d9.Int());
		// The spec order is x, p, q, g; y is computed here from them.
		foreach (ipm80eh n in new ipm80eh[] { v[1], v[2], v[3], v[3].b(v[0], v[1]), v[0] }) dsa.a(new ipm80d9.Big { a = n.k() });
		return new ipm80gj(dsa.d());
	}

}

}
