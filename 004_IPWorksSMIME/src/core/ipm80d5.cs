using System;

namespace nsoftware.core
{

/// <summary>
/// Base of the data holders wrapped by the public types: a field-by-field copy.
/// </summary>
internal class ipm80d5 : ICloneable
{

	public virtual object Clone()
	{
		return MemberwiseClone();
	}

}

}
