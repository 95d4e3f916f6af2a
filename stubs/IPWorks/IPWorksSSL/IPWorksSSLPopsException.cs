// Stand-in for nsoftware.IPWorksSSL.IPWorksSSLPopsException: error of the Pops stand-in (101 not connected, 102 network, 118 server refusal).
using System;

namespace nsoftware.IPWorksSSL
{
	public class IPWorksSSLPopsException : Exception
	{
		public IPWorksSSLPopsException(int code, string message) : base(message) { Code = code; }

		public int Code { get; }
	}
}
