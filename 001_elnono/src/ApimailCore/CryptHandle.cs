namespace ApimailCore
{
	// Native key of the CPS encryption: SHA-1 of the holder's code, made by Module1.setCpsPassword.
	public unsafe struct CryptHandle
	{
		/// <summary>
		/// An inline buffer keeps the struct blittable; 20 bytes is the SHA-1 digest size.
		/// </summary>
		public fixed byte Key[20];
		public int Length;
	}
}
