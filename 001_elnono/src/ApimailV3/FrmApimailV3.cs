using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlApimailV3;
using MailStore;
using Options;

namespace ApimailV3
{
	/// <summary>
	/// Fenêtre principale d'Apimail : boîte de réception, nouveau message, options, annuaire, journal des échanges.
	/// </summary>
	public class FrmApimailV3 : Form
	{
		private GestionOption gestion;
		private ApicCryptUtils.MyCryptManaged crypto;
		private unsafe ApimailCore.CryptHandle* rKey;
		private string password;
		private string codePorteur;
		private string workFolder;
		private string keyFolder;
		private AddressBookWrapper addressBook;
		private MailGestWrapper mailbox;
		private MailGestWrapper sentBox;
		private ApimailCore.MailRetrieverBase retriever;
		private ToolStrip toolStrip;
		private ToolStripButton toolStripButtonReceive;
		private ToolStripButton toolStripButtonNewMail;
		private ToolStripButton toolStripButtonOptions;
		private ToolStripButton toolStripButtonAnnuaire;
		private ToolStripButton toolStripButtonQuit;
		private TabControl tabControl;
		private TabPage tabPageInbox;
		private TabPage tabPageJournal;
		private ListView listViewMails;
		private ColumnHeader columnFrom;
		private ColumnHeader columnSubject;
		private ColumnHeader columnDate;
		private ColumnHeader columnSignature;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabel;
		private ApiJournalViewer journalViewer;
		private Timer timerAutoCheck;
		private NotifyIcon notifyIcon;

		public unsafe FrmApimailV3(GestionOption gestion, ApicCryptUtils.MyCryptManaged crypto, ApimailCore.CryptHandle* rKey, string password, string codePorteur, string workFolder, string keyFolder)
		{
			this.gestion = gestion;
			this.crypto = crypto;
			this.rKey = rKey;
			this.password = password;
			this.codePorteur = codePorteur;
			this.workFolder = workFolder;
			this.keyFolder = keyFolder;
			InitializeComponent();
			addressBook = new AddressBookWrapper();
			addressBook.setWorkFolder(workFolder);
			mailbox = new MailGestWrapper();
			mailbox.setWorkFolder(workFolder);
			mailbox.setNomBal("Reception");
			if (gestion.GlobalOptions.CryptMBox && !string.IsNullOrEmpty(password))
			{
				mailbox.setCryptKey(password);
			}
			mailbox.loadTocFile();
			RefreshMailList();
			journalViewer = new ApiJournalViewer(keyFolder);
			journalViewer.Dock = DockStyle.Fill;
			tabPageJournal.Controls.Add(journalViewer);
			journalViewer.Visible = true;
			ApiV3EmailParam compte = gestion.getEmailAccount(0);
			SetStatus(compte == null ? "Aucun compte de messagerie : ouvrez les options" : string.Format("Compte {0}", compte.MailFrom));
			notifyIcon.Icon = Icon;
			ApplyAutoCheck();
		}

		private void InitializeComponent()
		{
			this.toolStrip = new ToolStrip();
			this.toolStripButtonReceive = new ToolStripButton();
			this.toolStripButtonNewMail = new ToolStripButton();
			this.toolStripButtonOptions = new ToolStripButton();
			this.toolStripButtonAnnuaire = new ToolStripButton();
			this.toolStripButtonQuit = new ToolStripButton();
			this.tabControl = new TabControl();
			this.tabPageInbox = new TabPage();
			this.tabPageJournal = new TabPage();
			this.listViewMails = new ListView();
			this.columnFrom = new ColumnHeader();
			this.columnSubject = new ColumnHeader();
			this.columnDate = new ColumnHeader();
			this.columnSignature = new ColumnHeader();
			this.statusStrip = new StatusStrip();
			this.toolStripStatusLabel = new ToolStripStatusLabel();
			this.timerAutoCheck = new Timer();
			this.notifyIcon = new NotifyIcon();
			this.toolStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageInbox.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
			this.toolStripButtonReceive,
			this.toolStripButtonNewMail,
			this.toolStripButtonOptions,
			this.toolStripButtonAnnuaire,
			this.toolStripButtonQuit});
			this.toolStrip.Name = "toolStrip";
			this.toolStripButtonReceive.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripButtonReceive.Name = "toolStripButtonReceive";
			this.toolStripButtonReceive.Text = "Relever le courrier";
			this.toolStripButtonReceive.Click += new EventHandler(this.toolStripButtonReceive_Click);
			this.toolStripButtonNewMail.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripButtonNewMail.Name = "toolStripButtonNewMail";
			this.toolStripButtonNewMail.Text = "Nouveau message";
			this.toolStripButtonNewMail.Click += new EventHandler(this.toolStripButtonNewMail_Click);
			this.toolStripButtonOptions.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripButtonOptions.Name = "toolStripButtonOptions";
			this.toolStripButtonOptions.Text = "Options";
			this.toolStripButtonOptions.Click += new EventHandler(this.toolStripButtonOptions_Click);
			this.toolStripButtonAnnuaire.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripButtonAnnuaire.Name = "toolStripButtonAnnuaire";
			this.toolStripButtonAnnuaire.Text = "Importer l'annuaire en ligne";
			this.toolStripButtonAnnuaire.Click += new EventHandler(this.toolStripButtonAnnuaire_Click);
			this.toolStripButtonQuit.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripButtonQuit.Name = "toolStripButtonQuit";
			this.toolStripButtonQuit.Text = "Quitter";
			this.toolStripButtonQuit.Click += new EventHandler(this.toolStripButtonQuit_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageInbox);
			this.tabControl.Controls.Add(this.tabPageJournal);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabPageInbox.Controls.Add(this.listViewMails);
			this.tabPageInbox.Name = "tabPageInbox";
			this.tabPageInbox.Text = "Boîte de réception";
			this.tabPageJournal.Name = "tabPageJournal";
			this.tabPageJournal.Text = "Journal des échanges";
			// 
			// listViewMails
			// 
			this.listViewMails.Columns.AddRange(new ColumnHeader[] {
			this.columnFrom,
			this.columnSubject,
			this.columnDate,
			this.columnSignature});
			this.listViewMails.Dock = DockStyle.Fill;
			this.listViewMails.FullRowSelect = true;
			this.listViewMails.Name = "listViewMails";
			this.listViewMails.View = View.Details;
			this.columnFrom.Text = "De";
			this.columnFrom.Width = 220;
			this.columnSubject.Text = "Objet";
			this.columnSubject.Width = 420;
			this.columnDate.Text = "Date";
			this.columnDate.Width = 140;
			this.columnSignature.Text = "Signature";
			this.columnSignature.Width = 90;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
			this.toolStripStatusLabel});
			this.statusStrip.Name = "statusStrip";
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Text = "Prêt";
			this.timerAutoCheck.Tick += new EventHandler(this.timerAutoCheck_Tick);
			this.notifyIcon.Text = "ApimailV3";
			// 
			// FrmApimailV3
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(960, 640);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.toolStrip);
			this.Name = "FrmApimailV3";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ApimailV3";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.tabPageInbox.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Texte de la barre d'état (depuis n'importe quel thread).</summary>
		public void SetStatus(string text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate { SetStatus(text); }));
				return;
			}
			toolStripStatusLabel.Text = text;
		}

		/// <summary>Liste de la boîte de réception : expéditeur, objet, date.</summary>
		public unsafe void RefreshMailList()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(RefreshMailList));
				return;
			}
			int count = 0;
			mailbox.getNumberOfMail(&count);
			listViewMails.BeginUpdate();
			listViewMails.Items.Clear();
			for (int i = 0; i < count; i++)
			{
				EmailWrapper email = mailbox.getMailAt(i);
				if (email == null)
				{
					continue;
				}
				string from = "", subject = "", date = "";
				short signature = 0;
				email.getEmailFrom(ref from);
				email.getSubject(ref subject);
				email.getDateEmail(ref date);
				email.getEtatSignatureDraravo(&signature);
				listViewMails.Items.Add(new ListViewItem(new string[] { from, subject, date, signature == 1 ? "valide" : signature == 2 ? "invalide" : "" }));
				((IDisposable)email).Dispose();
			}
			listViewMails.EndUpdate();
		}

		private void toolStripButtonReceive_Click(object sender, EventArgs e)
		{
			ApiV3EmailParam compte = gestion.getEmailAccount(0);
			if (gestion.OptionAPICRYPT2.UseApicrypt2)
			{
				retriever = new ApimailCore.MailReceiver(gestion, mailbox);
			}
			else if (compte != null && compte.ServeurPop.Length > 0)
			{
				retriever = new ApimailCore.PopRetriever(gestion, compte, mailbox);
			}
			else
			{
				MessageBox.Show("Aucun compte de messagerie : renseignez-le dans les options");
				return;
			}
			retriever.Debug = compte != null && compte.SavePopDLDebug;
			retriever.NewMail += new ApimailCore.RangeChangedHandler(OnNewMail);
			retriever.RetrieveFinish += new ApimailCore.IntHandler(OnRetrieveFinish);
			retriever.RetrieveError += new ApimailCore.StringHandler(OnRetrieveError);
			retriever.ChangeStatusText += new ApimailCore.TextHandler(SetStatus);
			toolStripButtonReceive.Enabled = false;
			retriever.retrieveMail(null);
		}

		private void OnNewMail(int first, int count)
		{
			RefreshMailList();
		}

		private void OnRetrieveFinish(int received)
		{
			RefreshMailList();
			BeginInvoke(new MethodInvoker(delegate
			{
				toolStripButtonReceive.Enabled = true;
				if (received > 0 && gestion.GlobalOptions.PopupOnNewMail)
				{
					MessageBox.Show(string.Format("{0} nouveau(x) message(s)", received), "ApimailV3");
				}
				else if (received > 0 && gestion.GlobalOptions.NotifyOnNewMail)
				{
					notifyIcon.Visible = true;
					notifyIcon.ShowBalloonTip(5000, "ApimailV3", string.Format("{0} nouveau(x) message(s)", received), ToolTipIcon.Info);
				}
			}));
		}

		/// <summary>Relève automatique selon les options : toutes les AutoCheckDelay minutes (DelayAutoCheck avec APICRYPT 2).</summary>
		private void ApplyAutoCheck()
		{
			APImailOptionAPICRYPT2 apicrypt2 = gestion.OptionAPICRYPT2;
			int delay = apicrypt2.UseApicrypt2 ? (apicrypt2.HasAutoCheck ? apicrypt2.DelayAutoCheck : 0) : (gestion.GlobalOptions.AutoCheckMail ? gestion.GlobalOptions.AutoCheckDelay : 0);
			timerAutoCheck.Enabled = false;
			if (delay > 0)
			{
				timerAutoCheck.Interval = delay * 60000;
				timerAutoCheck.Enabled = true;
			}
		}

		private void timerAutoCheck_Tick(object sender, EventArgs e)
		{
			if (toolStripButtonReceive.Enabled)
			{
				toolStripButtonReceive_Click(sender, e);
			}
		}

		private void OnRetrieveError(string message)
		{
			BeginInvoke(new MethodInvoker(delegate { MessageBox.Show(message, "Erreur de relève"); }));
		}

		private void toolStripButtonNewMail_Click(object sender, EventArgs e)
		{
			ApiV3EmailParam compte = gestion.getEmailAccount(0);
			if (compte == null || compte.ServeurSmtp.Length == 0)
			{
				MessageBox.Show("Aucun compte de messagerie : renseignez-le dans les options");
				return;
			}
			if (sentBox == null)
			{
				sentBox = new MailGestWrapper();
				sentBox.setWorkFolder(workFolder);
				sentBox.setNomBal("Envoyes");
				if (gestion.GlobalOptions.CryptMBox && !string.IsNullOrEmpty(password))
				{
					sentBox.setCryptKey(password);
				}
				sentBox.loadTocFile();
			}
			EmailComposer composer = new EmailComposer(gestion, compte, addressBook, sentBox);
			composer.EmailSent += delegate { SetStatus("Message envoyé"); };
			composer.SetTitle("Nouveau message");
			composer.Show();
		}

		private void toolStripButtonOptions_Click(object sender, EventArgs e)
		{
			OptionWindow optionWindow = new OptionWindow(addressBook, gestion, codePorteur);
			optionWindow.ShowDialog();
			optionWindow.Dispose();
			this.Enabled = true; // Mono laisse la fenêtre désactivée quand un dialogue modal se termine par Hide()
			ApplyAutoCheck();
			ApiV3EmailParam compte = gestion.getEmailAccount(0);
			SetStatus(compte == null ? "Aucun compte de messagerie : ouvrez les options" : string.Format("Compte {0}", compte.MailFrom));
		}

		private void toolStripButtonAnnuaire_Click(object sender, EventArgs e)
		{
			// le formulaire ouvre son propre carnet d'adresses (il le libère après l'importation web)
			FrmImportAnnuaireOnline frmImport = new FrmImportAnnuaireOnline(null, gestion, workFolder);
			frmImport.Show(this);
		}

		private void toolStripButtonQuit_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			timerAutoCheck.Enabled = false;
			notifyIcon.Dispose();
			if (retriever != null)
			{
				retriever.Stop();
			}
			mailbox.save();
			((IDisposable)mailbox).Dispose();
			((IDisposable)addressBook).Dispose();
			base.OnFormClosed(e);
		}
	}
}
