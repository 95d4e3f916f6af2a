using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApimailV3
{
	/// <summary>
	/// Demande du nouveau mot de passe de chiffrement (saisi deux fois ; vide = chiffrement désactivé).
	/// </summary>
	public class FrmAskForNewPassword : Form
	{
		public bool Cancelled = true;
		public string Password = "";
		private TableLayoutPanel tableLayoutPanel;
		private Label labelPassword;
		private Label labelConfirm;
		private TextBox textBoxPassword;
		private TextBox textBoxConfirm;
		private Button buttonCancel;
		private Button buttonOk;
		private ErrorProvider errorProvider;

		public FrmAskForNewPassword()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.labelPassword = new Label();
			this.labelConfirm = new Label();
			this.textBoxPassword = new TextBox();
			this.textBoxConfirm = new TextBox();
			this.buttonCancel = new Button();
			this.buttonOk = new Button();
			this.errorProvider = new ErrorProvider();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.labelPassword, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textBoxPassword, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.labelConfirm, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxConfirm, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonCancel, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonOk, 1, 2);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.RowCount = 3;
			this.labelPassword.AutoSize = true;
			this.labelPassword.Text = "Nouveau mot de passe";
			this.labelConfirm.AutoSize = true;
			this.labelConfirm.Text = "Confirmation";
			this.textBoxPassword.Dock = DockStyle.Fill;
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxConfirm.Dock = DockStyle.Fill;
			this.textBoxConfirm.PasswordChar = '*';
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Text = "Annuler";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			this.errorProvider.ContainerControl = this;
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(420, 90);
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FrmAskForNewPassword";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Paramètres de sécurité";
			this.TopMost = true;
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Cancelled = true;
			Close();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (textBoxPassword.Text != textBoxConfirm.Text)
			{
				errorProvider.SetError(textBoxConfirm, "Les mots de passe ne correspondent pas");
				return;
			}
			Password = textBoxPassword.Text;
			Cancelled = false;
			Close();
		}
	}
}
