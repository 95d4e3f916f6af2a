namespace nsoftware.core
{

/// <summary>The OIDs of the algorithm names of the S/MIME settings; RC2 (j) and AES (q) take a key length.</summary>
internal class ipm80e6
{

	public const string j = ipm80ff.ae;

	public const string q = ipm80ff.am;

	/// <summary>The OID of the name ("3DES", "AESCBC256", "SHA1"...); an OID or an unknown name is kept.</summary>
	public static string a(string name)
	{
		// Hyphens and underscores are dropped first, so "AES-CBC-256" and "AES_CBC_256" both match
		// "AESCBC256". Matching is case-sensitive.
		switch (name.Replace("-", "").Replace("_", ""))
		{
		case "3DES": case "TRIPLEDES": return ipm80ff.ag;
		case "DES": return ipm80ff.ai;
		// Every RC2 name maps to the same OID; the key length is carried separately.
		case "RC2": case "RC2CBC": case "RC2CBC40": case "RC2CBC64": case "RC2CBC128": return j;
		case "RC4": return ipm80ff.af;
		case "AES": case "AESCBC": case "AESCBC128": return q;
		case "AESCBC192": return ipm80ff.an;
		case "AESCBC256": return ipm80ff.ao;
		case "SHA1": case "SHA": return ipm80ff.aj;
		case "MD5": return ipm80ff.ad;
		}
		return name;
	}

}

}
