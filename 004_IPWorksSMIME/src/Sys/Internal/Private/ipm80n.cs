using System.ComponentModel;
using System.Runtime.InteropServices;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>The last error of a CryptoAPI call: its text (a) and code (c).</summary>
	internal class ipm80n
	{
		public static string a()
		{
			return a(c());
		}

		public static string a(int code)
		{
			return new Win32Exception(code).Message;
		}

		public static int c()
		{
			return Marshal.GetLastWin32Error();
		}
	}
}
