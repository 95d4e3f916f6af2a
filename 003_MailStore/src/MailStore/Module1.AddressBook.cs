using System;
using System.Runtime.InteropServices;
using System.Text;

// The address book on sqlite: {workFolder}/AddressBook.db, table contact. Native layout of AddressBook (64-bit):
// 32 work folder, 40 data base path (malloc'd), 48 status, 52 cursor, 56 open, 57 found context, 64 connection,
// 72..120 seven statements (insert, count, entry at, same contact, delete, found entry at, found count), 128 search text.
// A contact record (SessionContext): nom 0, prenom 64, cp 128, ville 144, spe 208, email 241, uid 369.
internal partial class Module1
{
    internal const uint AddressBookSize = 400u, ContactSize = 1176u;
    /// <summary>
    /// These are the start offsets of the seven fields plus the end of uid. A field holds one byte
    /// less than its gap, for the NUL: nom 64 - 0 - 1 = 63 bytes, cp 144 - 128 - 1 = 15.
    /// </summary>
    internal static readonly int[] ContactField = { 0, 64, 128, 144, 208, 241, 369, 409 };
    const string Columns = "nom, prenom, cp, ville, spe, email, uid";
    const string Where = " WHERE nom LIKE ?1 OR prenom LIKE ?1 OR ville LIKE ?1 OR spe LIKE ?1 OR email LIKE ?1";
    /// <summary>
    /// The order gives the statement index used by Statement and jj. The selected columns follow
    /// ContactField, so column i fills field i. The same-contact count uses the insert's parameter
    /// numbers (?1 nom, ?2 prenom, ?6 email).
    /// </summary>
    static readonly string[] Sql =
    {
        "INSERT OR REPLACE INTO contact(" + Columns + ") VALUES(?1, ?2, ?3, ?4, ?5, ?6, ?7)",
        "SELECT count(*) FROM contact",
        "SELECT " + Columns + " FROM contact ORDER BY nom, prenom LIMIT 1 OFFSET ?1",
        "SELECT count(*) FROM contact WHERE nom = ?1 COLLATE NOCASE AND prenom = ?2 COLLATE NOCASE AND email = ?6 COLLATE NOCASE",
        "DELETE FROM contact WHERE uid = ?1",
        "SELECT " + Columns + " FROM contact" + Where + " ORDER BY nom, prenom LIMIT 1 OFFSET ?2",
        "SELECT count(*) FROM contact" + Where,
    };

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_bind_text(SqliteStatement* p0, int p1, sbyte* p2, int p3, nint p4);

    internal static unsafe SqliteStatement* Statement(AddressBook* book, int index) => (SqliteStatement*)*(nint*)((byte*)book + 72 + 8 * index);

    internal static unsafe int Exec(SqliteConnection* db, string sql)
    {
        SqliteStatement* statement;
        IntPtr text = Marshal.StringToHGlobalAnsi(sql);
        int rc = sqlite3_prepare_v2(db, (sbyte*)text, -1, &statement, null);
        Marshal.FreeHGlobal(text);
        if (rc != 0) return rc;
        rc = sqlite3_step(statement);
        sqlite3_finalize(statement);
        // 100 and 101 are SQLITE_ROW and SQLITE_DONE, so a statement that reached a row or its end
        // counts as success.
        return rc == 100 || rc == 101 ? 0 : rc;
    }

    // Opens the data base of the book's work folder and prepares its statements.
    internal static unsafe int jp(AddressBook* book)
    {
        byte* owner = (byte*)book;
        string folder = S(*(sbyte**)(owner + 32)) ?? ".";
        FreeField(owner, 40);
        IntPtr path = Marshal.StringToHGlobalAnsi(System.IO.Path.Combine(folder, "AddressBook.db"));
        *(sbyte**)(owner + 40) = _strdup((sbyte*)path);
        Marshal.FreeHGlobal(path);
        // sqlite creates the file (flags 6: read-write and create) but not the folder. The
        // connection is stored even when opening fails.
        System.IO.Directory.CreateDirectory(folder);
        SqliteConnection* db;
        int rc = sqlite3_open_v2(*(sbyte**)(owner + 40), &db, 6, null);
        *(nint*)(owner + 64) = (nint)db;
        if (rc == 0)
            rc = Exec(db, "CREATE TABLE IF NOT EXISTS contact(uid TEXT PRIMARY KEY, nom TEXT, prenom TEXT, cp TEXT, ville TEXT, spe TEXT, email TEXT)");
        // Statement i goes to offset 72 + 8 * i. Preparing stops at the first failure, whose code
        // becomes the status.
        for (int i = 0; i < Sql.Length && rc == 0; i++)
        {
            IntPtr text = Marshal.StringToHGlobalAnsi(Sql[i]);
            rc = sqlite3_prepare_v2(db, (sbyte*)text, -1, (SqliteStatement**)(owner + 72 + 8 * i), null);
            Marshal.FreeHGlobal(text);
        }
        *(short*)(owner + 48) = (short)rc;
        *(owner + 56) = (byte)(rc == 0 ? 1 : 0);
        return rc;
    }

    // The contact at a position of the current context (all contacts, or those found), in a new record; null past the end.
    internal static unsafe int jj(AddressBook* book, uint position, SessionContext** entry)
    {
        bool found = *((byte*)book + 57) != 0;
        SqliteStatement* select = Statement(book, found ? 5 : 2);
        // Length -1 reads the search text to its NUL, and the last -1 (SQLITE_TRANSIENT) makes
        // sqlite copy it.
        if (found) sqlite3_bind_text(select, 1, (sbyte*)((byte*)book + 128), -1, -1);
        sqlite3_bind_int(select, found ? 2 : 1, (int)position);
        *entry = null;
        if (sqlite3_step(select) == 100)
        {
            *entry = InitializeSession((SessionContext*)@new(ContactSize));
            for (int i = 0; i < 7; i++)
                SetField((byte*)*entry, i, sqlite3_column_text(select, i));
        }
        // Reset lets the statement run again on the next call.
        sqlite3_reset(select);
        return *entry == null ? -1 : 0;
    }

    internal static unsafe void SetField(byte* record, int field, byte* utf8)
    {
        int size = ContactField[field + 1] - ContactField[field] - 1, n = 0;
        while (utf8 != null && utf8[n] != 0 && n < size) n++;
        while (n == size && n > 0 && (utf8[n] & 0xC0) == 0x80) size = --n;
        for (int i = 0; i < n; i++) record[ContactField[field] + i] = utf8[i];
        record[ContactField[field] + n] = 0;
    }

    // A new contact record: every field empty.
    internal static unsafe void ks(SessionContext* session) => memset(session, 0, ContactSize);

    // Counts of a record: filled fields (1140) and their total length (1144).
    internal static unsafe void lb(SessionContext* session)
    {
        byte* record = (byte*)session;
        int filled = 0, length = 0;
        for (int i = 0; i < 7; i++)
        {
            int n = (int)strlen((sbyte*)(record + ContactField[i]));
            filled += n > 0 ? 1 : 0;
            length += n;
        }
        *(int*)(record + 1140) = filled;
        *(int*)(record + 1144) = length;
        *(record + 1169) = 1;
    }
}
