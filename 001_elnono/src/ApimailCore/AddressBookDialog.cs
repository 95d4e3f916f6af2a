using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;

namespace ApimailCore
{
	/// <summary>
	/// Choix des destinataires dans le carnet d'adresses (et l'annuaire LDAP) : A, Copie, BCC.
	/// </summary>
	public class AddressBookDialog : Form
	{
		/// <summary>
		/// Hold the values passed in until Ok copies the three text boxes back; Cancel or closing
		/// the window leaves them as given.
		/// </summary>
		public string TXTMESSGETO;
		public string TXTMESSGECC;
		public string TXTMESSGEBCC;
		private AddressBookWrapper addressBook;
		private string ldapServer;
		private string baseDn;
		private TableLayoutPanel tableLayoutPanel;
		private TextBox textBoxSearch;
		private Button buttonSearch;
		private ListView listViewContacts;
		private Button buttonTo;
		private Button buttonCc;
		private Button buttonBcc;
		private TextBox textBoxTo;
		private TextBox textBoxCc;
		private TextBox textBoxBcc;
		private Button buttonOk;
		private Button buttonCancel;

		public AddressBookDialog(AddressBookWrapper addressBook, string to, string cc, string bcc, string ldapServer, string baseDn, string sender)
		{
			this.addressBook = addressBook;
			// A null server becomes empty, which turns off the directory lookup in FillContacts.
			this.ldapServer = ldapServer ?? "";
			this.baseDn = baseDn ?? "";
			TXTMESSGETO = to;
			TXTMESSGECC = cc;
			TXTMESSGEBCC = bcc;
			InitializeComponent();
			textBoxTo.Text = to;
			textBoxCc.Text = cc;
			textBoxBcc.Text = bcc;
			this.Text = string.Format("Carnet d'adresses - {0}", sender);
			FillContacts("");
		}

		/// <summary>
		/// Enter runs the search (AcceptButton), not Ok; Escape cancels.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.textBoxSearch = new TextBox();
			this.buttonSearch = new Button();
			this.listViewContacts = new ListView();
			this.buttonTo = new Button();
			this.buttonCc = new Button();
			this.buttonBcc = new Button();
			this.textBoxTo = new TextBox();
			this.textBoxCc = new TextBox();
			this.textBoxBcc = new TextBox();
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowCount = 6;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
			this.tableLayoutPanel.Controls.Add(this.buttonSearch, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textBoxSearch, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.listViewContacts, 0, 1);
			this.tableLayoutPanel.SetColumnSpan(this.listViewContacts, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonTo, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.textBoxTo, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonCc, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.textBoxCc, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.buttonBcc, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.textBoxBcc, 1, 4);
			this.tableLayoutPanel.Controls.Add(this.buttonCancel, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.buttonOk, 1, 5);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.buttonSearch.Text = "Rechercher";
			this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
			this.textBoxSearch.Dock = DockStyle.Fill;
			this.listViewContacts.Dock = DockStyle.Fill;
			this.listViewContacts.FullRowSelect = true;
			this.listViewContacts.View = View.Details;
			this.listViewContacts.Columns.Add("Nom", 140);
			this.listViewContacts.Columns.Add("Prénom", 110);
			this.listViewContacts.Columns.Add("Ville", 110);
			this.listViewContacts.Columns.Add("Spécialité", 160);
			this.listViewContacts.Columns.Add("Email", 220);
			this.buttonTo.Text = "A ->";
			this.buttonTo.Click += delegate { Add(textBoxTo); };
			this.buttonCc.Text = "Copie ->";
			this.buttonCc.Click += delegate { Add(textBoxCc); };
			this.buttonBcc.Text = "BCC ->";
			this.buttonBcc.Click += delegate { Add(textBoxBcc); };
			this.textBoxTo.Dock = DockStyle.Fill;
			this.textBoxCc.Dock = DockStyle.Fill;
			this.textBoxBcc.Dock = DockStyle.Fill;
			this.buttonCancel.Text = "Annuler";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			this.AcceptButton = this.buttonSearch;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(780, 480);
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "AddressBookDialog";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private unsafe void FillContacts(string text)
		{
			listViewContacts.Items.Clear();
			int count = 0;
			if (text.Length > 0)
			{
				// After findContact, getContactAt(i) indexes the matches, so the context is reset
				// to all contacts after the loop.
				addressBook.findContact(text, &count);
			}
			else
			{
				addressBook.useAllContactContext();
				addressBook.getNumberOfContact(&count);
			}
			for (int i = 0; i < count; i++)
			{
				ContactWrapper contact = addressBook.getContactAt(i);
				if (contact == null)
				{
					continue;
				}
				string nom = "", prenom = "", ville = "", spe = "", email = "";
				contact.getNom(ref nom);
				contact.getPrenom(ref prenom);
				contact.getVille(ref ville);
				contact.getSpe(ref spe);
				contact.getEmail(ref email);
				listViewContacts.Items.Add(new ListViewItem(new string[] { nom, prenom, ville, spe, email }));
				contact.Dispose();
			}
			addressBook.useAllContactContext();
			if (text.Length > 0 && ldapServer.Length > 0)
			{
				// Directory results appear only for a non-empty search with a configured server,
				// and carry just the address.
				foreach (string email in ControlApimailV3.controlEmailFinder.FindLdap(ldapServer, baseDn, text))
				{
					listViewContacts.Items.Add(new ListViewItem(new string[] { "(annuaire)", "", "", "", email }));
				}
			}
		}

		private void buttonSearch_Click(object sender, EventArgs e)
		{
			FillContacts(textBoxSearch.Text.Trim());
		}

		private void Add(TextBox target)
		{
			foreach (ListViewItem item in listViewContacts.SelectedItems)
			{
				string email = item.SubItems[4].Text;
				if (email.Length > 0 && !target.Text.Contains(email))
				{
					target.Text = target.Text.Trim().Length == 0 ? email : target.Text.TrimEnd(' ', ';') + "; " + email;
				}
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			TXTMESSGETO = textBoxTo.Text;
			TXTMESSGECC = textBoxCc.Text;
			TXTMESSGEBCC = textBoxBcc.Text;
			Close();
		}
	}
}
