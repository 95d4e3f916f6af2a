namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CERT_TRUST_STATUS: error status (a) and info status (b).</summary>
	internal struct ipm80ag
	{
		public int a;
		public int b;
	}
}
