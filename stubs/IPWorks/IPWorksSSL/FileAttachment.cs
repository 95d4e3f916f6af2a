// Stand-in for nsoftware.IPWorksSSL.FileAttachment: cg.cs only holds a field of this type, no member is read.
namespace nsoftware.IPWorksSSL
{
	public class FileAttachment { }
}
