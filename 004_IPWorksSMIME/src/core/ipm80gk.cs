using System;

using nsoftware.core.j2cs;

namespace nsoftware.core
{
	
	/// <summary>
	/// Accepts only the names of queued files.
	/// </summary>
	internal class ipm80gk : nsoftware.core.j2cs.ipm80e
	{
		public bool bt(nsoftware.core.j2cs.ipm80f directory, string name)
		{
			// The match is case-sensitive and the directory is not looked at, so a name ending in
			// ".QUEUED" is refused.
			return name.EndsWith(".queued");
		}
	}
}
