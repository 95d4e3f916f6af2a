using System;

namespace nsoftware.core
{

/// <summary>
/// The empty text of unset values, and the name of the platform the library runs on.
/// </summary>
internal class ipm80fl
{

	public const string it = "";

	public static string b()
	{
		return Environment.OSVersion.VersionString + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : "");
	}

}

}
