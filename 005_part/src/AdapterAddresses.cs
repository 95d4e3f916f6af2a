/*
 * Wraps the adapter-address records filled in by GetAdaptersAddresses and reads their fields at
 * fixed byte offsets. The parameterless constructor makes the native call into this object's
 * buffer. If the first call returns 111, it passes the reported size to l and tries once more. Any
 * other nonzero status throws CSystemException. Each accessor reads one field at its static
 * offset. Pointer fields go to the one-letter helpers, whose results come back as the typed
 * address, prefix or server records, and Next leads to the following adapter. Fields after
 * FirstPrefix are read only when the OS major version is above 5.
 */
using System;
using System.ComponentModel;
using System.Net;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class AdapterAddresses : nsoftware1Systemba
	{
		internal const int DhcpV6ClientDuidMaxLength = 130;
		/// <summary>
		/// Each offset is a running sum: it adds the width of the field before it, which is 4 for
		/// 32-bit values, 8 for 64-bit values and PTR_SIZE for pointers. With a PTR_SIZE of 8,
		/// IfIndex is at 4, Next at 8, AdapterName at 16 and FirstUnicast at 24.
		/// </summary>
		internal static int LengthOffset = 0;
		internal static int IfIndexOffset = (LengthOffset + 4);
		internal static int NextOffset = (IfIndexOffset + 4);
		internal static int AdapterNameOffset = (NextOffset + StructBase.PTR_SIZE);
		internal static int FirstUnicastOffset = (AdapterNameOffset + StructBase.PTR_SIZE);
		internal static int FirstAnycastOffset = (FirstUnicastOffset + StructBase.PTR_SIZE);
		internal static int FirstMulticastOffset = (FirstAnycastOffset + StructBase.PTR_SIZE);
		internal static int FirstDnsServerOffset = (FirstMulticastOffset + StructBase.PTR_SIZE);
		internal static int DnsSuffixOffset = (FirstDnsServerOffset + StructBase.PTR_SIZE);
		internal static int DescriptionOffset = (DnsSuffixOffset + StructBase.PTR_SIZE);
		internal static int FriendlyNameOffset = (DescriptionOffset + StructBase.PTR_SIZE);
		internal static int PhysicalAddressOffset = (FriendlyNameOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// PhysicalAddress is an 8-byte array held in the record itself, so this step is 8 rather
		/// than PTR_SIZE.
		/// </summary>
		internal static int PhysicalAddressLengthOffset = (PhysicalAddressOffset + 8);
		internal static int FlagsOffset = (PhysicalAddressLengthOffset + 4);
		internal static int MtuOffset = (FlagsOffset + 4);
		internal static int IfTypeOffset = (MtuOffset + 4);
		internal static int OperStatusOffset = (IfTypeOffset + 4);
		internal static int Ipv6IfIndexOffset = (OperStatusOffset + 4);
		internal static int ZoneIndicesOffset = (Ipv6IfIndexOffset + 4);
		/// <summary>
		/// ZoneIndices holds 16 four-byte values, hence the 64-byte step; ZoneIndices() reads the
		/// same 16 entries.
		/// </summary>
		internal static int FirstPrefixOffset = (ZoneIndicesOffset + 64);
		internal static int TransmitLinkSpeedOffset = (FirstPrefixOffset + StructBase.PTR_SIZE);
		internal static int ReceiveLinkSpeedOffset = (TransmitLinkSpeedOffset + 8);
		internal static int FirstWinsServerOffset = (ReceiveLinkSpeedOffset + 8);
		internal static int FirstGatewayOffset = (FirstWinsServerOffset + StructBase.PTR_SIZE);
		internal static int Ipv4MetricOffset = (FirstGatewayOffset + StructBase.PTR_SIZE);
		internal static int Ipv6MetricOffset = (Ipv4MetricOffset + 4);
		internal static int LuidOffset = (Ipv6MetricOffset + 4);
		internal static int Dhcpv4ServerOffset = (LuidOffset + 8);
		internal static int CompartmentIdOffset = (Dhcpv4ServerOffset + StructBase.PTR_SIZE + 4);
		internal static int NetworkGuidOffset = (CompartmentIdOffset + StructBase.PTR_SIZE);
		internal static int ConnectionTypeOffset = (NetworkGuidOffset + StructBase.PTR_SIZE);
		internal static int TunnelTypeOffset = (ConnectionTypeOffset + 4);
		internal static int PaddingOffset = (TunnelTypeOffset + StructBase.PTR_SIZE);
		internal static int Dhcpv6ServerOffset = (PaddingOffset + 4);
		internal static int Dhcpv6ClientDuidOffset = (Dhcpv6ServerOffset + StructBase.PTR_SIZE + 4);
		internal static int Dhcpv6ClientDuidLengthOffset = (Dhcpv6ClientDuidOffset + 130);
		internal static int Dhcpv6IaidOffset = (Dhcpv6ClientDuidLengthOffset + 4);
		internal static int FirstDnsSuffixOffset = (Dhcpv6IaidOffset + 4);
		/// <summary>
		/// StructSize is only the starting buffer size for the native call; when the data needs
		/// more, the constructor retries with the size the call reports.
		/// </summary>
		internal static int StructSize = (FirstDnsSuffixOffset + StructBase.PTR_SIZE);

		/// <summary>
		/// Set per instance from the running OS. When it is false, every accessor from
		/// TransmitLinkSpeed onward returns 0, null or the enum default without reading memory.
		/// </summary>
		private bool hasExtendedFields = Environment.OSVersion.Version.Major > 5;

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal AdapterAddresses()
		{
			uint size = (uint)StructSize;
			// size goes in as StructSize and comes back through ref; the family and flag arguments
			// are passed exactly as given here, on both calls.
			int result = (int)IpHelper.GetAdaptersAddresses(0u, 208u, IntPtr.Zero, ((StructBase)this).b, ref size);
			if (result == 111)
			{
				l((int)size);
				result = (int)IpHelper.GetAdaptersAddresses(0u, 208u, IntPtr.Zero, ((StructBase)this).b, ref size);
			}
			// A status that is still nonzero, including a second 111, becomes a CSystemException
			// carrying the raw code, so a constructed instance always holds a successful result.
			if (result != 0)
			{
				throw new CSystemException(result);
			}
		}

		/// <summary>
		/// Wraps the records at pointer without making any native call.
		/// </summary>
		internal AdapterAddresses(bool ownsMemory, IntPtr pointer) : base(false, pointer)
		{
		}

		internal int Length()
		{
			return ReadInt32(LengthOffset);
		}

		internal int IfIndex()
		{
			return ReadInt32(IfIndexOffset);
		}

		/// <summary>
		/// Returns the following adapter through i; GetAdapters walks this chain until it yields
		/// null.
		/// </summary>
		internal AdapterAddresses Next()
		{
			return i(ReadIntPtr(NextOffset));
		}

		/// <summary>
		/// AdapterName uses the narrow PCHAR reader, while DnsSuffix, Description and FriendlyName
		/// use the wide PWCHAR reader.
		/// </summary>
		internal string AdapterName()
		{
			return ReadPCHARString(AdapterNameOffset);
		}

		internal UnicastAddress FirstUnicastAddress()
		{
			return g(ReadIntPtr(FirstUnicastOffset));
		}

		internal AnycastAddress FirstAnycastAddress()
		{
			return a(ReadIntPtr(FirstAnycastOffset));
		}

		internal MulticastAddress FirstMulticastAddress()
		{
			return f(ReadIntPtr(FirstMulticastOffset));
		}

		internal AdapterServerAddress FirstDnsServerAddress()
		{
			return c(ReadIntPtr(FirstDnsServerOffset));
		}

		internal string DnsSuffix()
		{
			return ReadPWCHARString(DnsSuffixOffset);
		}

		internal string Description()
		{
			return ReadPWCHARString(DescriptionOffset);
		}

		internal string FriendlyName()
		{
			return ReadPWCHARString(FriendlyNameOffset);
		}

		/// <summary>
		/// Always returns all 8 bytes of the array; how many of them count is read separately by
		/// PhysicalAddressLength.
		/// </summary>
		internal byte[] PhysicalAddress()
		{
			return ReadBString(PhysicalAddressOffset, 8);
		}

		internal int PhysicalAddressLength()
		{
			return ReadInt32(PhysicalAddressLengthOffset);
		}

		internal int Flags()
		{
			return ReadInt32(FlagsOffset);
		}

		internal int Mtu()
		{
			return ReadInt32(MtuOffset);
		}

		internal int IfType()
		{
			return ReadInt32(IfTypeOffset);
		}

		internal nsoftware1Systemq OperStatus()
		{
			// Casting the raw 32-bit value to the enum does no range check, so unknown values pass
			// through unchanged.
			return (nsoftware1Systemq)ReadInt32(OperStatusOffset);
		}

		internal int Ipv6IfIndex()
		{
			return ReadInt32(Ipv6IfIndexOffset);
		}

		internal int[] ZoneIndices()
		{
			// Builds a fresh 16-element array on every call. Entry i comes from ZoneIndicesOffset
			// + 4*i, so entry 3 is at ZoneIndicesOffset + 12.
			int[] zoneIndices = new int[16];
			for (int i = 0; i < 16; i++)
			{
				zoneIndices[i] = ReadInt32(ZoneIndicesOffset + i * 4);
			}
			return zoneIndices;
		}

		internal AdapterPrefix FirstPrefix()
		{
			// Unlike the fields after it, FirstPrefix is read whatever hasExtendedFields says.
			return d(ReadIntPtr(FirstPrefixOffset));
		}

		internal long TransmitLinkSpeed()
		{
			// Reads 8 bytes as a long. On older systems it returns 0, which a caller cannot tell
			// apart from a real zero speed.
			if (hasExtendedFields)
			{
				return ReadLong(TransmitLinkSpeedOffset, 8);
			}
			return 0L;
		}

		internal long ReceiveLinkSpeed()
		{
			if (hasExtendedFields)
			{
				return ReadLong(ReceiveLinkSpeedOffset, 8);
			}
			return 0L;
		}

		internal AdapterServerAddress FirstWinsServerAddress()
		{
			// This accessor and FirstGatewayAddress both return null when hasExtendedFields is
			// false.
			if (hasExtendedFields)
			{
				return c(ReadIntPtr(FirstWinsServerOffset));
			}
			return null;
		}

		internal AdapterServerAddress FirstGatewayAddress()
		{
			if (hasExtendedFields)
			{
				return c(ReadIntPtr(FirstGatewayOffset));
			}
			return null;
		}

		internal int Ipv4Metric()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(Ipv4MetricOffset);
			}
			return 0;
		}

		internal int Ipv6Metric()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(Ipv6MetricOffset);
			}
			return 0;
		}

		internal int Luid()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(LuidOffset);
			}
			return 0;
		}

		internal IPAddress Dhcpv4Server()
		{
			if (hasExtendedFields)
			{
				// Passes the offset itself to c, not a pointer read from it, in the same way the
				// address records read their Address slot.
				return c(Dhcpv4ServerOffset);
			}
			return null;
		}

		internal int CompartmentId()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(CompartmentIdOffset);
			}
			return 0;
		}

		internal int NetworkGuid()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(NetworkGuidOffset);
			}
			return 0;
		}

		internal nsoftware1Systemal ConnectionType()
		{
			if (hasExtendedFields)
			{
				return (nsoftware1Systemal)ReadInt32(ConnectionTypeOffset);
			}
			// default(nsoftware1Systemal) is the enum's zero value.
			return default(nsoftware1Systemal);
		}

		internal int TunnelType()
		{
			if (hasExtendedFields)
			{
				return ReadInt32(TunnelTypeOffset);
			}
			return 0;
		}
	}

}
