using System;

namespace nsoftware.core
{

/// <summary>
/// A certificate: its DER encoding (q), PEM (c), fields (y, u subject, e issuer, ac serial number), and, for a
/// certificate of a store (ad), its private key (i, o, k), friendly name (af), chain (n), deletion (h).
/// </summary>
internal class ipm80d2
{

	/// <summary>The key algorithms: RSA (kx) and DSA (ky).</summary>
	public const string kx = ipm80ff.c, ky = ipm80ff.a;

	/// <summary>
	/// With no certificate, der is empty. c() then returns empty, and I() builds an empty ipm80ag.
	/// </summary>
	private byte[] der = ipm80h4.b;

	private int type = -1;

	private byte[] store = ipm80h4.b;

	private string password = ipm80h4.km, alias = ipm80h4.km;

	private ipm80aq st;

	private ipm80ag info;

	private IntPtr context = IntPtr.Zero;

	public ipm80d2()
	{
	}

	/// <summary>The certificate of its encoding (DER, PEM or base64).</summary>
	public ipm80d2(byte[] encoded)
	{
		// A null encoding gives an empty certificate rather than an exception.
		der = encoded == null ? ipm80h4.b : ipm80hy.c(encoded);
	}

	/// <summary>The certificate of the file (DER or PEM).</summary>
	public ipm80d2(string fileName) : this(ipm80hy.a(fileName))
	{
	}

	public ipm80d2(int storeType, string store, string password, string subject) : this(storeType, ipm80dl.f(store), password, subject)
	{
	}

	/// <summary>The certificate of the store whose subject holds the text ("*": the one with a private key, else the first).</summary>
	public ipm80d2(int storeType, byte[] store, string password, string subject)
	{
		type = storeType;
		this.store = ipm80dl.h(store);
		this.password = ipm80dl.j(password);
		st = a(storeType);
		st.d2(storeType, this.store, this.password);
		info = st.d4(ipm80dl.j(subject), null);
		der = info.Encoded;
		// Error 272 when the store yields no encoded certificate for the subject.
		if (der == null || der.Length == 0) throw new ipm80o(272, "Certificate \"" + subject + "\" not found in the certificate store.");
		// Key, friendly name, chain and deletion calls later look the certificate up by this
		// alias.
		alias = st.ach != null ? st.ach : ipm80dl.j(subject);
	}

	/// <summary>The store of the type: CryptoAPI's on Windows, else PFX (2, 3), PEM (6, 7), system stores (0, 1).</summary>
	internal static ipm80aq a(int storeType)
	{
		// When ipm80h4.p is set, every type uses ipm80ay. Otherwise types 4, 5 and negatives end
		// in error 271.
		if (ipm80h4.p) return new ipm80ay();
		if (storeType == 0 || storeType == 1) return new ipm80i1();
		if (storeType == 2 || storeType == 3) return new ipm80fw();
		if (storeType >= 6) return new ipm80aq();
		throw new ipm80o(271, "Store type not supported.");
	}

	private ipm80ag I()
	{
		// The parsed fields are cached. a(IntPtr) clears the cache so the new DER is parsed on
		// next use.
		if (info == null) info = der.Length == 0 ? new ipm80ag() : new ipm80ag(der);
		return info;
	}

	/// <summary>Takes the certificate of a CryptoAPI context.</summary>
	public void a(IntPtr certContext)
	{
		context = certContext;
		// A zero context keeps the current DER and fields.
		if (certContext != IntPtr.Zero)
		{
			der = nsoftware.Sys.Internal.Public.ipm80l.o(certContext);
			info = null;
		}
	}

	public IntPtr l()
	{
		// A store's handle takes precedence over a context given to a(IntPtr).
		return st != null ? st.ed() : context;
	}

	public byte[] q()
	{
		return ipm80dl.h(der);
	}

	public byte[] c()
	{
		return der.Length == 0 ? ipm80h4.b : ipm80dl.c(der, "CERTIFICATE");
	}

	public ipm80ag y()
	{
		return I();
	}

	public string u()
	{
		return I().Subject;
	}

	public string e()
	{
		return I().Issuer;
	}

	public string ac()
	{
		return I().Serial;
	}

	public j2cs.ipm80i x()
	{
		return I().Extensions;
	}

	/// <summary>The key type: 1 RSA, 2 DSA, 0 none.</summary>
	public int aa()
	{
		string alg = I().KeyAlgorithm;
		return alg == kx ? 1 : alg == ky ? 2 : 0;
	}

	/// <summary>The public key.</summary>
	public ipm80ih an()
	{
		ipm80ge cert = new ipm80ge();
		cert.a(der);
		ipm80d9.Spki spki = cert.a.g;
		// An ipm80fe key is taken as RSA. Anything else must carry the DSA identifier or fail with
		// 280.
		if (spki.c is ipm80fe) return new RsaPublicKey(((ipm80fe)spki.c).d());
		if (spki.a.a.a != ky) throw new ipm80o(280, "Unsupported key algorithm " + spki.a.a.a + ".");
		ipm80em p = new ipm80em();
		p.a(spki.a.b.d());
		ipm80d9.Big y = new ipm80d9.Big();
		y.a(ipm80dl.h(spki.b.a, 1, spki.b.a.Length - 1));
		return new ipm80de(new ipm80eh(1, y.a), p.v(), p.w(), p.x());
	}

	public ipm80be ad()
	{
		if (st == null) throw new ipm80o(272, "The certificate does not come from a certificate store.");
		return st;
	}

	public int aj() { return type; }

	public byte[] ag() { return ipm80dl.h(store); }

	public string al() { return password; }

	public string af()
	{
		return st == null ? ipm80h4.km : ipm80dl.j(st.d8(alias));
	}

	/// <summary>Whether the private key is at hand.</summary>
	public bool i()
	{
		// Having no store, or an ipm80o error from it, reads as no private key rather than
		// throwing.
		if (st == null) return false;
		try
		{
			return st.d7(alias);
		}
		catch (ipm80o)
		{
			return false;
		}
	}

	/// <summary>The private key, or null.</summary>
	internal ipm80gj k()
	{
		return st == null || !i() ? null : st.eb(alias, password);
	}

	/// <summary>The private exponent of the RSA key.</summary>
	public byte[] o()
	{
		ipm80gj key = k();
		if (!(key is ipm80bb)) throw new ipm80o(222, "The private key of the certificate is not an RSA key at hand.");
		return ((ipm80bb)key).bp().k();
	}

	/// <summary>The modulus of the RSA key.</summary>
	public byte[] t()
	{
		ipm80ih key = an();
		if (!(key is RsaPublicKey)) throw new ipm80o(280, "The certificate has no RSA key.");
		return ((RsaPublicKey)key).b2().k();
	}

	/// <summary>The certificate and the issuers above it in its store.</summary>
	public ipm80d2[] n()
	{
		// Without a store, the chain holds only this certificate.
		return st == null ? new ipm80d2[] { this } : st.eg(alias);
	}

	/// <summary>Deletes the certificate from its store.</summary>
	public void h()
	{
		// Throws 272 before d5 when the certificate has no store.
		ad();
		st.d5(alias);
	}

}

}
