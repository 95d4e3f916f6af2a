namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CRYPT_ALGORITHM_IDENTIFIER: OID as a C string (a) and parameters (b).</summary>
	internal unsafe struct ipm80e
	{
		public byte* a;
		public ipm80ah b;
	}
}
