namespace nsoftware.core
{

/// <summary>A certificate of a store: its alias (a: local key id, or the number of a PEM entry) and certificate (b).</summary>
internal class ipm80g1
{

	/// <summary>
	/// This is ipm80h4.km when the bag carries no usable local key id attribute.
	/// </summary>
	internal string a = ipm80h4.km;

	internal ipm80ds b;

}

}
