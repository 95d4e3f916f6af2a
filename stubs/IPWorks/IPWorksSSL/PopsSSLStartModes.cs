// Stand-in for nsoftware.IPWorksSSL.PopsSSLStartModes: at.cs chooses sslNone (plain POP3), the only mode of the Pops stand-in.
namespace nsoftware.IPWorksSSL
{
	public enum PopsSSLStartModes { sslNone }
}
