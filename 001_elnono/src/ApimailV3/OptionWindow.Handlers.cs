/*
 * Holds event handlers of the options window. Folder pickers fill the key and export path boxes, a
 * checkbox switches password masking, and the account list is matched to the stored user name.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BRILALIN.APICRYPT2.Communicator;

namespace ApimailV3
{
	public partial class	OptionWindow : Form
	{
		public delegate void	OrderResponseHandler (OrderResponse apicryptJsonRetour);

		private void	SelectCurrentUser(object	sender,System	.	EventArgs	e)
		{
			// Finds the first item of serverPortComboBox equal to the stored user name and selects
			// that index in accountComboBox; without a match the selection is left as it was.
			if	(0<serverPortComboBox.Items.Count)
			{
				int	index=0;
				do
				{
					if	((string	)serverPortComboBox.Items[index]==apicrypt2Options.Username)
					{
						break	;
					}
					index=index+1;
				}while(index<serverPortComboBox.Items.Count);
				if	(index<serverPortComboBox.Items.Count)
				{
					accountComboBox.SelectedIndex=index;
				}
			}
		}

		private void	BrowseKeyPath(object	sender,System	.	EventArgs	e)
		{
			folderDialog.Description="Chemin des clefs APICRYPT v2 :";
			// A cancelled dialog leaves the text box unchanged.
			if	(folderDialog.ShowDialog()!=DialogResult.OK)	return;
			keyPathBox.Text=folderDialog.SelectedPath;
		}

		private void	TogglePasswordVisibility(object	sender,System	.	EventArgs	e)
		{
			if	(serverEnabledCheck.Checked==true)
			{
				// A PasswordChar of '\0' shows the text in clear; otherwise it is masked with
				// asterisks.
				passwordBox.PasswordChar='\0';
				return;
			}
			passwordBox.PasswordChar='*';
		}

		private void	BrowseExportPath(object	sender,System	.	EventArgs	e)
		{
			folderDialog.Description="Chemin d'exportation :";
			if	(folderDialog.ShowDialog()!=DialogResult.OK)	return;
			advancedTextBox.Text=folderDialog.SelectedPath;
		}

		private void	OnUnusedEvent(object	sender,System	.	EventArgs	e)
		{
			return	;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		[System	.	Runtime	.	ExceptionServices	.	HandleProcessCorruptedStateExceptions]
		protected	override	void	Dispose([MarshalAs(UnmanagedType.U1)]bool	disposing)
		{
			if	(disposing)
			{
				// The finally makes sure the base form is disposed even if disposing the
				// components throws.
				try
				{
					DisposeComponents();
				}
				finally
				{
					base	.	Dispose(true);
				}
			}
			else
			{
				base	.	Dispose(false);
			}
		}

	}
}
