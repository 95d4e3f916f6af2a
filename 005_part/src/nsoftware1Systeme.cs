using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class nsoftware1Systeme : nsoftware1Systemba
	{
		internal static int NameOffset = PTR_SIZE + 4;
		internal static int DescriptionOffset = NameOffset + 260;
		internal static int AddressLengthOffset = DescriptionOffset + 132;
		internal static int AddressOffset = AddressLengthOffset + 4;
		internal static int IndexOffset = AddressOffset + 8;
		internal static int IpAddressListOffset = (IndexOffset + 12 + 2 * PTR_SIZE - 1) / PTR_SIZE * PTR_SIZE;
		internal static int StructSize = IpAddressListOffset + 3 * nsoftware1Systemv.e + 8 + 4 * nsoftware1Systemv.e + 2 * PTR_SIZE;

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}

		internal nsoftware1Systeme()
		{
			int size = StructSize;
			int num = IpHelper.GetAdaptersInfo(((StructBase)this).b, ref size);
			if (num == 111)
			{
				l(size);
				num = IpHelper.GetAdaptersInfo(((StructBase)this).b, ref size);
			}
			if (num != 0)
			{
				throw new CSystemException(num);
			}
		}

		internal nsoftware1Systeme(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal nsoftware1Systeme q()
		{
			return q(ReadIntPtr(0));
		}

		internal string Name()
		{
			return ReadCString(NameOffset, 260);
		}

		internal string Description()
		{
			return ReadCString(DescriptionOffset, 132);
		}

		internal byte[] Address()
		{
			return ReadBString(AddressOffset, Math.Min(8, ReadInt32(AddressLengthOffset)));
		}

		internal int Index()
		{
			return ReadInt32(IndexOffset);
		}

		internal nsoftware1Systemv IpAddressList()
		{
			return b(IpAddressListOffset);
		}
	}
}
