namespace nsoftware.core
{

/// <summary>An attribute of a PKCS #12 bag: type (a) and values (b); read as a signer's attribute is.</summary>
internal class ipm80hm : ipm80ck
{
}

}
