/*
 * Holds an attachment's file name, path, content type, id, description, encoding and
 * FileAttachment object, each in a private field.
 */
using nsoftware.IPWorksSSL;

namespace ApimailCore
{
	internal class AttachmentRecord
	{
		private string fileName;

		private string filePath;

		private string contentType;

		private string contentId;

		private string description;

		private string encoding;

		private FileAttachment attachment;

		public int GetCount()
		{
			return 0;
		}
	}
}
