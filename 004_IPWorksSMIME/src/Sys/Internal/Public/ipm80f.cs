namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CERT_CONTEXT: encoding type (a), encoded certificate (b, c bytes), CERT_INFO (d), store (e).</summary>
	internal unsafe struct ipm80f
	{
		public int a;
		public byte* b;
		public int c;
		public System.IntPtr d;
		public System.IntPtr e;
	}
}
