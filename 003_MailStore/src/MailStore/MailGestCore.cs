using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MailStore
{
	// The mailbox behind the native MailGest: {workFolder}/{file}.toc (index, one line a mail) and {file}.mbx (the mails
	// at their positions), both encrypted with the user's password through RijndaelCipher when a key is set.
	internal class MailGestCore
	{
		const string Magic = "APIMAILTOC", Check = "TOC\n";
		internal const short TocVersion = 2;
		internal string WorkFolder = ".", NomBal = "", NomFichier, Key, BackupFolder, BackupExt;
		internal List<EmailCore> All = new List<EmailCore>(), Found = new List<EmailCore>(), View = new List<EmailCore>();
		internal bool UseFound, LogOn;
		internal int Cursor, Errno;
		internal short SortOrder, CryptVersion;
		internal IntPtr Crypt, GlobalMutex, LocalMutex;

		string Base => Path.Combine(WorkFolder, NomFichier ?? NomBal);
		internal string TocPath => Base + ".toc";
		internal string DataPath => Base + ".mbx";
		internal object Sync => LocalMutex != IntPtr.Zero || GlobalMutex != IntPtr.Zero ? System.Runtime.InteropServices.GCHandle.FromIntPtr(LocalMutex != IntPtr.Zero ? LocalMutex : GlobalMutex).Target : this;

		internal int Fail(int errno, string what)
		{
			Errno = errno;
			Log("erreur " + errno + " " + what);
			return -1;
		}

		internal void Log(string text)
		{
			if (LogOn) try { Directory.CreateDirectory(WorkFolder); File.AppendAllText(Base + ".log", DateTime.Now.ToString("s") + " " + text + "\n"); } catch (IOException) { }
		}

		unsafe byte[] Cipher(byte[] data, bool encrypt)
		{
			if (string.IsNullOrEmpty(Key)) return data;
			byte[] output = null;
			int length;
			CryptoSupport.RijndaelCipher cipher = new CryptoSupport.RijndaelCipher(Key);
			return (encrypt ? cipher.Encrypt(data, data.Length, ref output, &length) : cipher.Decrypt(data, data.Length, ref output, &length)) == 0 ? output : null;
		}

		internal int LoadToc()
		{
			lock (Sync)
			{
				All.Clear();
				Errno = 0;
				if (!File.Exists(TocPath)) return Refresh();
				byte[] file = File.ReadAllBytes(TocPath);
				int eol = Array.IndexOf(file, (byte)'\n');
				string[] head = Encoding.ASCII.GetString(file, 0, Math.Max(eol, 0)).Split('\t');
				if (eol < 0 || head[0] != Magic) return Fail(22, "toc");
				CryptVersion = short.Parse(head[2]);
				byte[] body = new byte[file.Length - eol - 1];
				Array.Copy(file, eol + 1, body, 0, body.Length);
				if (CryptVersion != 0 && string.IsNullOrEmpty(Key)) return Fail(13, "toc");
				body = CryptVersion != 0 ? Cipher(body, false) : body;
				string text = body == null ? "" : Encoding.UTF8.GetString(body);
				if (!text.StartsWith(Check)) return Fail(13, "mot de passe");
				foreach (string line in text.Substring(Check.Length).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					EmailCore mail = new EmailCore { Crypt = Crypt };
					if (mail.FromToc(line, WorkFolder, Path.GetFileName(DataPath), short.Parse(head[1])) == 0) All.Add(mail);
				}
				Log("chargement " + All.Count);
				return Refresh();
			}
		}

		internal int LoadContent(EmailCore mail)
		{
			if (mail.Loaded || mail.PosDebut < 0) return 0;
			lock (Sync)
			{
				try
				{
					byte[] data = new byte[mail.PosFin - mail.PosDebut];
					using (FileStream fs = File.OpenRead(mail.File != null ? Path.Combine(mail.Folder ?? WorkFolder, mail.File) : DataPath))
					{
						fs.Seek(mail.PosDebut, SeekOrigin.Begin);
						if (fs.Read(data, 0, data.Length) != data.Length) return Fail(5, "lecture");
					}
					data = CryptVersion != 0 ? Cipher(data, false) : data;
					if (data == null) return Fail(13, "mot de passe");
					mail.Load(data);
					return 0;
				}
				catch (IOException) { return Fail(2, DataPath); }
			}
		}

		// Writes the mails not yet in the data file (or, rewrite, all of them into a new one), then the TOC.
		internal int Save(bool rewrite)
		{
			lock (Sync)
			{
				try
				{
					Directory.CreateDirectory(WorkFolder);
					if (rewrite)
						foreach (EmailCore mail in All)
							if (LoadContent(mail) != 0) return -1;
					string data = rewrite ? DataPath + ".tmp" : DataPath;
					CryptVersion = (short)(string.IsNullOrEmpty(Key) ? 0 : 1);
					using (FileStream fs = new FileStream(data, rewrite ? FileMode.Create : FileMode.Append))
						foreach (EmailCore mail in All)
							if (rewrite || mail.PosDebut < 0)
							{
								if (mail.Eml == null) mail.Generate();
								byte[] bytes = Cipher(Encoding.UTF8.GetBytes(mail.Eml), true);
								mail.PosDebut = (int)fs.Position;
								fs.Write(bytes, 0, bytes.Length);
								mail.PosFin = (int)fs.Position;
								mail.Folder = WorkFolder;
								mail.File = Path.GetFileName(DataPath);
							}
					if (rewrite)
					{
						File.Delete(DataPath);
						File.Move(data, DataPath);
					}
					StringBuilder toc = new StringBuilder(Check);
					foreach (EmailCore mail in All) toc.Append(mail.Toc(TocVersion));
					byte[] body = Cipher(Encoding.UTF8.GetBytes(toc.ToString()), true);
					using (FileStream fs = new FileStream(TocPath, FileMode.Create))
					{
						byte[] head = Encoding.ASCII.GetBytes(Magic + "\t" + TocVersion + "\t" + CryptVersion + "\n");
						fs.Write(head, 0, head.Length);
						fs.Write(body, 0, body.Length);
					}
					if (BackupFolder != null)
					{
						Directory.CreateDirectory(BackupFolder);
						File.Copy(TocPath, Path.Combine(BackupFolder, Path.GetFileName(TocPath) + BackupExt), true);
						File.Copy(DataPath, Path.Combine(BackupFolder, Path.GetFileName(DataPath) + BackupExt), true);
					}
					Log((rewrite ? "compactage " : "sauvegarde ") + All.Count);
					return 0;
				}
				catch (IOException e) { return Fail(5, e.Message); }
				catch (UnauthorizedAccessException e) { return Fail(13, e.Message); }
			}
		}

		// New password: every mail read with the old key, then all written again with the new one.
		internal int Rekey(string key)
		{
			foreach (EmailCore mail in All)
				if (LoadContent(mail) != 0) return -1;
			Key = key;
			return Save(true);
		}

		internal int Put(EmailCore mail, out int pos)
		{
			pos = -1;
			if (mail.IDUnique == "") mail.IDUnique = Guid.NewGuid().ToString("N");
			if (IndexOf(All, mail.IDUnique) >= 0) return Fail(17, mail.IDUnique);
			EmailCore copy = mail.Copy();
			copy.Crypt = Crypt;
			All.Add(copy);
			pos = All.Count - 1;
			Log("ajout " + mail.IDUnique);
			Refresh();
			return 0;
		}

		internal int Update(EmailCore mail, string uid)
		{
			int index = IndexOf(All, uid ?? mail.IDUnique);
			if (index < 0) return Fail(2, uid ?? mail.IDUnique);
			EmailCore copy = mail.Copy();
			All[index] = copy;
			Refresh();
			return 0;
		}

		internal int Remove(EmailCore mail)
		{
			if (mail == null || !All.Remove(mail)) return Fail(2, "suppression");
			Found.Remove(mail);
			Log("suppression " + mail.IDUnique);
			return Refresh();
		}

		internal static int IndexOf(List<EmailCore> list, string uid) => list.FindIndex(m => m.IDUnique == uid);

		internal EmailCore ByUid(string uid)
		{
			int index = IndexOf(All, uid);
			return index < 0 ? null : All[index];
		}

		internal EmailCore At(List<EmailCore> list, int index) => index >= 0 && index < list.Count ? list[index] : null;

		static DateTime When(EmailCore mail)
		{
			string date = Regex.Replace(Regex.Replace(mail.Date, "\\(.*?\\)|^\\s*[A-Za-z]{3},", ""), "([+-]\\d\\d)(\\d\\d)\\s*$", "$1:$2").Trim();
			DateTimeOffset when;
			return DateTimeOffset.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out when) ? when.UtcDateTime : DateTime.MinValue;
		}

		// Sort codes: 1 date, 2 sender, 3 subject, 4 recipient, 5 status; negative = descending; 0 = arrival order.
		internal int Refresh()
		{
			List<EmailCore> list = new List<EmailCore>(UseFound ? Found : All);
			int code = Math.Abs((int)SortOrder);
			if (code != 0)
			{
				Comparison<EmailCore> compare = code == 1 ? (a, b) => When(a).CompareTo(When(b))
					: code == 5 ? (a, b) => a.Status.CompareTo(b.Status)
					: (Comparison<EmailCore>)((a, b) => string.Compare(code == 2 ? a.From : code == 3 ? a.Subject : a.To, code == 2 ? b.From : code == 3 ? b.Subject : b.To, StringComparison.CurrentCultureIgnoreCase));
				List<EmailCore> order = All;
				list.Sort((a, b) => { int c = compare(a, b); return (SortOrder < 0 ? -c : c) != 0 ? (SortOrder < 0 ? -c : c) : order.IndexOf(a).CompareTo(order.IndexOf(b)); });
			}
			View = list;
			return 0;
		}

		static bool Has(string field, string text) => field != null && field.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;

		// Search in the TOC (headers) or in whole mails; the found mails make the "found" view.
		internal int Find(string text, bool inMail, out int count)
		{
			Found = All.FindAll(m => Has(m.From, text) || Has(m.To, text) || Has(m.CC, text) || Has(m.Subject, text) || Has(m.Date, text)
				|| (inMail && LoadContent(m) == 0 && m.Parts.Exists(p => !p.IsAttachment && Has(p.Text, text) || Has(p.FileName, text))));
			count = Found.Count;
			return Refresh();
		}
	}
}
