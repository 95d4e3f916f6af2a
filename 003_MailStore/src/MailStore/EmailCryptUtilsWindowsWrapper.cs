using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace MailStore
{
	// Crypt utilities of the mail session (native MailSession): the key list of the key folder; the keys given to a mail
	// (its CryptUtils): Apicrypt key folder and user key, S/MIME certificate and private key (PkcsSession).
	public class EmailCryptUtilsWindowsWrapper : IDisposable
	{
		private unsafe MailSession* nativeSession;
		private unsafe CryptoSupport.CryptUtils* cryptUtils;

		public unsafe EmailCryptUtilsWindowsWrapper()
		{
			nativeSession = (MailSession*)Module1.calloc(Module1.MailSessionSize, 1u);
			cryptUtils = CryptoSupport.CryptUtils.create("", "");
		}

		public unsafe int setApicryptFolder(string folder) => Module1.SetKeyFolder(nativeSession, folder);

		public unsafe int setApicryptUserKey(string key) => Module1.SetUserKey(nativeSession, key ?? "");

		public unsafe int setPrivateKeyPasswd(string password) => Module1.SetPrivateKeyPassword(nativeSession, password);

		// S/MIME: the user's certificate (base64 DER or PEM) and private key (PEM, with the password set before); the
		// correspondents' certificates are the *.pem, *.cer, *.crt files of the key folder.
		public unsafe int setPkcs11(string x509, string privateKey)
		{
			Module1.PkcsClose(*(PkcsSession**)((byte*)nativeSession + 8));
			PkcsSession* pkcs = string.IsNullOrEmpty(x509) ? null : Module1.PkcsOpen(x509, privateKey, Module1.S((sbyte*)nativeSession + 64), Module1.S(keyFolder()));
			return pkcs == null ? Module1.ClearPkcs11(nativeSession) - 1 : Module1.SetPkcs11(nativeSession, pkcs);
		}

		public unsafe int isCertificatValid(ref bool valid)
		{
			bool result = false;
			int rc = Module1.GetCertificateValid(nativeSession, &result);
			valid = result;
			return rc;
		}

		// The mail of the session, given the session's keys.
		public unsafe int setEmail(EmailWrapper email)
		{
			Module1.SetEmailRef(nativeSession, email.getEmailPtr());
			Module1.strncpy(cryptUtils->KeyFolder, (sbyte*)nativeSession + 128, 259u);
			Module1.strncpy(cryptUtils->UserKey, (sbyte*)nativeSession + 648, 63u);
			cryptUtils->Pkcs = *(IntPtr*)((byte*)nativeSession + 8);
			return email.setEmailCryptUtils(cryptUtils);
		}

		// The key folder: the one set, else dllapi's default, else My Documents.
		private unsafe sbyte* keyFolder()
		{
			sbyte* path = (sbyte*)nativeSession + 128;
			if (*path == 0 && (Module1.APICheminParDefaut(path) != 0 || *path == 0)) Module1.WriteKeyPathToDocuments(nativeSession, path);
			return path;
		}

		// Key names: files {keyFolder}/clefs/{name}.1yy. The user's own key (APIClefParDefaut) comes first.
		public unsafe int getApicryptKeyList(ref ArrayList keyList)
		{
			keyList = new ArrayList();
			sbyte* path = keyFolder();
			string folder = Path.Combine(Module1.S(path).TrimEnd('\\', '/'), "clefs");
			if (!Directory.Exists(folder)) return -1;
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				if (Regex.IsMatch(Path.GetExtension(file), "^\\.1\\d\\d$") && !keyList.Contains(Path.GetFileNameWithoutExtension(file)))
					keyList.Add(Path.GetFileNameWithoutExtension(file));
			sbyte* userKey = stackalloc sbyte[256];
			userKey[0] = 0;
			if (Module1.APIClefParDefaut(path, userKey) == 0 && keyList.Contains(Module1.S(userKey)))
			{
				keyList.Remove(Module1.S(userKey));
				keyList.Insert(0, Module1.S(userKey));
			}
			return 0;
		}

		public unsafe void Dispose()
		{
			if (nativeSession != null)
			{
				Module1.PkcsClose(*(PkcsSession**)((byte*)nativeSession + 8));
				Marshal.FreeHGlobal((IntPtr)cryptUtils);
				Module1.free(nativeSession);
				nativeSession = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
