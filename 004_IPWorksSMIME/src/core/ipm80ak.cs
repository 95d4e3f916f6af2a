using System;

namespace nsoftware.core
{

/// <summary>
/// The node id of this machine, shown in the About box.
/// </summary>
internal class ipm80ak
{

	public static string a()
	{
		uint h = 2166136261;
		foreach (char c in (Environment.MachineName + "/" + Environment.UserName).ToUpperInvariant())
		{
			h = (h ^ c) * 16777619;
		}
		return h.ToString("X8");
	}

}

}
