/*
 * Declares IP Helper API imports and combines them with the struct wrappers into strings and
 * lists. Most methods follow one pattern: build a wrapper whose constructor makes the native call,
 * walk its linked records, then turn the addresses into text or list items. A nonzero native
 * status is raised as CSystemException. A missing adapter or an unresolvable host raises a plain
 * Exception.
 */
using System;
using System.Collections;
using nsoftware.Sys.Internal.Public;
using System.Runtime.InteropServices;
using System.Net;
using System.Text;
using System.Net.NetworkInformation;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class IpHelper
	{

		/// <summary>
		/// These imports return a status code; the callers here treat zero as success and wrap any
		/// other value in CSystemException.
		/// </summary>
		[DllImport("IPHlpAPI.dll", EntryPoint = "GetNetworkParams", CharSet = CharSet.Auto)]
		internal static extern int GetNetworkParams(IntPtr buffer, ref int size);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Auto)]
		internal static extern int GetAdaptersInfo(IntPtr buffer, ref int size);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetAdaptersAddresses", CharSet = CharSet.Auto)]
		internal static extern uint GetAdaptersAddresses(uint family, uint flags, IntPtr reserved, IntPtr buffer, ref uint size);

		[DllImport("IPHlpAPI.dll", EntryPoint = "ConvertLengthToIpv4Mask", CharSet = CharSet.Auto)]
		internal static extern uint ConvertLengthToIpv4Mask(uint maskLength, ref int mask);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetAdapterIndex", CharSet = CharSet.Auto)]
		internal static extern int GetAdapterIndex(string adapterName, ref long index);

		[DllImport("IPHlpAPI.dll", EntryPoint = "IpReleaseAddress", CharSet = CharSet.Auto)]
		internal static extern int IpReleaseAddress(IntPtr adapterInfo);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetPerAdapterInfo", CharSet = CharSet.Auto)]
		internal static extern int GetPerAdapterInfo(int index, IntPtr buffer, ref int size);

		[DllImport("IPHlpAPI.dll", EntryPoint = "IpRenewAddress", CharSet = CharSet.Auto)]
		internal static extern int IpRenewAddress(IntPtr adapterInfo);

		[DllImport("IPHlpAPI.dll", EntryPoint = "SendARP", CharSet = CharSet.Auto)]
		internal static extern int SendARP(int destination, int source, ref long macAddress, ref int length);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetInterfaceInfo", CharSet = CharSet.Auto)]
		internal static extern int GetInterfaceInfo(IntPtr buffer, ref int size);

		[DllImport("IPHlpAPI.dll", EntryPoint = "GetNumberOfInterfaces", CharSet = CharSet.Auto)]
		internal static extern int GetNumberOfInterfaces(ref int count);

		/// <summary>
		/// Uppercases both names so the match ignores case, and acts only on the first matching
		/// adapter before returning; adapterName must not be null.
		/// </summary>
		internal static void ReleaseOrRenewAddress(string adapterName, bool release)
		{
			InterfaceInfo interfaceInfo = new InterfaceInfo();
			adapterName = adapterName.ToUpper();
			for (int i = 0; i < interfaceInfo.Count(); i++)
			{
				if (interfaceInfo.Adapters()[i].Name().ToUpper().IndexOf(adapterName) > 0)
				{
					int num = 0;
					// The matched AdapterIndexMap is passed after conversion to IntPtr through
					// StructBase; release selects IpReleaseAddress, otherwise IpRenewAddress runs.
					num = (release ? IpReleaseAddress((IntPtr)(StructBase)interfaceInfo.Adapters()[i]) : IpRenewAddress((IntPtr)(StructBase)interfaceInfo.Adapters()[i]));
					if (num != 0)
					{
						throw new CSystemException(num);
					}
					return;
				}
			}
			// Reached only when no adapter matched, including when Count is zero.
			throw new Exception("Could not find an adapter matching the given name.");
		}

		internal static string GetMacAddress(string remoteHost, string sourceAddress)
		{
			IPHostEntry hostEntry = Dns.Resolve(remoteHost);
			if (hostEntry.AddressList.Length == 0)
			{
				throw new Exception("Cannot resolve remote host.");
			}
			// Only the first resolved address is used; its long Address value is cast to int for
			// the native call.
			int destination = (int)hostEntry.AddressList[0].Address;
			int source = 0;
			// An empty sourceAddress leaves source at 0; a non-empty one goes through
			// IPAddress.Parse, which throws on text it cannot parse.
			if (sourceAddress.Length > 0)
			{
				source = (int)IPAddress.Parse(sourceAddress).Address;
			}
			long macAddress = 0L;
			// length goes in as 6 and SendARP may rewrite it; both loops below use whatever length
			// comes back.
			int length = 6;
			int num = SendARP(destination, source, ref macAddress, ref length);
			if (num != 0)
			{
				throw new CSystemException(num);
			}
			byte[] array = new byte[length];
			for (int i = 0; i < length; i++)
			{
				// Bytes are taken from the low end of the long first, so byte i is bits 8i to
				// 8i+7.
				array[i] = (byte)((macAddress >> 8 * i) & 0xFF);
			}
			StringBuilder stringBuilder = new StringBuilder();
			for (int j = 0; j < length; j++)
			{
				// Each byte becomes two uppercase hex digits, with a leading 0 added below 16 and
				// a dash between bytes. Bytes 0x0A and 0x1B give 0A-1B.
				stringBuilder.Append(string.Format("{0}{1}{2:X}", (j > 0) ? "-" : "", (array[j] < 16) ? "0" : "", array[j]));
			}
			return stringBuilder.ToString();
		}

		internal static string GetDnsServer()
		{
			// Prefers the current DNS server and falls back to the first entry of the server list;
			// returns null when both are null.
			NetworkInfo networkInfo = new NetworkInfo();
			if (networkInfo.CurrentDnsServer() != null)
			{
				return networkInfo.CurrentDnsServer().c().a();
			}
			if (networkInfo.DnsServerList() != null)
			{
				return networkInfo.DnsServerList().c().a();
			}
			return null;
		}

		internal static NetworkParameters GetNetworkParameters()
		{
			NetworkInfo networkInfo = new NetworkInfo();
			NetworkParameters networkParameters = new NetworkParameters();
			networkParameters.hostName = networkInfo.HostName();
			networkParameters.domainName = networkInfo.DomainName();
			networkParameters.nodeType = networkInfo.NodeType();
			// If a current server exists, it becomes dnsServer and the whole list is joined into
			// otherDNSServers. Otherwise the list's first entry becomes dnsServer and joining
			// starts from its a(), so that entry is not repeated.
			nsoftware1Systemv serverList = networkInfo.CurrentDnsServer();
			if (serverList != null)
			{
				networkParameters.dnsServer = serverList.c().a();
				serverList = networkInfo.DnsServerList();
			}
			else
			{
				serverList = networkInfo.DnsServerList();
				if (serverList != null)
				{
					networkParameters.dnsServer = serverList.c().a();
				}
				serverList = (serverList != null) ? serverList.a() : null;
			}
			networkParameters.otherDNSServers = JoinDnsServers(serverList);
			networkParameters.scopeId = networkInfo.ScopeId();
			networkParameters.routingEnabled = networkInfo.EnableRouting();
			networkParameters.proxyEnabled = networkInfo.EnableProxy();
			networkParameters.dnsEnabled = networkInfo.EnableDns();
			return networkParameters;
		}

		internal static void GetAdapters(IList adapters, bool useLegacyApi)
		{
			// Major versions up to 4, or useLegacyApi, select the nsoftware1Systeme chain walked
			// with q(); all other cases walk the AdapterAddresses chain with Next().
			if (Environment.OSVersion.Version.Major <= 4 || useLegacyApi)
			{
				nsoftware1Systeme adapterInfo = new nsoftware1Systeme();
				// Clearing happens only after the wrapper is built, so a constructor that throws
				// leaves the caller's list as it was.
				adapters.Clear();
				for (nsoftware1Systeme current = adapterInfo; current != null; current = current.q())
				{
					adapters.Add((object)nsoftware1Systema3.a((object)current));
				}
				return;
			}
			AdapterAddresses adapterAddresses = new AdapterAddresses();
			adapters.Clear();
			for (AdapterAddresses current = adapterAddresses; current != null; current = current.Next())
			{
				adapters.Add((object)nsoftware1Systema3.a((object)current));
			}
		}

		internal static string JoinDnsServers(nsoftware1Systemv serverList)
		{
			// This overload includes the first entry.
			return JoinDnsServers(serverList, true);
		}

		internal static string JoinDnsServers(nsoftware1Systemv serverList, bool includeFirst)
		{
			// A null list, or one whose b is IntPtr.Zero, yields an empty string, not null.
			if (serverList == null || ((StructBase)serverList).b == IntPtr.Zero)
			{
				return "";
			}
			StringBuilder stringBuilder = new StringBuilder();
			if (includeFirst && serverList.c() != null)
			{
				stringBuilder.Append(serverList.c().a());
			}
			// Steps through a() and stops at null, or when the next entry has the same b as the
			// current one. Entries whose c() is null are skipped, and spaces go only between
			// written addresses. For entries A, B and C with includeFirst false, the result is "B
			// C".
			while (serverList.a() != null && ((StructBase)serverList.a()).b != ((StructBase)serverList).b)
			{
				serverList = serverList.a();
				if (serverList.c() != null)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(" ");
					}
					stringBuilder.Append(serverList.c().a());
				}
			}
			return stringBuilder.ToString();
		}
	}
}
