using System;
using System.Text;

namespace MailStore
{
	// One contact of the address book over its native record (fields cut to their size: nom 63, spe 32 bytes ...).
	public class ContactWrapper : IDisposable
	{
		private unsafe SessionContext* nativeContact;

		public unsafe ContactWrapper()
		{
			nativeContact = Module1.InitializeSession((SessionContext*)Module1.@new(Module1.ContactSize));
		}

		internal unsafe ContactWrapper(SessionContext* nativeObject)
		{
			nativeContact = nativeObject;
		}

		internal unsafe SessionContext* getContactPtr() => nativeContact;

		private unsafe int Set(int field, string value)
		{
			fixed (byte* text = Encoding.UTF8.GetBytes((value ?? "") + "\0")) Module1.SetField((byte*)nativeContact, field, text);
			return 0;
		}

		private unsafe string Get(int field) => Module1.S8((sbyte*)nativeContact + Module1.ContactField[field]);

		public int setNom(string nom) => Set(0, nom);
		public int setPrenom(string prenom) => Set(1, prenom);
		public int setCp(string cp) => Set(2, cp);
		public int setVille(string ville) => Set(3, ville);
		public int setSpe(string spe) => Set(4, spe);
		public int setEmail(string email) => Set(5, email);
		public int setUID(string uid) => Set(6, uid);
		public int getNom(ref string nom) { nom = Get(0); return 0; }
		public int getPrenom(ref string prenom) { prenom = Get(1); return 0; }
		public int getCp(ref string cp) { cp = Get(2); return 0; }
		public int getVille(ref string ville) { ville = Get(3); return 0; }
		public int getSpe(ref string spe) { spe = Get(4); return 0; }
		public int getEmail(ref string email) { email = Get(5); return 0; }
		public int getUID(ref string uid) { uid = Get(6); return 0; }

		public unsafe void Dispose()
		{
			if (nativeContact != null)
			{
				Module1.ReleaseSession(nativeContact);
				Module1.delete(nativeContact, Module1.ContactSize);
				nativeContact = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
