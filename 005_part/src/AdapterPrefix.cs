/*
 * Reads one node of an adapter's prefix list: a Length and Flags header, a Next pointer, an
 * address slot and PrefixLength.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class AdapterPrefix : nsoftware1Systemba
	{
		internal static int LengthOffset = 0;
		internal static int FlagsOffset = (LengthOffset + 4);
		internal static int NextOffset = (FlagsOffset + 4);
		internal static int AddressOffset = (NextOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// The address slot is PTR_SIZE + 4 bytes wide. With a PTR_SIZE of 8, PrefixLength
		/// therefore starts 12 bytes past AddressOffset.
		/// </summary>
		internal static int PrefixLengthOffset = (AddressOffset + StructBase.PTR_SIZE + 4);
		internal static int StructSize = (PrefixLengthOffset + 4);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal AdapterPrefix(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal long Alignment()
		{
			// Reads the first 8 bytes as one long, covering the same bytes that Length and Flags
			// read as two 32-bit values.
			return ReadLong(LengthOffset, 8);
		}

		internal int Length()
		{
			return ReadInt32(LengthOffset);
		}

		internal AdapterPrefix Next()
		{
			return d(ReadIntPtr(NextOffset));
		}

		internal IPAddress Address()
		{
			// Passes the slot's offset to c rather than first reading a pointer from it.
			return c(AddressOffset);
		}

		internal int PrefixLength()
		{
			return ReadInt32(PrefixLengthOffset);
		}
	}

}
