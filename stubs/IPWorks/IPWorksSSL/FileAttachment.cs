// Stand-in for nsoftware.IPWorksSSL.FileAttachment: AttachmentRecord.cs only holds a field of this type, no member is read.
namespace nsoftware.IPWorksSSL
{
	public class FileAttachment { }
}
