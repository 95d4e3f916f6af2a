namespace nsoftware.Sys.Internal.Public
{
	/// <summary>CRYPT_VERIFY_MESSAGE_PARA: size (a), encoding type (b), CSP (c), signer certificate callback (d) and its argument (e).</summary>
	internal struct ipm80z
	{
		public int a;
		public int b;
		public System.IntPtr c;
		public ipm80k.fb d;
		public System.IntPtr e;
	}
}
