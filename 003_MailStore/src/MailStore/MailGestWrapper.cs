/*
 * Wraps one natively allocated MailGest object and forwards managed calls to Module1 entry points,
 * passing the held pointer first and returning their int status as is. The constructor runs init,
 * which allocates and builds the object. destroy, Dispose and setNativeObject release it through
 * Module1.wn and Module1.delete and then null the field, so a later release finds nothing to free.
 * Strings cross as temporary unmanaged buffers: ANSI copies for IDs, keys and search text, and
 * UTF-8 copies in calloc memory for paths, each freed after the call. Native Email results come
 * back wrapped in a new EmailWrapper, or as null.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MailStore
{
	public class MailGestWrapper : IDisposable
	{
		/// <summary>
		/// The field is null before init, after an allocation that returned null, and after any
		/// release; every method hands it to Module1 without checking it.
		/// </summary>
		private unsafe MailGest* nativeMailGest;

		public MailGestWrapper()
		{
			init();
		}

		/// <summary>
		/// The 3068 value passed to Module1.@new in init is also passed to Module1.delete here, and
		/// the two must stay equal wherever the object is freed.
		/// </summary>
		private unsafe void DisposeNative()
		{
			MailGest* previous;
			MailGest* current = nativeMailGest;
			if (current != null)
			{
				previous = current;
				Module1.wn(previous);
				Module1.delete(previous, 3068u);
			}
			nativeMailGest = null;
		}

		/// <summary>
		/// Runs the same release sequence as DisposeNative and is the path Dispose(false) takes.
		/// </summary>
		private unsafe void FinalizeNative()
		{
			MailGest* previous;
			MailGest* current = nativeMailGest;
			if (current != null)
			{
				previous = current;
				Module1.wn(previous);
				Module1.delete(previous, 3068u);
			}
			nativeMailGest = null;
		}

		public unsafe int activeLog(sbyte param_in_activate)
		{
			return Module1.wp(nativeMailGest, param_in_activate);
		}

		/// <summary>
		/// Assigns nativeMailGest without releasing an earlier object, so it depends on the field
		/// being null, as it is when the constructor calls it. It returns 0 even when the
		/// allocation yields null, which leaves the field null.
		/// </summary>
		public unsafe int init()
		{
			MailGest* allocated = (MailGest*)Module1.@new(3068u);
			bool constructed = false;
			MailGest* created;
			try
			{
				if (allocated != null)
				{
					created = Module1.wm(allocated);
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
				// constructed stays false only if Module1.wm throws, and then this block frees the
				// raw allocation before the exception leaves init.
				if (!constructed)
				{
					Module1.delete(allocated, 3068u);
				}
			}
			nativeMailGest = created;
			return 0;
		}

		public unsafe int destroy()
		{
			// Module1.wo is called first, while the object still exists, and only then does the
			// release sequence run.
			Module1.wo(nativeMailGest);
			MailGest* current = nativeMailGest;
			if (current != null)
			{
				Module1.wn(current);
				Module1.delete(current, 3068u);
			}
			// Nulling the field turns a later Dispose into a no-op instead of a second delete.
			nativeMailGest = null;
			return 0;
		}

		/// <summary>
		/// The object parameter gives this overload the single-argument shape that
		/// WaitCallback-style delegates expect. The argument is ignored and the status from
		/// Module1.wq is dropped.
		/// </summary>
		public unsafe void saveAll(object state)
		{
			Module1.wq(nativeMailGest);
		}

		public unsafe int saveAll()
		{
			return Module1.wq(nativeMailGest);
		}

		public unsafe int save()
		{
			return Module1.wr(nativeMailGest);
		}

		public unsafe int getTocVersion(short* param_version, short* param_cryptVersion)
		{
			return Module1.xf(nativeMailGest, param_version, param_cryptVersion);
		}

		public unsafe int loadTocFile()
		{
			return Module1.ws(nativeMailGest);
		}

		/// <summary>
		/// Has the same single-object-argument shape as saveAll(object); the state is ignored and
		/// the load status is discarded.
		/// </summary>
		public unsafe void loadTocFileThr(object state)
		{
			Module1.ws(nativeMailGest);
		}

		public unsafe int loadMailFromTocAt(int mailIndex)
		{
			return Module1.ww(nativeMailGest, mailIndex);
		}

		public unsafe int putEmail(EmailWrapper mail, int* insertPos)
		{
			return Module1.wz(nativeMailGest, mail.getEmailPtr(), insertPos);
		}

		public unsafe int putEmail(EmailWrapper mail)
		{
			return Module1.wz(nativeMailGest, mail.getEmailPtr());
		}

		public unsafe int updateEmail(EmailWrapper mail, string uniqueID)
		{
			sbyte* text;
			// The ANSI copy lives only for this call, so any pointer to it kept after Module1.xa
			// returns would point at freed memory.
			IntPtr buffer = Marshal.StringToHGlobalAnsi(uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.xa(nativeMailGest, mail.getEmailPtr(), text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int updateEmail(EmailWrapper mail)
		{
			Email* email = mail.getEmailPtr();
			return Module1.xa(nativeMailGest, email);
		}

		public unsafe int setCryptKey(string key)
		{
			sbyte* end;
			sbyte* start;
			int length;
			// StringToHGlobalAnsi uses the system ANSI code page, so characters it cannot
			// represent are replaced, and the byte length can differ from key.Length.
			IntPtr buffer = Marshal.StringToHGlobalAnsi(key);
			start = (sbyte*)buffer.ToPointer();
			end = start;
			// Counts bytes up to the terminating zero to get the length; for example "key1" gives
			// 4. An empty string skips the loop and gives 0, and an embedded '\0' cuts the length
			// at that point.
			if (*start != 0)
			{
				do
				{
					end = (sbyte*)(end + 1);
				}
				while (*end != 0);
			}
			length = (int)(end - start);
			int result = Module1.wx(nativeMailGest, start, length);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setNewCryptKey(string newKey)
		{
			sbyte* end;
			sbyte* start;
			int length;
			// Uses the same byte-length scan as setCryptKey, with the result passed to Module1.wy.
			IntPtr buffer = Marshal.StringToHGlobalAnsi(newKey);
			start = (sbyte*)buffer.ToPointer();
			end = start;
			if (*start != 0)
			{
				do
				{
					end = (sbyte*)(end + 1);
				}
				while (*end != 0);
			}
			length = (int)(end - start);
			int result = Module1.wy(nativeMailGest, start, length);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int compact()
		{
			return Module1.xi(nativeMailGest);
		}

		/// <summary>
		/// A parameterless variant that drops the status returned by Module1.xi.
		/// </summary>
		public unsafe void compactThr()
		{
			Module1.xi(nativeMailGest);
		}

		public unsafe int getNumberOfMail(int* count)
		{
			return Module1.xj(nativeMailGest, count);
		}

		public unsafe int activeBackupFile(string param_folder, string param_ext)
		{
			sbyte* extText;
			IntPtr extBuffer;
			sbyte* folderText;
			IntPtr folderBuffer = Marshal.StringToHGlobalAnsi(param_folder);
			folderText = (sbyte*)folderBuffer.ToPointer();
			extBuffer = Marshal.StringToHGlobalAnsi(param_ext);
			extText = (sbyte*)extBuffer.ToPointer();
			// Both buffers must stay allocated until Module1.xt returns, and both are freed
			// afterwards.
			int result = Module1.xt(nativeMailGest, folderText, extText);
			Marshal.FreeHGlobal(folderBuffer);
			Marshal.FreeHGlobal(extBuffer);
			return result;
		}

		public unsafe int reInitEmailAt(int index)
		{
			return Module1.xk(nativeMailGest, index);
		}

		public unsafe int reInitEmailFromUniqueID(string param_uniqueID)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(param_uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.xl(nativeMailGest, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int removeEmail(string uniqueID)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.xm(nativeMailGest, text);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int removeEmail(int index)
		{
			// The cast keeps the bits, so -1 arrives as 4294967295; negative indexes are not
			// rejected here.
			return Module1.xm(nativeMailGest, (uint)index);
		}

		public unsafe int setEmailCryptUtils(CryptoSupport.CryptUtils* cryptUtils)
		{
			return Module1.xn(nativeMailGest, cryptUtils);
		}

		public unsafe int useAllEmailContext()
		{
			return Module1.xo(nativeMailGest);
		}

		public unsafe int useFoundEmailContext()
		{
			return Module1.xp(nativeMailGest);
		}

		public unsafe int setApiMutex(CryptoSupport.ApiMutex* global, CryptoSupport.ApiMutex* local)
		{
			return Module1.xq(nativeMailGest, global, local);
		}

		public unsafe int setCryptUtils(CryptoSupport.CryptUtilsHandle* cryptUtils)
		{
			return Module1.xg(nativeMailGest, cryptUtils);
		}

		public unsafe int setWorkFolder(string folder)
		{
			int index;
			byte[] utf8Bytes;
			sbyte* nativePath;
			System.Text.Encoding unicode;
			byte[] unicodeBytes;
			// Converts the path from UTF-16 to UTF-8 so non-ASCII folder names pass through. For
			// example, "Ré" is 4 UTF-16 bytes and 3 UTF-8 bytes, which leads to calloc(4, 1).
			System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
			unicode = System.Text.Encoding.Unicode;
			unicodeBytes = unicode.GetBytes(folder);
			utf8Bytes = System.Text.Encoding.Convert(unicode, utf8, unicodeBytes);
			// The one extra byte holds the terminating zero written after the copy loop; calloc
			// already zeroes it, and the explicit write keeps the terminator from depending on
			// that.
			nativePath = (sbyte*)Module1.calloc((uint)(utf8Bytes.Length + 1), 1u);
			index = 0;
			if (0 < utf8Bytes.Length)
			{
				do
				{
					*(sbyte*)(index + (nint)nativePath) = (sbyte)utf8Bytes[index];
					index = index + 1;
				}
				while (index < utf8Bytes.Length);
			}
			*(sbyte*)(utf8Bytes.Length + (nint)nativePath) = 0;
			int result = Module1.wv(nativeMailGest, nativePath);
			// Freed with Module1.free to match the Module1.calloc that allocated it, and only
			// after Module1.wv has returned.
			Module1.free(nativePath);
			return result;
		}

		public unsafe EmailWrapper getFirstEmail()
		{
			EmailWrapper wrapper;
			// The wrapper keeps no cursor, so any position that first, next and last depend on
			// lives behind nativeMailGest. A null native result is returned as null, not as an
			// empty wrapper.
			Email* found = Module1.yb(nativeMailGest);
			if (found == null)
			{
				return null;
			}
			// The EmailWrapper is constructed with true and then given the native pointer, and
			// every Email getter below follows the same pattern.
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getNextEmail()
		{
			EmailWrapper wrapper;
			Email* found = Module1.yc(nativeMailGest);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getLastEmail()
		{
			EmailWrapper wrapper;
			Email* found = Module1.yd(nativeMailGest);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getMailAt(int index, short loadContent)
		{
			EmailWrapper wrapper;
			Email* found = Module1.xu(nativeMailGest, index, loadContent);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getMailAt(int index)
		{
			EmailWrapper wrapper;
			Email* found = Module1.xu(nativeMailGest, index);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getMailFromUniqueID(string param_uniqueID, short loadContent)
		{
			EmailWrapper wrapper;
			Email* found;
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(param_uniqueID);
			text = (sbyte*)buffer.ToPointer();
			// The fourth argument is fixed at 0, while loadContent is passed through unchanged.
			found = Module1.xw(nativeMailGest, text, loadContent, 0);
			if (found == null)
			{
				// The buffer is freed on both return paths, each time after Module1.xw has used
				// it.
				Marshal.FreeHGlobal(buffer);
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			Marshal.FreeHGlobal(buffer);
			return wrapper;
		}

		public EmailWrapper getMailFromUniqueID(string param_uniqueID)
		{
			// Sets loadContent to 1 for callers that do not give it.
			return getMailFromUniqueID(param_uniqueID, 1);
		}

		public unsafe EmailWrapper getMailOriginAt(int index, short loadContent)
		{
			EmailWrapper wrapper;
			Email* found = Module1.xx(nativeMailGest, index, loadContent);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getMailOriginAt(int index)
		{
			EmailWrapper wrapper;
			Email* found = Module1.xx(nativeMailGest, index);
			if (found == null)
			{
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			return wrapper;
		}

		public unsafe EmailWrapper getMailOriginFromUniqueID(string param_uniqueID)
		{
			EmailWrapper wrapper;
			Email* found;
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(param_uniqueID);
			text = (sbyte*)buffer.ToPointer();
			found = Module1.xy(nativeMailGest, text);
			if (found == null)
			{
				Marshal.FreeHGlobal(buffer);
				return null;
			}
			wrapper = new EmailWrapper(true);
			wrapper.setNativeObject(found);
			Marshal.FreeHGlobal(buffer);
			return wrapper;
		}

		public unsafe int loadEmailContent(EmailWrapper mail)
		{
			return Module1.ya(nativeMailGest, mail.getEmailPtr());
		}

		public unsafe int getPosOf(EmailWrapper mail, int* position)
		{
			return Module1.xr(nativeMailGest, mail.getEmailPtr(), position);
		}

		public unsafe int getPosEmailWhereUniqueIDIs(string param_uniqueID, int* position)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(param_uniqueID);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.xs(nativeMailGest, text, position);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int setNomBal(string mailboxName)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(mailboxName);
			text = (sbyte*)buffer.ToPointer();
			// The status from Module1.wt is not passed on, so callers always get 0.
			Module1.wt(nativeMailGest, text);
			Marshal.FreeHGlobal(buffer);
			return 0;
		}

		/// <summary>
		/// Builds the UTF-8 path the same way setWorkFolder does, but returns 0 whatever Module1.wu
		/// reports.
		/// </summary>
		public unsafe int setNomFichier(string fileName)
		{
			int index;
			byte[] utf8Bytes;
			sbyte* nativePath;
			System.Text.Encoding unicode;
			byte[] unicodeBytes;
			System.Text.Encoding utf8;
			IntPtr ansiBuffer = Marshal.StringToHGlobalAnsi(fileName);
			utf8 = System.Text.Encoding.UTF8;
			unicode = System.Text.Encoding.Unicode;
			unicodeBytes = unicode.GetBytes(fileName);
			utf8Bytes = System.Text.Encoding.Convert(unicode, utf8, unicodeBytes);
			nativePath = (sbyte*)Module1.calloc((uint)(utf8Bytes.Length + 1), 1u);
			index = 0;
			if (0 < utf8Bytes.Length)
			{
				do
				{
					*(sbyte*)(index + (nint)nativePath) = (sbyte)utf8Bytes[index];
					index = index + 1;
				}
				while (index < utf8Bytes.Length);
			}
			*(sbyte*)(utf8Bytes.Length + (nint)nativePath) = 0;
			Module1.wu(nativeMailGest, nativePath);
			Marshal.FreeHGlobal(ansiBuffer);
			Module1.free(nativePath);
			return 0;
		}

		public unsafe int sortBy(short sortOrder)
		{
			return Module1.ye(nativeMailGest, sortOrder);
		}

		public unsafe int getSortOrder(short* sortOrder)
		{
			return Module1.yf(nativeMailGest, sortOrder);
		}

		public unsafe int findInToc(string searchText, int* position)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(searchText);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.yg(nativeMailGest, text, position);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int findInMail(string searchText, int* position)
		{
			sbyte* text;
			IntPtr buffer = Marshal.StringToHGlobalAnsi(searchText);
			text = (sbyte*)buffer.ToPointer();
			int result = Module1.yh(nativeMailGest, text, position);
			Marshal.FreeHGlobal(buffer);
			return result;
		}

		public unsafe int getLastErrno(int* errorNumber)
		{
			return Module1.yi(nativeMailGest, errorNumber);
		}

		/// <summary>
		/// Releases the object it currently holds before taking nativeObject, so the wrapper holds
		/// at most one native object at a time.
		/// </summary>
		private unsafe int setNativeObject(MailGest* nativeObject)
		{
			MailGest* current = nativeMailGest;
			if (current != null)
			{
				Module1.wn(current);
				Module1.delete(current, 3068u);
			}
			nativeMailGest = nativeObject;
			return 0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both branches run the same release sequence through different methods, so disposing
			// only decides which method runs.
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
			// SuppressFinalize follows because the native object has already been released and
			// nulled.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
