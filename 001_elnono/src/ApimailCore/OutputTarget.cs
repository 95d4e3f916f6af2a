using System;

namespace ApimailCore
{
	// Native output of a mail retriever (the mailbox that receives), held by pointer.
	public struct OutputTarget
	{
		/// <summary>
		/// Defaults to IntPtr.Zero; this struct owns and frees nothing itself.
		/// </summary>
		public IntPtr Handle;
	}
}
