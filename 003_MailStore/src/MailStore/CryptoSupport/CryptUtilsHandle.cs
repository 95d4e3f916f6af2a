namespace CryptoSupport
{
	// Handle of a CryptUtils set on a mailbox.
	public unsafe struct CryptUtilsHandle
	{
		public CryptUtils* Utils;
	}
}
