using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MailStore
{
	// The mail behind the native Email: headers, parts, state, EML parse and generation, TOC entry, Apicrypt v1 through dllapi.
	internal class EmailCore
	{
		static int lastId;
		/// <summary>
		/// Unique within the process. Copy keeps the same Id because MemberwiseClone runs no field
		/// initializers.
		/// </summary>
		internal int Id = Interlocked.Increment(ref lastId);
		internal string From = "", ReplyTo = "", To = "", CC = "", BCC = "", Subject = "", Date = "", IDUnique = "", MessageUniqueID = "", MessageAccuse = "", OtherHeaders = "", Eml, Folder, File;
		internal List<MailPartCore> Parts = new List<MailPartCore>();
		internal short Type, EtatSignature, Hprim;
		internal int Status, PosDebut = -1, PosFin = -1, Size, NbPart, NbPj;
		internal bool Loaded = true, Utf8;
		internal IntPtr Crypt;

		internal EmailCore Copy()
		{
			EmailCore copy = (EmailCore)MemberwiseClone();
			// Parts are copied one by one so edits on the copy leave the original's parts alone.
			// Crypt and the strings are shared.
			copy.Parts = Parts.ConvertAll(p => p.Copy());
			return copy;
		}

		// Content changed: regenerated and written anew.
		internal void Touch()
		{
			// With Eml null and positions at -1, the mail is regenerated and written as new.
			// Unload also skips it from then on.
			Eml = null;
			PosDebut = PosFin = -1;
			Count();
		}

		void Count()
		{
			NbPart = Parts.Count;
			NbPj = Parts.FindAll(p => p.IsAttachment).Count;
			// Hprim is 1 when any non-attachment part contains "****LAB****".
			Hprim = (short)(Parts.Exists(p => !p.IsAttachment && p.Text.Contains("****LAB****")) ? 1 : 0);
		}

		internal int Parse(string eml)
		{
			string body;
			List<KeyValuePair<string, string>> headers = MailPartCore.Headers(eml, out body);
			StringBuilder other = new StringBuilder();
			foreach (KeyValuePair<string, string> h in headers)
				switch (h.Key.ToLowerInvariant())
				{
					case "from": From = h.Value; break;
					case "reply-to": ReplyTo = h.Value; break;
					case "to": To = h.Value; break;
					case "cc": CC = h.Value; break;
					case "bcc": BCC = h.Value; break;
					case "subject": Subject = h.Value; break;
					case "date": Date = h.Value; break;
					case "message-id": MessageUniqueID = h.Value; break;
					case "mime-version": break;
					default:
						// Content-* headers are left to MailPartCore.Parse, and MIME-Version is
						// dropped because Generate writes its own.
						if (!h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) other.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
						break;
				}
			OtherHeaders = other.ToString();
			Parts.Clear();
			MailPartCore.Parse(headers, body, Parts);
			Touch();
			// Set after Touch, which clears Eml.
			Eml = eml;
			Size = Encoding.UTF8.GetByteCount(eml);
			Loaded = true;
			// Regex.Escape makes boundary characters such as '+' or '.' match literally.
			string type = headers.Find(h => h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)).Value ?? "", boundary = Regex.Escape(MailPartCore.Param(type, "boundary") ?? "");
			MailPartCore signature = Parts.Find(p => p.ContentType.EndsWith("pkcs7-signature", StringComparison.OrdinalIgnoreCase));
			if (type.StartsWith("multipart/signed", StringComparison.OrdinalIgnoreCase) && signature != null)
			{
				// S/MIME signed in clear: the signature of the first part checked (EtatSignature 1: valid, 2: not)
				Match signed = Regex.Match(body, "--" + boundary + "\r?\n(.*?)\r?\n--" + boundary, RegexOptions.Singleline);
				// Lazy match takes the first part between boundaries. Line ends become CRLF before
				// the check.
				EtatSignature = Module1.PkcsCheckSignature(Encoding.UTF8.GetBytes(Regex.Replace(signed.Groups[1].Value, "\r?\n", "\r\n")), signature.Content);
			}
			// OpenSmime parses again, so nested S/MIME content is opened in turn.
			return Parts.Count == 1 && Parts[0].ContentType.EndsWith("pkcs7-mime", StringComparison.OrdinalIgnoreCase) ? OpenSmime(eml) : 0;
		}

		unsafe PkcsSession* Pkcs => Crypt == IntPtr.Zero ? null : (PkcsSession*)((CryptoSupport.CryptUtils*)Crypt)->Pkcs;

		// S/MIME mail: decrypted with the key of the mail session, its signature checked (EtatSignature 1: valid, 2: not);
		// the mail becomes its content under its own headers. Without the key it stays as received.
		unsafe int OpenSmime(string eml)
		{
			short state = EtatSignature;
			string content = Module1.PkcsOpenMessage(Pkcs, Parts[0].Content, ref state);
			if (content == null) return 0;
			EtatSignature = state;
			// The headers before the first blank line are kept without Content-* or MIME-Version
			// lines and their folded continuations, because the decrypted content brings its own.
			string head = Regex.Replace(eml.Substring(0, Regex.Match(eml, "\r?\n\r?\n").Index) + "\r\n", "^(Content-[\\w-]*|MIME-Version):[^\n]*\n([ \t][^\n]*\n)*", "", RegexOptions.Multiline | RegexOptions.IgnoreCase);
			return Parse(head + "MIME-Version: 1.0\r\n" + content);
		}

		// S/MIME (crypt 2: signed, 3: encrypted for To, CC and BCC) with the keys of the mail session: the MIME entity of the
		// mail becomes one application/pkcs7-mime part.
		unsafe int Smime(int version)
		{
			PkcsSession* pkcs = Pkcs;
			if (pkcs == null) return -1;
			Generate();
			// Generate always writes this line first. 19 is its length, so the entity starts right
			// after it.
			byte[] entity = Encoding.UTF8.GetBytes(Eml.Substring(Eml.IndexOf("MIME-Version: 1.0\r\n", StringComparison.Ordinal) + 19));
			sbyte* result = null;
			PkcsResult rc;
			fixed (byte* data = entity)
				rc = version == 2 ? Module1.PkcsTransform(pkcs, data, entity.Length, &result) : Module1.PkcsTransformForRecipients(pkcs, data, entity.Length, Module1.PkcsKeys(pkcs, To + "," + CC + "," + BCC), &result);
			if (rc.Code != 0) return rc.Code;
			Parts.Clear();
			Parts.Add(new MailPartCore { ContentType = "application/pkcs7-mime; smime-type=" + (version == 2 ? "signed-data" : "enveloped-data") + "; name=\"smime.p7m\"", Content = Convert.FromBase64String(Marshal.PtrToStringAnsi((IntPtr)result)) });
			Marshal.FreeHGlobal((IntPtr)result);
			Touch();
			// Headers are unchanged, and only the body becomes the single pkcs7 part.
			return Generate();
		}

		internal int Generate()
		{
			StringBuilder sb = new StringBuilder();
			// Filled only when empty and then kept, so regenerating reuses the same Date and
			// Message-ID. The date is RFC 1123 in UTC.
			if (Date == "") Date = DateTime.UtcNow.ToString("r");
			if (MessageUniqueID == "") MessageUniqueID = "<" + Guid.NewGuid().ToString("N") + "@apimail>";
			Head(sb, "From", From); Head(sb, "Reply-To", ReplyTo); Head(sb, "To", To); Head(sb, "Cc", CC);
			// BCC is kept in the TOC but never written as a header.
			Head(sb, "Subject", Subject); Head(sb, "Date", Date); Head(sb, "Message-ID", MessageUniqueID);
			sb.Append(MailPartCore.EncodeWords(OtherHeaders)).Append("MIME-Version: 1.0\r\n");
			if (Utf8)
				foreach (MailPartCore p in Parts.FindAll(p => !p.IsAttachment && p.Charset != null && p.Charset.ToLowerInvariant() != "utf-8"))
				{
					p.Content = Encoding.UTF8.GetBytes(p.Text);
					p.Charset = "utf-8";
				}
			// A mail without parts still gets one default body part.
			List<MailPartCore> parts = Parts.Count > 0 ? Parts : new List<MailPartCore> { new MailPartCore() };
			// One text part is written bare. Any attachment, or more parts, gives multipart/mixed
			// with a fresh boundary each time.
			if (parts.Count == 1 && !parts[0].IsAttachment)
				parts[0].Write(sb);
			else
			{
				string boundary = "=_Apimail_" + Guid.NewGuid().ToString("N");
				sb.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
				foreach (MailPartCore p in parts)
				{
					sb.Append("--").Append(boundary).Append("\r\n");
					p.Write(sb);
				}
				sb.Append("--").Append(boundary).Append("--\r\n");
			}
			Eml = sb.ToString();
			Size = Encoding.UTF8.GetByteCount(Eml);
			Count();
			return 0;
		}

		static void Head(StringBuilder sb, string name, string value)
		{
			if (!string.IsNullOrEmpty(value)) sb.Append(name).Append(": ").Append(MailPartCore.EncodeWords(value)).Append("\r\n");
		}

		// Body read back from the mailbox data file: headers of the TOC stay, positions stay.
		internal void Load(byte[] data)
		{
			// Parse resets the positions through Touch, so they are restored to keep pointing into
			// the data file.
			int debut = PosDebut, fin = PosFin;
			Parse(Encoding.UTF8.GetString(data));
			PosDebut = debut;
			PosFin = fin;
		}

		internal void Unload(bool all)
		{
			// A mail not yet written stays loaded, since its content could not be read back.
			if (PosDebut < 0) return;
			Parts.Clear();
			if (all) Eml = null;
			Loaded = false;
		}

		/// <summary>
		/// The backslash goes first so later escapes are not doubled. Tabs and line ends must not
		/// reach the TOC, which splits on them. "a&lt;tab&gt;b" becomes "a\tb".
		/// </summary>
		static string Esc(object value) => Convert.ToString(value).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		/// <summary>
		/// Any other escaped character stands for itself, so "\\" gives one backslash.
		/// </summary>
		static string Unesc(string value) => Regex.Replace(value, "\\\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);

		// One line of the mailbox TOC.
		internal string Toc(int version)
		{
			// Nineteen fields in this order, and FromToc reads the same indexes.
			object[] fields = { IDUnique, MessageUniqueID, From, ReplyTo, To, CC, BCC, Subject, Date, MessageAccuse, Type, Status, EtatSignature, Hprim, PosDebut, PosFin, Size, NbPart, NbPj };
			return string.Join("\t", Array.ConvertAll(fields, Esc)) + "\n";
		}

		internal int FromToc(string entry, string folder, string file, int version)
		{
			string[] f = Array.ConvertAll(entry.TrimEnd('\r', '\n').Split('\t'), Unesc);
			// Rejects before assigning anything. A bad number later throws after the string fields
			// are already set.
			if (f.Length < 19 || version < 1 || version > 2) return -1;
			IDUnique = f[0]; MessageUniqueID = f[1]; From = f[2]; ReplyTo = f[3]; To = f[4]; CC = f[5]; BCC = f[6]; Subject = f[7]; Date = f[8]; MessageAccuse = f[9];
			Type = short.Parse(f[10]); Status = int.Parse(f[11]); EtatSignature = short.Parse(f[12]); Hprim = short.Parse(f[13]);
			PosDebut = int.Parse(f[14]); PosFin = int.Parse(f[15]); Size = int.Parse(f[16]); NbPart = int.Parse(f[17]); NbPj = int.Parse(f[18]);
			// Only the TOC headers are present, and the body comes later through Load.
			Folder = folder; File = file; Parts.Clear(); Eml = null; Loaded = false;
			return 0;
		}

		// Key folder and user key: the CryptUtils set on the mail, else dllapi's defaults.
		unsafe void Keys(out string folder, out string user)
		{
			CryptoSupport.CryptUtils* utils = (CryptoSupport.CryptUtils*)Crypt;
			sbyte* buffer = stackalloc sbyte[1024];
			// A CryptUtils value is used only when its first byte is not 0.
			if (utils != null && utils->KeyFolder[0] != 0) folder = Marshal.PtrToStringAnsi((IntPtr)utils->KeyFolder);
			else { buffer[0] = 0; Module1.APICheminParDefaut(buffer); folder = Marshal.PtrToStringAnsi((IntPtr)buffer); }
			if (utils != null && utils->UserKey[0] != 0) user = Marshal.PtrToStringAnsi((IntPtr)utils->UserKey);
			else { buffer[0] = 0; IntPtr f = Marshal.StringToHGlobalAnsi(folder); Module1.APIClefParDefaut((sbyte*)f, buffer); Marshal.FreeHGlobal(f); user = Marshal.PtrToStringAnsi((IntPtr)buffer); }
		}

		// Apicrypt v1: the text through APICcrypterMem2, the attachments through APICrypterPieceJointe.
		internal unsafe int Encrypt(int version)
		{
			// 2 and 3 go to S/MIME, 1 goes to Apicrypt, and anything else returns -1.
			if (version == 2 || version == 3) return Smime(version);
			if (version != 1) return -1;
			string folder, user;
			Keys(out folder, out user);
			MailPartCore body = Parts.Find(p => !p.IsAttachment);
			// A mail holding only attachments first gets an empty text part to encrypt.
			if (body == null) Parts.Insert(0, body = new MailPartCore());
			// Null strings are passed as empty. All six are freed below on every path.
			IntPtr[] args = Array.ConvertAll(new[] { body.Text, user, folder, To, CC, BCC }, s => Marshal.StringToHGlobalAnsi(s ?? ""));
			sbyte* result = null;
			int rc = Module1.APICcrypterMem2((sbyte*)args[0], &result, (sbyte*)args[1], (sbyte*)args[2], (sbyte*)args[3], (sbyte*)args[4], (sbyte*)args[5]);
			if (rc == 0 && result != null)
			{
				body.Content = Encoding.UTF8.GetBytes(Marshal.PtrToStringAnsi((IntPtr)result));
				body.Charset = "utf-8";
				Module1.APICApicDisposePtr(result);
				foreach (MailPartCore part in Parts.FindAll(p => p.IsAttachment))
					if ((rc = PieceJointe(part, (src, dest) => Module1.APICrypterPieceJointe(src, dest, (sbyte*)args[1], (sbyte*)args[2], 0, 0), false)) != 0) break;
			}
			foreach (IntPtr a in args) Marshal.FreeHGlobal(a);
			Touch();
			return rc;
		}

		// Apicrypt v1 mail: parsed, then its text through APIDecrypterMem4 and its attachments through APIDecrypterPJ.
		internal unsafe int ParseCrypted(string text)
		{
			// Text that does not open with a "Name:" header is wrapped as text/plain. The class is
			// printable ASCII without ':'.
			Parse(Regex.IsMatch(text, "^[!-9;-~]+:") ? text : "Content-Type: text/plain\r\n\r\n" + text);
			string folder, user;
			Keys(out folder, out user);
			IntPtr keys = Marshal.StringToHGlobalAnsi(folder), id = Marshal.StringToHGlobalAnsi(MessageUniqueID);
			int decrypted = 0;
			foreach (MailPartCore part in Parts)
			{
				if (part.IsAttachment)
				{
					if (PieceJointe(part, (src, dest) => Module1.APIDecrypterPJ(src, dest, (sbyte*)keys, 0), true) == 0) decrypted++;
					continue;
				}
				IntPtr data = Marshal.StringToHGlobalAnsi(part.Text);
				sbyte* result = null;
				if (Module1.APIDecrypterMem4((sbyte*)data, &result, (sbyte*)keys, (sbyte*)id) == 0 && result != null)
				{
					part.Content = Encoding.UTF8.GetBytes(Marshal.PtrToStringAnsi((IntPtr)result));
					part.Charset = "utf-8";
					Module1.APICApicDisposePtr(result);
					decrypted++;
				}
				Marshal.FreeHGlobal(data);
			}
			Marshal.FreeHGlobal(keys);
			Marshal.FreeHGlobal(id);
			Touch();
			// Succeeds if at least one part decrypted. Parts that failed keep their content.
			return decrypted > 0 ? 0 : -1;
		}

		unsafe delegate int FileJob(sbyte* src, sbyte* dest);

		// An attachment through a dllapi file function: written to a temporary file, the result read back.
		static unsafe int PieceJointe(MailPartCore part, FileJob job, bool toFolder)
		{
			// Each call gets its own temporary folder, which is deleted with its contents before
			// returning.
			string dir = Path.Combine(Path.GetTempPath(), "apimail" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string src = Path.Combine(dir, "in"), dest = toFolder ? Path.Combine(dir, "out") : Path.Combine(dir, "out.bin");
			if (toFolder) Directory.CreateDirectory(dest);
			System.IO.File.WriteAllBytes(src, part.Content);
			// A folder destination is passed with a trailing separator.
			IntPtr s = Marshal.StringToHGlobalAnsi(src), d = Marshal.StringToHGlobalAnsi(toFolder ? dest + Path.DirectorySeparatorChar : dest);
			int rc = job((sbyte*)s, (sbyte*)d);
			Marshal.FreeHGlobal(s);
			Marshal.FreeHGlobal(d);
			string[] outs = toFolder ? Directory.GetFiles(dest) : new[] { dest };
			// A success is kept only when exactly one output file exists, otherwise it becomes -1.
			if (rc == 0 && outs.Length == 1 && System.IO.File.Exists(outs[0]))
				part.Content = System.IO.File.ReadAllBytes(outs[0]);
			else if (rc == 0) rc = -1;
			Directory.Delete(dir, true);
			return rc;
		}
	}
}
