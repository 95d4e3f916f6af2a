using System;
using System.IO;
using Options;

namespace ApimailV3
{
	public partial class OptionWindow
	{
		/// <summary>
		/// Trims first. Empty, non-numeric or out-of-range text gives defaut: " 15 " gives 15 and
		/// "abc" gives defaut.
		/// </summary>
		private static int ParseOr(string text, int defaut)
		{
			int value;
			return int.TryParse(text.Trim(), out value) ? value : defaut;
		}

		/// <summary>
		/// Enregistre les options (inverse de OnLoadSettings).
		/// </summary>
		private void Save()
		{
			// An account is only created when an address is typed; otherwise the whole account
			// block is skipped.
			if (emailParam == null && serverTextBox.Text.Length > 0)
			{
				emailParam = new ApiV3EmailParam();
				optionManager.addEmailAccount(emailParam);
			}
			if (emailParam != null)
			{
				emailParam.MailFrom = serverTextBox.Text;
				emailParam.NomCompte = serverTextBox.Text;
				emailParam.UserPOP = loginTextBox.Text;
				emailParam.PasswordPOP = portTextBox.Text;
				emailParam.ServeurPop = passwordTextBox.Text;
				emailParam.ServeurSmtp = addressTextBox.Text;
				emailParam.DelayDeleteFromServer = enableAccountCheck.Checked;
				emailParam.SavePopDLDebug = readReceiptCheck.Checked;
				if (emailParam.DelayDeleteFromServer)
				{
					// A non-numeric delay keeps the previous value.
					emailParam.LeaveOnServerFor = ParseOr(accountComboBox.Text, emailParam.LeaveOnServerFor);
				}
				// The account always goes in slot 0.
				optionManager.replaceEmailAccount(0, emailParam);
			}
			// Both export sections must exist, because a null result throws here.
			ApiV3ExportOptions bioExportOptions = optionManager.getExportOptions("biologie");
			bioExportOptions.ExportPath = generalTextBox.Text;
			bioExportOptions.AutoExport = generalOptionCheck.Checked;
			bioExportOptions.ExportPreHPRIM = autoStartCheck.Checked;
			bioExportOptions.ExportExt = modeComboBox.Text;
			bioExportOptions.ExportLastNameFirstName = modeNoneRadio.Checked;
			// Loading checks ExportLastNameFirstName before this name, so "8caracteres" is also
			// stored when modeNoneRadio is selected.
			bioExportOptions.ExportFileName = modeSimpleRadio.Checked ? "Resutext" : "8caracteres";
			ApiV3ExportOptions attachmentExportOptions = optionManager.getExportOptions("pj");
			attachmentExportOptions.ExportPath = advancedTextBox.Text;
			attachmentExportOptions.AutoExport = advancedCheck.Checked;
			globalOptions.ShowInTaskBarWhenMinimized = priorityCheck.Checked;
			globalOptions.CryptMBox = serverCheck.Checked;
			globalOptions.OpenPJAfterSave = proxyEnabledCheck.Checked;
			globalOptions.AskHPRIMHeader = deliveryReceiptCheck.Checked;
			globalOptions.ExportImageFile = serverTlsCheck.Checked;
			globalOptions.RenamePJIfExist = serverSslCheck.Checked;
			globalOptions.PublicKey = selectedAccountName;
			apicryptParam.KeyPath = folderTextBox.Text;
			apicryptParam.ProxyMode = notifyCheck.Checked;
			apicryptParam.DefaultSignApi = certificateCheck.Checked;
			globalOptions.AutoCheckDelay = ParseOr(protocolComboBox.Text, 0);
			// A delay of 0 or unparsable text turns automatic checking off; "10" gives a 10 delay
			// with checking on.
			globalOptions.AutoCheckMail = globalOptions.AutoCheckDelay > 0;
			globalOptions.PopupOnNewMail = receiptFullRadio.Checked;
			globalOptions.NotifyOnNewMail = receiptSimpleRadio.Checked;
			annuaireOptions.SyncAnnu = sslCheck.Checked;
			// UrlParam holds at least four ';' fields, and only fields 2 and 3 come from the form.
			// "a;b" is padded to four and the nulls join as empty, giving for example "a;b;10;3".
			string[] urlParts = (annuaireOptions.UrlParam.Length > 0 ? annuaireOptions.UrlParam : ";;;").Split(';');
			if (urlParts.Length < 4)
			{
				Array.Resize(ref urlParts, 4);
			}
			urlParts[2] = timeoutComboBox.Text;
			urlParts[3] = retryComboBox.Text;
			annuaireOptions.UrlParam = string.Join(";", urlParts);
			annuaireOptions.UseLdap = deliveryCheck.Checked;
			globalOptions.SplitEmailMultiHPRIM = deliveryEnabledCheck.Checked;
			annuaireOptions.BaseDNNoProxy = deliveryPortTextBox.Text;
			annuaireOptions.BaseDNProxy = deliveryHostTextBox.Text;
			annuaireOptions.BaseDNInterrop = logLevelTextBox.Text;
			annuaireOptions.LdapAnnu = deliveryTextBox.Text;
			apicrypt2Options.InteropAnnu = tlsCheck.Checked ? 1 : 0;
			globalOptions.TimeoutOnMailInit = ParseOr(serverModeComboBox.Text, globalOptions.TimeoutOnMailInit);
			// After loading, the box holds the placeholder "Clef déjà renseignée". The key file is
			// only read when isModified is set and the path exists.
			if (isModified && File.Exists(proxyHostTextBox.Text))
			{
				globalOptions.PrivateKey = File.ReadAllText(proxyHostTextBox.Text);
			}
			globalOptions.DisableCPS = signatureCheck.Checked;
			globalOptions.SendEmailSuivi = trackingCheck.Checked;
			globalOptions.PasswdPrivateKey = signatureTextBox.Text;
			apicrypt2Options.UseApicrypt2 = generalCheck.Checked;
			apicrypt2Options.KeyPath = keyPathBox.Text;
			apicrypt2Options.Password = passwordBox.Text;
			apicrypt2Options.Username = serverPortComboBox.Text;
			apicrypt2Options.HasAutoCheck = logVerboseCheck.Checked;
			apicrypt2Options.DelayAutoCheck = logVerboseCheck.Checked ? ParseOr(logVerboseComboBox.Text, 0) : 0;
			apicrypt2Options.DelayDeleteOnServer = logTraceCheck.Checked ? ParseOr(logTraceComboBox.Text, 0) : 0;
			optionManager.save();
			// Cleared so a later Save without a new key file does not reread it.
			isModified = false;
		}
	}
}
