/*
 * Fills a buffer through GetNetworkParams and reads the host, domain, DNS server, node type, scope
 * and flag fields from it by offset. If the first call returns 111, the constructor passes the
 * reported size to l and retries once. It throws CSystemException for any status still nonzero.
 * IpHelper reads these accessors to build its DNS and parameter results.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class NetworkInfo : nsoftware1Systemba
	{
		internal static int HostNameOffset = 0;
		/// <summary>
		/// The host and domain name fields each span 128 + 4 = 132 bytes, so DomainName starts at
		/// 132 and CurrentDnsServer at 264.
		/// </summary>
		internal static int DomainNameOffset = (HostNameOffset + 128 + 4);
		internal static int CurrentDnsServerOffset = (DomainNameOffset + 128 + 4);
		internal static int DnsServerListOffset = (CurrentDnsServerOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// NodeType follows DnsServerList by nsoftware1Systemv.e bytes rather than PTR_SIZE, which
		/// matches DnsServerList() reading at the offset itself.
		/// </summary>
		internal static int NodeTypeOffset = (DnsServerListOffset + nsoftware1Systemv.e);
		internal static int ScopeIdOffset = (NodeTypeOffset + 4);
		internal static int EnableRoutingOffset = (ScopeIdOffset + 256 + 4);
		internal static int EnableProxyOffset = (EnableRoutingOffset + 4);
		internal static int EnableDnsOffset = (EnableProxyOffset + 4);
		internal static int StructSize = (EnableDnsOffset + 4);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal NetworkInfo()
		{
			int size = StructSize;
			int num = IpHelper.GetNetworkParams(((StructBase)this).b, ref size);
			if (num == 111)
			{
				l(size);
				num = IpHelper.GetNetworkParams(((StructBase)this).b, ref size);
			}
			if (num != 0)
			{
				throw new CSystemException(num);
			}
		}

		internal string HostName()
		{
			// The read is bounded by the distance to the next field, 132 bytes here; DomainName
			// and ScopeId use the same rule, with ScopeId getting 260 bytes.
			return ReadCString(HostNameOffset, DomainNameOffset - HostNameOffset);
		}

		internal string DomainName()
		{
			return ReadCString(DomainNameOffset, CurrentDnsServerOffset - DomainNameOffset);
		}

		internal nsoftware1Systemv CurrentDnsServer()
		{
			// CurrentDnsServer follows the pointer stored at its offset, while DnsServerList
			// passes the offset itself to b.
			return b(ReadIntPtr(CurrentDnsServerOffset));
		}

		internal nsoftware1Systemv DnsServerList()
		{
			return b(DnsServerListOffset);
		}

		internal int NodeType()
		{
			return ReadInt32(NodeTypeOffset);
		}

		internal string ScopeId()
		{
			return ReadCString(ScopeIdOffset, EnableRoutingOffset - ScopeIdOffset);
		}

		internal bool EnableRouting()
		{
			// Any nonzero 32-bit value counts as true, here and in the other two flags.
			return (ReadInt32(EnableRoutingOffset)) != 0;
		}

		internal bool EnableProxy()
		{
			return (ReadInt32(EnableProxyOffset)) != 0;
		}

		internal bool EnableDns()
		{
			return (ReadInt32(EnableDnsOffset)) != 0;
		}
	}

}
