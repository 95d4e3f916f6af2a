namespace nsoftware.Sys.Internal.Public
{
	/// <summary>FILETIME: low (a) and high (b) parts.</summary>
	internal struct ipm80s
	{
		public int a;
		public int b;
	}
}
