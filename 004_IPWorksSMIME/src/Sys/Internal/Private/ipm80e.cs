namespace nsoftware.Sys.Internal.Private
{
	/// <summary>CRYPT_ENCRYPT_MESSAGE_PARA: size (a), encoding type (b), CSP (c), content algorithm (d), auxiliary info (e),
	/// flags (f), inner content type (g).</summary>
	internal unsafe struct ipm80e
	{
		public int a;
		public int b;
		public System.IntPtr c;
		public nsoftware.Sys.Internal.Public.ipm80e d;
		public void* e;
		public int f;
		public int g;
	}
}
