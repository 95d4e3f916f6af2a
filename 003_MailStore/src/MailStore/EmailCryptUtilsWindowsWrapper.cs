using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace MailStore
{
	// Apicrypt utilities of the mail session (native MailSession): the key list of the key folder.
	public class EmailCryptUtilsWindowsWrapper : IDisposable
	{
		private unsafe MailSession* nativeSession;

		public unsafe EmailCryptUtilsWindowsWrapper()
		{
			nativeSession = (MailSession*)Module1.calloc(Module1.MailSessionSize, 1u);
		}

		public unsafe int setApicryptFolder(string folder) => Module1.SetKeyFolder(nativeSession, folder);

		// Key names: files {keyFolder}/clefs/{name}.1yy; the key folder is the one set, else dllapi's default, else
		// My Documents. The user's own key (APIClefParDefaut) comes first.
		public unsafe int getApicryptKeyList(ref ArrayList keyList)
		{
			keyList = new ArrayList();
			sbyte* path = (sbyte*)nativeSession + 128;
			if (*path == 0 && (Module1.APICheminParDefaut(path) != 0 || *path == 0)) Module1.WriteKeyPathToDocuments(nativeSession, path);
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
				Module1.free(nativeSession);
				nativeSession = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
