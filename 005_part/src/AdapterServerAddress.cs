/*
 * Reads one node of the server-address lists that AdapterAddresses uses for DNS, WINS and gateway
 * entries: a Length field, a reserved word, a Next pointer and an address slot.
 */
using System;
using System.Net;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class AdapterServerAddress : nsoftware1Systemba
	{
		internal static int LengthOffset = 0;
		internal static int ReservedOffset = (LengthOffset + 4);
		internal static int NextOffset = (ReservedOffset + 4);
		internal static int AddressOffset = (NextOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// With a PTR_SIZE of 8 the address starts at 16, and the PTR_SIZE + 4 slot makes
		/// StructSize 28.
		/// </summary>
		internal static int StructSize = (AddressOffset + StructBase.PTR_SIZE + 4);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal AdapterServerAddress(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal long Alignment()
		{
			return ReadLong(LengthOffset, 8);
		}

		internal int Length()
		{
			return ReadInt32(LengthOffset);
		}

		internal AdapterServerAddress Next()
		{
			// Next hands the pointer at NextOffset to c, the same helper AdapterAddresses uses to
			// start its server lists.
			return c(ReadIntPtr(NextOffset));
		}

		internal IPAddress Address()
		{
			return c(AddressOffset);
		}
	}

}
