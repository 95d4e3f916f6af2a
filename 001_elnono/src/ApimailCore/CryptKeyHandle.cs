using System;

namespace ApimailCore
{
	// Handle of a native crypto key (passed by value to Module1.setCpsPassword).
	public struct CryptKeyHandle
	{
		/// <summary>
		/// Opaque native pointer; copying the struct copies the pointer, not the key.
		/// </summary>
		public IntPtr Handle;
	}
}
