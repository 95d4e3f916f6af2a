using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;

namespace ApimailCore
{
	/// <summary>
	/// Carnet d'adresses : liste des contacts, suppression du contact choisi.
	/// </summary>
	public class AddressBookForm : Form
	{
		private AddressBookWrapper addressBook;
		private ListView listViewContacts;
		private Button buttonDelete;

		public AddressBookForm(AddressBookWrapper addressBook)
		{
			this.addressBook = addressBook;
			this.listViewContacts = new ListView();
			this.buttonDelete = new Button();
			this.SuspendLayout();
			this.listViewContacts.Dock = DockStyle.Fill;
			this.listViewContacts.FullRowSelect = true;
			this.listViewContacts.View = View.Details;
			this.listViewContacts.Columns.Add("Nom", 140);
			this.listViewContacts.Columns.Add("Prénom", 110);
			this.listViewContacts.Columns.Add("Ville", 110);
			this.listViewContacts.Columns.Add("Spécialité", 160);
			this.listViewContacts.Columns.Add("Email", 220);
			this.buttonDelete.Dock = DockStyle.Bottom;
			this.buttonDelete.Text = "Supprimer le contact";
			this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
			this.ClientSize = new Size(760, 420);
			this.Controls.Add(this.listViewContacts);
			this.Controls.Add(this.buttonDelete);
			this.Name = "AddressBookForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Carnet d'adresses";
			this.ResumeLayout(false);
			FillContacts();
		}

		/// <summary>
		/// Lists every contact and tags each row with its index in the all-contacts context;
		/// deletion fetches the contact again by that index.
		/// </summary>
		private unsafe void FillContacts()
		{
			listViewContacts.Items.Clear();
			int count = 0;
			addressBook.useAllContactContext();
			addressBook.getNumberOfContact(&count);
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
				ListViewItem item = new ListViewItem(new string[] { nom, prenom, ville, spe, email });
				item.Tag = i;
				listViewContacts.Items.Add(item);
				contact.Dispose();
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if (listViewContacts.SelectedItems.Count == 0)
			{
				return;
			}
			// Only the first selected row is deleted; its index holds only while the list still
			// matches the book.
			ContactWrapper contact = addressBook.getContactAt((int)listViewContacts.SelectedItems[0].Tag);
			if (contact != null)
			{
				addressBook.removeContact(contact);
				// The removal is saved at once, not when the window closes.
				addressBook.save();
				contact.Dispose();
			}
			// Indexes after the removed contact shift down by one, so every row and tag is
			// rebuilt.
			FillContacts();
		}
	}
}
