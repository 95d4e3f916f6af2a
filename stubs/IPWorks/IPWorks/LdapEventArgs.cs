// Stand-ins for the event arguments of the IP*Works! Ldap component: test.cs only names them in handler signatures.
using System;

namespace nsoftware.IPWorks
{
	public class LdapResultEventArgs : EventArgs { }

	public class LdapConnectedEventArgs : EventArgs { }

	public class LdapDisconnectedEventArgs : EventArgs { }

	public class LdapSearchResultEventArgs : EventArgs { }

	public class LdapSearchCompleteEventArgs : EventArgs { }
}
