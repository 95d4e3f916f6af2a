using System;

namespace CryptoSupport
{
	// A native mutex: the handle of a managed lock object (ApiMutex.Lock).
	public struct ApiMutex
	{
		internal IntPtr Lock;
	}
}
