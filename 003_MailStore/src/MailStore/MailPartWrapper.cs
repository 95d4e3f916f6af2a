using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MailStore
{
	// One part of a mail (text or attachment) over the native MailPart.
	public class MailPartWrapper : IDisposable
	{
		/// <summary>
		/// Owned by this object from either constructor: Dispose releases its handle and frees its
		/// 128 bytes.
		/// </summary>
		private unsafe MailPart* nativeMailPart;

		private unsafe delegate int TextSetter(MailPart* part, sbyte* text);

		public unsafe MailPartWrapper()
		{
			nativeMailPart = Module1.sk((MailPart*)Module1.@new(128u));
		}

		internal unsafe MailPartWrapper(MailPart* nativeObject)
		{
			nativeMailPart = nativeObject;
		}

		public unsafe MailPart* getMailPartPtr()
		{
			return nativeMailPart;
		}

		private unsafe int Set(string value, TextSetter setter)
		{
			// The native setters read up to a NUL, so one is appended, and null becomes the empty
			// string. The buffer is pinned only during the call, and the setter copies it into a
			// string.
			byte[] buffer = Encoding.UTF8.GetBytes((value ?? "") + "\0");
			fixed (byte* data = buffer) return setter(nativeMailPart, (sbyte*)data);
		}

		public unsafe int init() => Module1.yy(nativeMailPart);
		public unsafe int setContentType(string contentType) => Set(contentType, Module1.so);
		public unsafe int setContentEncoding(string encoding) => Set(encoding, Module1.sp);
		public unsafe int setFileName(string fileName) => Set(fileName, Module1.st);
		public unsafe int setContentDisposition(string disposition) => Set(disposition, Module1.su);

		public unsafe int setDecodedContent(byte[] content, int length)
		{
			fixed (byte* data = content) return Module1.ss(nativeMailPart, data, length);
		}

		public unsafe int getFileName(ref string fileName) { fileName = Module1.P(nativeMailPart).FileName ?? ""; return 0; }
		public unsafe int getContentType(ref string contentType) { contentType = Module1.P(nativeMailPart).ContentType; return 0; }
		public unsafe int getContentDisposition(ref string disposition) { disposition = Module1.P(nativeMailPart).ContentDisposition ?? ""; return 0; }
		public unsafe int getDecodedContent(ref byte[] content) { content = (byte[])Module1.P(nativeMailPart).Content.Clone(); return 0; }

		// Text of a text part, decoded with its charset.
		public unsafe int getText(ref string text) { text = Module1.P(nativeMailPart).Text; return 0; }

		public unsafe void Dispose()
		{
			if (nativeMailPart != null)
			{
				// The handle sits inside the native block, so it is dropped before the block is
				// deleted. Nulling the pointer makes a second Dispose do nothing.
				Module1.sl(nativeMailPart);
				Module1.delete(nativeMailPart, 128u);
				nativeMailPart = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
