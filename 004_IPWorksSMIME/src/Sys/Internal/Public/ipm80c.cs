namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CERT_PUBLIC_KEY_INFO: algorithm (a), key bits (b) and unused bits (c).</summary>
	internal struct ipm80c
	{
		public ipm80e a;
		public ipm80ah b;
		public int c;
	}
}
