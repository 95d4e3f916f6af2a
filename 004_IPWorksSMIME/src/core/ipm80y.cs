namespace nsoftware.core
{
	/// <summary>
	/// Wraps an internal object into its public type.
	/// </summary>
	internal delegate object ipm80y(object o);
}
