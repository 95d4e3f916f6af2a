/*
 * Reads one multicast-address node by offset. Its Length, Flags, Next and address-slot layout
 * matches the anycast and server records.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class MulticastAddress : nsoftware1Systemba
	{
		internal static int LengthOffset = 0;
		internal static int FlagsOffset = (LengthOffset + 4);
		internal static int NextOffset = (FlagsOffset + 4);
		internal static int AddressOffset = (NextOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// The address slot takes PTR_SIZE + 4 bytes, so with a PTR_SIZE of 8 the record is 28
		/// bytes.
		/// </summary>
		internal static int StructSize = (AddressOffset + StructBase.PTR_SIZE + 4);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal MulticastAddress(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal long Alignment()
		{
			// Alignment reads bytes 0 to 7 as a single long that covers both Length and Flags.
			return ReadLong(LengthOffset, 8);
		}

		internal int Length()
		{
			return ReadInt32(LengthOffset);
		}

		internal MulticastAddress Next()
		{
			// Passes the pointer stored at NextOffset to f to reach the following node.
			return f(ReadIntPtr(NextOffset));
		}

		internal IPAddress Address()
		{
			return c(AddressOffset);
		}
	}

}
