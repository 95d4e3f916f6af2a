using System;
using System.Drawing;
using System.Windows.Forms;
using ApiSignaturePC;
using Options;

namespace ApimailV3
{
	/// <summary>
	/// Création d'un compte de la liste des comptes : nom et dossier de base
	/// (carte CPS exigée quand les comptes sont protégés par CPS).
	/// </summary>
	public class FrmCreateNewAccount : Form
	{
		public bool Cancelled = true;
		private AV3Account account;
		private bool cryptCPS;
		private TableLayoutPanel tableLayoutPanel;
		private Label labelName;
		private Label labelFolder;
		private TextBox textBoxName;
		private TextBox textBoxFolder;
		private Button buttonBrowse;
		private Button buttonCancel;
		private Button buttonOk;
		private FolderBrowserDialog folderDialog;
		private ErrorProvider errorProvider;

		public FrmCreateNewAccount(AV3Account account, bool cryptCPS)
		{
			InitializeComponent();
			this.account = account;
			this.cryptCPS = cryptCPS;
			textBoxName.Text = account.AccountName;
			textBoxFolder.Text = account.AccountBaseFolder;
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.labelName = new Label();
			this.labelFolder = new Label();
			this.textBoxName = new TextBox();
			this.textBoxFolder = new TextBox();
			this.buttonBrowse = new Button();
			this.buttonCancel = new Button();
			this.buttonOk = new Button();
			this.folderDialog = new FolderBrowserDialog();
			this.errorProvider = new ErrorProvider();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel.ColumnCount = 3;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
			this.tableLayoutPanel.Controls.Add(this.labelName, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textBoxName, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.labelFolder, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxFolder, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonBrowse, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonCancel, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonOk, 2, 2);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.RowCount = 3;
			this.labelName.AutoSize = true;
			this.labelName.Text = "Nom du compte";
			this.labelFolder.AutoSize = true;
			this.labelFolder.Text = "Dossier du compte";
			this.textBoxName.Dock = DockStyle.Fill;
			this.textBoxFolder.Dock = DockStyle.Fill;
			this.buttonBrowse.Text = "Choisir...";
			this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Text = "Annuler";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			this.errorProvider.ContainerControl = this;
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(420, 90);
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FrmCreateNewAccount";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Ajouter un compte";
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			folderDialog.Description = "Dossier du compte :";
			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxFolder.Text = folderDialog.SelectedPath;
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Cancelled = true;
			Close();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (textBoxName.Text.Trim().Length == 0)
			{
				errorProvider.SetError(textBoxName, "Le champ ne peut pas être vide");
				return;
			}
			if (textBoxFolder.Text.Trim().Length == 0)
			{
				errorProvider.SetError(textBoxFolder, "Le champ ne peut pas être vide");
				return;
			}
			if (cryptCPS && new ApiSignaturePCWrapper().checkIfCPS() != 0)
			{
				MessageBox.Show("Carte CPS non présente : les comptes sont protégés par la carte CPS");
				return;
			}
			account.AccountName = textBoxName.Text.Trim();
			account.AccountBaseFolder = textBoxFolder.Text.Trim();
			Cancelled = false;
			Close();
		}
	}
}
