using System;

namespace ApimailCore
{
	// Native validation buffer handed to the directory import, held by pointer.
	public struct NativeBuffer
	{
		/// <summary>
		/// Defaults to IntPtr.Zero; this struct owns and frees nothing itself.
		/// </summary>
		public IntPtr Handle;
	}
}
