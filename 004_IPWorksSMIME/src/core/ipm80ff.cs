namespace nsoftware.core
{

/// <summary>
/// Object identifiers.
/// </summary>
internal class ipm80ff
{

	public const string a = "1.2.840.10040.4.1";           // DSA
	public const string c = "1.2.840.113549.1.1.1";        // rsaEncryption
	public const string f = "1.2.840.113549.1.1.5";        // sha1WithRSAEncryption
	public const string g = "1.2.840.113549.1.7.1";        // data
	public const string i = "1.2.840.113549.1.7.2";        // signedData
	public const string h = "1.2.840.113549.1.7.3";        // envelopedData
	public const string l = "1.2.840.113549.1.9.3";        // contentType
	public const string m = "1.2.840.113549.1.9.4";        // messageDigest
	public const string n = "1.2.840.113549.1.9.5";        // signingTime
	public const string q = "1.2.840.113549.1.9.16.3.8";   // zlibCompress
	public const string r = "1.2.840.113549.1.9.20";       // friendlyName
	public const string s = "1.2.840.113549.1.9.21";       // localKeyID
	public const string t = "1.2.840.113549.1.9.22.1";     // x509Certificate
	public const string u = "1.2.840.113549.1.12.1.1";     // pbeWithSHAAnd128BitRC4
	public const string v = "1.2.840.113549.1.12.1.2";     // pbeWithSHAAnd40BitRC4
	public const string w = "1.2.840.113549.1.12.1.3";     // pbeWithSHAAnd3-KeyTripleDES-CBC
	public const string x = "1.2.840.113549.1.12.1.4";     // pbeWithSHAAnd2-KeyTripleDES-CBC
	public const string y = "1.2.840.113549.1.12.1.5";     // pbeWithSHAAnd128BitRC2-CBC
	public const string z = "1.2.840.113549.1.12.1.6";     // pbewithSHAAnd40BitRC2-CBC
	public const string ad = "1.2.840.113549.2.5";         // md5
	public const string ae = "1.2.840.113549.3.2";         // rc2-cbc
	public const string af = "1.2.840.113549.3.4";         // rc4
	public const string ag = "1.2.840.113549.3.7";         // des-ede3-cbc
	public const string ai = "1.3.14.3.2.7";               // des-cbc
	public const string aj = "1.3.14.3.2.26";              // sha1
	public const string al = "2.16.840.1.101.3.4.1.";      // aes
	public const string am = "2.16.840.1.101.3.4.1.2";     // aes128-cbc
	public const string an = "2.16.840.1.101.3.4.1.22";    // aes192-cbc
	public const string ao = "2.16.840.1.101.3.4.1.42";    // aes256-cbc

}

}
