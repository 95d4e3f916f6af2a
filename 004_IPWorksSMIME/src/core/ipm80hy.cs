using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace nsoftware.core
{

/// <summary>
/// Certificate utilities: files (a), encodings (c), thumbprints (a), names (d), new keys and certificates, and PFX
/// files of a certificate and its key (a with eight values, Pfx).
/// </summary>
internal class ipm80hy
{

	/// <summary>The bytes of the file.</summary>
	public static byte[] a(string fileName)
	{
		// Any read failure, including a missing file, becomes error 305 carrying the file name.
		try
		{
			return File.ReadAllBytes(fileName);
		}
		catch (Exception ex)
		{
			throw new ipm80o(305, "Could not read file (" + fileName + "): " + ex.Message);
		}
	}

	/// <summary>The DER encoding of a certificate given as DER, PEM or base64.</summary>
	public static byte[] c(byte[] encoded)
	{
		// A leading 0x30 (the DER SEQUENCE tag) means the bytes are already DER and are returned
		// as they are. Null and empty input pass through unchanged; anything else is decoded as
		// PEM or base64.
		if (encoded == null || encoded.Length == 0 || encoded[0] == 0x30) return encoded;
		return ipm80dl.b(encoded, "CERTIFICATE");
	}

	/// <summary>The thumbprint (hexadecimal) of the data with the hash ("MD5", "SHA1").</summary>
	public static string a(string hash, byte[] data)
	{
		// CryptoConfig.CreateFromName returns null for a name it does not know, so an unknown hash
		// name fails on ComputeHash rather than with a clear error.
		byte[] h = ((HashAlgorithm)CryptoConfig.CreateFromName(hash)).ComputeHash(data);
		return ipm80dl.e(h, 0, h.Length);
	}

	/// <summary>The DER encoding of a distinguished name written as "CN=..., O=...".</summary>
	public static byte[] d(string subject)
	{
		// A name that X500DistinguishedName cannot parse becomes error 283 quoting the subject.
		try
		{
			return new X500DistinguishedName(subject).RawData;
		}
		catch (Exception ex)
		{
			throw new ipm80o(283, "Invalid subject \"" + subject + "\": " + ex.Message);
		}
	}

	/// <summary>A new RSA key of the length in bits.</summary>
	internal static ipm80bb Key(int bits)
	{
		// Lengths under 512 bits become 1024, so Key(0) gives a 1024-bit key. With PersistKeyInCsp
		// false the key is not kept in a key container once the provider is disposed.
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(bits < 512 ? 1024 : bits))
		{
			rsa.PersistKeyInCsp = false;
			return Key(rsa.ExportParameters(true));
		}
	}

	internal static ipm80bb Key(RSAParameters p)
	{
		ipm80e3 k = new ipm80e3();
		// The fields are set in RSAPrivateKey order: modulus, public exponent, private exponent,
		// the two primes, the two CRT exponents and the coefficient.
		k.b.a = p.Modulus; k.c.a = p.Exponent; k.d.a = p.D; k.e.a = p.P; k.f.a = p.Q; k.g.a = p.DP; k.h.a = p.DQ; k.i.a = p.InverseQ;
		return new ipm80bb(k);
	}

	private static byte[] Time(DateTime t)
	{
		t = t.ToUniversalTime();
		// Times before 2050 use UTCTime (tag 0x17, two-digit year); later ones use GeneralizedTime
		// (tag 0x18). For example, 2030-01-02 03:04:05 UTC becomes "300102030405Z".
		bool utc = t.Year < 2050;
		byte[] v = Encoding.ASCII.GetBytes(t.ToString(utc ? "yyMMddHHmmss" : "yyyyMMddHHmmss") + "Z");
		return new ipm80d9.Any { jc = utc ? 0x17 : 0x18, jd = v }.d();
	}

	/// <summary>
	/// A certificate for the subject and its public key, valid for the days, signed (SHA-256 with RSA) by the issuer's key
	/// under the issuer's name (the subject's own for a self-signed one).
	/// </summary>
	internal static byte[] Make(byte[] subject, RsaPublicKey key, long serial, int days, byte[] issuer, ipm80bb issuerKey, j2cs.ipm80i extensions)
	{
		ipm80ge cert = new ipm80ge();
		ipm80ge.Tbs t = cert.a;
		// This is the [0] EXPLICIT version; value 2 means v3, which extensions require.
		t.a = new ipm80d9.Any { jc = 0xa0, jd = new ipm80d9.Int { a = 2 }.d() };
		// A serial of zero or less falls back to the low 47 bits of the current ticks, so the
		// serial stays positive.
		if (serial <= 0) serial = DateTime.Now.Ticks & 0x7fffffffffffL;
		t.b.a = new ipm80eh(serial.ToString(), 10).k();
		t.c.a.a = "1.2.840.113549.1.1.11";
		t.d.a(issuer);
		MemoryStream validity = new MemoryStream();
		// notBefore is set five minutes back to allow for clock skew. A days value of zero or less
		// means 365.
		foreach (byte[] v in new byte[][] { Time(DateTime.Now.AddMinutes(-5)), Time(DateTime.Now.AddDays(days <= 0 ? 365 : days)) }) validity.Write(v, 0, v.Length);
		t.e = new ipm80d9.Any { jc = 0x30, jd = validity.ToArray() };
		t.f.a(subject);
		t.g.a.a.a = ipm80ff.c;
		// The first byte of BIT STRING content is the unused-bit count, here 0.
		t.g.b.a = Join(new byte[] { 0 }, key.df());
		if (extensions != null && extensions.a() > 0)
		{
			ipm80d9.List list = new ipm80d9.List(0x30, null);
			foreach (ipm80hh x in extensions)
			{
				ipm80d9.List ext = new ipm80d9.List(0x30, null);
				ext.a(new ipm80dj { a = x.a });
				// The critical flag is written only when true, because DER leaves out a BOOLEAN
				// equal to its default FALSE.
				if (x.c) ext.a(new ipm80d9.Any { jc = 1, jd = new byte[] { 0xff } });
				ext.a(new ipm80gq(x.b));
				list.a(ext);
			}
			// [3] EXPLICIT extensions, written only when at least one extension is given.
			t.j = new ipm80d9.Any { jc = 0xa3, jd = list.d() };
		}
		cert.b.a.a = t.c.a.a;
		ipm80hc digest = new ipm80hc();
		digest.a.a.a = "2.16.840.1.101.3.4.2.1";
		// The hash covers the DER of the finished TBS part, so every TBS field must be set before
		// this line.
		using (SHA256 sha = SHA256.Create()) digest.b.a = sha.ComputeHash(t.d());
		// The DigestInfo (SHA-256 OID plus hash) is processed with the issuer's key values. The
		// leading 0 is the BIT STRING unused-bit count.
		cert.c.a = Join(new byte[] { 0 }, RsaPkcs1.Encrypt(digest.d(), issuerKey.b2().k(), issuerKey.bp().k(), true));
		return cert.d();
	}

	private static byte[] Join(byte[] a, byte[] b)
	{
		byte[] r = new byte[a.Length + b.Length];
		Array.Copy(a, r, a.Length);
		Array.Copy(b, 0, r, a.Length, b.Length);
		return r;
	}

	/// <summary>
	/// A new key (of keyLength bits) and certificate for the subject, issued by the issuer (self-signed without one),
	/// as a PFX protected by the password.
	/// </summary>
	public static byte[] a(string subject, int serialNumber, string password, int days, ipm80d2 issuer, ipm80ag info, j2cs.ipm80i extensions, int keyLength)
	{
		ipm80bb key = Key(keyLength);
		byte[] name = d(subject);
		// Without an issuer the certificate is self-signed: the issuer name is the subject name
		// and the new key signs it.
		byte[] cert = issuer == null ? Make(name, key.a(), serialNumber, days, name, key, extensions)
			: Make(name, key.a(), serialNumber, days, new X500DistinguishedName(issuer.u()).RawData, (ipm80bb)issuer.k(), extensions);
		return Pfx(cert, key, password, null);
	}

	private static ipm80c9 Bag(string type, ipm80d9 value, byte[] keyId, string friendlyName)
	{
		ipm80c9 bag = new ipm80c9();
		bag.a.a = type;
		bag.b.aez = value;
		ipm80hm id = new ipm80hm();
		id.a.a = ipm80ff.s;
		// Both bags get the same localKeyId, so readers can pair the key with its certificate.
		id.b.a(new ipm80gq(keyId));
		bag.c.a(id);
		if (friendlyName != null && friendlyName.Length > 0)
		{
			ipm80hm name = new ipm80hm();
			name.a.a = ipm80ff.r;
			// The friendly name is a BMPString (tag 30) in big-endian UTF-16. It is left out when
			// null or empty.
			name.b.a(new ipm80d9.Any { jc = 30, jd = Encoding.BigEndianUnicode.GetBytes(friendlyName) });
			bag.c.a(name);
		}
		return bag;
	}

	/// <summary>New PBE parameters (salt, 2048 iterations) and the key derivation of the password with them.</summary>
	private static ipm80p Pbe(string password, out ipm80cx kdf)
	{
		ipm80p pbe = new ipm80p();
		// Each call makes a fresh random 8-byte salt, so the key bag and the certificate safe each
		// get their own salt and key.
		pbe.a.a = new byte[8];
		new ipm80e().a(pbe.a.a);
		pbe.b.a = 2048;
		kdf = new ipm80cx();
		kdf.a(pbe.a.a);
		kdf.b(password);
		return pbe;
	}

	/// <summary>
	/// A PFX of the certificate and its key (both encrypted with pbeWithSHAAnd3-KeyTripleDES-CBC), with a SHA-1 MAC, as
	/// OpenSSL and Windows read it.
	/// </summary>
	internal static byte[] Pfx(byte[] cert, ipm80gj key, string password, string friendlyName)
	{
		ipm80e random = new ipm80e();
		// The SHA-1 of the certificate DER serves as the shared localKeyId.
		byte[] keyId = ((HashAlgorithm)SHA1.Create()).ComputeHash(cert);
		ipm80b8 safe = new ipm80b8();
		ipm80cw certBag = new ipm80cw();
		certBag.a.a = ipm80ff.t;
		certBag.b.aez = new ipm80hn { a = cert };
		safe.a(Bag(ipm80c9.Cert, certBag, keyId, friendlyName));
		ipm80b8 keys = new ipm80b8();
		ipm80cx kdf;
		if (key != null)
		{
			ipm80cf info = new ipm80cf();
			info.b.a.a = key is ipm80bb ? ipm80ff.c : ipm80ff.a;
			info.c.a = key.df();
			ipm80bf shrouded = new ipm80bf();
			shrouded.a.a.a = ipm80ff.w;
			shrouded.a.b = Pbe(password, out kdf);
			byte[] der = info.d();
			// The 2048 passed here must equal the iteration count stored at 201, or readers derive
			// a different key. The results are a 24-byte key and an 8-byte IV.
			shrouded.b.a = TripleDES.Create().CreateEncryptor(kdf.a(2048, 24), kdf.c(2048, 8)).TransformFinalBlock(der, 0, der.Length);
			keys.a(Bag(ipm80c9.Shrouded, shrouded, keyId, friendlyName));
		}
		ipm80i5 data = new ipm80i5();
		data.a.a = ipm80ff.g;
		data.b.aez = new ipm80v { a = keys.d() };
		ipm80i5 certs = new ipm80i5();
		// encryptedData. The certificate safe is encrypted as a whole, while the key safe stays
		// plain data because its bag is already shrouded.
		certs.a.a = "1.2.840.113549.1.7.6";
		ipm80ez encrypted = new ipm80ez();
		encrypted.b.a.a = ipm80ff.g;
		encrypted.b.b.a.a = ipm80ff.w;
		encrypted.b.b.b = Pbe(password, out kdf);
		byte[] plain = safe.d();
		encrypted.b.c.a = TripleDES.Create().CreateEncryptor(kdf.a(2048, 24), kdf.c(2048, 8)).TransformFinalBlock(plain, 0, plain.Length);
		certs.b.aez = encrypted;
		ipm80bi auth = new ipm80bi();
		// The certificate safe is added before the key safe.
		auth.a(certs);
		auth.a(data);
		byte[] content = auth.d();
		ipm80cq pfx = new ipm80cq();
		pfx.b.a.a = ipm80ff.g;
		pfx.b.b.aez = new ipm80v { a = content };
		// The MAC gets its own random 8-byte salt and, at 256, 2048 iterations.
		pfx.c.b.a = new byte[8];
		random.a(pfx.c.b.a);
		pfx.c.c.a = 2048;
		ipm80cx mac = new ipm80cx();
		mac.a(pfx.c.b.a);
		mac.b(password);
		pfx.c.a.a.a.a = ipm80ff.aj;
		// A 20-byte HMAC-SHA1 key is derived from the password. The MAC covers exactly the content
		// bytes stored in the PFX.
		pfx.c.a.b.a = new HMACSHA1(mac.b(2048, 20)).ComputeHash(content);
		return pfx.d();
	}

}

}
