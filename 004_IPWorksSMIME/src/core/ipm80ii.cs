using System;

namespace nsoftware.core
{

/// <summary>
/// Engine of Ssmtp: the SMTP engine with S/MIME (through the Smime engine) on the message: Sign, Encrypt and
/// SignAndEncrypt turn MessageText (with OtherHeaders as its headers) into the S/MIME entity sent by the next
/// Send, whose headers follow the other headers of OtherHeaders.
/// </summary>
internal class ipm80ii : ipm80hi
{

	internal ipm80is aka;

	private string resultHeaders = ipm80h4.km;

	public ipm80ii(object A_0, object A_1) : base(A_0, A_1)
	{
		aka = new ipm80is(A_0, A_1);
	}

	public ipm80d2 e() { return aka.ac(); }
	public void a(ipm80d2 value) { ((ipm80id)aka).b(value); }
	public void a(byte[] value) { aka.a(value); }
	public bool h() { return aka.v(); }
	public void b(bool value) { aka.d(value); }
	public bool a() { return aka.z(); }
	public void a(bool value) { aka.e(value); }
	public string g() { return aka.y(); }
	public void b(string value) { aka.g(value); }
	public string d() { return aka.r(); }
	public void a(string value) { aka.h(value); }

	/// <summary>After Sign/Encrypt: OtherHeaders without the content headers (now inside the entity), then the entity's.</summary>
	public override string ce()
	{
		// An empty resultHeaders means no Sign or Encrypt since the last reset, so OtherHeaders
		// are used unchanged.
		if (resultHeaders.Length == 0) return base.ce();
		string others = ipm80h4.km;
		// Folded lines are joined first, so continuation lines of a Content- header are dropped
		// together with it.
		foreach (string line in ipm80dl.d(ar().Replace("\r\n ", " ").Replace("\r\n\t", " "), ipm80h4.ko))
		{
			if (line.Length > 0 && !line.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && !line.StartsWith("MIME-Version:", StringComparison.OrdinalIgnoreCase)) others += line + ipm80h4.ko;
		}
		return others + resultHeaders;
	}

	protected internal override void cf()
	{
		// Cleared on reset so a later Send without Sign or Encrypt does not reuse old entity
		// headers.
		resultHeaders = ipm80h4.km;
		base.cf();
	}

	public void f() { Apply(2); }
	public void b() { Apply(3); }
	public void c() { Apply(4); }

	/// <summary>Operation of the Smime engine: 2 encrypt, 3 sign, 4 sign and encrypt.</summary>
	private void Apply(int A_0)
	{
		// The message text and the current headers go into the Smime engine. Its output then
		// becomes the message text, and its headers become resultHeaders.
		aka.h(ao());
		aka.d(ce());
		aka.a(A_0);
		b(aka.ah());
		resultHeaders = aka.q();
	}

	protected internal override string dk(ipm80f4 A_0)
	{
		// These two settings belong to the Smime engine; every other setting goes to the SMTP
		// base.
		if (A_0.a("UseCryptoAPI") || A_0.a("IncludeHeaders")) return aka.a(A_0);
		return base.dk(A_0);
	}

	public override void Dispose()
	{
		aka.Dispose();
		base.Dispose();
	}

}

}
