/*
 * Reads one unicast-address node. It has the shared Length, Flags, Next and address-slot header,
 * then the origin values, the duplicate-address state, three lifetimes and the on-link prefix
 * length. AdapterAddresses.FirstUnicastAddress returns the first node, and Next passes the stored
 * pointer to g to reach the one after it.
 */
using nsoftware.Sys.Internal.Public;
using System.Net.NetworkInformation;
using System;
using System.Net;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class UnicastAddress : nsoftware1Systemba
	{
		internal static int LengthOffset = 0;
		internal static int FlagsOffset = (LengthOffset + 4);
		internal static int NextOffset = (FlagsOffset + 4);
		internal static int AddressOffset = (NextOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// After the PTR_SIZE + 4 address slot, every field is 4 bytes. With a PTR_SIZE of 8,
		/// PrefixOrigin is at 28, OnLinkPrefixLength at 52 and StructSize is 56.
		/// </summary>
		internal static int PrefixOriginOffset = (AddressOffset + StructBase.PTR_SIZE + 4);
		internal static int SuffixOriginOffset = (PrefixOriginOffset + 4);
		internal static int DadStateOffset = (SuffixOriginOffset + 4);
		internal static int ValidLifetimeOffset = (DadStateOffset + 4);
		internal static int PreferredLifetimeOffset = (ValidLifetimeOffset + 4);
		internal static int LeaseLifetimeOffset = (PreferredLifetimeOffset + 4);
		internal static int OnLinkPrefixLengthOffset = (LeaseLifetimeOffset + 4);
		internal static int StructSize = (OnLinkPrefixLengthOffset + 4);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal UnicastAddress(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal int Length()
		{
			return ReadInt32(LengthOffset);
		}

		internal int Flags()
		{
			return ReadInt32(FlagsOffset);
		}

		internal UnicastAddress Next()
		{
			return g(ReadIntPtr(NextOffset));
		}

		internal IPAddress Address()
		{
			return c(AddressOffset);
		}

		internal nsoftware1Systembb PrefixOrigin()
		{
			// The three enum accessors cast the raw value with no range check, so unknown values
			// pass through.
			return (nsoftware1Systembb)ReadInt32(PrefixOriginOffset);
		}

		internal nsoftware1Systemaz SuffixOrigin()
		{
			return (nsoftware1Systemaz)ReadInt32(SuffixOriginOffset);
		}

		internal nsoftware1Systemj DadState()
		{
			return (nsoftware1Systemj)ReadInt32(DadStateOffset);
		}

		internal ulong ValidLifetime()
		{
			// Each lifetime is read as a 4-byte value and widened to ulong; nothing here turns it
			// into a time span.
			return (ulong)ReadLong(ValidLifetimeOffset, 4);
		}

		internal ulong PreferredLifetime()
		{
			return (ulong)ReadLong(PreferredLifetimeOffset, 4);
		}

		internal ulong LeaseLifetime()
		{
			return (ulong)ReadLong(LeaseLifetimeOffset, 4);
		}

		internal uint OnLinkPrefixLength()
		{
			// Reads only the first byte of the 4-byte slot and returns it as uint, so the result
			// ranges from 0 to 255.
			return ReadByte(OnLinkPrefixLengthOffset);
		}
	}

}
