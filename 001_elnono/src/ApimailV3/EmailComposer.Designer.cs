using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Threading;
using System.Resources;
using System.Reflection;


namespace ApimailV3
{
    /// <summary>
    /// Classe gérant l'interface de composition des mails
    /// </summary>
    partial class EmailComposer
    {
        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources gérées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void FillCertificateList(BRILALIN.APICRYPT2.Communicator.OrderResponse response)
        {
            if (response.IsSuccess())
            {
                IEnumerable<XElement> certificates = response.Data.Elements("cert");
                int selectedIndex = 0;
                int index = 0;
                string selectedKey = (string)comboBoxApicryptSelectedKey.SelectedItem;
                comboBoxApicryptSelectedCert.Items.Clear();
                foreach (XElement certificate in certificates)
                {
                    string name = (string)certificate;
                    if (name.ToLower().CompareTo(selectedKey.ToLower()) == 0)
                    {
                        selectedIndex = index;
                    }
                    comboBoxApicryptSelectedCert.Items.Add(name);
                    index++;
                }
                if (comboBoxApicryptSelectedCert.Items.Count > 0)
                comboBoxApicryptSelectedCert.SelectedIndex = selectedIndex;
                comboBoxApicryptSelectedCert.Visible = true;
            }
        }

        private int RequestCertificateList()
        {
            if (comboBoxApicryptSelectedCert.Items.Count != 0)
            {
                return 1;
            }
            BRILALIN.APICRYPT2.Communicator.Translator.XMLOrderTranslator translator = new BRILALIN.APICRYPT2.Communicator.Translator.XMLOrderTranslator();
            BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator communicator = new BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator("ApiPipe", translator);
            BRILALIN.APICRYPT2.Communicator.OrderBuilder builder = new BRILALIN.APICRYPT2.Communicator.OrderBuilder();
            builder.ApplicationId = (string)new ResourceManager("ApimailV3.ResourceApimailV3", Assembly.GetExecutingAssembly()).GetObject("APPID");
            builder.SetAction("apicrypt_getCertificatList");
            builder.AddOrReplaceParam("folder", _GestionOption.OptionAPICRYPT2.KeyPath);
            BRILALIN.APICRYPT2.Communicator.Order order = builder.Build();
            try
            {
                communicator.Connect();
                if (communicator.IsConnected)
                {
                    communicator._onEndCall = new BRILALIN.APICRYPT2.Communicator.onEndCall(OnCertificateListReceived);
                    communicator.SendOrderAsync(order);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return 0;
        }

        private void OnCertificateListReceived(BRILALIN.APICRYPT2.Communicator.OrderResponse response)
        {
            int attempt = 0;
            if (!this.Visible)
            {
                while (attempt < 10)
                {
                    attempt++;
                    Thread.Sleep(500);
                    if (this.Visible)
                    {
                        break;
                    }
                }
            }
            if (this.Visible)
            {
                comboBoxApicryptSelectedCert.Invoke(new OrderResponseCallback(FillCertificateList), new object[] { response });
            }
        }

        public void AppendLog(string text)
        {
            richTextBoxBody.Text = text;
            richTextBoxBody.AppendText("\r\n");
            richTextBoxBody.AppendText(SignatureText);
        }

        public void SetTitle(string title)
        {
            this.Text = title;
        }

        public void SetToAddress(string address)
        {
            EmailFinderTO.TextEmail = address;
            envoyerToolStripMenuItemMenuActionSendMail.Enabled = true;
            toolStripButtonSendMail.Enabled = true;
            EmailFinderTO_Leave(null, null);
        }

        public void SetBccAddress(string address)
        {
            EmailFinderBCC.TextEmail = address;
        }

        public void SetCcAddress(string address)
        {
            EmailFinderCC.TextEmail = address;
        }

        public void SetSubject(string subject)
        {
            textBoxSubject.Text = subject;
        }

        public unsafe int SetNativeContext(ApimailCore.NativeCryptoContext* context)
        {
            _NativeContext = context;
            return 0;
        }

        private void build_graphical_interface()
        {

            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailComposer));
            ///.NET Framework definition of the button bar
            this.menuStripMenuBar = new System.Windows.Forms.MenuStrip();
            this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fermerToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.editionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.couperToolStripMenuItemEditFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.copierToolStripMenuItemEditFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.collerToolStripMenuItemEditFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionnerToutToolStripMenuItemEditFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MessageToolStripMenuItemMainMenuBar = new System.Windows.Forms.ToolStripMenuItem();
            this.ajouterUnFichierToolStripMenuItemMenuAction = new System.Windows.Forms.ToolStripMenuItem();
            this.envoyerToolStripMenuItemMenuActionSendMail = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailComposerToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSendMail = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPjAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemovePj = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddressBook = new System.Windows.Forms.ToolStripButton();
            this.openFileDialogAddPJFile = new System.Windows.Forms.OpenFileDialog();
            this.imageListPJIcone = new System.Windows.Forms.ImageList(this.components);
            this.timerResizeWindow = new System.Windows.Forms.Timer(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.listViewPJ = new System.Windows.Forms.ListView();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.tableLayoutPanelToEmailField = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelOtherSecure = new System.Windows.Forms.FlowLayoutPanel();
            this.labelTxtAutreSecu = new System.Windows.Forms.Label();
            this.EmailFinderTO = new ControlApimailV3.controlEmailFinder();
            this.flowLayoutPanelSecuSMIME = new System.Windows.Forms.FlowLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxSMIMECrypt = new System.Windows.Forms.CheckBox();
            this.checkBoxSMIMESign = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonAddressBookTO = new System.Windows.Forms.Button();
            this.buttonAddressBookCC = new System.Windows.Forms.Button();
            this.buttonAddressBookBCC = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.flowLayoutPanelSecuApicrypt = new System.Windows.Forms.FlowLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxApicryptSelectedKey = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxApicryptSelectedCert = new System.Windows.Forms.ComboBox();
            this.EmailFinderBCC = new ControlApimailV3.controlEmailFinder();
            this.EmailFinderCC = new ControlApimailV3.controlEmailFinder();
            this.tableLayoutPanelInterface = new System.Windows.Forms.TableLayoutPanel();
            this.richTextBoxBody = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripRichTextBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectionnerToutToolStripMenuItemRichTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.copierToolStripMenuItemRichTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.couperToolStripMenuItemRichTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.collerToolStripMenuItemRichTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipSMIMECrypt = new System.Windows.Forms.ToolTip(this.components);

            this.menuStripMenuBar.SuspendLayout();
            this.EmailComposerToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanelToEmailField.SuspendLayout();
            this.flowLayoutPanelOtherSecure.SuspendLayout();
            this.flowLayoutPanelSecuSMIME.SuspendLayout();
            this.flowLayoutPanelSecuApicrypt.SuspendLayout();
            this.tableLayoutPanelInterface.SuspendLayout();
            this.contextMenuStripRichTextBox.SuspendLayout();
            this.SuspendLayout();

            this.menuStripMenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem,
            this.editionToolStripMenuItem,
            this.MessageToolStripMenuItemMainMenuBar});
            this.menuStripMenuBar.Location = new System.Drawing.Point(0, 0);
            this.menuStripMenuBar.Name = "menuStrip1";
            this.menuStripMenuBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStripMenuBar.Size = new System.Drawing.Size(900, 24);
            this.menuStripMenuBar.TabIndex = 0;
            this.menuStripMenuBar.Text = "menuStrip1";
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fermerToolStripMenuItemFile});

            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            this.fichierToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.fichierToolStripMenuItem.Text = "Fichier";

            this.fermerToolStripMenuItemFile.Name = "fermerToolStripMenuItem";
            this.fermerToolStripMenuItemFile.Size = new System.Drawing.Size(111, 22);
            this.fermerToolStripMenuItemFile.Text = "Fermer";
            this.fermerToolStripMenuItemFile.Click += new System.EventHandler(this.fermerToolStripMenuItemFile_Click);

            this.editionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.couperToolStripMenuItemEditFileMenu,
            this.copierToolStripMenuItemEditFileMenu,
            this.collerToolStripMenuItemEditFileMenu,
            this.selectionnerToutToolStripMenuItemEditFileMenu});

            this.editionToolStripMenuItem.Name = "editionToolStripMenuItem";
            this.editionToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.editionToolStripMenuItem.Text = "Edition";
            this.couperToolStripMenuItemEditFileMenu.Name = "couperToolStripMenuItem";
            this.couperToolStripMenuItemEditFileMenu.Size = new System.Drawing.Size(167, 22);
            this.couperToolStripMenuItemEditFileMenu.Text = "Couper";
            this.couperToolStripMenuItemEditFileMenu.Click += new System.EventHandler(this.couperToolStripMenuItemEditFileMenu_Click);

            this.copierToolStripMenuItemEditFileMenu.Name = "copierToolStripMenuItem";
            this.copierToolStripMenuItemEditFileMenu.Size = new System.Drawing.Size(167, 22);
            this.copierToolStripMenuItemEditFileMenu.Text = "Copier";
            this.copierToolStripMenuItemEditFileMenu.Click += new System.EventHandler(this.copierToolStripMenuItemEditFileMenu_Click);

            this.collerToolStripMenuItemEditFileMenu.Name = "collerToolStripMenuItem";
            this.collerToolStripMenuItemEditFileMenu.Size = new System.Drawing.Size
			(167, 22);
            this.collerToolStripMenuItemEditFileMenu.Text = "Coller";
            this.collerToolStripMenuItemEditFileMenu.Click += new System.EventHandler(this.collerToolStripMenuItemEditFileMenu_Click);

            this.selectionnerToutToolStripMenuItemEditFileMenu.Name = "selectionnerToutToolStripMenuItem";
            this.selectionnerToutToolStripMenuItemEditFileMenu.Size = new System.Drawing.Size(167, 22);
            this.selectionnerToutToolStripMenuItemEditFileMenu.Text = "Sélectionner Tout";
            this.selectionnerToutToolStripMenuItemEditFileMenu.Click += new System.EventHandler(this.selectionnerToutToolStripMenuItemEditFileMenu_Click);

            this.MessageToolStripMenuItemMainMenuBar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ajouterUnFichierToolStripMenuItemMenuAction,
            this.envoyerToolStripMenuItemMenuActionSendMail});

            this.MessageToolStripMenuItemMainMenuBar.Name = "MessageToolStripMenuItem";
            this.MessageToolStripMenuItemMainMenuBar.Size = new System.Drawing.Size(65, 20);
            this.MessageToolStripMenuItemMainMenuBar.Text = "Message";
            this.ajouterUnFichierToolStripMenuItemMenuAction.Name = "ajouterUnFichierToolStripMenuItem";
            this.ajouterUnFichierToolStripMenuItemMenuAction.Size = new System.Drawing.Size(166, 22);
            this.ajouterUnFichierToolStripMenuItemMenuAction.Text = "Ajouter un fichier";
            this.ajouterUnFichierToolStripMenuItemMenuAction.Click += new System.EventHandler(this.ajouterUnFichierToolStripMenuItemMenuAction_Click);

            this.envoyerToolStripMenuItemMenuActionSendMail.Name = "envoyerToolStripMenuItem";
            this.envoyerToolStripMenuItemMenuActionSendMail.Size = new System.Drawing.Size(166, 22);
            this.envoyerToolStripMenuItemMenuActionSendMail.Text = "Envoyer";
            this.envoyerToolStripMenuItemMenuActionSendMail.Click += new System.EventHandler(this.envoyerToolStripMenuItemMenuActionSendMail_Click);

            this.EmailComposerToolStrip.AutoSize = false;
            this.EmailComposerToolStrip.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.EmailComposerToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSendMail,
            this.toolStripSeparator1,
            this.toolStripButtonPjAdd,
            this.toolStripButtonRemovePj,
            this.toolStripSeparator2,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonAddressBook});
            this.EmailComposerToolStrip.Location = new System.Drawing.Point(0, 24);
            this.EmailComposerToolStrip.MinimumSize = new System.Drawing.Size(0, 30);
            this.EmailComposerToolStrip.Name = "toolStrip1";
            this.EmailComposerToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.EmailComposerToolStrip.Size = new System.Drawing.Size(900, 37);
            this.EmailComposerToolStrip.Stretch = true;
            this.EmailComposerToolStrip.TabIndex = 1;
            this.EmailComposerToolStrip.Text = "toolStripToolsBar";
            this.toolStripButtonSendMail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSendMail.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSendMail.Image")));
            this.toolStripButtonSendMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSendMail.Name = "toolStripButtonSendMail";
            this.toolStripButtonSendMail.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonSendMail.Text = "Envoyer";
            this.toolStripButtonSendMail.Click += new System.EventHandler(this.toolStripButtonSendMail_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            this.toolStripButtonPjAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPjAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPjAdd.Image")));
            this.toolStripButtonPjAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPjAdd.Name = "toolStripButtonPjAdd";
            this.toolStripButtonPjAdd.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonPjAdd.Text = "Ajouter une PJ";
            this.toolStripButtonPjAdd.Click += new System.EventHandler(this.toolStripButtonPjAdd_Click);

            this.toolStripButtonRemovePj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemovePj.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemovePj.Image")));
            this.toolStripButtonRemovePj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemovePj.Name = "toolStripButtonRemovePj";
            this.toolStripButtonRemovePj.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonRemovePj.Text = "Enlever une pièce jointe";
            this.toolStripButtonRemovePj.Click += new System.EventHandler(this.toolStripButtonRemovePj_Click);

            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCut.Image")));
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonCut.Text = "Couper";
            this.toolStripButtonCut.Click += new System.EventHandler(this.toolStripButtonCut_Click);

            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonCopy.Text = "Copier";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);

            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPaste.Image")));
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonPaste.Text = "Coller";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);

            this.toolStripButtonAddressBook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddressBook.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddressBook.Image")));
            this.toolStripButtonAddressBook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddressBook.Name = "toolStripButtonAddressBook";
            this.toolStripButtonAddressBook.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonAddressBook.Text = "Carnet d'adresse";
            this.toolStripButtonAddressBook.Click += new System.EventHandler(this.ShowCarnetAdress);

            this.imageListPJIcone.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPJIcone.ImageStream")));
            this.imageListPJIcone.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPJIcone.Images.SetKeyName(0, "22.png");
            this.timerResizeWindow.Tick += new System.EventHandler(this.timerResizeWindow_Tick);
            this.errorProvider1.ContainerControl = this;
            this.listViewPJ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPJ.Location = new System.Drawing.Point(122, 485);
            this.listViewPJ.Name = "listViewPJ";
            this.listViewPJ.Size = new System.Drawing.Size(775, 20);
            this.listViewPJ.TabIndex = 6;
            this.listViewPJ.UseCompatibleStateImageBehavior = false;
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 482);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 26);
            this.label5.TabIndex = 4;
            this.label5.Text = "Pièces jointes";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Sujet :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textBoxSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSubject.Location = new System.Drawing.Point(122, 150);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(775, 20);
            this.textBoxSubject.TabIndex = 2;
            this.tableLayoutPanelToEmailField.ColumnCount = 3;
            this.tableLayoutPanelInterface.SetColumnSpan(this.tableLayoutPanelToEmailField, 2);
            this.tableLayoutPanelToEmailField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelToEmailField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelToEmailField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanelToEmailField.Controls.Add(this.flowLayoutPanelOtherSecure, 0, 4);
            this.tableLayoutPanelToEmailField.Controls.Add(this.EmailFinderTO, 1, 0);
            this.tableLayoutPanelToEmailField.Controls.Add(this.flowLayoutPanelSecuSMIME, 0, 3);
            this.tableLayoutPanelToEmailField.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelToEmailField.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelToEmailField.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelToEmailField.Controls.Add(this.buttonAddressBookTO, 2, 0);
            this.tableLayoutPanelToEmailField.Controls.Add(this.buttonAddressBookCC, 2, 1);
            this.tableLayoutPanelToEmailField.Controls.Add(this.buttonAddressBookBCC, 2, 2);
            this.tableLayoutPanelToEmailField.Controls.Add(this.label6, 0, 3);
            this.tableLayoutPanelToEmailField.Controls.Add(this.flowLayoutPanelSecuApicrypt, 0, 4);
            this.tableLayoutPanelToEmailField.Controls.Add(this.EmailFinderBCC, 1, 2);
            this.tableLayoutPanelToEmailField.Controls.Add(this.EmailFinderCC, 1, 1);
            this.tableLayoutPanelToEmailField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelToEmailField.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelToEmailField.Name = "tableLayoutPanel2";
            this.tableLayoutPanelToEmailField.RowCount = 5;
            this.tableLayoutPanelToEmailField.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelToEmailField.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelToEmailField.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelToEmailField.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelToEmailField.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelToEmailField.Size = new System.Drawing.Size(894, 141);
            this.tableLayoutPanelToEmailField.TabIndex = 0;
            this.tableLayoutPanelToEmailField.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel2_Paint);
            this.flowLayoutPanelOtherSecure.Controls.Add(this.labelTxtAutreSecu);
            this.flowLayoutPanelOtherSecure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelOtherSecure.Location = new System.Drawing.Point(3, 141);
            this.flowLayoutPanelOtherSecure.Name = "flowLayoutPanelOtherSecure";
            this.flowLayoutPanelOtherSecure.Size = new System.Drawing.Size(74, 14);
            this.flowLayoutPanelOtherSecure.TabIndex = 11;
            this.flowLayoutPanelOtherSecure.Visible = false;
            this.labelTxtAutreSecu.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTxtAutreSecu.AutoSize = true;
            this.labelTxtAutreSecu.Location = new System.Drawing.Point(3, 0);
            this.labelTxtAutreSecu.Name = "labelTxtAutreSecure";
            this.labelTxtAutreSecu.Size = new System.Drawing.Size(0, 13);
            this.labelTxtAutreSecu.TabIndex = 2;
            this.EmailFinderTO.AutoSize = true;
            this.EmailFinderTO.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.EmailFinderTO.BaseDn = "";
            this.EmailFinderTO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailFinderTO.LdapServer = "";
            this.EmailFinderTO.Location = new System.Drawing.Point(83, 3);
            this.EmailFinderTO.Name = "EmailFinderTo";
            this.EmailFinderTO.Size = new System.Drawing.Size(749, 30);
            this.EmailFinderTO.TabIndex = 1;
            this.EmailFinderTO.TextEmail = "";
            this.EmailFinderTO.UseLdap = false;
            this.EmailFinderTO.Enter += new System.EventHandler(this.ControlListClick);
            this.EmailFinderTO.Leave += new System.EventHandler(this.EmailFinderTO_Leave);
            this.flowLayoutPanelSecuSMIME.Controls.Add(this.label9);
            this.flowLayoutPanelSecuSMIME.Controls.Add(this.checkBoxSMIMECrypt);
            this.flowLayoutPanelSecuSMIME.Controls.Add(this.checkBoxSMIMESign);
            this.flowLayoutPanelSecuSMIME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelSecuSMIME.Location = new System.Drawing.Point(3, 111);
            this.flowLayoutPanelSecuSMIME.Name = "flowLayoutPanelSecuSMIME";
            this.flowLayoutPanelSecuSMIME.Size = new System.Drawing.Size(74, 24);
            this.flowLayoutPanelSecuSMIME.TabIndex = 11;
            this.flowLayoutPanelSecuSMIME.Visible = false;


            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 26);
            this.label9.TabIndex = 5;
            this.label9.Text = "S/Mime, options";
            this.checkBoxSMIMECrypt.AutoSize = true;
            this.checkBoxSMIMECrypt.Location = new System.Drawing.Point(3, 29);
            this.checkBoxSMIMECrypt.Name = "checkBoxSMIMECrypt";
            this.checkBoxSMIMECrypt.Size = new System.Drawing.Size(59, 17);
            this.checkBoxSMIMECrypt.TabIndex = 3;
            this.checkBoxSMIMECrypt.TabStop = false;
            this.checkBoxSMIMECrypt.Text = "Crypter";
            this.checkBoxSMIMECrypt.UseVisualStyleBackColor = true;
            this.checkBoxSMIMESign.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxSMIMESign.AutoSize = true;
            this.checkBoxSMIMESign.Location = new System.Drawing.Point(3, 52);
            this.checkBoxSMIMESign.Name = "checkBoxSMIMESign";
            this.checkBoxSMIMESign.Size = new System.Drawing.Size(56, 17);
            this.checkBoxSMIMESign.TabIndex = 4;
            this.checkBoxSMIMESign.TabStop = false;
            this.checkBoxSMIMESign.Text = "Signer";
            this.checkBoxSMIMESign.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "A :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 36);
            this.label2.TabIndex = 1;
            this.label2.Text = "Copie :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 36);
            this.label3.TabIndex = 2;
            this.label3.Text = "BCC :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAddressBookTO.AutoSize = true;
            this.buttonAddressBookTO.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddressBookTO.Image")));
            this.buttonAddressBookTO.Location = new System.Drawing.Point(838, 3);
            this.buttonAddressBookTO.Name = "buttonAddressBookTO";
            this.buttonAddressBookTO.Size = new System.Drawing.Size(35, 30);
            this.buttonAddressBookTO.TabIndex = 6;
            this.buttonAddressBookTO.TabStop = false;
            this.buttonAddressBookTO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAddressBookTO.UseVisualStyleBackColor = false;
            this.buttonAddressBookTO.Click += new System.EventHandler(this.ShowContactListingToSelectTO);
            this.buttonAddressBookCC.AutoSize = true;
            this.buttonAddressBookCC.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddressBookCC.Image")));
            this.buttonAddressBookCC.Location = new System.Drawing.Point(838, 39);
            this.buttonAddressBookCC.Name = "buttonAddressBookCC";
            this.buttonAddressBookCC.Size = new System.Drawing.Size(35, 30);
            this.buttonAddressBookCC.TabIndex = 7;
            this.buttonAddressBookCC.TabStop = false;
            this.buttonAddressBookCC.UseVisualStyleBackColor = true;
            this.buttonAddressBookCC.Click += new System.EventHandler(this.ShowContactListingToSelectCC);
            this.buttonAddressBookBCC.AutoSize = true;
            this.buttonAddressBookBCC.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddressBookBCC.Image")));
            this.buttonAddressBookBCC.Location = new System.Drawing.Point(838, 75);
            this.buttonAddressBookBCC.Name = "buttonAddressBookBCC";
            this.buttonAddressBookBCC.Size = new System.Drawing.Size(35, 30);
            this.buttonAddressBookBCC.TabIndex = 8;
            this.buttonAddressBookBCC.TabStop = false;
            this.buttonAddressBookBCC.UseVisualStyleBackColor = true;
            this.buttonAddressBookBCC.Click += new System.EventHandler(this.ShowContactListingToSelectBCC);
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(83, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(749, 30);
            this.label6.TabIndex = 9;
            this.label6.Text = "Sécurisation :";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flowLayoutPanelSecuApicrypt.Controls.Add(this.label10);
            this.flowLayoutPanelSecuApicrypt.Controls.Add(this.label7);
            this.flowLayoutPanelSecuApicrypt.Controls.Add(this.comboBoxApicryptSelectedKey);
            this.flowLayoutPanelSecuApicrypt.Controls.Add(this.label8);
            this.flowLayoutPanelSecuApicrypt.Controls.Add(this.comboBoxApicryptSelectedCert);
            this.flowLayoutPanelSecuApicrypt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelSecuApicrypt.Location = new System.Drawing.Point(83, 141);
            this.flowLayoutPanelSecuApicrypt.Name = "flowLayoutPanelSecuApicrypt";
            this.flowLayoutPanelSecuApicrypt.Size = new System.Drawing.Size(749, 14);
            this.flowLayoutPanelSecuApicrypt.TabIndex = 10;
            this.flowLayoutPanelSecuApicrypt.Visible = false;
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Apicrypt :";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(60, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Clef  :";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            this.comboBoxApicryptSelectedKey.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxApicryptSelectedKey.FormattingEnabled = true;
            this.comboBoxApicryptSelectedKey.Location = new System.Drawing.Point(100, 3);
            this.comboBoxApicryptSelectedKey.Name = "comboBoxApicryptSelectedKey";
            this.comboBoxApicryptSelectedKey.Size = new System.Drawing.Size(137, 21);
            this.comboBoxApicryptSelectedKey.TabIndex = 3;
            this.comboBoxApicryptSelectedKey.TabStop = false;
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(243, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Certificat :";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            this.comboBoxApicryptSelectedCert.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.comboBoxApicryptSelectedCert.FormattingEnabled = true;
            this.comboBoxApicryptSelectedCert.Location = new System.Drawing.Point(303, 3);
            this.comboBoxApicryptSelectedCert.Name = "comboBoxApicryptSelectedCert";
            this.comboBoxApicryptSelectedCert.Size = new System.Drawing.Size(137, 21);
            this.comboBoxApicryptSelectedCert.TabIndex = 4;
            this.comboBoxApicryptSelectedCert.TabStop = false;
            this.EmailFinderBCC.AutoSize = true;
            this.EmailFinderBCC.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.EmailFinderBCC.BaseDn = "";
            this.EmailFinderBCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailFinderBCC.LdapServer = "";
            this.EmailFinderBCC.Location = new System.Drawing.Point(83, 75);
            this.EmailFinderBCC.Name = "EmailFinderBCC";
            this.EmailFinderBCC.Size = new System.Drawing.Size(749, 30);
            this.EmailFinderBCC.TabIndex = 5;
            this.EmailFinderBCC.TextEmail = "";
            this.EmailFinderBCC.UseLdap = false;
            this.EmailFinderBCC.Enter += new System.EventHandler(this.ControlListClick);
            this.EmailFinderBCC.Leave += new System.EventHandler(this.EmailFinderBCC_Leave);
            this.EmailFinderCC.AutoSize = true;
            this.EmailFinderCC.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.EmailFinderCC.BaseDn = "";
            this.EmailFinderCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailFinderCC.LdapServer = "";
            this.EmailFinderCC.Location = new System.Drawing.Point(83, 39);
            this.EmailFinderCC.Name = "EmailFinderCC";
            this.EmailFinderCC.Size = new System.Drawing.Size(749, 30);
            this.EmailFinderCC.TabIndex = 4;
            this.EmailFinderCC.TextEmail = "";
            this.EmailFinderCC.UseLdap = false;
            this.EmailFinderCC.Enter += new System.EventHandler(this.ControlListClick);
            this.EmailFinderCC.Leave += new System.EventHandler(this.EmailFinderCC_Leave);


            this.tableLayoutPanelInterface.ColumnCount = 2;
            this.tableLayoutPanelInterface.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.24736F));
            this.tableLayoutPanelInterface.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 86.75264F));
            this.tableLayoutPanelInterface.Controls.Add(this.tableLayoutPanelToEmailField, 0, 0);
            this.tableLayoutPanelInterface.Controls.Add(this.textBoxSubject, 1, 1);
            this.tableLayoutPanelInterface.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanelInterface.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanelInterface.Controls.Add(this.listViewPJ, 1, 3);
            this.tableLayoutPanelInterface.Controls.Add(this.richTextBoxBody, 0, 2);
            this.tableLayoutPanelInterface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelInterface.Location = new System.Drawing.Point(0, 61);
            this.tableLayoutPanelInterface.Name = "tableLayoutPanel1";
            this.tableLayoutPanelInterface.RowCount = 5;
            this.tableLayoutPanelInterface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 147F));
            this.tableLayoutPanelInterface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.851986F));
            this.tableLayoutPanelInterface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 86.80347F));
            this.tableLayoutPanelInterface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.344533F));
            this.tableLayoutPanelInterface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelInterface.Size = new System.Drawing.Size(900, 529);
            this.tableLayoutPanelInterface.TabIndex = 2;
            this.richTextBoxBody.AcceptsTab = true;
            this.tableLayoutPanelInterface.SetColumnSpan(this.richTextBoxBody, 2);
            this.richTextBoxBody.ContextMenuStrip = this.contextMenuStripRichTextBox;
            this.richTextBoxBody.DetectUrls = false;
            this.richTextBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBody.Location = new System.Drawing.Point(3, 171);
            this.richTextBoxBody.Name = "richTextBoxBody";
            this.richTextBoxBody.Size = new System.Drawing.Size(894, 308);
            this.richTextBoxBody.TabIndex = 3;
            this.richTextBoxBody.Text = "";
            this.richTextBoxBody.Enter += new System.EventHandler(this.OnBodyEnter);
            this.richTextBoxBody.Leave += new System.EventHandler(this.OnBodyLeave);
            this.contextMenuStripRichTextBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectionnerToutToolStripMenuItemRichTextBox,
            this.copierToolStripMenuItemRichTextBox,
            this.couperToolStripMenuItemRichTextBox,
            this.collerToolStripMenuItemRichTextBox});
            this.contextMenuStripRichTextBox.Name = "contextMenuStripRichTextBox";
            this.contextMenuStripRichTextBox.Size = new System.Drawing.Size(168, 92);
            this.selectionnerToutToolStripMenuItemRichTextBox.Name = "selectionnerToutToolStripMenuItem1";
            this.selectionnerToutToolStripMenuItemRichTextBox.Size = new System.Drawing.Size(167, 22);
            this.selectionnerToutToolStripMenuItemRichTextBox.Text = "Selectionner Tout";
            this.selectionnerToutToolStripMenuItemRichTextBox.Click += new System.EventHandler(this.selectionnerToutToolStripMenuItemRichTextBox_Click);
            this.copierToolStripMenuItemRichTextBox.Name = "copierToolStripMenuItem1";
            this.copierToolStripMenuItemRichTextBox.Size = new System.Drawing.Size(167, 22);
            this.copierToolStripMenuItemRichTextBox.Text = "Copier";
            this.copierToolStripMenuItemRichTextBox.Click += new System.EventHandler(this.copierToolStripMenuItemRichTextBox_Click);
            this.couperToolStripMenuItemRichTextBox.Name = "couperToolStripMenuItem1";
            this.couperToolStripMenuItemRichTextBox.Size = new System.Drawing.Size(167, 22);
            this.couperToolStripMenuItemRichTextBox.Text = "Couper";
            this.couperToolStripMenuItemRichTextBox.Click += new System.EventHandler(this.couperToolStripMenuItemRichTextBox_Click);
            this.collerToolStripMenuItemRichTextBox.Name = "collerToolStripMenuItem1";
            this.collerToolStripMenuItemRichTextBox.Size = new System.Drawing.Size(167, 22);
            this.collerToolStripMenuItemRichTextBox.Text = "Coller";
            this.collerToolStripMenuItemRichTextBox.Click += new System.EventHandler(this.collerToolStripMenuItemRichTextBox_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 590);
            this.Controls.Add(this.tableLayoutPanelInterface);
            this.Controls.Add(this.EmailComposerToolStrip);
            this.Controls.Add(this.menuStripMenuBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(908, 591);
            this.Name = "EmailComposer";
            this.Text = "Nouveau Message";
            this.Load += new System.EventHandler(this.EmailComposerForm_Load);
            this.VisibleChanged += new System.EventHandler(this.EmailComposerForm_Visible_changed);
            this.Move += new System.EventHandler(this.EmailComposerForm_Move);
            this.menuStripMenuBar.ResumeLayout(false);
            this.menuStripMenuBar.PerformLayout();
            this.EmailComposerToolStrip.ResumeLayout(false);
            this.EmailComposerToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanelToEmailField.ResumeLayout(false);
            this.tableLayoutPanelToEmailField.PerformLayout();
            this.flowLayoutPanelOtherSecure.ResumeLayout(false);
            this.flowLayoutPanelOtherSecure.PerformLayout();
            this.flowLayoutPanelSecuSMIME.ResumeLayout(false);
            this.flowLayoutPanelSecuSMIME.PerformLayout();
            this.flowLayoutPanelSecuApicrypt.ResumeLayout(false);
            this.flowLayoutPanelSecuApicrypt.PerformLayout();
            this.tableLayoutPanelInterface.ResumeLayout(false);
            this.tableLayoutPanelInterface.PerformLayout();
            this.contextMenuStripRichTextBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void toolStripButtonPjAdd_Click(object sender, EventArgs e)
        {
            this.openFileDialogAddPJFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.openFileDialogAddPJFile.Multiselect = true;
			if (this.openFileDialogAddPJFile.ShowDialog() != DialogResult.OK) return;
            
            if (this.openFileDialogAddPJFile.FileNames.Length > 0)
            {
                try
                {
                    for (int i = 0; i < this.openFileDialogAddPJFile.FileNames.Length; i++) { 
                        unsafe
                        {
                            FileStream filestream = new FileStream(openFileDialogAddPJFile.FileNames[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            uint length = (uint)filestream.Length;
                            byte[] temp = new byte[length];
                            filestream.Read(temp, 0, (int)length);
                            filestream.Close();
                            IntPtr path = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(openFileDialogAddPJFile.FileNames[i]);
                            sbyte* ptr = (sbyte*)path.ToPointer();

                            sbyte* start = ptr;
                            while (*ptr != (sbyte)0) ptr++;
                            sbyte* cut = start + (ptr - start);

                            while (*cut != (sbyte)Path.DirectorySeparatorChar) cut-- ;
                            cut += 1;
                            MailStore.MailPartWrapper NewMailPart = new MailStore.MailPartWrapper();
                            NewMailPart.init();
                            NewMailPart.setContentType("Application/Octet-Stream");
                            NewMailPart.setContentEncoding("base64");
                            NewMailPart.setDecodedContent(temp, temp.Length);
                            NewMailPart.setFileName(new string(cut));
                            NewMailPart.setContentDisposition("attachment");
                            ArrayAttachment.Add(NewMailPart);
                            listViewPJ.Items.Add(new string(cut), 0);
                        }
                    }
                }
                catch (Exception er)
                {
                    MessageBox.Show(string.Format("Impossible de lire le fichier \r\n{0}", er.ToString()));
                }
            }
        }
        private void label7_Click(object sender, EventArgs e)
        {

        }

        unsafe private void ShowContactListingToSelectTO(object sender, EventArgs e)
        {
            bool proxyMode = true;
            _AddressBookWrapper.useAllContactContext();
            ApimailCore.AddressBookDialog obj;
            //To recover the mail addresses in the dialog box
            if (_GestionOption.ParamApicrypt.ProxyMode == proxyMode)
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNProxy, sExpediteurAdress);
            }
            else
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNNoProxy, sExpediteurAdress);
            }
            obj.ShowDialog();
            EmailFinderTO.TextEmail = obj.TXTMESSGETO;
            EmailFinderCC.TextEmail = obj.TXTMESSGECC;
            EmailFinderBCC.TextEmail = obj.TXTMESSGEBCC;

            if (obj != null)
            {
                ((IDisposable)obj).Dispose();
            }

            this.EmailFinderTO_Leave(null, null);
        }

        unsafe private void ShowContactListingToSelectCC(object sender, EventArgs e)
        {
            bool proxyMode = true;
            _AddressBookWrapper.useAllContactContext();
            ApimailCore.AddressBookDialog obj;
            //To recover the mail addresses in the dialog box
            if (_GestionOption.ParamApicrypt.ProxyMode == proxyMode)
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNProxy, sExpediteurAdress);
            }
            else
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNNoProxy, sExpediteurAdress);
            }
            obj.ShowDialog();
            EmailFinderTO.TextEmail = obj.TXTMESSGETO;
            EmailFinderCC.TextEmail = obj.TXTMESSGECC;
            EmailFinderBCC.TextEmail = obj.TXTMESSGEBCC;

            if (obj != null)
            {
                ((IDisposable)obj).Dispose();
            }
            this.EmailFinderCC_Leave(null, null);
        }
        unsafe private void ShowContactListingToSelectBCC(object sender, EventArgs e)
        {
            bool proxyMode = true;
            _AddressBookWrapper.useAllContactContext();
            ApimailCore.AddressBookDialog obj;
            //To recover the mail addresses in the dialog box
            if (_GestionOption.ParamApicrypt.ProxyMode == proxyMode)
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNProxy, sExpediteurAdress);
            }
            else
            {
                obj = new ApimailCore.AddressBookDialog(_AddressBookWrapper, EmailFinderTO.TextEmail, EmailFinderCC.TextEmail, EmailFinderBCC.TextEmail, _GestionOption.ImportAnnuOptions.LdapAnnu, _GestionOption.ImportAnnuOptions.BaseDNNoProxy, sExpediteurAdress);
            }
            obj.ShowDialog();
            EmailFinderTO.TextEmail = obj.TXTMESSGETO;
            EmailFinderCC.TextEmail = obj.TXTMESSGECC;
            EmailFinderBCC.TextEmail = obj.TXTMESSGEBCC;
            if (obj != null)
            {
                ((IDisposable)obj).Dispose();
            }
            this.EmailFinderBCC_Leave(null, null);
        }

        private void ajouterUnFichierToolStripMenuItemMenuAction_Click(object sender, EventArgs e)
        {
            toolStripButtonPjAdd_Click(null, null);
        }

        private void envoyerToolStripMenuItemMenuActionSendMail_Click(object sender, EventArgs e)
        {
            toolStripButtonSendMail_Click(null, null);
        }

        private void fermerToolStripMenuItemFile_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void toolStripButtonRemovePj_Click(object sender,EventArgs e)
        {
            int i = 0;
            int j = 0;
            string FilePath = null;
            MailStore.MailPartWrapper swapMailPart;
            ListViewItem[] items;
            ListViewItem item;
            items = new ListViewItem[listViewPJ.SelectedItems.Count];
            listViewPJ.SelectedItems.CopyTo(items, 0);
            for (i = 0 ; i < items.Length; i++)
            {
                item = items[i];
                string str = item.Text;
                for (j = 0; j < ArrayAttachment.Count; j++) {
                    swapMailPart = (MailStore.MailPartWrapper)ArrayAttachment[j];
                    FilePath = "";
                    swapMailPart.getFileName(ref FilePath);
                    if (string.Compare(str, FilePath) == 0) {
                        ArrayAttachment.RemoveAt(j);
                        listViewPJ.Items.RemoveAt(item.Index);
                        if (swapMailPart != null)
                        {
                            ((IDisposable)swapMailPart).Dispose();
                        }
                        break;
                    }
                 }
            }
        }
        
        private void couperToolStripMenuItemEditFileMenu_Click(object sender, EventArgs e)
        {
            if (richTextBoxBody.SelectionLength > 0)
            {
                Clipboard.SetText(richTextBoxBody.SelectedText);
                richTextBoxBody.SelectedText = "";
            }
        }

        private void copierToolStripMenuItemEditFileMenu_Click(object sender, EventArgs e)
        {
            if (richTextBoxBody.SelectionLength > 0)
            {
                Clipboard.SetText(richTextBoxBody.SelectedText);
            }
        }
        private void collerToolStripMenuItemEditFileMenu_Click(object sender, EventArgs e)
        {
            richTextBoxBody.Paste();
        }
        private void selectionnerToutToolStripMenuItemEditFileMenu_Click(object sender, EventArgs e)
        {
            richTextBoxBody.SelectAll();
        }

        private void toolStripButtonCut_Click(object sender, EventArgs e)
        {
            couperToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            copierToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            collerToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void ShowCarnetAdress(object sender, EventArgs e)
        {
            new ApimailCore.AddressBookForm(_AddressBookWrapper).Show();
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void OnBodyEnter(object sender, EventArgs e)
        {
            couperToolStripMenuItemEditFileMenu.Enabled = true;
            copierToolStripMenuItemEditFileMenu.Enabled = true;
            collerToolStripMenuItemEditFileMenu.Enabled = true;

            selectionnerToutToolStripMenuItemRichTextBox.Enabled = true;
            copierToolStripMenuItemRichTextBox.Enabled = true;
            couperToolStripMenuItemRichTextBox.Enabled = true;
            collerToolStripMenuItemRichTextBox.Enabled = true;

            toolStripButtonCut.Enabled = true;
            toolStripButtonCopy.Enabled = true;
            toolStripButtonPaste.Enabled = true;
            try {
                selectionnerToutToolStripMenuItemEditFileMenu.Enabled = true;
            richTextBoxBody.SelectionStart = 0;
            richTextBoxBody.SelectionLength = 0;
            richTextBoxBody.Tag = richTextBoxBody.SelectionStart;
            richTextBoxBody.ScrollToCaret();
            }
            catch(System.Runtime.InteropServices.COMException) { }
        }

        private void OnBodyLeave(object sender, EventArgs e)
        {
            couperToolStripMenuItemEditFileMenu.Enabled = false;
            copierToolStripMenuItemEditFileMenu.Enabled = false;

            selectionnerToutToolStripMenuItemRichTextBox.Enabled = false;
            copierToolStripMenuItemRichTextBox.Enabled = false;
            couperToolStripMenuItemRichTextBox.Enabled = false;
            collerToolStripMenuItemRichTextBox.Enabled = false;

            toolStripButtonCut.Enabled = false;
            toolStripButtonCopy.Enabled = false;
            toolStripButtonPaste.Enabled = false;

            collerToolStripMenuItemEditFileMenu.Enabled = false;
            selectionnerToutToolStripMenuItemEditFileMenu.Enabled = false;
        }

        public void FocusBody()
        {
            this.ActiveControl = richTextBoxBody;
            OnBodyEnter(null, null);
        }

        private void selectionnerToutToolStripMenuItemRichTextBox_Click(object sender, EventArgs e)
        {
            selectionnerToutToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void copierToolStripMenuItemRichTextBox_Click(object sender, EventArgs e)
        {
            copierToolStripMenuItemEditFileMenu_Click(null, null);
        }
        private void couperToolStripMenuItemRichTextBox_Click(object sender, EventArgs e)
        {
            couperToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void collerToolStripMenuItemRichTextBox_Click(object sender, EventArgs e)
        {
            collerToolStripMenuItemEditFileMenu_Click(null, null);
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        private void checkBoxSMIMECrypt_CheckedChanged_1(object sender, EventArgs e)
        {
            if (EmailFinderTO.Text.Length == 0)
            {
                this.Visible = false;
                MessageBox.Show("Merci de remplir avant le champ 'A :'");
                Visible = true;
                this.EmailFinderTO.Focus();
            }
        }

        private void checkBoxSMIMESign_CheckedChanged(object sender, EventArgs e)
        {
            if (EmailFinderTO.Text.Length == 0)
            {
                this.Visible = false;
                MessageBox.Show("Merci de remplir avant le champ 'A :'");
                Visible = true;
                this.EmailFinderTO.Focus();
            }
        }

        private void EnableSending()
        {
            if (this.InvokeRequired)
            {
                ApimailCore.PublicCallback obj = new ApimailCore.PublicCallback(EnableSending);
                object[] MethodParams = new object[] { };
                try
                {
                    this.Invoke(obj, MethodParams);
                }
                catch (ThreadAbortException) { }
                catch (ThreadInterruptedException) { }
            }
            else
            {
                if (this.Visible == true) { this.Hide(); }
            }
        }

        private void EnableInterface()
        {
            if (this.InvokeRequired)
            {
                ApimailCore.PublicNotify obj = new ApimailCore.PublicNotify(EnableInterface);
                object[] MethodParams = new object[] { };
                try
                {
                    this.Invoke(obj, MethodParams);
                }
                catch (ThreadAbortException) { }
                catch (ThreadInterruptedException) { }
            }
            else
            {
                if (!Enabled) Enabled = true;
            }
        }

        public event ApimailCore.PublicAction EmailSent { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { OnEmailSent += value; 
            } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { OnEmailSent -= value; } }
            
        [System.Runtime.CompilerServices.SpecialName()]
        protected void raise_onEmailSent()
        {
            ApimailCore.PublicAction handler = OnEmailSent;
            if ((handler != null))
            {
            handler();
            }
        }

        private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void EmailComposerForm_Move(object sender, EventArgs e)
        {

        }

        private void ControlListClick(object sender, EventArgs e)
        {
            isPointerInDescendant = false;
        }

        private void OtherControl_Enter(object sender, EventArgs e)
        {
            isPointerInDescendant = true;
        }

        private void EmailComposerForm_Visible_changed(object sender, EventArgs e)
        {
            EmailFinderTO.setVisible(this.Visible);
            EmailFinderCC.setVisible(this.Visible);
            EmailFinderBCC.setVisible(this.Visible);
        }

        private delegate void OrderResponseCallback(BRILALIN.APICRYPT2.Communicator.OrderResponse response);

        private string _OriginalMessageId;
        private string _OriginalFolder;
        private System.Windows.Forms.MenuStrip menuStripMenuBar;
        private string sExpediteurAdress;
        private ApimailCore.SmtpSenderBase _SmtpSender;
        private Options.ApiV3EmailParam _EmailParam;
        private MailStore.MailGestWrapper _MailGestWrapper;
        private MailStore.AddressBookWrapper _AddressBookWrapper;
        private short _AccountId;
        private bool _IsReply;
        private bool _IsForward;
        private FrmWait _WaitForm;
        private MailStore.EmailWrapper _Email;
        private System.Collections.ArrayList ArrayAttachment;
        private Options.GestionOption _GestionOption;
        private System.EventHandler _ResizeHandler;
        private System.Drawing.Point _LastLocation;
        private bool isPointerInDescendant;
        private string[] _Recipients;
        private System.Windows.Forms.ToolStripMenuItem fichierToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MessageToolStripMenuItemMainMenuBar;
        private System.Windows.Forms.ToolStrip EmailComposerToolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSendMail;
        private System.Windows.Forms.ToolStripButton toolStripButtonPjAdd;
        private System.Windows.Forms.OpenFileDialog openFileDialogAddPJFile;
        private System.Windows.Forms.ImageList imageListPJIcone;
        private System.Windows.Forms.Timer timerResizeWindow;
        private System.Windows.Forms.ToolStripMenuItem fermerToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ajouterUnFichierToolStripMenuItemMenuAction;
        private System.Windows.Forms.ToolStripMenuItem envoyerToolStripMenuItemMenuActionSendMail;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemovePj;
        private System.Windows.Forms.ToolStripMenuItem editionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem couperToolStripMenuItemEditFileMenu;
        private System.Windows.Forms.ToolStripMenuItem copierToolStripMenuItemEditFileMenu;
        private System.Windows.Forms.ToolStripMenuItem collerToolStripMenuItemEditFileMenu;
        private System.Windows.Forms.ToolStripMenuItem selectionnerToutToolStripMenuItemEditFileMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonCut;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddressBook;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelInterface;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelToEmailField;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelOtherSecure;
        private System.Windows.Forms.Label labelTxtAutreSecu;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSecuSMIME;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxSMIMECrypt;
        private System.Windows.Forms.CheckBox checkBoxSMIMESign;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonAddressBookTO;
        private System.Windows.Forms.Button buttonAddressBookCC;
        private System.Windows.Forms.Button buttonAddressBookBCC;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSecuApicrypt;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxApicryptSelectedKey;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListView listViewPJ;
        private System.Windows.Forms.RichTextBox richTextBoxBody;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRichTextBox;
        private System.Windows.Forms.ToolStripMenuItem selectionnerToutToolStripMenuItemRichTextBox;
        private System.Windows.Forms.ToolStripMenuItem copierToolStripMenuItemRichTextBox;
        private System.Windows.Forms.ToolStripMenuItem couperToolStripMenuItemRichTextBox;
        private System.Windows.Forms.ToolStripMenuItem collerToolStripMenuItemRichTextBox;
        private System.Windows.Forms.ToolTip toolTipSMIMECrypt;
        private ControlApimailV3.controlEmailFinder EmailFinderBCC;
        private ControlApimailV3.controlEmailFinder EmailFinderTO;
        private ControlApimailV3.controlEmailFinder EmailFinderCC;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxApicryptSelectedCert;
        private System.ComponentModel.IContainer components;
        public string SignatureText;
        public System.DateTime LastSendTime;
        private unsafe ApimailCore.NativeCryptoContext* _NativeContext;
        private MailStore.EmailCryptUtilsWindowsWrapper _EmailCryptUtils;
        private ApimailCore.PublicAction OnEmailSent;
    }
}
