using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class nsoftware1Systemv : nsoftware1Systemba
	{
		internal static int e = (PTR_SIZE + 36 + PTR_SIZE - 1) / PTR_SIZE * PTR_SIZE;

		protected override int Size
		{
			get
			{
				return e;
			}
		}

		internal nsoftware1Systemv(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal nsoftware1Systemv a()
		{
			return b(ReadIntPtr(0));
		}

		internal IpAddressString c()
		{
			return new IpAddressString(false, new IntPtr(((StructBase)this).b.ToInt64() + PTR_SIZE));
		}

		internal IpAddressString d()
		{
			return new IpAddressString(false, new IntPtr(((StructBase)this).b.ToInt64() + PTR_SIZE + 16));
		}
	}
}
