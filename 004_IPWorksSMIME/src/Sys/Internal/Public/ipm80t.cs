namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CERT_INFO: version (a), serial number (b), signature algorithm (c), issuer (d), validity (e, f),
	/// subject (g), public key (h), issuer and subject unique ids (i, m; j, n), extensions (k count, l).</summary>
	internal struct ipm80t
	{
		public int a;
		public ipm80ah b;
		public ipm80e c;
		public ipm80ah d;
		public ipm80s e;
		public ipm80s f;
		public ipm80ah g;
		public ipm80c h;
		public ipm80ah i;
		public int m;
		public ipm80ah j;
		public int n;
		public int k;
		public System.IntPtr l;
	}
}
