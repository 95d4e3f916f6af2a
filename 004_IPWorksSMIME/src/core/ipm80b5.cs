namespace nsoftware.core
{

/// <summary>The DSA private key of a PKCS #8 PrivateKeyInfo: the INTEGER x (a).</summary>
internal class ipm80b5 : ipm80d9.Big
{
}

}
