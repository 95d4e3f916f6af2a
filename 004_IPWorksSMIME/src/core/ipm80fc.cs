using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// Writes a multipart/signed body: the first part (its headers, then the content written to this stream, digested as it
/// goes) and, on closing, the detached PKCS #7 signature of that part (base64, or binary) and the closing boundary.
/// </summary>
internal class ipm80fc : ipm80g
{

	private ipm80g o;

	private byte[] boundary, privateExponent, modulus, certificate;

	private bool md5, binary, certificates, attributes;

	private ipm80ce hash;

	private string algorithm;

	private ipm80d2[] chain;

	public ipm80fc(ipm80g output, byte[] boundary, byte[] headers, bool md5, bool sha1, ipm80ce hasher, bool closed, bool binary, byte[] privateExponent, byte[] modulus, byte[] certificate, string hashAlgorithm, bool includeCertificates, bool includeAttributes, ipm80d2[] chain, ipm80is smime)
	{
		o = output;
		this.boundary = boundary;
		// When both flags are set, md5 is dropped and hashing goes through a()/d() rather than
		// b().
		this.md5 = md5 && !sha1;
		hash = hasher;
		this.binary = binary;
		this.privateExponent = privateExponent;
		this.modulus = modulus;
		this.certificate = certificate;
		algorithm = hashAlgorithm;
		certificates = includeCertificates;
		attributes = includeAttributes;
		this.chain = chain;
		string head = ipm80dl.a(headers);
		if (!head.EndsWith("\r\n")) head += "\r\n";
		// The boundary line goes straight to o, so it is not digested.
		o.dy(boundary);
		o.dy(ipm80h4.k);
		// The part headers and their blank line go through dy, so the signature covers them as
		// well as the content.
		dy(ipm80dl.f(head + "\r\n"));
	}

	public override void dx(int b)
	{
		dz(new byte[] { (byte)b }, 0, 1);
	}

	public override void dy(byte[] data)
	{
		dz(data, 0, data.Length);
	}

	public override void dz(byte[] data, int offset, int count)
	{
		// Every byte written through this stream is hashed before it is passed on.
		if (md5) hash.b(data, offset, count);
		else hash.a(data, offset, count);
		o.dz(data, offset, count);
	}

	public override void d0()
	{
		byte[] signature = Sign(md5 ? hash.b() : hash.d());
		string head = "\r\n" + ipm80dl.a(boundary) + "\r\nContent-Type: application/pkcs7-signature; name=\"smime.p7s\"\r\nContent-Transfer-Encoding: "
			+ (binary ? "binary" : "base64") + "\r\nContent-Disposition: attachment; filename=\"smime.p7s\"\r\n\r\n";
		o.dy(ipm80dl.f(head));
		o.dy(binary ? signature : ipm80dl.f(signature, 0, signature.Length));
		// The boundary ending in "--" closes the multipart, and o.d0 closes the underlying output
		// too.
		o.dy(ipm80dl.f("\r\n" + ipm80dl.a(boundary) + "--\r\n"));
		o.d0();
	}

	/// <summary>The SignedData (no content) of the content's digest.</summary>
	private byte[] Sign(byte[] digest)
	{
		ipm80ge signerCertificate = new ipm80ge();
		try
		{
			signerCertificate.a(certificate);
		}
		catch (System.Exception)
		{
			// Any parse failure becomes error 10280, and the original exception is dropped.
			throw new ipm80o(10280, "Unable to parse certificate.");
		}
		ipm80d8 digestAlgorithm = new ipm80d8();
		digestAlgorithm.a.a = algorithm;
		ipm80bl signed = new ipm80bl();
		signed.a.a = 1;
		signed.b.a(digestAlgorithm);
		signed.c.a.a = ipm80ff.g;
		// No content is embedded, so the signature stays detached from the first part.
		signed.c.b.b(false);
		if (certificates)
		{
			signed.d.a(new ipm80ds { a = signerCertificate });
			// k starts at 1, skipping chain[0]. The signer certificate was added above from
			// certificate.
			for (int k = 1; chain != null && k < chain.Length; k++)
			{
				ipm80ge c = new ipm80ge();
				c.a(chain[k].q());
				signed.d.a(new ipm80ds { a = c });
			}
		}
		signed.d.b(certificates);
		ipm80hz signer = new ipm80hz();
		if (attributes)
		{
			signer.d.b(true);
			signer.d.a(Attribute(ipm80ff.l, new ipm80dj { a = ipm80ff.g }));
			ipm80c1 time = new ipm80c1();
			time.b();
			signer.d.a(Attribute(ipm80ff.n, time));
			signer.d.a(Attribute(ipm80ff.m, new ipm80gq(digest)));
			byte[] encoded = signer.d.d();
			// The attributes are encoded under another tag inside the signer info, but the hash is
			// taken over them re-tagged as SET OF (0x31).
			encoded[0] = 0x31;
			// With attributes present, the signed digest covers the attribute set; the content
			// digest travels inside the attribute above.
			digest = md5 ? ipm80ce.b(encoded) : ipm80ce.a(encoded);
		}
		ipm80hc info = new ipm80hc();
		info.a.a = digestAlgorithm.a;
		info.b.a = digest;
		signer.a.a = 1;
		signer.b.a = signerCertificate.a.d;
		signer.b.b = signerCertificate.a.b;
		signer.c = digestAlgorithm;
		signer.e.a.a = ipm80ff.c;
		// The signature value is RSA with the private exponent over the encoded digest algorithm
		// and digest.
		signer.f.a = RsaPkcs1.Encrypt(info.d(), modulus, privateExponent, true);
		signed.f.a(signer);
		ipm80i5 content = new ipm80i5();
		content.a.a = ipm80ff.i;
		content.b.aez = signed;
		return content.d();
	}

	private static ipm80ck Attribute(string type, ipm80d9 value)
	{
		ipm80ck a = new ipm80ck();
		a.a.a = type;
		a.b.a(value);
		return a;
	}

}

}
