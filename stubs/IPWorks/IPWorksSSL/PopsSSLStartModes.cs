// Stand-in for nsoftware.IPWorksSSL.PopsSSLStartModes: PopRetriever.Connection.cs chooses sslNone (plain POP3), the only mode of the Pops stand-in.
namespace nsoftware.IPWorksSSL
{
	public enum PopsSSLStartModes { sslNone }
}
