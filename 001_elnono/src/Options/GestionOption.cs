using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Options
{
	/// <summary>
	/// Gestion du fichier d'options : XML (XmlSerializer), chiffré avec le mot de passe de l'utilisateur
	/// (ApicCryptUtils.MyCryptManaged) quand le fichier l'est déjà ou après setNewCryptKey ; un nouveau fichier est en clair.
	/// </summary>
	public class GestionOption : IDisposable
	{
		// En-tête d'un fichier d'options chiffré, suivi du texte XML chiffré.
		private static readonly byte[] CryptedHeader = Encoding.ASCII.GetBytes("APIMAILV3-CRYPT\n");

		private ApicCryptUtils.MyCryptManaged crypto;
		private string fileName;
		private bool crypted;

		public ApiV3GlobalOptions GlobalOptions = new ApiV3GlobalOptions();
		public APImailOptionAPICRYPT2 OptionAPICRYPT2 = new APImailOptionAPICRYPT2();
		public ApiV3AnnuOptions ImportAnnuOptions = new ApiV3AnnuOptions();
		public ApiV3ParamApicrypt ParamApicrypt = new ApiV3ParamApicrypt();
		public List<ApiV3EmailParam> EmailAccounts = new List<ApiV3EmailParam>();
		public List<ApiV3ExportOptions> ExportOptions = new List<ApiV3ExportOptions>();

		public GestionOption()
		{
		}

		public GestionOption(ApicCryptUtils.MyCryptManaged crypto, string fileName)
		{
			this.crypto = crypto;
			this.fileName = fileName;
		}

		/// <summary>Paramètres de l'annuaire Draravo : les paramètres APICRYPT.</summary>
		[XmlIgnore]
		public ApiV3ParamApicrypt ParamDraravo
		{
			get { return ParamApicrypt; }
		}

		public static bool isCryptedFile(string fileName)
		{
			try
			{
				using (FileStream stream = File.OpenRead(fileName))
				{
					byte[] head = new byte[CryptedHeader.Length];
					return stream.Read(head, 0, head.Length) == head.Length && Encoding.ASCII.GetString(head) == Encoding.ASCII.GetString(CryptedHeader);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void setCryptKey(string password)
		{
			if (crypto == null)
				crypto = new ApicCryptUtils.MyCryptManaged();
			crypto.setPassword(password);
		}

		/// <summary>Nouveau mot de passe : le fichier sera chiffré avec lui (vide = fichier en clair).</summary>
		public void setNewCryptKey(string password)
		{
			crypted = !string.IsNullOrEmpty(password);
			if (crypted)
				setCryptKey(password);
		}

		/// <summary>0 = chargé (ou créé), -1 = mot de passe incorrect ou fichier illisible.</summary>
		public int load()
		{
			if (!File.Exists(fileName))
				return save();
			byte[] data = File.ReadAllBytes(fileName);
			crypted = isCryptedFile(fileName);
			if (crypted)
			{
				if (crypto == null)
					return -1;
				data = Decrypt(data, CryptedHeader.Length);
				if (data == null)
					return -1;
			}
			GestionOption read;
			try
			{
				using (MemoryStream stream = new MemoryStream(data))
					read = (GestionOption)new XmlSerializer(typeof(GestionOption)).Deserialize(stream);
			}
			catch (Exception)
			{
				return -1;
			}
			GlobalOptions = read.GlobalOptions;
			OptionAPICRYPT2 = read.OptionAPICRYPT2;
			ImportAnnuOptions = read.ImportAnnuOptions;
			ParamApicrypt = read.ParamApicrypt;
			EmailAccounts = read.EmailAccounts;
			ExportOptions = read.ExportOptions;
			return 0;
		}

		public int save()
		{
			byte[] data;
			using (MemoryStream stream = new MemoryStream())
			{
				new XmlSerializer(typeof(GestionOption)).Serialize(stream, this);
				data = stream.ToArray();
			}
			if (crypted && crypto != null)
			{
				byte[] sealedData = Encrypt(data);
				data = new byte[CryptedHeader.Length + sealedData.Length];
				CryptedHeader.CopyTo(data, 0);
				sealedData.CopyTo(data, CryptedHeader.Length);
			}
			try
			{
				string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
				Directory.CreateDirectory(folder);
				File.WriteAllBytes(fileName, data);
			}
			catch (Exception)
			{
				return -1;
			}
			return 0;
		}

		public ApiV3EmailParam getEmailAccount(int index)
		{
			return index >= 0 && index < EmailAccounts.Count ? EmailAccounts[index] : null;
		}

		public int addEmailAccount(ApiV3EmailParam account)
		{
			EmailAccounts.Add(account);
			return EmailAccounts.Count - 1;
		}

		public int replaceEmailAccount(int index, ApiV3EmailParam account)
		{
			if (index < 0 || index >= EmailAccounts.Count)
				return -1;
			EmailAccounts[index] = account;
			return 0;
		}

		/// <summary>Options d'exportation d'un type ("biologie", "pj"), créées au premier appel.</summary>
		public ApiV3ExportOptions getExportOptions(string type)
		{
			foreach (ApiV3ExportOptions export in ExportOptions)
			{
				if (export.Type == type)
					return export;
			}
			ApiV3ExportOptions created = new ApiV3ExportOptions();
			created.Type = type;
			ExportOptions.Add(created);
			return created;
		}

		private byte[] Encrypt(byte[] data)
		{
			return crypto.cryptBytes(data);
		}

		// null quand le mot de passe ne déchiffre pas le fichier
		private byte[] Decrypt(byte[] data, int offset)
		{
			byte[] input = new byte[data.Length - offset];
			Array.Copy(data, offset, input, 0, input.Length);
			byte[] plain;
			try
			{
				plain = crypto.decryptBytes(input);
			}
			catch (Exception)
			{
				return null;
			}
			return plain != null && Encoding.UTF8.GetString(plain).TrimStart('\uFEFF').StartsWith("<?xml") ? plain : null;
		}

		/// <summary>Clefs des messages : dossier des clefs APICRYPT, certificat (clef publique, sinon X509 de la carte) et clef privée S/MIME.</summary>
		public MailStore.EmailCryptUtilsWindowsWrapper getEmailCryptUtils()
		{
			MailStore.EmailCryptUtilsWindowsWrapper cryptUtils = new MailStore.EmailCryptUtilsWindowsWrapper();
			cryptUtils.setApicryptFolder(ParamApicrypt.KeyPath);
			cryptUtils.setPrivateKeyPasswd(GlobalOptions.PasswdPrivateKey);
			cryptUtils.setPkcs11(GlobalOptions.PublicKey.Length > 0 ? GlobalOptions.PublicKey : GlobalOptions.X509, GlobalOptions.PrivateKey);
			return cryptUtils;
		}

		public void Dispose()
		{
			crypto = null;
		}
	}
}
