using System;

namespace nsoftware.core
{

/// <summary>Opens a system certificate store of Windows by name (flags: location, read only, existing).</summary>
internal class ipm80g4
{

	/// <summary>
	/// This never returns IntPtr.Zero. A zero handle throws 271 with the system error text
	/// appended.
	/// </summary>
	public static IntPtr a(int flags, string name)
	{
		IntPtr store = nsoftware.Sys.Internal.Public.ipm80ae.a(10, 0, IntPtr.Zero, flags, name);
		if (store == IntPtr.Zero) throw new ipm80o(271, "Error opening certificate store " + name + ": " + nsoftware.Sys.Internal.Public.ipm80d.b());
		return store;
	}

}

}
