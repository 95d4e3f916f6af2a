namespace nsoftware.Sys.Internal.Public
{
	/// <summary>SYSTEMTIME: year (a), month (b), day of week (c), day (d), hour (e), minute (f), second (g), milliseconds (h).</summary>
	internal struct ipm80ab
	{
		public short a, b, c, d, e, f, g, h;
	}
}
