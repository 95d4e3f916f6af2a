namespace nsoftware.core
{

/// <summary>The OCTET STRING of a CertBag, holding the certificate's encoding (a).</summary>
internal class ipm80hn : ipm80gq
{
}

}
