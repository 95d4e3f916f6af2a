using System;
using System.Security.Cryptography.X509Certificates;

namespace nsoftware.core
{

/// <summary>The fields of a certificate as a store gives them: set by a(byte[]) encoding, j subject, h issuer,
/// c serial number, f and e validity, b key algorithm, a(int) key length, a(string) signature algorithm,
/// a(list) extensions, d and i MD5 and SHA-1 thumbprints, k version.</summary>
internal class ipm80ag
{

	internal byte[] Encoded = ipm80h4.b;

	internal string Subject = ipm80h4.km, Issuer = ipm80h4.km, Serial = ipm80h4.km, EffectiveDate = ipm80h4.km, ExpirationDate = ipm80h4.km;

	internal string KeyAlgorithm = ipm80h4.km, SignatureAlgorithm = ipm80h4.km, ThumbprintMD5 = ipm80h4.km, ThumbprintSHA1 = ipm80h4.km, Version = ipm80h4.km;

	internal int KeyLength;

	internal j2cs.ipm80i Extensions = new j2cs.ipm80i();

	public ipm80ag()
	{
	}

	/// <summary>The fields of the certificate of this DER encoding.</summary>
	public ipm80ag(byte[] der)
	{
		a(der);
		X509Certificate2 x = new X509Certificate2(der);
		j(x.Subject);
		h(x.Issuer);
		c(x.SerialNumber);
		// Validity is formatted as day/month/year with a 24-hour clock, in the local time that
		// X509Certificate2 gives.
		f(x.NotBefore.ToString("dd/MM/yyyy HH:mm:ss"));
		e(x.NotAfter.ToString("dd/MM/yyyy HH:mm:ss"));
		ipm80ge cert = new ipm80ge();
		cert.a(der);
		b(cert.a.g.a.a.a);
		// The key length is filled in only for an ipm80fe key; other key types leave it at 0.
		a(cert.a.g.c is ipm80fe ? new ipm80eh(1, ((ipm80fe)cert.a.g.c).a.a).g() : 0);
		a(cert.b.a.a);
		// The version is stored as text, for example "3".
		k("" + x.Version);
		d(ipm80hy.a("MD5", der));
		i(ipm80hy.a("SHA1", der));
		foreach (X509Extension ext in x.Extensions)
		{
			// Each extension keeps its critical flag, in the certificate's order.
			Extensions.Add(new ipm80hh(ext.Oid.Value, ext.RawData) { c = ext.Critical });
		}
	}

	public void a(byte[] v) { Encoded = v; }

	public void j(string v) { Subject = v; }

	public void h(string v) { Issuer = v; }

	public void c(string v) { Serial = v; }

	public void f(string v) { EffectiveDate = v; }

	public void e(string v) { ExpirationDate = v; }

	public void b(string v) { KeyAlgorithm = v; }

	public void a(int v) { KeyLength = v; }

	public void a(string v) { SignatureAlgorithm = v; }

	public void a(j2cs.ipm80i v) { Extensions = v; }

	public void d(string v) { ThumbprintMD5 = v; }

	public void i(string v) { ThumbprintSHA1 = v; }

	public void k(string v) { Version = v; }

}

}
