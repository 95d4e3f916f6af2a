namespace nsoftware.core
{

/// <summary>The user and machine certificate stores (types 0 and 1) where CryptoAPI is not at hand.</summary>
internal class ipm80i1 : ipm80aq
{

	/// <summary>
	/// Always fails with error 702, for every store type, naming the store and the platform.
	/// </summary>
	public override void d2(int storeType, byte[] store, string password)
	{
		throw new ipm80o(702, "Functionality not available: the system certificate store \"" + ipm80dl.b(store) + "\" is a Windows store; use a PFX or PEM store on " + ipm80fl.b() + ".");
	}

}

}
