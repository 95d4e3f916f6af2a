namespace nsoftware.Sys.Internal.Private
{
	/// <summary>CMSG_RC2_AUX_INFO: size (a) and key bit length (b).</summary>
	internal struct ipm80c
	{
		public int a;
		public int b;
	}
}
