namespace nsoftware.Sys.Internal.Private
{
	enum nsoftware1Systembb
	{
		Other, Manual, WellKnown, Dhcp, RouterAdvertisement
	}
}
