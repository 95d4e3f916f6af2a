using System;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A certificate store: its type (acq), data or file name (acs), password (acn), certificates (aco) and the key of the
/// certificate looked up (acl). This base reads and writes PEM stores (6 file, 7 blob) of certificates and
/// unencrypted private keys; the PFX store (ipm80fw) and CryptoAPI's (ipm80ay) override the reading.
/// </summary>
internal class ipm80aq : ipm80be
{

	protected internal int acq;

	protected internal byte[] acs = ipm80h4.b;

	protected internal string acn = ipm80h4.km;

	protected internal string acp = ipm80h4.km;

	protected internal byte[] acr = ipm80h4.b;

	protected internal ipm80i aco = new ipm80i();

	protected internal ipm80b1 acl;

	/// <summary>The alias of the certificate d4 found.</summary>
	internal string ach;

	private ipm80i keys = new ipm80i();

	private ipm80cj listener;

	private IntPtr context = IntPtr.Zero;

	public virtual void d1(bool dispose)
	{
		aco.Clear();
		keys.Clear();
		acl = null;
	}

	public virtual void d2(int storeType, byte[] store, string password)
	{
		acq = storeType;
		acs = ipm80dl.h(store);
		acn = ipm80dl.j(password);
		aco.Clear();
		keys.Clear();
		if (storeType != 6 && storeType != 7) throw new ipm80o(271, "Store type not supported.");
		string text = ipm80dl.a(storeType == 7 ? acs : File.Exists(ipm80dl.b(acs)) ? ipm80hy.a(ipm80dl.b(acs)) : ipm80h4.b);
		foreach (Match m in Regex.Matches(text, "-----BEGIN ([A-Z0-9 ]+)-----(.*?)-----END \\1-----", RegexOptions.Singleline))
		{
			byte[] body = ipm80dl.g(ipm80dl.f(m.Groups[2].Value));
			string label = m.Groups[1].Value;
			if (label.EndsWith("CERTIFICATE") && !label.Contains("REQUEST"))
			{
				ipm80g1 entry = new ipm80g1();
				entry.a = "" + (aco.a() + 1);
				entry.b = new ipm80ds();
				entry.b.a(body);
				aco.Add(entry);
			}
			else if (label == "RSA PRIVATE KEY" || label == "PRIVATE KEY")
			{
				keys.Add(new ipm80b1(ipm80bb.a(body)));
			}
			else if (label == "DSA PRIVATE KEY")
			{
				keys.Add(new ipm80b1(new ipm80gj(body)));
			}
			else if (label == "ENCRYPTED PRIVATE KEY")
			{
				throw new ipm80o(289, "Unable to parse private key: encrypted PEM keys are not supported, store the key unencrypted.");
			}
		}
		foreach (ipm80b1 key in keys)
		{
			// a DSA key (version, p, q, g, y, x) goes with the certificate whose public key is its y
			ipm80d9.List dsa = new ipm80d9.List(0x30, () => new ipm80d9.Big());
			if (!(key.lq is ipm80bb)) dsa.a(key.lq.df());
			foreach (ipm80g1 entry in aco)
			{
				if (key.lq is ipm80bb && ipm80dl.a(((ipm80bb)key.lq).a().df(), i(entry.b).df())) key.a = entry.a;
				if (dsa.a() > 4 && ipm80dl.a(new ipm80d9.Big { a = new ipm80eh(1, ((ipm80d9.Big)dsa.jk()[4]).a).k() }.d(), i(entry.b).df())) key.a = entry.a;
			}
		}
	}

	/// <summary>Writes the store back: each certificate with its key after it.</summary>
	protected void Save()
	{
		StringWriter w = new StringWriter();
		foreach (ipm80g1 entry in aco)
		{
			w.Write(ipm80dl.a(ipm80dl.c(d(entry.b), "CERTIFICATE")));
			ipm80b1 key = Key(entry.a);
			if (key != null) w.Write(ipm80dl.a(ipm80dl.c(key.lq.df(), key.lq is ipm80bb ? "RSA PRIVATE KEY" : "DSA PRIVATE KEY")));
		}
		byte[] data = ipm80dl.f(w.ToString());
		if (acq == 6) File.WriteAllBytes(ipm80dl.b(acs), data);
		else acs = data;
	}

	private ipm80b1 Key(string alias)
	{
		foreach (ipm80b1 key in keys)
		{
			if (key.a == alias) return key;
		}
		return null;
	}

	/// <summary>Adds a certificate and its key (if any) to the store and writes it; a PFX store is written anew with them.</summary>
	protected void Add(byte[] cert, ipm80gj key)
	{
		if (acq == 2 || acq == 3)
		{
			byte[] pfx = ipm80hy.Pfx(cert, key, acn, null);
			if (acq == 2) File.WriteAllBytes(ipm80dl.b(acs), pfx);
			else acs = pfx;
			return;
		}
		ipm80g1 entry = new ipm80g1();
		entry.a = "" + (aco.a() + 1);
		foreach (ipm80g1 e in aco)
		{
			if (e.a == entry.a) entry.a += "+";
		}
		entry.b = new ipm80ds();
		entry.b.a(cert);
		aco.Add(entry);
		if (key != null) keys.Add(new ipm80b1(key) { a = entry.a });
		Save();
	}

	/// <summary>The certificate of this encoding, else the one whose subject holds the text ("*" or "": the one with a
	/// private key, else the first).</summary>
	protected ipm80g1 Find(string subject, byte[] encoded)
	{
		ipm80g1 any = null;
		foreach (ipm80g1 entry in aco)
		{
			if (encoded != null && encoded.Length > 0)
			{
				if (ipm80dl.a(ipm80hy.c(encoded), d(entry.b))) return entry;
				continue;
			}
			if (subject == null || subject.Length == 0 || subject == "*")
			{
				if (d7(entry.a)) return entry;
				if (any == null) any = entry;
			}
			else if (g(entry.b).IndexOf(subject) > -1 || ipm80dl.c(g(entry.b), subject))
			{
				return entry;
			}
		}
		return any;
	}

	public virtual ipm80ag d4(string subject, byte[] encoded)
	{
		acp = subject;
		acr = ipm80dl.h(encoded);
		ipm80g1 entry = Find(subject, encoded);
		if (entry == null) return new ipm80ag();
		ach = entry.a;
		acl = Key(entry.a);
		return new ipm80ag(d(entry.b));
	}

	/// <summary>Deletes the certificate (and its key) from the store.</summary>
	public virtual void d5(string alias)
	{
		foreach (ipm80g1 entry in aco)
		{
			if (entry.a != alias) continue;
			aco.Remove(entry);
			ipm80b1 key = Key(alias);
			if (key != null) keys.Remove(key);
			Save();
			return;
		}
		throw new ipm80o(287, "Can't delete certificate: it is not in the store.");
	}

	/// <summary>The private key of the certificate, PEM encoded.</summary>
	public virtual string d6(string alias, string password)
	{
		ipm80gj key = eb(alias, password);
		return key == null ? ipm80h4.km : ipm80dl.b(ipm80dl.c(key.df(), key is ipm80bb ? "RSA PRIVATE KEY" : "DSA PRIVATE KEY"));
	}

	public virtual bool d7(string alias)
	{
		return Key(alias) != null;
	}

	/// <summary>The friendly name: PEM stores have none.</summary>
	public virtual string d8(string alias)
	{
		return ipm80h4.km;
	}

	public virtual string d9(string subject, byte[] encoded)
	{
		ipm80g1 entry = Find(subject, encoded);
		return entry == null ? ipm80h4.km : a(entry.b);
	}

	/// <summary>Lists the certificates to the listener.</summary>
	public virtual void ea(ipm80cj listener)
	{
		this.listener = listener;
		foreach (ipm80g1 entry in aco)
		{
			dy();
			ipm80ag f = new ipm80ag(d(entry.b));
			listener.a(ipm80dl.c(f.Encoded, "CERTIFICATE"), f.Subject, f.Issuer, f.Serial, d7(entry.a));
		}
		dy();
	}

	/// <summary>Throws the error an event handler of the listener left.</summary>
	protected internal void dy()
	{
		if (listener != null) listener.dy();
	}

	public virtual ipm80gj eb(string alias, string password)
	{
		ipm80b1 key = Key(alias);
		return key == null ? null : key.lq;
	}

	public virtual ipm80ih ec(string subject, byte[] encoded)
	{
		ipm80g1 entry = Find(subject, encoded);
		return entry == null ? null : i(entry.b);
	}

	public virtual IntPtr ed()
	{
		return context;
	}

	public virtual void ee(IntPtr certContext)
	{
		context = certContext;
	}

	/// <summary>The key type of the store: 1 RSA, 2 DSA, -1 none.</summary>
	public virtual int ef()
	{
		ipm80b1 key = acl != null ? acl : keys.a() > 0 ? (ipm80b1)keys.d(0) : null;
		return key == null ? -1 : key.lq is ipm80bb ? 1 : 2;
	}

	/// <summary>The certificate and, in turn, the certificates of the store that issued it.</summary>
	public virtual ipm80d2[] eg(string alias)
	{
		ipm80i chain = new ipm80i();
		ipm80g1 current = null;
		foreach (ipm80g1 entry in aco)
		{
			if (entry.a == alias) current = entry;
		}
		while (current != null && chain.a() < aco.a())
		{
			ipm80ag f = new ipm80ag(d(current.b));
			chain.Add(new ipm80d2(f.Encoded));
			if (f.Issuer == f.Subject) break;
			ipm80g1 next = null;
			foreach (ipm80g1 entry in aco)
			{
				if (entry != current && g(entry.b) == f.Issuer) next = entry;
			}
			current = next;
		}
		return (ipm80d2[])chain.ToArray(typeof(ipm80d2));
	}

	/// <summary>Creates a key and a self-signed certificate in the store.</summary>
	public virtual void eh(string subject, int serialNumber, int days, ipm80d2 issuer, ipm80ag info, ipm80i extensions, string providerName, int keyLength)
	{
		ipm80bb key = ipm80hy.Key(keyLength);
		byte[] name = ipm80hy.d(subject);
		Add(ipm80hy.Make(name, key.a(), serialNumber, days, name, key, extensions), key);
	}

	/// <summary>Exports the certificate found by d4, with its private key, to a PFX file.</summary>
	public virtual void ei(string fileName, string password)
	{
		ipm80g1 entry = null;
		foreach (ipm80g1 e in aco)
		{
			if (e.a == ach) entry = e;
		}
		if (entry == null) throw new ipm80o(272, "A certificate must be specified prior to this operation.");
		byte[] pfx = ipm80hy.Pfx(d(entry.b), eb(entry.a, acn), password, d8(entry.a));
		try
		{
			File.WriteAllBytes(fileName, pfx);
		}
		catch (Exception ex)
		{
			throw new ipm80o(303, "Can't open certificate file: " + ex.Message);
		}
	}

	/// <summary>Imports the certificate of the subject (and its key) from a PFX file.</summary>
	public virtual void ej(string fileName, string password, string subject, int flags)
	{
		if (acq == 2 || acq == 3) throw new ipm80o(282, "Cannot import certificates into a PFX store.");
		ipm80fw pfx = new ipm80fw();
		pfx.d2(2, ipm80dl.f(fileName), password);
		ipm80ag found = pfx.d4(subject, null);
		if (found.Encoded.Length == 0) throw new ipm80o(272, "Certificate \"" + subject + "\" not found in " + fileName + ".");
		Add(found.Encoded, pfx.d7(pfx.ach) ? pfx.eb(pfx.ach, password) : null);
	}

	/// <summary>Creates a key and a certificate issued by the issuer (a certificate with its private key).</summary>
	public virtual void ek(string subject, int serialNumber, int days, ipm80d2 issuer, ipm80ag info, ipm80i extensions, string providerName, int keyLength)
	{
		ipm80bb issuerKey = issuer.k() as ipm80bb;
		if (issuerKey == null) throw new ipm80o(286, "Cannot acquire Issuer private key.");
		ipm80bb key = ipm80hy.Key(keyLength);
		Add(ipm80hy.Make(ipm80hy.d(subject), key.a(), serialNumber, days, new System.Security.Cryptography.X509Certificates.X509Certificate2(issuer.q()).SubjectName.RawData, issuerKey, extensions), key);
	}

	/// <summary>Signs a certificate request with the certificate found by d4 and its key: the new certificate, PEM encoded.</summary>
	public virtual string el(byte[] request, long serialNumber, int days)
	{
		ipm80x csr = new ipm80x();
		csr.a(ipm80dl.b(request, "NEW CERTIFICATE REQUEST"));
		if (!(csr.a.c.c is ipm80fe)) throw new ipm80o(284, "The certificate request holds no RSA key.");
		ipm80b1 key = ach == null ? null : Key(ach);
		if (key == null || !(key.lq is ipm80bb)) throw new ipm80o(286, "Cannot acquire Issuer private key.");
		byte[] issuer = new System.Security.Cryptography.X509Certificates.X509Certificate2(d4(acp, acr).Encoded).SubjectName.RawData;
		byte[] cert = ipm80hy.Make(csr.a.b.a, new RsaPublicKey(((ipm80fe)csr.a.c.c).d()), serialNumber, days, issuer, (ipm80bb)key.lq, null);
		return ipm80dl.b(ipm80dl.c(cert, "CERTIFICATE"));
	}

	/// <summary>Adds a signed certificate with the key of the key container it was requested with.</summary>
	public virtual void em(byte[] certificate, string containerName, string providerName, int flags)
	{
		byte[] cert = ipm80hy.c(certificate);
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(new CspParameters(1, providerName, containerName) { KeyNumber = flags }))
		{
			ipm80bb key = ipm80hy.Key(rsa.ExportParameters(true));
			if (!ipm80dl.a(key.a().df(), new ipm80d2(cert).an().df()))
			{
				rsa.PersistKeyInCsp = false;
				throw new ipm80o(221, "Could not find key: the key container " + containerName + " does not hold the key of the certificate.");
			}
			Add(cert, key);
		}
	}

	public virtual void d3()
	{
		aco.Clear();
		keys.Clear();
		acl = null;
		context = IntPtr.Zero;
	}

	/// <summary>The public key of the certificate, PEM encoded.</summary>
	public static string a(ipm80ds cert)
	{
		ipm80ih key = new ipm80aq().i(cert);
		return ipm80dl.b(ipm80dl.c(key.df(), key is RsaPublicKey ? "RSA PUBLIC KEY" : "DSA PUBLIC KEY"));
	}

	/// <summary>The DER encoding of the certificate.</summary>
	public byte[] d(ipm80ds cert)
	{
		return cert == null ? ipm80h4.b : cert.a != null ? cert.a.d() : cert.b.a.b.d();
	}

	/// <summary>The subject of the certificate.</summary>
	public string g(ipm80ds cert)
	{
		return new System.Security.Cryptography.X509Certificates.X509Certificate2(d(cert)).Subject;
	}

	/// <summary>The public key of the certificate.</summary>
	public ipm80ih i(ipm80ds cert)
	{
		return new ipm80d2(d(cert)).an();
	}

}

}
