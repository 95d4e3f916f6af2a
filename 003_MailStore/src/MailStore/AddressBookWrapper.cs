using System;
using System.Text;

namespace MailStore
{
	// The address book (sqlite, {workFolder}/AddressBook.db) over the native AddressBook. Contacts put are kept by save().
	public class AddressBookWrapper : IDisposable
	{
		private unsafe AddressBook* nativeAddressBook;

		public unsafe AddressBookWrapper()
		{
			nativeAddressBook = (AddressBook*)Module1.calloc(Module1.AddressBookSize, 1u);
		}

		private unsafe byte* Book => (byte*)nativeAddressBook;

		public unsafe int setWorkFolder(string folder)
		{
			if (Book[56] != 0) Module1.CloseAddressBook(nativeAddressBook);
			Book[56] = Book[58] = 0;
			fixed (byte* text = Encoding.UTF8.GetBytes(folder + "\0")) *(sbyte**)(Book + 32) = Module1._strdup((sbyte*)text);
			return Module1.GetOpenStatus(nativeAddressBook);
		}

		private unsafe int Step(int statement, ContactWrapper contact, int fields)
		{
			if (Module1.GetOpenStatus(nativeAddressBook) != 0) return -1;
			SqliteStatement* query = Module1.Statement(nativeAddressBook, statement);
			for (int i = 0; i < fields; i++)
				Module1.sqlite3_bind_text(query, i + 1, (sbyte*)contact.getContactPtr() + Module1.ContactField[i], -1, -1);
			int result = Module1.sqlite3_step(query);
			if (result == 100) result = Module1.sqlite3_column_int(query, 0) > 0 ? 1 : 0;
			Module1.sqlite3_reset(query);
			return result;
		}

		public bool isInAdressBook(ContactWrapper contact) => Step(3, contact, 6) == 1;

		public unsafe int putContact(ContactWrapper contact)
		{
			string uid = "";
			if (contact.getUID(ref uid) == 0 && uid == "") contact.setUID(Guid.NewGuid().ToString("N"));
			if (Module1.GetOpenStatus(nativeAddressBook) != 0) return -1;
			if (Book[58] == 0 && Module1.Exec((SqliteConnection*)*(nint*)(Book + 64), "BEGIN") == 0) Book[58] = 1;
			return Step(0, contact, 7) == 101 ? 0 : -1;
		}

		public unsafe int save()
		{
			if (Book[58] == 0) return 0;
			Book[58] = 0;
			return Module1.Exec((SqliteConnection*)*(nint*)(Book + 64), "COMMIT");
		}

		public unsafe int removeContact(ContactWrapper contact) => Module1.RemoveByUniqueId(nativeAddressBook, (sbyte*)contact.getContactPtr() + Module1.ContactField[6]);

		public unsafe int useAllContactContext()
		{
			Book[57] = 0;
			return 0;
		}

		public unsafe int useFoundContactContext()
		{
			Book[57] = 1;
			return 0;
		}

		// Contacts whose name, first name, city, speciality or address hold the text: the found context.
		public unsafe int findContact(string text, int* count)
		{
			byte[] pattern = Encoding.UTF8.GetBytes("%" + text + "%\0");
			if (pattern.Length > 256 || Module1.GetOpenStatus(nativeAddressBook) != 0) return -1;
			for (int i = 0; i < pattern.Length; i++) Book[128 + i] = pattern[i];
			Book[57] = 1;
			return getNumberOfContact(count);
		}

		public unsafe int getNumberOfContact(int* count)
		{
			if (Module1.GetOpenStatus(nativeAddressBook) != 0) return -1;
			if (Book[57] == 0) return Module1.ReadCount(nativeAddressBook, (uint*)count);
			SqliteStatement* query = Module1.Statement(nativeAddressBook, 6);
			Module1.sqlite3_bind_text(query, 1, (sbyte*)(Book + 128), -1, -1);
			Module1.sqlite3_step(query);
			*count = Module1.sqlite3_column_int(query, 0);
			Module1.sqlite3_reset(query);
			return 0;
		}

		private unsafe ContactWrapper Wrap(SessionContext* entry) => entry == null ? null : new ContactWrapper(entry);

		public unsafe ContactWrapper getFirstContact()
		{
			SessionContext* entry = null;
			Module1.GetFirstEntry(nativeAddressBook, &entry);
			return Wrap(entry);
		}

		public unsafe ContactWrapper getNextContact()
		{
			SessionContext* entry = null;
			Module1.AppendEntry(nativeAddressBook, &entry);
			return Wrap(entry);
		}

		public unsafe ContactWrapper getContactAt(int index)
		{
			SessionContext* entry = null;
			if (Module1.GetOpenStatus(nativeAddressBook) == 0) Module1.jj(nativeAddressBook, (uint)index, &entry);
			return Wrap(entry);
		}

		public unsafe void Dispose()
		{
			if (nativeAddressBook != null)
			{
				Module1.CloseAddressBook(nativeAddressBook);
				Module1.free(nativeAddressBook);
				nativeAddressBook = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
