namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CERT_REQUEST_INFO: version (a), subject (b), public key (c), attributes (d count, e).</summary>
	internal struct ipm80o
	{
		public int a;
		public ipm80ah b;
		public ipm80c c;
		public int d;
		public System.IntPtr e;
	}
}
