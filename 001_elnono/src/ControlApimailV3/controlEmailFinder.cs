using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;
using MailStore;

namespace ControlApimailV3
{
	/// <summary>
	/// Champ d'adresses (séparées par ';') qui complète depuis le carnet d'adresses et, si UseLdap, depuis l'annuaire LDAP.
	/// </summary>
	public class controlEmailFinder : UserControl
	{
		private TextBox textBoxEmail;
		private AddressBookWrapper addressBook;
		private string lastQuery = "";
		private string lastHead = "";

		public string LdapServer { get; set; } = "";
		public string BaseDn { get; set; } = "";
		public bool UseLdap { get; set; }

		public controlEmailFinder()
		{
			this.textBoxEmail = new TextBox();
			this.SuspendLayout();
			this.textBoxEmail.Dock = DockStyle.Fill;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.textBoxEmail.AutoCompleteSource = AutoCompleteSource.CustomSource;
			this.textBoxEmail.TextChanged += new EventHandler(this.textBoxEmail_TextChanged);
			this.Controls.Add(this.textBoxEmail);
			this.Name = "controlEmailFinder";
			this.Size = new Size(300, 22);
			this.ResumeLayout(false);
		}

		public AddressBookWrapper AddressBook
		{
			set { addressBook = value; }
		}

		public string TextEmail
		{
			get { return textBoxEmail.Text; }
			set { textBoxEmail.Text = value ?? ""; }
		}

		public override string Text
		{
			get { return textBoxEmail.Text; }
			set { textBoxEmail.Text = value ?? ""; }
		}

		public new bool Focus()
		{
			return textBoxEmail.Focus();
		}

		public void setVisible(bool visible)
		{
			textBoxEmail.Visible = visible;
		}

		// Propositions pour l'adresse en cours de saisie (après le dernier ';')
		private void textBoxEmail_TextChanged(object sender, EventArgs e)
		{
			string text = textBoxEmail.Text;
			// Head runs up to and including the last ';' and is empty without one. For "a@x; bo",
			// head is "a@x;" and query is "bo".
			string head = text.Substring(0, text.LastIndexOf(';') + 1);
			string query = text.Substring(head.Length).Trim();
			// && binds tighter than ||. Fewer than two characters never searches, and a query that
			// only extends the previous one under the same head keeps the current list.
			if (query.Length < 2 || query.StartsWith(lastQuery, StringComparison.OrdinalIgnoreCase) && lastQuery.Length > 0 && head == lastHead)
			{
				return;
			}
			lastQuery = query;
			lastHead = head;
			List<string> found = Find(addressBook, query);
			// LDAP results are appended after the address book ones, and duplicates are kept.
			if (UseLdap && LdapServer.Length > 0)
			{
				found.AddRange(FindLdap(LdapServer, BaseDn, query));
			}
			AutoCompleteStringCollection source = new AutoCompleteStringCollection();
			foreach (string address in found)
			{
				// Suggest matches against the whole text, so each entry repeats the head plus one
				// space, as in "a@x; bob@y".
				source.Add(head + (head.Length > 0 ? " " : "") + address);
			}
			textBoxEmail.AutoCompleteCustomSource = source;
		}

		/// <summary>Adresses des contacts du carnet qui contiennent le texte.</summary>
		public static unsafe List<string> Find(AddressBookWrapper book, string text)
		{
			List<string> found = new List<string>();
			int count = 0;
			if (book == null || book.findContact(text, &count) != 0)
			{
				return found;
			}
			for (int i = 0; i < count; i++)
			{
				ContactWrapper contact = book.getContactAt(i);
				string email = "";
				if (contact == null)
				{
					continue;
				}
				contact.getEmail(ref email);
				if (email.Length > 0)
				{
					found.Add(email);
				}
				contact.Dispose();
			}
			// This is reached only after a successful search, because the early return above skips
			// it.
			book.useAllContactContext();
			return found;
		}

		/// <summary>Adresses (mail) des personnes de l'annuaire LDAP dont le nom ou l'adresse commence par le texte.</summary>
		public static List<string> FindLdap(string server, string baseDn, string text)
		{
			List<string> found = new List<string>();
			try
			{
				// Anonymous bind with an empty user and password.
				DirectoryEntry entry = new DirectoryEntry(string.Format("{0}/{1}", server.ToUpperInvariant(), baseDn), "", "");
				entry.AuthenticationType = AuthenticationTypes.Anonymous;
				DirectorySearcher searcher = new DirectorySearcher(entry);
				searcher.SearchScope = SearchScope.Subtree;
				// Escapes filter metacharacters as hex. The backslash goes first so the escapes
				// added afterwards are not escaped again.
				string value = text.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a");
				// Prefix match on cn, sn or mail, among persons only. For "du" it tests cn=du*,
				// sn=du* and mail=du*.
				searcher.Filter = string.Format("(&(objectClass=person)(|(cn={0}*)(sn={0}*)(mail={0}*)))", value);
				searcher.PropertiesToLoad.Add("mail");
				foreach (SearchResult result in searcher.FindAll())
				{
					if (result.Properties["mail"].Count > 0)
					{
						// Only the first mail value of each entry is taken.
						found.Add((string)result.Properties["mail"][0]);
					}
				}
			}
			catch (Exception)
			{
			}
			// Any exception is swallowed, and the caller gets whatever was gathered before it,
			// often nothing.
			return found;
		}
	}
}
