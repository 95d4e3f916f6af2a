namespace nsoftware.Sys.Internal.Public
{
	/// <summary>BY_HANDLE_FILE_INFORMATION: attributes (a), creation, access and write times (b, c, d), volume (e),
	/// size high and low (f, g), links (h), file index high and low (i, j).</summary>
	internal struct ipm80ad
	{
		public int a;
		public ipm80s b, c, d;
		public int e, f, g, h, i, j;
	}
}
