/*
 * Backs a settings form. OnLoadSettings copies each option group from optionManager into the
 * controls. Clicks in the menu tree show one panel at a time. OnValidateAndSave checks the
 * required fields and then calls Save. A ServicePipeCommunicator created at load carries the
 * key-list exchange: OnConnected sends the order, and OnKeyListResponse hands the reply to
 * OnKeyListReceived on the control's thread to fill the key combo box. Other handlers keep Enabled
 * states in step with checkboxes, run an HTTP auto-configuration, edit the account list and toggle
 * a marker file beside the executable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using BRILALIN.APICRYPT2.Communicator;
using BRILALIN.APICRYPT2.Communicator.Translator;
using MailStore;

namespace ApimailV3
{
	/// <summary>
	/// Description résumée de OptionWindows.
	/// </summary>
	public partial class OptionWindow : Form
	{
		
		/// <summary>
		/// Only hides the form, so its control values and the pipe communicator stay alive for the
		/// next time it is shown.
		/// </summary>
		private void OnHideClicked(object sender, EventArgs e)
		{
			Visible = false;
		}
		
		private void OnValidateAndSave(object sender, EventArgs e)
		{
			// The box-encryption warning only informs the user and never stops the save; it fires
			// whenever the checkbox differs from the stored CryptMBox value.
			if (this.globalOptions.CryptMBox != this.serverCheck.Checked)
			{
				MessageBox.Show("Attention l'activation ou la désactivation du cryptage de boite nécéssite un compctage des boites l'opération prendra quelques minutes");
			}
			// Every panel is hidden first so that a failed check below can show exactly the panel
			// that holds the empty field.
			this.logPanel.Hide();
			this.tabPanel.Hide();
			this.folderPanel.Hide();
			this.contentPanel.Hide();
			this.serverPanel.Hide();
			this.accountPanel.Hide();
			this.securityPanel.Hide();
			this.proxyPanel.Hide();
			this.deliveryPanel.Hide();
			this.sendPanel.Hide();
			this.archivePanel.Hide();
			// The checkbox picks which group of fields is required. When it is checked, the
			// password, key path and key name boxes are required; otherwise the five account boxes
			// are required. The first empty field shows its panel, sets its error and returns, so
			// later fields are not checked.
			if (this.generalCheck.Checked)
			{
				if (passwordBox.Text.Length == 0)
				{
					this.tabPanel.Show();
					errorProvider.SetError(passwordBox, "Le champ ne peut pas être vide");
					return;
				}
				if (keyPathBox.Text.Length == 0)
				{
					this.logPanel.Show();
					errorProvider.SetError(keyPathBox, "Le champ ne peut pas être vide");
					return;
				}
				if (serverPortComboBox.Text.Length == 0)
				{
					this.tabPanel.Show();
					errorProvider.SetError(serverPortComboBox, "Le champ ne peut pas être vide");
					return;
				}
			}
			else
			{
				if (this.serverTextBox.Text.Length == 0)
				{
					this.contentPanel.Show();
					errorProvider.SetError(this.serverTextBox, "Le champ ne peut pas être vide");
					return;
				}
				if (this.loginTextBox.Text.Length == 0)
				{
					this.contentPanel.Show();
					errorProvider.SetError(this.loginTextBox, "Le champ ne peut pas être vide");
					return;
				}
				if (this.portTextBox.Text.Length == 0)
				{
					this.contentPanel.Show();
					errorProvider.SetError(this.portTextBox, "Le champ ne peut pas être vide");
					return;
				}
				if (this.passwordTextBox.Text.Length == 0)
				{
					this.contentPanel.Show();
					errorProvider.SetError(this.passwordTextBox, "Le champ ne peut pas être vide");
					return;
				}
				if (this.addressTextBox.Text.Length == 0)
				{
					this.contentPanel.Show();
					errorProvider.SetError(this.addressTextBox, "Le champ ne peut pas être vide");
					return;
				}
			}
			// The export checks form one else-if chain with the save as its last branch, so Save
			// runs only when neither export path nor extension is missing. A failed check shows
			// the export panel but does not return, and it does not need to because the chain
			// already skips Save.
			if (this.generalOptionCheck.Checked && this.generalTextBox.Text.Length == 0) 
			{
				this.serverPanel.Show();
				errorProvider.SetError(this.generalTextBox, "Le champ ne peut pas être vide");
			}
			else if (this.generalOptionCheck.Checked && this.modeComboBox.Text.Length == 0)
			{
				this.serverPanel.Show();
				errorProvider.SetError(this.modeComboBox, "Le champ ne peut pas être vide");
			}
			else if (this.advancedCheck.Checked && this.advancedTextBox.Text.Length == 0)
			{
				this.serverPanel.Show();
				this.serverPanel.TabIndex = 1;
				errorProvider.SetError(this.advancedTextBox, "Le champ ne peut pas être vide");
			}
			else
			{
				Save();
				this.Hide();
			}
		}
		

		private void OnLoadSettings(object sender, EventArgs e)
		{
			Options.ApiV3ExportOptions bioExportOptions;
			Options.ApiV3ExportOptions attachmentExportOptions;
			int index;
			string[] urlParts;
			char[] separators;
	
			// The same translator instance is kept in orderTranslator and handed to the
			// communicator, so orders built here and replies read back share one translator.
			XMLOrderTranslator translator = new XMLOrderTranslator();
			orderTranslator = translator;
			pipeCommunicator = new ServicePipeCommunicator("ApiPipe", translator, 4000);
			// optionManager.load must run before any getter below, since every option group is
			// read from the manager after loading.
			optionManager.load();
			// Index 0 is selected first so each combo box has a selection even when no stored
			// value matches an item in the search loops below.
			accountComboBox.SelectedIndex = 0;
			retryComboBox.SelectedIndex = 0;
			protocolComboBox.SelectedIndex = 0;
			emailParam = optionManager.getEmailAccount(0);
			Debug.Print("compte Messagerie is null : " + (emailParam == null));
			globalOptions = optionManager.GlobalOptions;
			annuaireOptions = optionManager.ImportAnnuOptions;
			apicryptParam = optionManager.ParamApicrypt;
			apicrypt2Options = optionManager.OptionAPICRYPT2;
			if (emailParam != null)
			{
				serverTextBox.Text = emailParam.MailFrom;
				serverTextBox.Text = emailParam.NomCompte;
				loginTextBox.Text = emailParam.UserPOP;
				portTextBox.Text = emailParam.PasswordPOP;
				passwordTextBox.Text = emailParam.ServeurPop;
				addressTextBox.Text = emailParam.ServeurSmtp;
				accountComboBox.Enabled = emailParam.DelayDeleteFromServer;
				enableAccountCheck.Checked = emailParam.DelayDeleteFromServer;
				this.readReceiptCheck.Checked = emailParam.SavePopDLDebug;
				// Searches for the item whose integer text equals LeaveOnServerFor. With items
				// "7", "15", "30" and a stored 15, index 1 is selected; with no match, index 0
				// stays. int.Parse throws if any item before the match is not numeric.
				if (emailParam.DelayDeleteFromServer)
				{
					index = 0;
					if (0 < accountComboBox.Items.Count)
					{
						do
						{
							if (int.Parse((string) accountComboBox.Items[index]) == emailParam.LeaveOnServerFor)
							{
								accountComboBox.SelectedIndex = index;
								break;
							}
							index = index + 1;
						}
						while (index < accountComboBox.Items.Count);
					}
				}
			}
			bioExportOptions = optionManager.getExportOptions("biologie");
			if (bioExportOptions != null)
			{
				generalTextBox.Text = bioExportOptions.ExportPath;
				generalOptionCheck.Checked = bioExportOptions.AutoExport;
				autoStartCheck.Checked = bioExportOptions.ExportPreHPRIM;
				modeComboBox.Text = bioExportOptions.ExportExt;
				// ExportLastNameFirstName wins over the file name. Only an exact, case-sensitive
				// "Resutext" selects the simple radio, and any other name selects the full radio.
				if (bioExportOptions.ExportLastNameFirstName)
				{
					modeSimpleRadio.Checked = false;
					modeFullRadio.Checked = false;
					modeNoneRadio.Checked = true;
				}
				else if (string.Compare(bioExportOptions.ExportFileName, "Resutext") == 0)
				{
					modeSimpleRadio.Checked = true;
					modeFullRadio.Checked = false;
					modeNoneRadio.Checked = false;
				}
				else
				{
					modeSimpleRadio.Checked = false;
					modeFullRadio.Checked = true;
					modeNoneRadio.Checked = false;
				}
			}
			attachmentExportOptions = optionManager.getExportOptions("pj");
			if (attachmentExportOptions != null)
			{
				advancedTextBox.Text = attachmentExportOptions.ExportPath;
				advancedCheck.Checked = attachmentExportOptions.AutoExport;
			}
			if (globalOptions != null)
			{
				priorityCheck.Checked = globalOptions.ShowInTaskBarWhenMinimized;
				serverCheck.Checked = globalOptions.CryptMBox;
				proxyEnabledCheck.Checked = globalOptions.OpenPJAfterSave;
				deliveryReceiptCheck.Checked = globalOptions.AskHPRIMHeader;
				serverTlsCheck.Checked = globalOptions.ExportImageFile;
				serverSslCheck.Checked = globalOptions.RenamePJIfExist;
				// A null key is turned into an empty string so the Length test below cannot throw,
				// and the normalized value stays in globalOptions.
				if (globalOptions.PublicKey == null)
				{
					globalOptions.PublicKey = "";
				}
				if (globalOptions.PublicKey.Length > 0)
				{
					certificateTextBox.Text = "OK";
					// selectedAccountName holds the stored public key text; OnFetchPublicKey
					// writes a newly fetched certificate into the same field.
					selectedAccountName = globalOptions.PublicKey;
				}
				else
				{
					certificateTextBox.Text = "";
				}
			}
			if (apicryptParam != null)
			{
				folderTextBox.Text = apicryptParam.KeyPath;
				notifyCheck.Checked = optionManager.ParamApicrypt.ProxyMode;
				// Called directly so the key-path controls get the Enabled state that matches the
				// proxy mode just loaded.
				this.OnProxyModeChanged(null, null);
			}
			
			// Same search as for the account combo, this time matching AutoCheckDelay against
			// protocolComboBox items; it runs only when automatic checking is on.
			if (globalOptions.AutoCheckMail)
			{
				index = 0;
				if (0 < this.protocolComboBox.Items.Count)
				{
					do
					{
						if (int.Parse((string) this.protocolComboBox.Items[index]) == globalOptions.AutoCheckDelay)
						{
							this.protocolComboBox.SelectedIndex = index;
							break;
						}
						index = index + 1;
					}
					while (index < this.protocolComboBox.Items.Count);
				}
			}
			// PopupOnNewMail has priority: when both flags are set, the full radio is chosen and
			// NotifyOnNewMail is ignored.
			if (optionManager.GlobalOptions.PopupOnNewMail)
			{
				this.receiptFullRadio.Checked = true;
				this.receiptSimpleRadio.Checked = false;
				this.receiptNoneRadio.Checked = false;
			}
			else if (optionManager.GlobalOptions.NotifyOnNewMail)
			{
				this.receiptFullRadio.Checked = false;
				this.receiptSimpleRadio.Checked = true;
				this.receiptNoneRadio.Checked = false;
			}
			else
			{
				this.receiptFullRadio.Checked = false;
				this.receiptSimpleRadio.Checked = false;
				this.receiptNoneRadio.Checked = true;
			}
			if (annuaireOptions != null)
			{
				this.sslCheck.Checked = annuaireOptions.SyncAnnu;
			}
			// UrlParam is split on ';', and only the third and fourth parts are used, so a
			// non-empty value needs at least four parts or the indexing throws out of the load
			// handler.
			if (annuaireOptions.UrlParam.Length != 0)
			{
				separators = new char[1];
				separators[0] = ';';
				urlParts = annuaireOptions.UrlParam.Split(separators);
				this.timeoutComboBox.Text = urlParts[2];
				this.retryComboBox.Text = urlParts[3];
			}
			this.deliveryCheck.Checked = annuaireOptions.UseLdap;
			this.deliveryPortTextBox.Enabled = annuaireOptions.UseLdap;
			this.deliveryHostTextBox.Enabled = annuaireOptions.UseLdap;
			// The interop base DN box is enabled only when the second protocol and LDAP are both
			// on.
			this.logLevelTextBox.Enabled = apicrypt2Options.UseApicrypt2 && annuaireOptions.UseLdap;
			this.deliveryTextBox.Enabled = annuaireOptions.UseLdap;
			this.deliveryEnabledCheck.Checked = globalOptions.SplitEmailMultiHPRIM;
			this.deliveryPortTextBox.Text = annuaireOptions.BaseDNNoProxy;
			this.deliveryHostTextBox.Text = annuaireOptions.BaseDNProxy;
			this.logLevelTextBox.Text = annuaireOptions.BaseDNInterrop;
			this.deliveryTextBox.Text = annuaireOptions.LdapAnnu;
			this.tlsCheck.Checked = apicrypt2Options.InteropAnnu != 0;
			this.timeoutComboBox.Enabled = sslCheck.Checked;
			this.retryComboBox.Enabled = sslCheck.Checked;
			this.certificateCheck.Checked = optionManager.ParamApicrypt.DefaultSignApi;
			int mailInitTimeout = optionManager.GlobalOptions.TimeoutOnMailInit;
			serverModeComboBox.Text = mailInitTimeout.ToString();
			// A non-empty private key is not shown; placeholder text is shown instead. isModified
			// is reset after that text is written, and OnBrowseSmimeKeyFile sets it again when a
			// real key file is picked.
			if (optionManager.GlobalOptions.PrivateKey.Length > 0)
			{
				proxyHostTextBox.Text = "Clef déjà renseignée";
				isModified = false;
			}
			signatureCheck.Checked = optionManager.GlobalOptions.DisableCPS;
			trackingCheck.Checked = optionManager.GlobalOptions.SendEmailSuivi;
			signatureTextBox.Text = optionManager.GlobalOptions.PasswdPrivateKey;
			// Whether the marker file exists beside the executing assembly decides the final
			// checkbox state, replacing the DisableCPS value set just above. OnNoCpsFlagChanged
			// creates or deletes the same file.
			if (File.Exists(string.Format("{0}\\nocps.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))))
			{
				this.signatureCheck.Checked = true;
			}
			else
			{
				this.signatureCheck.Checked = false;
			}
			this.generalCheck.Checked = this.apicrypt2Options.UseApicrypt2;
			this.keyPathBox.Text = this.apicrypt2Options.KeyPath;
			this.passwordBox.Text = this.apicrypt2Options.Password;
			this.serverPortComboBox.Text = this.apicrypt2Options.Username;
			this.logVerboseCheck.Checked = this.apicrypt2Options.HasAutoCheck;
			// A positive delay selects the matching logVerboseComboBox item. A zero or negative
			// delay forces the checkbox off and disables the combo, even if HasAutoCheck was true.
			if (this.apicrypt2Options.DelayAutoCheck > 0)
			{
				index = 0;
				if (0 < this.logVerboseComboBox.Items.Count)
				{
					do
					{
						if (int.Parse((string) this.logVerboseComboBox.Items[index]) == this.apicrypt2Options.DelayAutoCheck)
						{
							this.logVerboseComboBox.SelectedIndex = index;
							break;
						}
						index = index + 1;
					}
					while (index < this.logVerboseComboBox.Items.Count);
				}
			}
			else
			{
				this.logVerboseCheck.Checked = false;
				this.logVerboseComboBox.Enabled = false;
			}
			// A positive delete delay checks the box and selects the matching item. Otherwise the
			// box is unchecked and the combo disabled, so the UI shows "off" for zero.
			if (this.apicrypt2Options.DelayDeleteOnServer > 0)
			{
				this.logTraceCheck.Checked = true;
				index = 0;
				if (0 < this.logTraceComboBox.Items.Count)
				{
					do
					{
						if (int.Parse((string) this.logTraceComboBox.Items[index]) == this.apicrypt2Options.DelayDeleteOnServer)
						{
							this.logTraceComboBox.SelectedIndex = index;
							break;
						}
						index = index + 1;
					}
					while (index < this.logTraceComboBox.Items.Count);
				}
			}
			else
			{
				this.logTraceCheck.Checked = false;
				this.logTraceComboBox.Enabled = false;
			}
			// The parameters panel shown first depends on which protocol is in use; all other
			// panels are hidden just after.
			if (this.apicrypt2Options.UseApicrypt2)
			{
				tabPanel.Show();
				contentPanel.Hide();
			}
			else
			{
				tabPanel.Hide();
				contentPanel.Show();
			}
			this.logPanel.Hide();
			this.folderPanel.Hide();
			this.serverPanel.Hide();
			this.accountPanel.Hide();
			this.securityPanel.Hide();
			this.proxyPanel.Hide();
			this.deliveryPanel.Hide();
			this.sendPanel.Hide();
			this.archivePanel.Hide();
			
			// The handler is attached only after readReceiptCheck.Checked was set from
			// SavePopDLDebug, so loading the stored value never raises the confirmation prompt.
			readReceiptCheck.CheckedChanged += new EventHandler(OnDebugOptionChanged);
			if (this.apicrypt2Options.UseApicrypt2)
			{
				try
				{
					// The end-of-connect callback is set before ConnectAsync so it is in place
					// when the connection attempt finishes. A failure to start is only written to
					// the console and the form still loads.
					this.pipeCommunicator._onEndConnect = new onEndConnect(this.OnConnected);
					this.pipeCommunicator.ConnectAsync();
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Runs as the pipe's connect callback. When connected, it builds a key-list order and
		/// sends it, with the folder taken from the stored key path. When the stored path is empty,
		/// the folder is the default APICRYPT2\Clefs2 folder under the user's Personal folder. When
		/// not connected, it only shows a message.
		/// </summary>
		private void OnConnected()
		{
			if (this.pipeCommunicator.IsConnected)
			{
				OrderBuilder orderBuilder = new OrderBuilder();
				// The application id is read from the assembly's embedded resource set and cast to
				// string, so a missing or non-string resource would not give a usable id.
				orderBuilder.ApplicationId = (string)new System.Resources.ResourceManager("ApimailV3.ResourceApimailV3", System.Reflection.Assembly.GetExecutingAssembly()).GetObject("APPID");
				orderBuilder.SetAction("apicrypt_getKeyList");
				if (this.apicrypt2Options.KeyPath.Length == 0)
				{
					orderBuilder.AddOrReplaceParam("folder", string.Format("{0}\\APICRYPT2\\Clefs2\\", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
				}
				else
				{
					orderBuilder.AddOrReplaceParam("folder", this.apicrypt2Options.KeyPath);
				}
				Order order = orderBuilder.Build();
				// The response callback is set before sending so the reply is routed to
				// OnKeyListResponse.
				this.pipeCommunicator._onEndCall = new onEndCall(this.OnKeyListResponse);
				this.pipeCommunicator.SendOrderAsync(order);
				return;
			}
			MessageBox.Show("Impossible de se connecter au compagnon Apicrypt 2, est il bien lancé ? ");
		}
		

		/// <summary>
		/// Hides every panel, then shows at most one chosen by the clicked node's exact name; a
		/// node name not listed here leaves all panels hidden.
		/// </summary>
		private void OnMenuNodeClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			logPanel.Hide();
			tabPanel.Hide();
			folderPanel.Hide();
			contentPanel.Hide();
			serverPanel.Hide();
			accountPanel.Hide();
			securityPanel.Hide();
			proxyPanel.Hide();
			deliveryPanel.Hide();
			sendPanel.Hide();
			archivePanel.Hide();
			if (string.Compare(e.Node.Name, "apicrypt_parametres") == 0 || string.Compare(e.Node.Name, "apicrypt1") == 0)
			{
				contentPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "apicrypt_avance") == 0)
			{
				folderPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "apicrypt2_parametres") == 0 || string.Compare(e.Node.Name, "apicrypt2") == 0)
			{
				tabPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "apicrypt2_avance") == 0)
			{
				logPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "exportation") == 0)
			{
				serverPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "annuaire") == 0)
			{
				securityPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "smime") == 0)
			{
				proxyPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "securite") == 0)
			{
				deliveryPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "divers") == 0)
			{
				accountPanel.Show();
			}
			else if (string.Compare(e.Node.Name, "accountList") == 0)
			{
				this.archivePanel.Show();
			}
			else if (string.Compare(e.Node.Name, "debug") == 0)
			{
				this.sendPanel.Show();
			}
		}

		/// <summary>
		/// Returns 0 and the retriever's X509 text when the lookup reports 0; any other result
		/// gives an empty certificate and -1.
		/// </summary>
		private int GetCpsCertificate(string address, ref string certificate)
		{
			CertifCPSRetrieve certificateRetriever = new CertifCPSRetrieve();
			if (certificateRetriever.getCertificatForEmailWidthGUI(address) == 0)
			{
				certificate = certificateRetriever.X509;
				return 0;
			}
			certificate = "";
			return -1;
		}

		private void OnSpareHandlerC(object sender, EventArgs e)
		{
		}
		
		private void OnSpareHandlerD(object sender, EventArgs e)
		{
		}
		
		private void OnBrowseV1KeyPath(object sender, EventArgs e)
		{
			this.folderDialog.Description = "Chemin des clefs APICRYPT v1 :";
			// Cancelling the dialog leaves the existing path untouched.
			if (this.folderDialog.ShowDialog() != DialogResult.OK) return;
			this.folderTextBox.Text = this.folderDialog.SelectedPath;
		}
		
		private void OnBrowseExportPath(object sender, EventArgs e)
		{
			this.folderDialog.Description = "Chemin d'exportation :";
			if (this.folderDialog.ShowDialog() != DialogResult.OK) return;
			this.generalTextBox.Text = this.folderDialog.SelectedPath;
		}
		
		private void OnDeleteOnServerToggled(object sender, EventArgs e)
		{
			this.accountComboBox.Enabled = this.enableAccountCheck.Checked;
		}
		
		private void OnLdapAnnuToggled(object sender, EventArgs e)
		{
			this.timeoutComboBox.Enabled = this.sslCheck.Checked;
			this.retryComboBox.Enabled = this.sslCheck.Checked;
		}
		
		private void OnSpareHandlerI(object sender, EventArgs e)
		{
		}
		
		private void OnSpareHandlerJ(object sender, EventArgs e)
		{
		}
		
		private void OnBrowseSmimeKeyFile(object sender, EventArgs e)
		{
			this.openFileDialog.Title = "Chemin de la clef privée :";
			this.openFileDialog.Filter = "fichier clef (*.key)|*.key";
			// Only a confirmed file choice replaces the key path and marks the settings as
			// modified.
			if (this.openFileDialog.ShowDialog() != DialogResult.OK) return;
			this.proxyHostTextBox.Text = this.openFileDialog.FileName;
			this.isModified = true;
			MessageBox.Show("Il est nécessaire de relancer Apimail après avoir modifié les paramètres S/MIME");
		}
		
		private void OnFetchPublicKey(object sender, EventArgs e)
		{
			if (serverTextBox.Text.Length > 0)
			{
				// The ref argument writes the certificate straight into selectedAccountName,
				// replacing the public key loaded at startup; a failed lookup sets it to an empty
				// string.
				if (GetCpsCertificate(serverTextBox.Text, ref this.selectedAccountName) != 0)
				{
					certificateTextBox.Text = "Impossible de récupere la clef Public ";
				}
				else
				{
					certificateTextBox.Text = "OK";
				}
			}
			// The restart notice is shown even when the address box is empty and no lookup was
			// made.
			MessageBox.Show("Il est nécessaire de relancer Apimail après avoir modifié les paramètres S/MIME");
		}
		

		/// <summary>
		/// Auto-configuration takes the first key name from the local key list as the mail
		/// identity, downloads a configuration for it, and fills the account fields from the XML
		/// reply. Any exception, including a null list or empty data, ends in the generic failure
		/// message from the catch block.
		/// </summary>
		private void OnAutoConfigure(object sender, EventArgs e)
		{
			XmlReader reader;
			string email;
			EmailCryptUtilsWindowsWrapper cryptUtils;
			string configData;
			ArrayList keyList = null;
			configData = null;
			try
			{
				cryptUtils = new EmailCryptUtilsWindowsWrapper();
				keyList = null;
				cryptUtils.getApicryptKeyList(ref keyList);
				if (keyList.Count == 0)
				{
					// The form is hidden while each message box is open and shown again
					// afterwards.
					Visible = false;
					MessageBox.Show("Aucune clef de cryptage présente autoconfiguration impossible ");
					Visible = true;
					return;
				}
				string mail = (string)keyList[0];
				string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				// Operating system, processor count and runtime version are encoded as UTF-16
				// bytes in Base64 and sent as a query parameter.
				string systemInfo = Convert.ToBase64String(Encoding.Unicode.GetBytes(string.Format("\rOS : {0}\rNombre de processeur : {1} \rVersion .net : {2} \r", Environment.OSVersion, Environment.ProcessorCount, Environment.Version)));
				configData = null;
				// The crypt wrapper is disposed only if it implements IDisposable, and before the
				// download, since it is no longer needed once the key name is read.
				IDisposable disposable = cryptUtils as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
				HttpDownloaderLib.HttpDownloader httpDownloader = new HttpDownloaderLib.HttpDownloader(string.Format(ConfigServeurs.Url("UrlAutoconfig", "http://autoconfig.example") + "/autoconfig/getconfig.php?apimail={0}&version=ApimailV3%20{1}&divers={2}", mail, version, systemInfo));
				httpDownloader.startDownloadWithText(string.Format("Autoconfiguration pour {0}", mail));
				httpDownloader.getData(ref configData);
				if (configData.Length == 0)
				{
					Visible = false;
					MessageBox.Show("Auto configuration impossible");
					Visible = true;
					return;
				}
				bool inRoot = true;
				StringReader stringReader = new StringReader(configData);
				reader = XmlReader.Create(stringReader);
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// An ERR element anywhere before the root data aborts the whole
						// configuration without changing any field.
						if (string.Compare(reader.Name, "ERR") == 0)
						{
							Visible = false;
							MessageBox.Show(" Auto configuration impossible");
							Visible = true;
							reader.Close();
							return;
						}
						if (string.Compare(reader.Name, "root") == 0)
						{
							// The four account fields are cleared on entering root, so any field
							// the reply does not supply ends up empty rather than keeping its old
							// value.
							serverTextBox.Text = "";
							loginTextBox.Text = "";
							passwordTextBox.Text = "";
							addressTextBox.Text = "";
							// The inner loop walks root's children until root's own end tag.
							// ReadElementContentAsString already moves past each handled element,
							// so only unhandled nodes need an explicit Read.
							while (inRoot)
							{
								XmlNodeType nodeType = reader.NodeType;
								if (nodeType != XmlNodeType.Element)
								{
									if (nodeType != XmlNodeType.EndElement)
									{
										reader.Read();
									}
									else if (string.Compare(reader.Name, "root") == 0)
									{
										inRoot = false;
									}
									else
									{
										reader.Read();
									}
								}
								else if (string.Compare(reader.Name, "popaccount") == 0)
								{
									loginTextBox.Text = reader.ReadElementContentAsString();
								}
								else if (string.Compare(reader.Name, "smtp") == 0)
								{
									this.addressTextBox.Text = reader.ReadElementContentAsString();
								}
								else if (string.Compare(reader.Name, "pop3") == 0)
								{
									this.passwordTextBox.Text = reader.ReadElementContentAsString();
								}
								else if (string.Compare(reader.Name, "auth") == 0)
								{
									// An auth element creates and registers an email account when
									// none exists yet, so the SMTP settings have an object to go
									// into.
									if (this.emailParam == null)
									{
										Options.ApiV3EmailParam apiV3EmailParam = new Options.ApiV3EmailParam();
										this.emailParam = apiV3EmailParam;
										this.optionManager.addEmailAccount(apiV3EmailParam);
									}
									string authValue = reader.ReadElementContentAsString();
									// "ON" sets SMTP authentication on port 587 and "OFF" sets it
									// off on port 25; any other value leaves both settings
									// unchanged.
									if (string.Compare(authValue, "ON") == 0)
									{
										emailParam.SmtpAuth = true;
										emailParam.SmtpPort = 587;
									}
									else if (string.Compare(authValue, "OFF") == 0)
									{
										emailParam.SmtpAuth = false;
										emailParam.SmtpPort = 25;
									}
								}
								else if (string.Compare(reader.Name, "crypt") == 0)
								{
									// The crypt value is read only to move past the element; its
									// content is discarded.
									reader.ReadElementContentAsString();
								}
								else if (string.Compare(reader.Name, "email") == 0)
								{
									email = reader.ReadElementContentAsString();
									// Only the text before the first comma is kept; "a@x,b@y"
									// becomes "a@x".
									if (email.Contains(","))
									{
										char[] separators = ",".ToCharArray();
										email = email.Split(separators)[0];
									}
									serverTextBox.Text = email;
								}
								else
								{
									reader.Read();
								}
							}
						}
					}
				}
				reader.Close();
			}
			catch (Exception)
			{
				Visible = false;
				MessageBox.Show("Auto configuration impossible");
				Visible = true;
			}
		}

		/// <summary>
		/// Copies the account fields into emailParam. A new object is added to optionManager, while
		/// an existing one replaces account 0. The same control-to-property mapping as in
		/// OnLoadSettings is used. The advanced SMTP dialog then edits that object.
		/// </summary>
		private void OnSaveEmailAccount(object sender, EventArgs e)
		{
			if (emailParam == null)
			{
				emailParam = new Options.ApiV3EmailParam();
				this.emailParam.MailFrom = this.serverTextBox.Text;
				this.emailParam.NomCompte = this.serverTextBox.Text;
				this.emailParam.UserPOP = this.loginTextBox.Text;
				this.emailParam.PasswordPOP = this.portTextBox.Text;
				this.emailParam.ServeurPop = this.passwordTextBox.Text;
				this.emailParam.ServeurSmtp = this.addressTextBox.Text;
				this.emailParam.DelayDeleteFromServer = this.enableAccountCheck.Checked;
				if (this.emailParam.DelayDeleteFromServer == true)
				{
					// int.Parse throws if the combo text is not a whole number; this runs only
					// when delete-from-server is checked.
					this.emailParam.LeaveOnServerFor = int.Parse(this.accountComboBox.Text);
				}
				optionManager.addEmailAccount(this.emailParam);
			}
			else
			{
				this.emailParam.MailFrom = this.serverTextBox.Text;
				this.emailParam.NomCompte = this.serverTextBox.Text;
				this.emailParam.UserPOP = this.loginTextBox.Text;
				this.emailParam.PasswordPOP = this.portTextBox.Text;
				this.emailParam.ServeurPop = this.passwordTextBox.Text;
				this.emailParam.ServeurSmtp = this.addressTextBox.Text;
				this.emailParam.DelayDeleteFromServer = this.enableAccountCheck.Checked;
				if (this.emailParam.DelayDeleteFromServer == true)
				{
					this.emailParam.LeaveOnServerFor = int.Parse(this.accountComboBox.Text);
				}
				optionManager.replaceEmailAccount(0, this.emailParam);
			}
			FrmAdvancedSMTP frmAdvancedSMTP = new FrmAdvancedSMTP(this.emailParam);
			frmAdvancedSMTP.ShowDialog();
			// Only a confirmed dialog replaces the emailParam field with the dialog's returned
			// object.
			if (!frmAdvancedSMTP.WasCancelled())
			{
				this.emailParam = frmAdvancedSMTP.GetEmailParam();
			}
		}

		private void OnSpareHandlerO(object sender, EventArgs e)
		{
		}

		private void OnProxyModeChanged(object sender, EventArgs e)
		{
			// In proxy mode, signing and the local key folder controls are disabled.
			this.certificateCheck.Enabled = !this.notifyCheck.Checked;
			this.folderTextBox.Enabled = !this.notifyCheck.Checked;
			this.folderBrowseButton.Enabled = !this.notifyCheck.Checked;
		}

		private void OnTreeSelectionChanged(object sender, TreeViewEventArgs e)
		{
		}

		private void OnSettingEdited(object sender, EventArgs e)
		{
			this.isModified = true;
		}

		private void OnForgetX509Certificate(object sender, EventArgs e)
		{
			// The X509 value is cleared on both globalOptions and the manager's GlobalOptions
			// before saving.
			globalOptions.X509 = "";
			optionManager.GlobalOptions.X509 = "";
			optionManager.save();
			Visible = false;
			MessageBox.Show("Certificat X509 oublié merci de relancer Apimail avec votre nouvelle carte CPS");
			Visible = true;
		}

		private void OnSpareHandlerT(object sender, EventArgs e)
		{
		}

		private void OnSmimeRestartNotice(object sender, EventArgs e)
		{
			MessageBox.Show("Il est nécessaire de relancer Apimail après avoir modifié les paramètres S/MIME");
		}

		/// <summary>
		/// Creates or deletes the marker file that OnLoadSettings checks. I/O errors are swallowed,
		/// so the file state can differ from the checkbox without notice.
		/// </summary>
		private void OnNoCpsFlagChanged(object sender, EventArgs e)
		{
			if (this.signatureCheck.Checked)
			{
				try
				{
					// Close releases the handle that File.Create returns, so the file is left
					// empty and unlocked.
					File.Create(string.Format("{0}\\nocps.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))).Close();
				}
				catch (Exception)
				{
				}
			}
			else
			{
				try
				{
					File.Delete(string.Format("{0}\\nocps.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
				}
				catch (Exception)
				{
				}
			}
		}

		private void OnShowPasswordToggled(object sender, EventArgs e)
		{
			if (this.receiptCheck.Checked)
			{
				// A '\0' PasswordChar shows the text in clear; '*' masks it again.
				this.portTextBox.PasswordChar = '\0';
			}
			else
			{
				this.portTextBox.PasswordChar = '*';
			}
		}

		private void OnLdapOptionsChanged(object sender, EventArgs e)
		{
			this.deliveryTextBox.Enabled = this.deliveryCheck.Checked;
			this.deliveryPortTextBox.Enabled = this.deliveryCheck.Checked;
			this.deliveryHostTextBox.Enabled = this.deliveryCheck.Checked;
			this.logLevelTextBox.Enabled = this.deliveryCheck.Checked;
		}

		private void OnEmailAddressValidated(object sender, EventArgs e)
		{
			// Warns, without blocking, when the typed address matches the pattern tested here;
			// DefaultDesktopOnly shows the box on the active desktop.
			if (serverTextBox.Text.Contains("@medical") && serverTextBox.Text.EndsWith("mailhost.example"))
			{
				MessageBox.Show("Attention cette adresse email doit être votre adresse de retour(Intermedic, Orange ou autre)\r\nEn cas de doute appelez le support technique Apicrypt au 01 02 03 04 05", "Erreur de configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private void OnDebugOptionChanged(object sender, EventArgs e)
		{
			// The prompt runs only when the box becomes checked. Answering No unchecks it, which
			// raises this handler again with Checked false and so shows no second prompt.
			if (readReceiptCheck.Checked 
				&& MessageBox.Show("Attention l'enregistrement des informations de débugage va ralentir légérement la relève des emails, n'utilisez  cette option que sur demande du support Apicrypt, voulez vous continuer ?","",MessageBoxButtons.YesNo) == DialogResult.No) {
					this.readReceiptCheck.Checked = false;
				}
		}

		private void OnChangePasswordClicked(object sender, EventArgs e)
		{
			this.Visible = false;
			FrmAskForNewPassword frmAskForNewPassword = new FrmAskForNewPassword();
			frmAskForNewPassword.ShowDialog();
			if (!frmAskForNewPassword.Cancelled)
			{
				// The new key is applied and saved only after a second Yes; cancelling either
				// dialog changes nothing.
				if (MessageBox.Show("Attention la modification des paramètres de séucrité va prendre quelques minutes ", "Attention", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					optionManager.setNewCryptKey(frmAskForNewPassword.Password);
					optionManager.save();
				}
			}
			this.Visible = true;
		}

		private void OnSpareHandlerA(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerB(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The dialog result is not checked, so whatever SelectedPath holds after the dialog closes
		/// is written into the attachment export box.
		/// </summary>
		private void OnBrowseUnExportPath(object sender, EventArgs e)
		{
			folderDialog.Description = "Chemin d'exportation :";
			folderDialog.ShowDialog();
			advancedTextBox.Text = folderDialog.SelectedPath;
		}

		private void OnSpareHandlerD2(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerE(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerF(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerG(object sender, EventArgs e)
		{
		}

		private void OnAddAccountClicked(object sender, EventArgs e)
		{
			int index;
			string[] row;
			ArrayList accounts;
			Options.AV3Account account;
			Options.AV3Account newAccount = new Options.AV3Account();
			// The new account object is filled by the dialog; it is added and saved only when the
			// dialog is not cancelled.
			FrmCreateNewAccount frmCreateNewAccount = new FrmCreateNewAccount(newAccount, this.apiConfig.CryptCPS);
			frmCreateNewAccount.ShowDialog();
			if (!frmCreateNewAccount.Cancelled)
			{
				accountList.addAccount(newAccount);
				accountList.saveAccountList();
			}
			// The list is always reloaded and the grid rebuilt, one row of name and base folder
			// per account in list order, so grid row indexes match list indexes.
			accountList.loadAccountList();
			accountGrid.Rows.Clear();
			accounts = accountList.ListAccount;
			index = 0;
			if (0 < accounts.Count)
			{
				do
				{
					account = (Options.AV3Account) accounts[index];
					row = new string[2];
					row[0] = account.AccountName;
					row[1] = account.AccountBaseFolder;
					accountGrid.Rows.Add(row);
					index = index + 1;
				}
				while (index < accounts.Count);
			}
			accountGrid.Refresh();
		}

		private void OnDeleteAccountClicked(object sender, EventArgs e)
		{
			int index;
			string[] row;
			// Deletion needs exactly one selected row. Its grid index is used as the list index,
			// which holds because the grid is always rebuilt in list order.
			if (accountGrid.SelectedRows.Count == 1)
			{
				accountList.deleteAccountAt(accountGrid.SelectedRows[0].Index);
				accountList.saveAccountList();
			}
			accountList.loadAccountList();
			accountGrid.Rows.Clear();
			ArrayList arrayList = accountList.ListAccount;
			index = 0;
			if (0 < arrayList.Count)
			{
				do
				{
					Options.AV3Account aV3Account = (Options.AV3Account)arrayList[index];
					row = new string[2];
					row[0] = aV3Account.AccountName;
					row[1] = aV3Account.AccountBaseFolder;
					accountGrid.Rows.Add(row);
					index = index + 1;
				}
				while (index < arrayList.Count);
			}
			accountGrid.Refresh();
		}

		private void OnAccountCellClicked(object sender, DataGridViewCellEventArgs e)
		{
		}

		private void OnSpareHandlerK(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerL(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerM(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerN(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerO2(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerP(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerQ(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerR(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerS(object sender, EventArgs e)
		{
		}

		private void OnSpareHandlerT2(object sender, EventArgs e)
		{
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
		}

		private void OnSpareHandlerV(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The delete-delay combo is usable only while its checkbox is checked.
		/// </summary>
		private void OnDelayDeleteChanged(object sender, EventArgs e)
		{
			this.logTraceComboBox.Enabled = this.logTraceCheck.Checked;
		}

		private void OnAutoCheckChanged(object sender, EventArgs e)
		{
			this.logVerboseComboBox.Enabled = this.logVerboseCheck.Checked;
		}

		/// <summary>
		/// Enabling the protocol connects the pipe if it exists and is not connected; the key list
		/// then arrives through OnConnected. Disabling it disconnects and disables every dependent
		/// control.
		/// </summary>
		private void OnApicryptEnabledChanged(object sender, EventArgs e)
		{
			ServicePipeCommunicator communicator;
			if (generalCheck.Checked) {
				try
				{
					communicator = pipeCommunicator;
					if (communicator != null && !communicator.IsConnected)
					{
						this.pipeCommunicator._onEndConnect = new onEndConnect(this.OnConnected);
						this.pipeCommunicator.ConnectAsync();
					}
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
				this.serverPortComboBox.Enabled = true;
				this.passwordBox.Enabled = true;
				this.logVerboseCheck.Enabled = true;
				// The delay combos are re-enabled only if their checkboxes are checked, so an
				// unchecked option keeps its combo disabled.
				if (this.logVerboseCheck.Checked)
				{
					this.logVerboseComboBox.Enabled = true;
				}
				this.logTraceCheck.Enabled = true;
				if (this.logTraceCheck.Checked)
				{
					this.logTraceComboBox.Enabled = true;
				}
			}
			else
			{
				communicator = pipeCommunicator;
				if (communicator != null && communicator.IsConnected)
				{
					this.pipeCommunicator.Disconnect();
				}
				this.serverPortComboBox.Enabled = false;
				this.passwordBox.Enabled = false;
				this.logVerboseCheck.Enabled = false;
				this.logVerboseComboBox.Enabled = false;
				this.logTraceCheck.Enabled = false;
				this.logTraceComboBox.Enabled = false;
			}
		}

		/// <summary>
		/// On a successful reply, the key combo is refilled with the text of each "key" child of
		/// the response data. An empty list turns the protocol checkbox off with a message. A
		/// failed reply leaves the items untouched.
		/// </summary>
		private void OnKeyListReceived(OrderResponse response)
		{
			if (response.IsSuccess())
			{
				this.serverPortComboBox.Items.Clear();
				IEnumerable<XElement> keys = response.Data.Elements("key");
				this.serverPortComboBox.Items.Clear();
				foreach (XElement key in keys)
				{
					string nodeKey = (string) key;
					this.serverPortComboBox.Items.Add(nodeKey);
				}
				if (this.serverPortComboBox.Items.Count == 0)
				{
					MessageBox.Show("Aucune clef Apicrypt présente , l'option est desactivée");
					this.generalCheck.Checked = false;
				}
			}
		}

		private void OnKeyListResponse(OrderResponse response)
		{
			// Invoke runs OnKeyListReceived synchronously on the thread that owns the combo box,
			// so the items are changed only on that thread whichever thread delivers the pipe
			// reply.
			this.serverPortComboBox.Invoke(new OptionWindow.OrderResponseHandler(this.OnKeyListReceived), new object[]
			{
				response
			});
		}

		private void OnVisibleCheck(object sender, EventArgs e)
		{
			// Re-applies the protocol enable logic whenever rowPanel3 is visible, so the
			// connection and control states follow the checkbox again.
			if (rowPanel3.Visible)
			{
				OnApicryptEnabledChanged(null, null);
			}
		}
	}
}
