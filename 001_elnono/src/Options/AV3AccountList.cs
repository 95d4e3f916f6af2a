using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Options
{
	/// <summary>
	/// Liste des comptes (./listeComptes.txt) : une ligne par compte, nom et dossier séparés par le séparateur.
	/// </summary>
	public class AV3AccountList
	{
		public static string FileName = "./listeComptes.txt";
		private readonly string separator;
		private ArrayList listAccount = new ArrayList();

		public AV3AccountList(string separator)
		{
			this.separator = string.IsNullOrEmpty(separator) ? ";" : separator;
		}

		public ArrayList ListAccount
		{
			get { return listAccount; }
		}

		public int loadAccountList()
		{
			listAccount = new ArrayList();
			if (!File.Exists(FileName))
				return -1;
			foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
			{
				int pos = line.IndexOf(separator, StringComparison.Ordinal);
				if (pos <= 0)
					continue;
				AV3Account account = new AV3Account();
				account.AccountName = line.Substring(0, pos);
				account.AccountBaseFolder = line.Substring(pos + separator.Length);
				listAccount.Add(account);
			}
			return 0;
		}

		public int saveAccountList()
		{
			StringBuilder text = new StringBuilder();
			foreach (AV3Account account in listAccount)
				text.Append(account.AccountName).Append(separator).Append(account.AccountBaseFolder).Append("\n");
			File.WriteAllText(FileName, text.ToString(), Encoding.UTF8);
			return 0;
		}

		public int addAccount(AV3Account account)
		{
			if (account.AccountName.Length == 0 || account.AccountName.Contains(separator))
				return -1;
			listAccount.Add(account);
			return 0;
		}

		public int deleteAccountAt(int index)
		{
			if (index < 0 || index >= listAccount.Count)
				return -1;
			listAccount.RemoveAt(index);
			return 0;
		}
	}
}
