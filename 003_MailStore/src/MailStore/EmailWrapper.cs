using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MailStore
{
	public partial class EmailWrapper : IDisposable
	{
		/// <summary>
		/// Released with uh and then delete, and only when ownsNative is set. Every new and delete
		/// on it passes the same size, 12752.
		/// </summary>
		private unsafe Email* nativeEmail;

		private bool ownsNative;

		/// <summary>
		/// Builds a separate native Email from obj's through the two-argument ug. The new wrapper
		/// always owns its object, even when obj does not own its own.
		/// </summary>
		public unsafe EmailWrapper(EmailWrapper obj)
		{
			ownsNative = true;
			Email* allocated = (Email*)Module1.@new(12752u);
			bool constructed = false;
			Email* created;
			try
			{
				// If new returns null, nativeEmail stays null, and every later call passes null to
				// Module1.
				if (allocated != null)
				{
					created = Module1.ug(allocated, obj.nativeEmail);
					constructed = true;
				}
				else
				{
					created = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed is false only when ug throws. The raw block is then freed before the
				// exception leaves the constructor.
				if (!constructed)
				{
					Module1.delete(allocated, 12752u);
				}
			}
			nativeEmail = created;
		}

		public unsafe EmailWrapper(Email* nativeObject)
		{
			ownsNative = true;
			Email* allocated = (Email*)Module1.@new(12752u);
			bool constructed = false;
			Email* created;
			try
			{
				if (allocated != null)
				{
					created = Module1.ug(allocated, nativeObject);
					constructed = true;
				}
				else
				{
					created = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(allocated, 12752u);
				}
			}
			nativeEmail = created;
		}

		/// <summary>
		/// With initNative false the wrapper owns nothing. A pointer stored later with
		/// setNativeObject is not freed on Dispose.
		/// </summary>
		public unsafe EmailWrapper(bool initNative)
		{
			bool expected = true;
			if (initNative == expected)
			{
				Email* allocated = (Email*)Module1.@new(12752u);
				bool constructed = false;
				Email* created;
				try
				{
					if (allocated != null)
					{
						created = Module1.ug(allocated);
						constructed = true;
					}
					else
					{
						created = null;
						constructed = true;
					}
				}
				finally
				{
					if (!constructed)
					{
						Module1.delete(allocated, 12752u);
					}
				}
				nativeEmail = created;
				ownsNative = true;
			}
			else
			{
				ownsNative = false;
				nativeEmail = null;
			}
		}

		private unsafe void DisposeNative()
		{
			if (ownsNative)
			{
				Email* previous;
				Email* current = nativeEmail;
				if (current != null)
				{
					previous = current;
					Module1.uh(previous);
					Module1.delete(previous, 12752u);
				}
				// Clearing the field makes a second disposal do nothing.
				nativeEmail = null;
			}
		}

		/// <summary>
		/// Same teardown as DisposeNative. It is reached through Dispose(false).
		/// </summary>
		private unsafe void FinalizeNative()
		{
			if (ownsNative)
			{
				Email* previous;
				Email* current = nativeEmail;
				if (current != null)
				{
					previous = current;
					Module1.uh(previous);
					Module1.delete(previous, 12752u);
				}
				nativeEmail = null;
			}
		}

		public unsafe int setOutputCharset_UTF8()
		{
			return Module1.uo(nativeEmail, CryptoSupport.OutputCharsetOptions.Charset.UTF8);
		}

		/// <summary>
		/// Frees the current object whatever ownsNative says, then stores nativeObject. ownsNative
		/// is left as it was, so whether nativeObject is freed on Dispose depends on the
		/// constructor used.
		/// </summary>
		public unsafe int setNativeObject(Email* nativeObject)
		{
			Email* previous;
			Email* current = nativeEmail;
			if (current != null)
			{
				previous = current;
				Module1.uh(previous);
				Module1.delete(previous, 12752u);
			}
			nativeEmail = nativeObject;
			return 0;
		}

		public unsafe Email* getEmailPtr()
		{
			return nativeEmail;
		}

		public unsafe int compareTo(EmailWrapper other)
		{
			int result;
			// Only the first int of each native object is compared. The result is 0 when they are
			// equal and 1 otherwise, never negative. other must not be null.
			if (*(int*)nativeEmail != *(int*)other.nativeEmail)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		public unsafe int initFromEml(string fileName, int mode)
		{
			// The name goes through the system ANSI code page. The buffer is freed as soon as sx
			// returns, so sx must not keep the pointer.
			IntPtr buffer = Marshal.StringToHGlobalAnsi(fileName);
			int result = Module1.sx(nativeEmail, (sbyte*)buffer.ToPointer(), mode);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int initFromCryptEml(byte* data, int length)
		{
			return Module1.ui(nativeEmail, (sbyte*)data, length);
		}

		public unsafe int init()
		{
			return Module1.uj(nativeEmail);
		}

		public unsafe int destroy()
		{
			return Module1.sz(nativeEmail);
		}

		public unsafe int getTocSize(int param_tocVersion)
		{
			return Module1.uk(nativeEmail, param_tocVersion);
		}

		public unsafe int initFromToc(string tocEntry, string folder, string fileName, int param_tocVersion)
		{
			sbyte* fileNameText;
			IntPtr fileNameBuffer;
			sbyte* folderText;
			IntPtr folderBuffer;
			sbyte* tocEntryText;
			// All three buffers stay alive until un returns, then are freed.
			IntPtr tocEntryBuffer = Marshal.StringToHGlobalAnsi(tocEntry);
			tocEntryText = (sbyte*)tocEntryBuffer.ToPointer();
			folderBuffer = Marshal.StringToHGlobalAnsi(folder);
			folderText = (sbyte*)folderBuffer.ToPointer();
			fileNameBuffer = Marshal.StringToHGlobalAnsi(fileName);
			fileNameText = (sbyte*)fileNameBuffer.ToPointer();
			int result = Module1.un(nativeEmail, tocEntryText, folderText, fileNameText, param_tocVersion);
			Marshal.FreeHGlobal(tocEntryBuffer);
			Marshal.FreeHGlobal(folderBuffer);
			Marshal.FreeHGlobal(fileNameBuffer);
			return result;
		}

		public unsafe int setIDUnique(string uniqueID)
		{
			sbyte* text;
			// Each setter below passes a temporary ANSI copy that is freed right after the native
			// call. The native side must copy the text if it keeps it.
			IntPtr buffer = Marshal.StringToHGlobalAnsi(uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.wl(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setEmailFrom(string from)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(from);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vr(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setReplyTo(string replyTo)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(replyTo);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vs(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setEmailTo(string to)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(to);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vt(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setEmailCC(string cc)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(cc);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vu(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setEmailBCC(string bcc)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(bcc);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vv(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setSubject(string subject)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(subject);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vw(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setDateEmail(string date)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(date);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.vx(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setEtatSignatureDraravo(short state)
		{
			return Module1.tk(nativeEmail, state);
		}

		public unsafe int getEtatSignatureDraravo(short* state)
		{
			return Module1.vz(nativeEmail, state);
		}

		public unsafe int setMessageAccuse(string message)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(message);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.ta(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setMessageUniqueID(string uniqueID)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.wa(nativeEmail, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int getMessageAccuseLenght(int* length)
		{
			return Module1.uq(nativeEmail, length);
		}

		public unsafe int setEmailCryptUtils(CryptoSupport.CryptUtils* cryptUtils)
		{
			return Module1.uu(nativeEmail, cryptUtils);
		}

		public unsafe int setPosDebut(int position)
		{
			return Module1.ur(nativeEmail, position);
		}

		public unsafe int setPosFin(int position)
		{
			return Module1.us(nativeEmail, position);
		}

		public unsafe int removeMailPart(int index)
		{
			return Module1.tt(nativeEmail, index);
		}

		public unsafe int unload()
		{
			return Module1.uv(nativeEmail);
		}

		public unsafe int unloadAll()
		{
			return Module1.uw(nativeEmail);
		}

		public unsafe int getNumberOfPart(int* count)
		{
			return Module1.td(nativeEmail, count);
		}

		public unsafe int getEnteteHprim(short* hprim)
		{
			return Module1.ve(nativeEmail, hprim);
		}

		public unsafe int getTypeEmail(short* type)
		{
			return Module1.tb(nativeEmail, type);
		}

		public unsafe int setTypeEmail(short type)
		{
			return Module1.ua(nativeEmail, type);
		}

		public unsafe int getEmailStatus(int* status)
		{
			return Module1.vo(nativeEmail, status);
		}

		public unsafe int setEmailStatus(int status)
		{
			return Module1.vp(nativeEmail, status);
		}

		public unsafe int crypt(int param_cryptVersion)
		{
			return Module1.vq(nativeEmail, param_cryptVersion);
		}

		public unsafe int getNumberOfPj(int* count)
		{
			return Module1.wj(nativeEmail, count);
		}

		public unsafe int getMailSize(int* size)
		{
			return Module1.wb(nativeEmail, size);
		}

		public unsafe int generateEml()
		{
			return Module1.wk(nativeEmail);
		}

		public unsafe int getOtherHeaderLenght(int* length)
		{
			return Module1.tu(nativeEmail, length);
		}

		public unsafe int getEncodedContentLenght(int* length)
		{
			return Module1.tw(nativeEmail, length);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeNative();
			}
			else
			{
				FinalizeNative();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// The native object is already gone, so finalization is skipped.
			GC.SuppressFinalize(this);
		}
	}
}
