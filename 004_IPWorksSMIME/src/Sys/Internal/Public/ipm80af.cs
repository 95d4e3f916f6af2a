using Microsoft.Win32.SafeHandles;

namespace nsoftware.Sys.Internal.Public
{
	/// <summary>A file handle of the native file calls, closed when released.</summary>
	internal class ipm80af : SafeHandleZeroOrMinusOneIsInvalid
	{
		public ipm80af() : base(true)
		{
		}

		protected override bool ReleaseHandle()
		{
			return nsoftware.Sys.Internal.Private.ipm80i.CloseHandle(handle);
		}
	}
}
