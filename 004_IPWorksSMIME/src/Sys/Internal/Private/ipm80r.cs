using System.Runtime.InteropServices;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>Last error (a, b) and system time calls.</summary>
	internal class ipm80r
	{
		public static string a()
		{
			return ipm80n.a();
		}

		public static int b()
		{
			return ipm80n.c();
		}

		public static bool a(ref nsoftware.Sys.Internal.Public.ipm80ab time)
		{
			GetSystemTime(ref time);
			return true;
		}

		public static bool a(ref nsoftware.Sys.Internal.Public.ipm80ab time, ref nsoftware.Sys.Internal.Public.ipm80s fileTime)
		{
			return SystemTimeToFileTime(ref time, ref fileTime);
		}

		[DllImport("kernel32.dll")]
		private static extern void GetSystemTime(ref nsoftware.Sys.Internal.Public.ipm80ab time);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool SystemTimeToFileTime(ref nsoftware.Sys.Internal.Public.ipm80ab time, ref nsoftware.Sys.Internal.Public.ipm80s fileTime);
	}
}
