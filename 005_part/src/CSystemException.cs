using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class CSystemException : Exception
	{
		internal int Code;

		internal CSystemException(int code) : base(new Win32Exception(code).Message + " (" + code + ")")
		{
			Code = code;
		}
	}
}
