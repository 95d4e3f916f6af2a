using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailStore;
using Options;

namespace ApimailV3
{
    /// <summary>
    /// Composition et envoi d'un message (A, Copie, BCC, sujet, texte, pièces jointes, APICRYPT).
    /// </summary>
    public partial class EmailComposer : Form
    {
        /// <summary>
        /// First entry of the APICRYPT key list. Index 0 means no APICRYPT encryption; any higher
        /// index sends with CryptVersion 1 and the selected key.
        /// </summary>
        private const string SansChiffrement = "(aucune)";

        /// <summary>
        /// The SMTP sender is configured once from the account, and the SMTP login reuses the POP
        /// user and password.
        /// </summary>
        public EmailComposer(GestionOption gestionOption, ApiV3EmailParam emailParam, AddressBookWrapper addressBook, MailGestWrapper sentBox)
        {
            _GestionOption = gestionOption;
            _EmailParam = emailParam;
            _AddressBookWrapper = addressBook;
            _MailGestWrapper = sentBox;
            sExpediteurAdress = emailParam.MailFrom;
            ArrayAttachment = new ArrayList();
            SignatureText = "";
            _Recipients = new string[0];
            ApimailCore.SmtpSender sender = new ApimailCore.SmtpSender();
            sender.setSmtpSrv(emailParam.ServeurSmtp);
            sender.setSmtpPort(emailParam.SmtpPort);
            sender.setUseSmtpAuth(emailParam.SmtpAuth);
            sender.setSmtpUser(emailParam.UserPOP);
            sender.setSmtpPassword(emailParam.PasswordPOP);
            _SmtpSender = sender;
            build_graphical_interface();
            // The three address fields share the address book and the LDAP settings. The base DN
            // follows the APICRYPT proxy mode.
            foreach (ControlApimailV3.controlEmailFinder finder in new[] { EmailFinderTO, EmailFinderCC, EmailFinderBCC })
            {
                finder.AddressBook = addressBook;
                finder.UseLdap = gestionOption.ImportAnnuOptions.UseLdap;
                finder.LdapServer = gestionOption.ImportAnnuOptions.LdapAnnu;
                finder.BaseDn = gestionOption.ParamApicrypt.ProxyMode ? gestionOption.ImportAnnuOptions.BaseDNProxy : gestionOption.ImportAnnuOptions.BaseDNNoProxy;
            }
            // images manquantes (fond vide) : les boutons montrent aussi leur texte
            foreach (ToolStripItem item in EmailComposerToolStrip.Items)
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            buttonAddressBookTO.Text = buttonAddressBookCC.Text = buttonAddressBookBCC.Text = "...";
            // rangée "Sécurisation" : S/MIME puis APICRYPT, à droite du libellé
            tableLayoutPanelToEmailField.SetCellPosition(flowLayoutPanelOtherSecure, new TableLayoutPanelCellPosition(2, 3));
            tableLayoutPanelToEmailField.SetCellPosition(label6, new TableLayoutPanelCellPosition(0, 3));
            tableLayoutPanelToEmailField.SetCellPosition(flowLayoutPanelSecuSMIME, new TableLayoutPanelCellPosition(1, 3));
            tableLayoutPanelToEmailField.SetCellPosition(flowLayoutPanelSecuApicrypt, new TableLayoutPanelCellPosition(1, 4));
            flowLayoutPanelSecuApicrypt.Visible = true;
            flowLayoutPanelSecuSMIME.Visible = true;
            checkBoxSMIMECrypt.CheckedChanged += new EventHandler(checkBoxSMIMECrypt_CheckedChanged_1);
            checkBoxSMIMESign.CheckedChanged += new EventHandler(checkBoxSMIMESign_CheckedChanged);
        }

        private void EmailComposerForm_Load(object sender, EventArgs e)
        {
            // The list is rebuilt on each load so the "(aucune)" entry always sits at index 0.
            comboBoxApicryptSelectedKey.Items.Clear();
            comboBoxApicryptSelectedKey.Items.Add(SansChiffrement);
            // If the crypt helper fails, including on a null key list, the list keeps only
            // "(aucune)" and _EmailCryptUtils may stay null.
            try
            {
                _EmailCryptUtils = _GestionOption.getEmailCryptUtils();
                bool certificatValide = false;
                _EmailCryptUtils.isCertificatValid(ref certificatValide);
                // S/MIME : certificat et clef privée valides dans les options
                checkBoxSMIMECrypt.Enabled = checkBoxSMIMESign.Enabled = certificatValide;
                ArrayList keys = null;
                _EmailCryptUtils.getApicryptKeyList(ref keys);
                foreach (string key in keys)
                {
                    comboBoxApicryptSelectedKey.Items.Add(key);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // Index 1 is the first real key. With "(aucune)" plus one key and DefaultSignApi set,
            // that key is preselected.
            comboBoxApicryptSelectedKey.SelectedIndex = comboBoxApicryptSelectedKey.Items.Count > 1 && _GestionOption.ParamApicrypt.DefaultSignApi ? 1 : 0;
            if (_GestionOption.OptionAPICRYPT2.UseApicrypt2)
            {
                RequestCertificateList();
            }
            // The signature only fills an empty body, and it comes after a blank first line.
            if (richTextBoxBody.Text.Length == 0 && SignatureText.Length > 0)
            {
                richTextBoxBody.Text = "\r\n" + SignatureText;
            }
            timerResizeWindow.Start();
            toolStripButtonSendMail.Enabled = EmailFinderTO.TextEmail.Trim().Length > 0;
            envoyerToolStripMenuItemMenuActionSendMail.Enabled = toolStripButtonSendMail.Enabled;
        }

        /// <summary>
        /// Splits on ';' and ',', drops empty pieces, trims each one and joins them with ", ".
        /// "a@x;b@y,,c@z" gives "a@x, b@y, c@z", and empty text gives "".
        /// </summary>
        private static string Addresses(string text)
        {
            return string.Join(", ", Array.ConvertAll(text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries), a => a.Trim()));
        }

        private void EmailFinderTO_Leave(object sender, EventArgs e)
        {
            // Pieces are not trimmed, so a blank-only field still enables sending.
            // toolStripButtonSendMail_Click rechecks the trimmed text.
            _Recipients = EmailFinderTO.TextEmail.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            toolStripButtonSendMail.Enabled = _Recipients.Length > 0;
            envoyerToolStripMenuItemMenuActionSendMail.Enabled = toolStripButtonSendMail.Enabled;
            errorProvider1.SetError(EmailFinderTO, "");
            timerResizeWindow.Start();
        }

        private void EmailFinderCC_Leave(object sender, EventArgs e)
        {
            timerResizeWindow.Start();
        }

        private void EmailFinderBCC_Leave(object sender, EventArgs e)
        {
            timerResizeWindow.Start();
        }

        // mise en page des champs d'adresses après leur modification
        private void timerResizeWindow_Tick(object sender, EventArgs e)
        {
            timerResizeWindow.Stop();
            float secuSmime = 30F;
            float secuApicrypt = flowLayoutPanelSecuApicrypt.Visible ? 30F : 20F;
            tableLayoutPanelToEmailField.RowStyles[3].Height = secuSmime;
            tableLayoutPanelToEmailField.RowStyles[4].Height = secuApicrypt;
            tableLayoutPanelInterface.RowStyles[0].Height = 120F + secuSmime + secuApicrypt;
            tableLayoutPanelToEmailField.PerformLayout();
            tableLayoutPanelInterface.PerformLayout();
        }

        private void toolStripButtonSendMail_Click(object sender, EventArgs e)
        {
            if (EmailFinderTO.TextEmail.Trim().Length == 0)
            {
                errorProvider1.SetError(EmailFinderTO, "Merci de remplir le champ 'A :'");
                EmailFinderTO.Focus();
                return;
            }
            _Email = new EmailWrapper(true);
            _Email.setEmailFrom(sExpediteurAdress);
            _Email.setEmailTo(Addresses(EmailFinderTO.TextEmail));
            _Email.setEmailCC(Addresses(EmailFinderCC.TextEmail));
            _Email.setEmailBCC(Addresses(EmailFinderBCC.TextEmail));
            _Email.setSubject(textBoxSubject.Text);
            MailPartWrapper body = new MailPartWrapper();
            body.init();
            body.setContentType("text/plain");
            body.setContentEncoding("quoted-printable");
            // Normalises line endings by turning CRLF into LF first, then LF into CRLF, so
            // "a\r\nb\nc" becomes "a\r\nb\r\nc" without a doubled CR. The length passed is the
            // UTF-8 byte count.
            byte[] text = Encoding.UTF8.GetBytes(richTextBoxBody.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            body.setDecodedContent(text, text.Length);
            _Email.addMailPart(body);
            // Attachments follow the body, in list order.
            foreach (MailPartWrapper part in ArrayAttachment)
            {
                _Email.addMailPart(part);
            }
            ApimailCore.SmtpSender smtpSender = (ApimailCore.SmtpSender)_SmtpSender;
            smtpSender.CryptVersion = comboBoxApicryptSelectedKey.SelectedIndex > 0 ? 1 : 0;
            smtpSender.SmimeSign = checkBoxSMIMESign.Checked;
            smtpSender.SmimeCrypt = checkBoxSMIMECrypt.Checked;
            // This is null when loading the crypt helper failed, and then no APICRYPT key is set
            // on the helper.
            if (_EmailCryptUtils != null)
            {
                _EmailCryptUtils.setApicryptUserKey(smtpSender.CryptVersion == 1 ? (string)comboBoxApicryptSelectedKey.SelectedItem : "");
                _EmailCryptUtils.setEmail(_Email);
            }
            _SmtpSender.setEmail(_Email);
            // The form stays disabled until SendThread calls EnableInterface. The wait form exists
            // before the thread starts so SendThread can close it.
            Enabled = false;
            _WaitForm = new FrmWait();
            _WaitForm.Show();
            _WaitForm.Status("Envoi du message");
            Thread thread = new Thread(SendThread);
            thread.Name = "Envoi du message";
            thread.Start();
        }

        private void SendThread()
        {
            // Runs on the worker thread, and 0 means success. Done closes the wait form on both
            // outcomes.
            int result = _SmtpSender.send();
            _WaitForm.Done();
            if (result == 0)
            {
                LastSendTime = DateTime.Now;
                EmailWrapper sent = null;
                _SmtpSender.getEmailObj(ref sent);
                if (_MailGestWrapper != null)
                {
                    // Storing and saving the sent message run under one lock on the sent box, the
                    // same lock other code on that object takes.
                    lock (_MailGestWrapper)
                    {
                        _MailGestWrapper.putEmail(sent);
                        _MailGestWrapper.save();
                    }
                }
                raise_onEmailSent();
                // Sending is re-enabled only after success; after a failure only the interface is.
                EnableInterface();
                EnableSending();
            }
            else
            {
                MessageBox.Show(string.Format("Erreur lors de l'envoi du message :\r\n{0}", _SmtpSender.getErrorString()));
                EnableInterface();
            }
        }
    }
}
