using System;
using System.Drawing;
using System.Windows.Forms;
using Options;

namespace ApimailV3
{
	/// <summary>
	/// Options SMTP avancées d'un compte : authentification et port.
	/// </summary>
	public class FrmAdvancedSMTP : Form
	{
		private ApiV3EmailParam emailParam;
		private bool cancelled;
		private TableLayoutPanel tableLayoutPanel;
		private CheckBox checkBoxSmtpAuth;
		private Label labelPort;
		private NumericUpDown numericPort;
		private Button buttonCancel;
		private Button buttonOk;

		public FrmAdvancedSMTP(ApiV3EmailParam emailParam)
		{
			InitializeComponent();
			this.emailParam = emailParam;
			this.cancelled = true;
			checkBoxSmtpAuth.Checked = emailParam.SmtpAuth;
			numericPort.Value = Math.Max(1, Math.Min(65535, emailParam.SmtpPort));
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.checkBoxSmtpAuth = new CheckBox();
			this.labelPort = new Label();
			this.numericPort = new NumericUpDown();
			this.buttonCancel = new Button();
			this.buttonOk = new Button();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel.Controls.Add(this.checkBoxSmtpAuth, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.labelPort, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.numericPort, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonCancel, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonOk, 1, 2);
			this.tableLayoutPanel.SetColumnSpan(this.checkBoxSmtpAuth, 2);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.RowCount = 3;
			this.checkBoxSmtpAuth.AutoSize = true;
			this.checkBoxSmtpAuth.Text = "Le serveur SMTP requiert une authentification";
			this.labelPort.AutoSize = true;
			this.labelPort.Text = "Port SMTP";
			this.numericPort.Maximum = 65535;
			this.numericPort.Minimum = 1;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Text = "Annuler";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(300, 90);
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FrmAdvancedSMTP";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Options SMTP Avancées";
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			cancelled = true;
			Close();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			emailParam.SmtpAuth = checkBoxSmtpAuth.Checked;
			emailParam.SmtpPort = (int)numericPort.Value;
			cancelled = false;
			Close();
		}

		public bool WasCancelled()
		{
			return cancelled;
		}

		public ApiV3EmailParam GetEmailParam()
		{
			return emailParam;
		}
	}
}
