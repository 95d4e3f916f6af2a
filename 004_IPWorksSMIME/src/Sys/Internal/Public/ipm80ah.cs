namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CRYPT_DATA_BLOB (and the other blobs of CryptoAPI): length (a) and data (b).</summary>
	internal struct ipm80ah
	{
		public int a;
		public System.IntPtr b;
	}
}
