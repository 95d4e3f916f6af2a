namespace nsoftware.Sys.Internal.Private
{
	enum nsoftware1Systemaz
	{
		Other, Manual, WellKnown, Dhcp, LinkLayerAddress, Random
	}
}
