using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class IpAddressString : nsoftware1Systemba
	{
		protected override int Size
		{
			get
			{
				return 16;
			}
		}

		internal IpAddressString(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal string a()
		{
			return ReadCString(0, 16);
		}
	}
}
