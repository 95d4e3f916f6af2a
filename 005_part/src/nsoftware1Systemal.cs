namespace nsoftware.Sys.Internal.Private
{
	enum nsoftware1Systemal
	{
		Dedicated = 1, Passive, Demand, Maximum
	}
}
