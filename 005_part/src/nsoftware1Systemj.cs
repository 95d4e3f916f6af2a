namespace nsoftware.Sys.Internal.Private
{
	enum nsoftware1Systemj
	{
		Invalid, Tentative, Duplicate, Deprecated, Preferred
	}
}
