namespace nsoftware.Sys.Internal.Private
{
	/// <summary>CRYPT_DECRYPT_MESSAGE_PARA: size (a), encoding type (b), store count (c) and stores (d).</summary>
	internal unsafe struct ipm80o
	{
		public int a;
		public int b;
		public int c;
		public void** d;
	}
}
