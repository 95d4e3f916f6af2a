namespace nsoftware.Sys.Internal.Private
{
	enum nsoftware1Systemq
	{
		Up = 1, Down, Testing, Unknown, Dormant, NotPresent, LowerLayerDown
	}
}
