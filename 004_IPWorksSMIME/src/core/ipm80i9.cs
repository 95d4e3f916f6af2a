namespace nsoftware.core
{

/// <summary>The values of a key (RSA ipm80gu, DSA public ipm80ct and private ipm80u) that ipm80ik makes a key of.</summary>
internal abstract class ipm80i9
{

	/// <summary>The values, in the order of the key's constructor.</summary>
	internal ipm80eh[] a;

	/// <summary>
	/// The array is kept as passed. Its order decides which value each key constructor argument
	/// receives.
	/// </summary>
	protected ipm80i9(params ipm80eh[] values)
	{
		a = values;
	}

}

}
