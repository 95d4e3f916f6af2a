using System;

namespace ApimailCore
{
	// Native crypto context handed to the composer, held by pointer.
	public struct NativeCryptoContext
	{
		/// <summary>
		/// Defaults to IntPtr.Zero; this struct owns and frees nothing itself.
		/// </summary>
		public IntPtr Handle;
	}
}
