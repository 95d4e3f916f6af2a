// Stand-in for nsoftware.IPWorksSSL.IPWorksSSLSmtpsException: error of the Smtps stand-in (the server's reply code, 101 no recipient, 102 network).
using System;

namespace nsoftware.IPWorksSSL
{
	public class IPWorksSSLSmtpsException : Exception
	{
		public IPWorksSSLSmtpsException(int code, string message) : base(message) { Code = code; }

		public int Code { get; }
	}
}
