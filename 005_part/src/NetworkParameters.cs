using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class NetworkParameters
	{
		internal string hostName;
		internal string domainName;
		internal int nodeType;
		internal string dnsServer;
		/// <summary>
		/// Addresses joined by single spaces; empty when there is no list.
		/// </summary>
		internal string otherDNSServers;
		internal string scopeId;
		internal bool routingEnabled;
		internal bool proxyEnabled;
		internal bool dnsEnabled;
	}
}
