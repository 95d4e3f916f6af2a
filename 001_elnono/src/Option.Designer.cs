using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

namespace ApimailV3 {
    public partial class OptionWindow {
        private void BuildOptionControls() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Paramètres");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Avancé");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("APICRYPT (v1)", new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Paramètres");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Avancé");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("APICRYPT (v2)", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19});
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Exportation");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Annuaire");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Sécurité");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("S/MIME");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Divers");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Liste des comptes");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Avancé");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Général", new System.Windows.Forms.TreeNode[] {
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26,
            treeNode27});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionWindow));
            this.optionsTree = new System.Windows.Forms.TreeView();
            this.cancelButton = new System.Windows.Forms.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.advancedLayout5 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel6 = new System.Windows.Forms.Label();
            this.rowPanel6 = new System.Windows.Forms.Panel();
            this.advancedLayout11 = new System.Windows.Forms.TableLayoutPanel();
            this.logLayout3 = new System.Windows.Forms.TableLayoutPanel();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.securityLabel = new System.Windows.Forms.Label();
            this.protocolComboBox = new System.Windows.Forms.ComboBox();
            this.logLayout2 = new System.Windows.Forms.TableLayoutPanel();
            this.enableAccountCheck = new System.Windows.Forms.CheckBox();
            this.accountComboBox = new System.Windows.Forms.ComboBox();
            this.accountLabel = new System.Windows.Forms.Label();
            this.applyButton = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.helpButton = new System.Windows.Forms.Button();
            this.addressTextBox = new System.Windows.Forms.TextBox();
            this.addressLabel = new System.Windows.Forms.Label();
            this.certificateBrowseButton = new System.Windows.Forms.Button();
            this.advancedLabel10 = new System.Windows.Forms.Label();
            this.logGroup = new System.Windows.Forms.GroupBox();
            this.logLayout1 = new System.Windows.Forms.TableLayoutPanel();
            this.receiptCheck = new System.Windows.Forms.CheckBox();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.loginLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.loginTextBox = new System.Windows.Forms.TextBox();
            this.serverPanel = new System.Windows.Forms.Panel();
            this.tabLayout = new System.Windows.Forms.TableLayoutPanel();
            this.advancedDescLabel = new System.Windows.Forms.Label();
            this.rowPanel2 = new System.Windows.Forms.Panel();
            this.optionTabs = new System.Windows.Forms.TabControl();
            this.generalTab = new System.Windows.Forms.TabPage();
            this.logLayout6 = new System.Windows.Forms.TableLayoutPanel();
            this.autoStartCheck = new System.Windows.Forms.CheckBox();
            this.modeGroup = new System.Windows.Forms.GroupBox();
            this.logLayout8 = new System.Windows.Forms.TableLayoutPanel();
            this.modeNoneRadio = new System.Windows.Forms.RadioButton();
            this.modeSimpleRadio = new System.Windows.Forms.RadioButton();
            this.modeFullRadio = new System.Windows.Forms.RadioButton();
            this.generalLabel = new System.Windows.Forms.Label();
            this.generalOptionCheck = new System.Windows.Forms.CheckBox();
            this.generalTextBox = new System.Windows.Forms.TextBox();
            this.modeButton = new System.Windows.Forms.Button();
            this.logLayout7 = new System.Windows.Forms.TableLayoutPanel();
            this.modeLabel = new System.Windows.Forms.Label();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.advancedTab = new System.Windows.Forms.TabPage();
            this.logLayout9 = new System.Windows.Forms.TableLayoutPanel();
            this.serverTlsCheck = new System.Windows.Forms.CheckBox();
            this.serverSslCheck = new System.Windows.Forms.CheckBox();
            this.advancedLabel = new System.Windows.Forms.Label();
            this.advancedTextBox = new System.Windows.Forms.TextBox();
            this.advancedCheck = new System.Windows.Forms.CheckBox();
            this.serverButton = new System.Windows.Forms.Button();
            this.archivePanel = new System.Windows.Forms.Panel();
            this.advancedLayout8 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel9 = new System.Windows.Forms.Label();
            this.rowPanel9 = new System.Windows.Forms.Panel();
            this.advancedLayout10 = new System.Windows.Forms.TableLayoutPanel();
            this.archiveBrowseButton = new System.Windows.Forms.Button();
            this.archiveButton = new System.Windows.Forms.Button();
            this.accountGrid = new System.Windows.Forms.DataGridView();
            this.accountNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountFolderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.archiveLabel = new System.Windows.Forms.Label();
            this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.folderPanel = new System.Windows.Forms.Panel();
            this.advancedLayout6 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel7 = new System.Windows.Forms.Label();
            this.rowPanel7 = new System.Windows.Forms.Panel();
            this.logLayout4 = new System.Windows.Forms.TableLayoutPanel();
            this.certificateCheck = new System.Windows.Forms.CheckBox();
            this.notifyCheck = new System.Windows.Forms.CheckBox();
            this.folderTextBox = new System.Windows.Forms.TextBox();
            this.folderLabel = new System.Windows.Forms.Label();
            this.folderBrowseButton = new System.Windows.Forms.Button();
            this.accountPanel = new System.Windows.Forms.Panel();
            this.advancedLayout7 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel8 = new System.Windows.Forms.Label();
            this.rowPanel8 = new System.Windows.Forms.Panel();
            this.advancedLayout9 = new System.Windows.Forms.TableLayoutPanel();
            this.receiptGroup = new System.Windows.Forms.GroupBox();
            this.receiptNoneRadio = new System.Windows.Forms.RadioButton();
            this.receiptSimpleRadio = new System.Windows.Forms.RadioButton();
            this.receiptFullRadio = new System.Windows.Forms.RadioButton();
            this.advancedPanel = new System.Windows.Forms.Panel();
            this.serverModeComboBox = new System.Windows.Forms.ComboBox();
            this.serverModeLabel = new System.Windows.Forms.Label();
            this.readReceiptCheck = new System.Windows.Forms.CheckBox();
            this.deliveryEnabledCheck = new System.Windows.Forms.CheckBox();
            this.priorityCheck = new System.Windows.Forms.CheckBox();
            this.proxyEnabledCheck = new System.Windows.Forms.CheckBox();
            this.deliveryReceiptCheck = new System.Windows.Forms.CheckBox();
            this.trackingCheck = new System.Windows.Forms.CheckBox();
            this.signatureCheck = new System.Windows.Forms.CheckBox();
            this.signatureButton = new System.Windows.Forms.Button();
            this.serverCheck = new System.Windows.Forms.CheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.securityPanel = new System.Windows.Forms.Panel();
            this.advancedLayout3 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel4 = new System.Windows.Forms.Label();
            this.rowPanel4 = new System.Windows.Forms.Panel();
            this.logLayout10 = new System.Windows.Forms.TableLayoutPanel();
            this.deliveryCheck = new System.Windows.Forms.CheckBox();
            this.sslCheck = new System.Windows.Forms.CheckBox();
            this.tlsCheck = new System.Windows.Forms.CheckBox();
            this.deliveryGroup = new System.Windows.Forms.GroupBox();
            this.logLayout11 = new System.Windows.Forms.TableLayoutPanel();
            this.logLevelTextBox = new System.Windows.Forms.TextBox();
            this.logLevelLabel = new System.Windows.Forms.Label();
            this.deliveryLabel = new System.Windows.Forms.Label();
            this.deliveryTextBox = new System.Windows.Forms.TextBox();
            this.deliveryPortLabel = new System.Windows.Forms.Label();
            this.deliveryPortTextBox = new System.Windows.Forms.TextBox();
            this.deliveryHostLabel = new System.Windows.Forms.Label();
            this.deliveryHostTextBox = new System.Windows.Forms.TextBox();
            this.logFormatLabel = new System.Windows.Forms.Label();
            this.logOptionsGroup = new System.Windows.Forms.GroupBox();
            this.logOptionsLayout1 = new System.Windows.Forms.TableLayoutPanel();
            this.logOptionsLayout2 = new System.Windows.Forms.TableLayoutPanel();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.retryComboBox = new System.Windows.Forms.ComboBox();
            this.logOptionsLayout3 = new System.Windows.Forms.TableLayoutPanel();
            this.retryLabel = new System.Windows.Forms.Label();
            this.timeoutComboBox = new System.Windows.Forms.ComboBox();
            this.proxyPanel = new System.Windows.Forms.Panel();
            this.logOptionsLayout4 = new System.Windows.Forms.TableLayoutPanel();
            this.logOptionsLabel = new System.Windows.Forms.Label();
            this.logOptionsPanel = new System.Windows.Forms.Panel();
            this.proxyPortLabel = new System.Windows.Forms.Label();
            this.proxyHostLabel = new System.Windows.Forms.Label();
            this.proxyHostTextBox = new System.Windows.Forms.TextBox();
            this.proxyButton = new System.Windows.Forms.Button();
            this.certificateButton = new System.Windows.Forms.Button();
            this.certificateLabel = new System.Windows.Forms.Label();
            this.certificateTextBox = new System.Windows.Forms.TextBox();
            this.notifyLabel = new System.Windows.Forms.Label();
            this.signatureTextBox = new System.Windows.Forms.TextBox();
            this.signatureLabel = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.deliveryPanel = new System.Windows.Forms.Panel();
            this.advancedLayout4 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel5 = new System.Windows.Forms.Label();
            this.rowPanel5 = new System.Windows.Forms.Panel();
            this.deliveryButton = new System.Windows.Forms.Button();
            this.sendPanel = new System.Windows.Forms.Panel();
            this.advancedLayout1 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel2 = new System.Windows.Forms.Label();
            this.rowPanel1 = new System.Windows.Forms.Panel();
            this.sendModeLabel = new System.Windows.Forms.Label();
            this.sendComboBox = new System.Windows.Forms.ComboBox();
            this.sendCheck = new System.Windows.Forms.CheckBox();
            this.sendLabel = new System.Windows.Forms.Label();
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.tabPanel = new System.Windows.Forms.Panel();
            this.advancedLayout2 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedLabel3 = new System.Windows.Forms.Label();
            this.rowPanel3 = new System.Windows.Forms.Panel();
            this.logOptionsLayout5 = new System.Windows.Forms.TableLayoutPanel();
            this.generalCheck = new System.Windows.Forms.CheckBox();
            this.logOptionsLayout6 = new System.Windows.Forms.TableLayoutPanel();
            this.logVerboseLabel = new System.Windows.Forms.Label();
            this.logVerboseComboBox = new System.Windows.Forms.ComboBox();
            this.logVerboseCheck = new System.Windows.Forms.CheckBox();
            this.logOptionsLayout7 = new System.Windows.Forms.TableLayoutPanel();
            this.logTraceCheck = new System.Windows.Forms.CheckBox();
            this.logTraceComboBox = new System.Windows.Forms.ComboBox();
            this.logTraceLabel = new System.Windows.Forms.Label();
            this.serverGroup = new System.Windows.Forms.GroupBox();
            this.serverLayout = new System.Windows.Forms.TableLayoutPanel();
            this.serverEnabledCheck = new System.Windows.Forms.CheckBox();
            this.passwordBox = new System.Windows.Forms.TextBox();
            this.serverNameLabel = new System.Windows.Forms.Label();
            this.serverPortLabel = new System.Windows.Forms.Label();
            this.serverPortComboBox = new System.Windows.Forms.ComboBox();
            this.logPanel = new System.Windows.Forms.Panel();
            this.logLayout5 = new System.Windows.Forms.TableLayoutPanel();
            this.logLabel = new System.Windows.Forms.Label();
            this.logDetailPanel = new System.Windows.Forms.Panel();
            this.logDetailLayout = new System.Windows.Forms.TableLayoutPanel();
            this.keyPathBox = new System.Windows.Forms.TextBox();
            this.logPathLabel = new System.Windows.Forms.Label();
            this.logBrowseButton = new System.Windows.Forms.Button();
            this.buttonLayout = new System.Windows.Forms.TableLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.contentPanel.SuspendLayout();
            this.advancedLayout5.SuspendLayout();
            this.rowPanel6.SuspendLayout();
            this.advancedLayout11.SuspendLayout();
            this.logLayout3.SuspendLayout();
            this.logLayout2.SuspendLayout();
            this.logGroup.SuspendLayout();
            this.logLayout1.SuspendLayout();
            this.serverPanel.SuspendLayout();
            this.tabLayout.SuspendLayout();
            this.rowPanel2.SuspendLayout();
            this.optionTabs.SuspendLayout();
            this.generalTab.SuspendLayout();
            this.logLayout6.SuspendLayout();
            this.modeGroup.SuspendLayout();
            this.logLayout8.SuspendLayout();
            this.logLayout7.SuspendLayout();
            this.advancedTab.SuspendLayout();
            this.logLayout9.SuspendLayout();
            this.archivePanel.SuspendLayout();
            this.advancedLayout8.SuspendLayout();
            this.rowPanel9.SuspendLayout();
            this.advancedLayout10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountGrid)).BeginInit();
            this.folderPanel.SuspendLayout();
            this.advancedLayout6.SuspendLayout();
            this.rowPanel7.SuspendLayout();
            this.logLayout4.SuspendLayout();
            this.accountPanel.SuspendLayout();
            this.advancedLayout7.SuspendLayout();
            this.rowPanel8.SuspendLayout();
            this.advancedLayout9.SuspendLayout();
            this.receiptGroup.SuspendLayout();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.securityPanel.SuspendLayout();
            this.advancedLayout3.SuspendLayout();
            this.rowPanel4.SuspendLayout();
            this.logLayout10.SuspendLayout();
            this.deliveryGroup.SuspendLayout();
            this.logLayout11.SuspendLayout();
            this.logOptionsGroup.SuspendLayout();
            this.logOptionsLayout1.SuspendLayout();
            this.logOptionsLayout2.SuspendLayout();
            this.logOptionsLayout3.SuspendLayout();
            this.proxyPanel.SuspendLayout();
            this.logOptionsLayout4.SuspendLayout();
            this.logOptionsPanel.SuspendLayout();
            this.deliveryPanel.SuspendLayout();
            this.advancedLayout4.SuspendLayout();
            this.rowPanel5.SuspendLayout();
            this.sendPanel.SuspendLayout();
            this.advancedLayout1.SuspendLayout();
            this.rowPanel1.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.tabPanel.SuspendLayout();
            this.advancedLayout2.SuspendLayout();
            this.rowPanel3.SuspendLayout();
            this.logOptionsLayout5.SuspendLayout();
            this.logOptionsLayout6.SuspendLayout();
            this.logOptionsLayout7.SuspendLayout();
            this.serverGroup.SuspendLayout();
            this.serverLayout.SuspendLayout();
            this.logPanel.SuspendLayout();
            this.logLayout5.SuspendLayout();
            this.logDetailPanel.SuspendLayout();
            this.logDetailLayout.SuspendLayout();
            this.buttonLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionsTree
            // 
            this.optionsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTree.Location = new System.Drawing.Point(3, 3);
            this.optionsTree.Name = "treeViewOption";
            treeNode15.Name = "apicrypt_parametres";
            treeNode15.Text = "Paramètres";
            treeNode16.Name = "apicrypt_avance";
            treeNode16.Text = "Avancé";
            treeNode17.Checked = true;
            treeNode17.Name = "apicrypt1";
            treeNode17.Text = "APICRYPT (v1)";
            treeNode18.Name = "apicrypt2_parametres";
            treeNode18.Text = "Paramètres";
            treeNode19.Name = "apicrypt2_avance";
            treeNode19.Text = "Avancé";
            treeNode20.Name = "apicrypt2";
            treeNode20.Text = "APICRYPT (v2)";
            treeNode21.Name = "exportation";
            treeNode21.Text = "Exportation";
            treeNode22.Name = "annuaire";
            treeNode22.Text = "Annuaire";
            treeNode23.Name = "securite";
            treeNode23.Text = "Sécurité";
            treeNode24.Name = "smime";
            treeNode24.Text = "S/MIME";
            treeNode25.Name = "divers";
            treeNode25.Text = "Divers";
            treeNode26.Name = "accountList";
            treeNode26.Text = "Liste des comptes";
            treeNode27.Name = "esoterique";
            treeNode27.Text = "Avancé";
            treeNode28.Name = "general";
            treeNode28.Text = "Général";
            this.optionsTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode17,
            treeNode20,
            treeNode28});
            this.optionsTree.PathSeparator = "";
            this.mainLayout.SetRowSpan(this.optionsTree, 2);
            this.optionsTree.Scrollable = false;
            this.optionsTree.ShowLines = false;
            this.optionsTree.ShowPlusMinus = false;
            this.optionsTree.ShowRootLines = false;
            this.optionsTree.Size = new System.Drawing.Size(144, 356);
            this.optionsTree.TabIndex = 1;
            this.optionsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeSelectionChanged);
            this.optionsTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnMenuNodeClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(3, 3);
            this.cancelButton.Name = "buttonAnnuler";
            this.cancelButton.Size = new System.Drawing.Size(94, 28);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Annuler";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnHideClicked);
            // 
            // contentPanel
            // 
            this.contentPanel.AllowDrop = true;
            this.contentPanel.Controls.Add(this.advancedLayout5);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "panelApicryptParams";
            this.contentPanel.Size = new System.Drawing.Size(668, 316);
            this.contentPanel.TabIndex = 5;
            // 
            // advancedLayout5
            // 
            this.advancedLayout5.ColumnCount = 1;
            this.advancedLayout5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout5.Controls.Add(this.advancedLabel6, 0, 0);
            this.advancedLayout5.Controls.Add(this.rowPanel6, 0, 1);
            this.advancedLayout5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout5.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout5.Name = "tableLayoutPanel7";
            this.advancedLayout5.RowCount = 2;
            this.advancedLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout5.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout5.TabIndex = 22;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel6.AutoSize = true;
            this.advancedLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel6.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel6.Name = "label44";
            this.advancedLabel6.Size = new System.Drawing.Size(187, 20);
            this.advancedLabel6.TabIndex = 8;
            this.advancedLabel6.Text = "APICRYPT (v1) - Paramètres";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel6
            // 
            this.rowPanel6.Controls.Add(this.advancedLayout11);
            this.rowPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel6.Location = new System.Drawing.Point(3, 23);
            this.rowPanel6.Name = "panel7";
            this.rowPanel6.Size = new System.Drawing.Size(662, 290);
            this.rowPanel6.TabIndex = 9;
            // 
            // advancedLayout11
            // 
            this.advancedLayout11.ColumnCount = 3;
            this.advancedLayout11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.advancedLayout11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.advancedLayout11.Controls.Add(this.logLayout3, 0, 6);
            this.advancedLayout11.Controls.Add(this.logLayout2, 0, 5);
            this.advancedLayout11.Controls.Add(this.applyButton, 2, 2);
            this.advancedLayout11.Controls.Add(this.passwordTextBox, 1, 2);
            this.advancedLayout11.Controls.Add(this.passwordLabel, 0, 2);
            this.advancedLayout11.Controls.Add(this.serverLabel, 0, 4);
            this.advancedLayout11.Controls.Add(this.serverTextBox, 1, 4);
            this.advancedLayout11.Controls.Add(this.helpButton, 2, 1);
            this.advancedLayout11.Controls.Add(this.addressTextBox, 1, 1);
            this.advancedLayout11.Controls.Add(this.addressLabel, 0, 1);
            this.advancedLayout11.Controls.Add(this.certificateBrowseButton, 0, 0);
            this.advancedLayout11.Controls.Add(this.advancedLabel10, 1, 0);
            this.advancedLayout11.Controls.Add(this.logGroup, 0, 3);
            this.advancedLayout11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout11.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout11.Name = "tableLayoutPanel13";
            this.advancedLayout11.RowCount = 7;
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.advancedLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout11.Size = new System.Drawing.Size(662, 290);
            this.advancedLayout11.TabIndex = 22;
            // 
            // logLayout3
            // 
            this.logLayout3.ColumnCount = 3;
            this.advancedLayout11.SetColumnSpan(this.logLayout3, 3);
            this.logLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout3.Controls.Add(this.protocolLabel, 2, 0);
            this.logLayout3.Controls.Add(this.securityLabel, 0, 0);
            this.logLayout3.Controls.Add(this.protocolComboBox, 1, 0);
            this.logLayout3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout3.Location = new System.Drawing.Point(3, 257);
            this.logLayout3.Name = "tableLayoutPanel16";
            this.logLayout3.RowCount = 1;
            this.logLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.logLayout3.Size = new System.Drawing.Size(656, 30);
            this.logLayout3.TabIndex = 16;
            // 
            // protocolLabel
            // 
            this.protocolLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.protocolLabel.AutoSize = true;
            this.protocolLabel.Location = new System.Drawing.Point(285, 8);
            this.protocolLabel.Name = "label12";
            this.protocolLabel.Size = new System.Drawing.Size(111, 13);
            this.protocolLabel.TabIndex = 16;
            this.protocolLabel.Text = "minutes ( 0 = jamais  ) ";
            // 
            // securityLabel
            // 
            this.securityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.securityLabel.AutoSize = true;
            this.securityLabel.Location = new System.Drawing.Point(3, 8);
            this.securityLabel.Name = "label11";
            this.securityLabel.Size = new System.Drawing.Size(228, 13);
            this.securityLabel.TabIndex = 14;
            this.securityLabel.Text = "Relever automatiquement le courrier toutes les ";
            // 
            // protocolComboBox
            // 
            this.protocolComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.protocolComboBox.FormattingEnabled = true;
            this.protocolComboBox.Items.AddRange(new object[] {
            "0",
            "15",
            "30",
            "60",
            "240"});
            this.protocolComboBox.Location = new System.Drawing.Point(237, 4);
            this.protocolComboBox.Name = "comboBoxAutoCheck";
            this.protocolComboBox.Size = new System.Drawing.Size(42, 21);
            this.protocolComboBox.TabIndex = 15;
            // 
            // logLayout2
            // 
            this.logLayout2.ColumnCount = 3;
            this.advancedLayout11.SetColumnSpan(this.logLayout2, 3);
            this.logLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout2.Controls.Add(this.enableAccountCheck, 0, 0);
            this.logLayout2.Controls.Add(this.accountComboBox, 1, 0);
            this.logLayout2.Controls.Add(this.accountLabel, 2, 0);
            this.logLayout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout2.Location = new System.Drawing.Point(3, 227);
            this.logLayout2.Name = "tableLayoutPanel15";
            this.logLayout2.RowCount = 1;
            this.logLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout2.Size = new System.Drawing.Size(656, 24);
            this.logLayout2.TabIndex = 12;
            // 
            // enableAccountCheck
            // 
            this.enableAccountCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.enableAccountCheck.AutoSize = true;
            this.enableAccountCheck.Location = new System.Drawing.Point(3, 5);
            this.enableAccountCheck.Name = "checkBoxKeepOnServer";
            this.enableAccountCheck.Size = new System.Drawing.Size(248, 17);
            this.enableAccountCheck.TabIndex = 10;
            this.enableAccountCheck.Text = "Conserver les messages sur le serveur pendant";
            this.enableAccountCheck.UseVisualStyleBackColor = true;
            this.enableAccountCheck.CheckedChanged += new System.EventHandler(this.OnDeleteOnServerToggled);
            // 
            // accountComboBox
            // 
            this.accountComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.accountComboBox.Enabled = false;
            this.accountComboBox.FormattingEnabled = true;
            this.accountComboBox.Items.AddRange(new object[] {
            "1 ",
            "2 ",
            "3 ",
            "7 ",
            "15 "});
            this.accountComboBox.Location = new System.Drawing.Point(257, 3);
            this.accountComboBox.Name = "comboBoxDelayDeleteFromSrv";
            this.accountComboBox.Size = new System.Drawing.Size(42, 21);
            this.accountComboBox.TabIndex = 11;
            // 
            // accountLabel
            // 
            this.accountLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.accountLabel.AutoSize = true;
            this.accountLabel.Location = new System.Drawing.Point(305, 7);
            this.accountLabel.Name = "label10";
            this.accountLabel.Size = new System.Drawing.Size(29, 13);
            this.accountLabel.TabIndex = 13;
            this.accountLabel.Text = "jours";
            // 
            // applyButton
            // 
            this.applyButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applyButton.Enabled = false;
            this.applyButton.Location = new System.Drawing.Point(515, 66);
            this.applyButton.Name = "buttonPopAvancer";
            this.applyButton.Size = new System.Drawing.Size(144, 23);
            this.applyButton.TabIndex = 19;
            this.applyButton.Text = "Options POP3 Avancées";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnSpareHandlerO);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordTextBox.Location = new System.Drawing.Point(153, 67);
            this.passwordTextBox.Name = "textBoxServerPop";
            this.passwordTextBox.Size = new System.Drawing.Size(356, 20);
            this.passwordTextBox.TabIndex = 6;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(3, 63);
            this.passwordLabel.Name = "label3";
            this.passwordLabel.Size = new System.Drawing.Size(144, 29);
            this.passwordLabel.TabIndex = 1;
            this.passwordLabel.Text = "Serveur POP3";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverLabel.Location = new System.Drawing.Point(3, 198);
            this.serverLabel.Name = "label6";
            this.serverLabel.Size = new System.Drawing.Size(144, 26);
            this.serverLabel.TabIndex = 4;
            this.serverLabel.Text = "Adresse Email";
            this.serverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serverTextBox
            // 
            this.serverTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverTextBox.Location = new System.Drawing.Point(153, 201);
            this.serverTextBox.Name = "textBoxAdrEmail";
            this.serverTextBox.Size = new System.Drawing.Size(356, 20);
            this.serverTextBox.TabIndex = 9;
            this.serverTextBox.Leave += new System.EventHandler(this.OnEmailAddressValidated);
            // 
            // helpButton
            // 
            this.helpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpButton.Location = new System.Drawing.Point(515, 37);
            this.helpButton.Name = "buttonSmtpAvancer";
            this.helpButton.Size = new System.Drawing.Size(144, 23);
            this.helpButton.TabIndex = 18;
            this.helpButton.Text = "Options SMTP Avancées";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.OnSaveEmailAccount);
            // 
            // addressTextBox
            // 
            this.addressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.addressTextBox.Location = new System.Drawing.Point(153, 38);
            this.addressTextBox.Name = "textBoxServerSmtp";
            this.addressTextBox.Size = new System.Drawing.Size(356, 20);
            this.addressTextBox.TabIndex = 5;
            // 
            // addressLabel
            // 
            this.addressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addressLabel.AutoSize = true;
            this.addressLabel.Location = new System.Drawing.Point(3, 34);
            this.addressLabel.Name = "label2";
            this.addressLabel.Size = new System.Drawing.Size(144, 29);
            this.addressLabel.TabIndex = 0;
            this.addressLabel.Text = "Serveur SMTP";
            this.addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // certificateBrowseButton
            // 
            this.certificateBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certificateBrowseButton.Location = new System.Drawing.Point(3, 3);
            this.certificateBrowseButton.Name = "buttonPreconfig";
            this.certificateBrowseButton.Size = new System.Drawing.Size(144, 28);
            this.certificateBrowseButton.TabIndex = 21;
            this.certificateBrowseButton.Text = "Préconfigurer";
            this.certificateBrowseButton.UseVisualStyleBackColor = true;
            this.certificateBrowseButton.Click += new System.EventHandler(this.OnAutoConfigure);
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.advancedLabel10.AutoSize = true;
            this.advancedLayout11.SetColumnSpan(this.advancedLabel10, 2);
            this.advancedLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel10.Location = new System.Drawing.Point(153, 10);
            this.advancedLabel10.Name = "label48";
            this.advancedLabel10.Size = new System.Drawing.Size(481, 13);
            this.advancedLabel10.TabIndex = 22;
            this.advancedLabel10.Text = "Cliquez sur le bouton \"Préconfigurer\" pour pré-remplir les champs automatiquement." +
    "";
            // 
            // logGroup
            // 
            this.advancedLayout11.SetColumnSpan(this.logGroup, 3);
            this.logGroup.Controls.Add(this.logLayout1);
            this.logGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logGroup.Location = new System.Drawing.Point(3, 95);
            this.logGroup.Name = "groupBox3";
            this.logGroup.Size = new System.Drawing.Size(656, 100);
            this.logGroup.TabIndex = 23;
            this.logGroup.TabStop = false;
            this.logGroup.Text = "Paramètres POP3";
            // 
            // logLayout1
            // 
            this.logLayout1.ColumnCount = 3;
            this.logLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.logLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.logLayout1.Controls.Add(this.receiptCheck, 2, 1);
            this.logLayout1.Controls.Add(this.portTextBox, 1, 1);
            this.logLayout1.Controls.Add(this.loginLabel, 0, 0);
            this.logLayout1.Controls.Add(this.portLabel, 0, 1);
            this.logLayout1.Controls.Add(this.loginTextBox, 1, 0);
            this.logLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout1.Location = new System.Drawing.Point(3, 16);
            this.logLayout1.Name = "tableLayoutPanel14";
            this.logLayout1.RowCount = 2;
            this.logLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.logLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.logLayout1.Size = new System.Drawing.Size(650, 81);
            this.logLayout1.TabIndex = 0;
            // 
            // receiptCheck
            // 
            this.receiptCheck.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.receiptCheck.AutoSize = true;
            this.receiptCheck.Location = new System.Drawing.Point(553, 52);
            this.receiptCheck.Name = "checkBoxShowPassword";
            this.receiptCheck.Size = new System.Drawing.Size(44, 17);
            this.receiptCheck.TabIndex = 20;
            this.receiptCheck.Text = "Voir";
            this.receiptCheck.UseVisualStyleBackColor = true;
            this.receiptCheck.CheckedChanged += new System.EventHandler(this.OnShowPasswordToggled);
            // 
            // portTextBox
            // 
            this.portTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.portTextBox.Location = new System.Drawing.Point(153, 50);
            this.portTextBox.Name = "textBoxPassword";
            this.portTextBox.PasswordChar = '*';
            this.portTextBox.Size = new System.Drawing.Size(394, 20);
            this.portTextBox.TabIndex = 8;
            // 
            // loginLabel
            // 
            this.loginLabel.AutoSize = true;
            this.loginLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loginLabel.Location = new System.Drawing.Point(3, 0);
            this.loginLabel.Name = "label4";
            this.loginLabel.Size = new System.Drawing.Size(144, 40);
            this.loginLabel.TabIndex = 2;
            this.loginLabel.Text = "Utilisateur POP3";
            this.loginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.portLabel.Location = new System.Drawing.Point(3, 40);
            this.portLabel.Name = "label5";
            this.portLabel.Size = new System.Drawing.Size(144, 41);
            this.portLabel.TabIndex = 3;
            this.portLabel.Text = "Mot de passe POP3";
            this.portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // loginTextBox
            // 
            this.loginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.loginTextBox.Location = new System.Drawing.Point(153, 10);
            this.loginTextBox.Name = "textBoxComptePop";
            this.loginTextBox.Size = new System.Drawing.Size(394, 20);
            this.loginTextBox.TabIndex = 7;
            // 
            // serverPanel
            // 
            this.serverPanel.Controls.Add(this.tabLayout);
            this.serverPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverPanel.Location = new System.Drawing.Point(0, 0);
            this.serverPanel.Name = "panelExportation";
            this.serverPanel.Size = new System.Drawing.Size(668, 316);
            this.serverPanel.TabIndex = 6;
            // 
            // tabLayout
            // 
            this.tabLayout.ColumnCount = 1;
            this.tabLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabLayout.Controls.Add(this.advancedDescLabel, 0, 0);
            this.tabLayout.Controls.Add(this.rowPanel2, 0, 1);
            this.tabLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLayout.Location = new System.Drawing.Point(0, 0);
            this.tabLayout.Name = "tableLayoutPanel1";
            this.tabLayout.RowCount = 3;
            this.tabLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tabLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tabLayout.Size = new System.Drawing.Size(668, 316);
            this.tabLayout.TabIndex = 8;
            // 
            // advancedDescLabel
            // 
            this.advancedDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedDescLabel.AutoSize = true;
            this.advancedDescLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedDescLabel.Location = new System.Drawing.Point(3, 0);
            this.advancedDescLabel.Name = "titre";
            this.advancedDescLabel.Size = new System.Drawing.Size(144, 20);
            this.advancedDescLabel.TabIndex = 8;
            this.advancedDescLabel.Text = "Général - Exportation";
            this.advancedDescLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel2
            // 
            this.rowPanel2.Controls.Add(this.optionTabs);
            this.rowPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel2.Location = new System.Drawing.Point(3, 23);
            this.rowPanel2.Name = "panel3";
            this.rowPanel2.Size = new System.Drawing.Size(662, 270);
            this.rowPanel2.TabIndex = 9;
            // 
            // optionTabs
            // 
            this.optionTabs.Controls.Add(this.generalTab);
            this.optionTabs.Controls.Add(this.advancedTab);
            this.optionTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionTabs.Location = new System.Drawing.Point(0, 0);
            this.optionTabs.Name = "tabControl1";
            this.optionTabs.SelectedIndex = 0;
            this.optionTabs.Size = new System.Drawing.Size(662, 270);
            this.optionTabs.TabIndex = 8;
            this.optionTabs.SelectedIndexChanged += new System.EventHandler(this.OnSpareHandlerD2);
            // 
            // generalTab
            // 
            this.generalTab.Controls.Add(this.logLayout6);
            this.generalTab.Location = new System.Drawing.Point(4, 22);
            this.generalTab.Name = "tabPageMessage";
            this.generalTab.Padding = new System.Windows.Forms.Padding(3);
            this.generalTab.Size = new System.Drawing.Size(654, 244);
            this.generalTab.TabIndex = 0;
            this.generalTab.Text = "Messages";
            this.generalTab.UseVisualStyleBackColor = true;
            // 
            // logLayout6
            // 
            this.logLayout6.ColumnCount = 2;
            this.logLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout6.Controls.Add(this.autoStartCheck, 0, 5);
            this.logLayout6.Controls.Add(this.modeGroup, 0, 4);
            this.logLayout6.Controls.Add(this.generalLabel, 0, 1);
            this.logLayout6.Controls.Add(this.generalOptionCheck, 0, 0);
            this.logLayout6.Controls.Add(this.generalTextBox, 0, 2);
            this.logLayout6.Controls.Add(this.modeButton, 1, 2);
            this.logLayout6.Controls.Add(this.logLayout7, 0, 3);
            this.logLayout6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout6.Location = new System.Drawing.Point(3, 3);
            this.logLayout6.Name = "tableLayoutPanel19";
            this.logLayout6.Padding = new System.Windows.Forms.Padding(10);
            this.logLayout6.RowCount = 6;
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout6.Size = new System.Drawing.Size(648, 238);
            this.logLayout6.TabIndex = 8;
            // 
            // autoStartCheck
            // 
            this.autoStartCheck.AutoSize = true;
            this.logLayout6.SetColumnSpan(this.autoStartCheck, 2);
            this.autoStartCheck.Location = new System.Drawing.Point(13, 197);
            this.autoStartCheck.Name = "checkBoxExportPreHPRIM_biologie";
            this.autoStartCheck.Size = new System.Drawing.Size(225, 17);
            this.autoStartCheck.TabIndex = 7;
            this.autoStartCheck.Text = "Exporter la pré-entête HPRIM ( HelloCom )";
            this.autoStartCheck.UseVisualStyleBackColor = true;
            // 
            // modeGroup
            // 
            this.logLayout6.SetColumnSpan(this.modeGroup, 2);
            this.modeGroup.Controls.Add(this.logLayout8);
            this.modeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modeGroup.Location = new System.Drawing.Point(13, 141);
            this.modeGroup.Name = "groupBox1";
            this.modeGroup.Size = new System.Drawing.Size(622, 50);
            this.modeGroup.TabIndex = 6;
            this.modeGroup.TabStop = false;
            this.modeGroup.Text = "Format du nom des fichiers exportés";
            // 
            // logLayout8
            // 
            this.logLayout8.ColumnCount = 3;
            this.logLayout8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.logLayout8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.logLayout8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.logLayout8.Controls.Add(this.modeNoneRadio, 1, 0);
            this.logLayout8.Controls.Add(this.modeSimpleRadio, 2, 0);
            this.logLayout8.Controls.Add(this.modeFullRadio, 0, 0);
            this.logLayout8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout8.Location = new System.Drawing.Point(3, 16);
            this.logLayout8.Name = "tableLayoutPanel21";
            this.logLayout8.RowCount = 1;
            this.logLayout8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout8.Size = new System.Drawing.Size(616, 31);
            this.logLayout8.TabIndex = 3;
            // 
            // modeNoneRadio
            // 
            this.modeNoneRadio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.modeNoneRadio.AutoSize = true;
            this.modeNoneRadio.Location = new System.Drawing.Point(208, 7);
            this.modeNoneRadio.Name = "radioButtonFileNameNomPrenom_biologie";
            this.modeNoneRadio.Size = new System.Drawing.Size(173, 17);
            this.modeNoneRadio.TabIndex = 2;
            this.modeNoneRadio.TabStop = true;
            this.modeNoneRadio.Text = "Resutextxxx_<prenom>_<nom>";
            this.modeNoneRadio.UseVisualStyleBackColor = true;
            // 
            // modeSimpleRadio
            // 
            this.modeSimpleRadio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.modeSimpleRadio.AutoSize = true;
            this.modeSimpleRadio.Location = new System.Drawing.Point(413, 7);
            this.modeSimpleRadio.Name = "radioButtonFileNameResuText_biologie";
            this.modeSimpleRadio.Size = new System.Drawing.Size(82, 17);
            this.modeSimpleRadio.TabIndex = 1;
            this.modeSimpleRadio.TabStop = true;
            this.modeSimpleRadio.Text = "Resutextxxx";
            this.modeSimpleRadio.UseVisualStyleBackColor = true;
            // 
            // modeFullRadio
            // 
            this.modeFullRadio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.modeFullRadio.AutoSize = true;
            this.modeFullRadio.Checked = true;
            this.modeFullRadio.Location = new System.Drawing.Point(3, 7);
            this.modeFullRadio.Name = "radioButtonFileName8Char_biologie";
            this.modeFullRadio.Size = new System.Drawing.Size(130, 17);
            this.modeFullRadio.TabIndex = 0;
            this.modeFullRadio.TabStop = true;
            this.modeFullRadio.Text = "8 caractères maximum";
            this.modeFullRadio.UseVisualStyleBackColor = true;
            // 
            // generalLabel
            // 
            this.generalLabel.AutoSize = true;
            this.logLayout6.SetColumnSpan(this.generalLabel, 2);
            this.generalLabel.Location = new System.Drawing.Point(13, 43);
            this.generalLabel.Name = "label1";
            this.generalLabel.Size = new System.Drawing.Size(173, 13);
            this.generalLabel.TabIndex = 0;
            this.generalLabel.Text = "Dossier d\'exportation des résultats :";
            // 
            // generalOptionCheck
            // 
            this.generalOptionCheck.AutoSize = true;
            this.logLayout6.SetColumnSpan(this.generalOptionCheck, 2);
            this.generalOptionCheck.Location = new System.Drawing.Point(13, 13);
            this.generalOptionCheck.Name = "checkBoxAutoExport";
            this.generalOptionCheck.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.generalOptionCheck.Size = new System.Drawing.Size(415, 27);
            this.generalOptionCheck.TabIndex = 5;
            this.generalOptionCheck.Text = "Exporter automatiquement les messages à la réception vers le dossier d\'exportatio" +
    "n";
            this.generalOptionCheck.UseVisualStyleBackColor = true;
            // 
            // generalTextBox
            // 
            this.generalTextBox.Location = new System.Drawing.Point(13, 59);
            this.generalTextBox.Name = "textBoxExportPath_biologie";
            this.generalTextBox.Size = new System.Drawing.Size(390, 20);
            this.generalTextBox.TabIndex = 1;
            // 
            // modeButton
            // 
            this.modeButton.Location = new System.Drawing.Point(409, 59);
            this.modeButton.Name = "buttonSelectExportPath_biologie";
            this.modeButton.Size = new System.Drawing.Size(75, 23);
            this.modeButton.TabIndex = 2;
            this.modeButton.Text = "Choisir...";
            this.modeButton.UseVisualStyleBackColor = true;
            this.modeButton.Click += new System.EventHandler(this.OnBrowseExportPath);
            // 
            // logLayout7
            // 
            this.logLayout7.AutoSize = true;
            this.logLayout7.ColumnCount = 2;
            this.logLayout6.SetColumnSpan(this.logLayout7, 2);
            this.logLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout7.Controls.Add(this.modeLabel, 0, 0);
            this.logLayout7.Controls.Add(this.modeComboBox, 1, 0);
            this.logLayout7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout7.Location = new System.Drawing.Point(13, 88);
            this.logLayout7.Name = "tableLayoutPanel20";
            this.logLayout7.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.logLayout7.RowCount = 1;
            this.logLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout7.Size = new System.Drawing.Size(622, 47);
            this.logLayout7.TabIndex = 6;
            // 
            // modeLabel
            // 
            this.modeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.modeLabel.AutoSize = true;
            this.modeLabel.Location = new System.Drawing.Point(3, 17);
            this.modeLabel.Name = "label7";
            this.modeLabel.Size = new System.Drawing.Size(158, 13);
            this.modeLabel.TabIndex = 3;
            this.modeLabel.Text = "Extension des fichiers exportés :";
            this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // modeComboBox
            // 
            this.modeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.modeComboBox.FormattingEnabled = true;
            this.modeComboBox.Items.AddRange(new object[] {
            "Txt",
            "Dat",
            "hpm",
            "hpr",
            "lab",
            "res"});
            this.modeComboBox.Location = new System.Drawing.Point(167, 13);
            this.modeComboBox.Name = "comboBoxExtension_biologie";
            this.modeComboBox.Size = new System.Drawing.Size(121, 21);
            this.modeComboBox.TabIndex = 4;
            this.modeComboBox.Text = "txt";
            // 
            // advancedTab
            // 
            this.advancedTab.Controls.Add(this.logLayout9);
            this.advancedTab.Location = new System.Drawing.Point(4, 22);
            this.advancedTab.Name = "tabPagePJ";
            this.advancedTab.Size = new System.Drawing.Size(654, 244);
            this.advancedTab.TabIndex = 2;
            this.advancedTab.Text = "Pièces jointes";
            this.advancedTab.UseVisualStyleBackColor = true;
            // 
            // logLayout9
            // 
            this.logLayout9.ColumnCount = 2;
            this.logLayout9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout9.Controls.Add(this.serverTlsCheck, 0, 4);
            this.logLayout9.Controls.Add(this.serverSslCheck, 0, 3);
            this.logLayout9.Controls.Add(this.advancedLabel, 0, 1);
            this.logLayout9.Controls.Add(this.advancedTextBox, 0, 2);
            this.logLayout9.Controls.Add(this.advancedCheck, 0, 0);
            this.logLayout9.Controls.Add(this.serverButton, 1, 2);
            this.logLayout9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout9.Location = new System.Drawing.Point(0, 0);
            this.logLayout9.Name = "tableLayoutPanel22";
            this.logLayout9.Padding = new System.Windows.Forms.Padding(10);
            this.logLayout9.RowCount = 5;
            this.logLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.logLayout9.Size = new System.Drawing.Size(654, 244);
            this.logLayout9.TabIndex = 8;
            // 
            // serverTlsCheck
            // 
            this.serverTlsCheck.AutoSize = true;
            this.serverTlsCheck.Location = new System.Drawing.Point(13, 121);
            this.serverTlsCheck.Name = "checkBox_exportImage";
            this.serverTlsCheck.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.serverTlsCheck.Size = new System.Drawing.Size(197, 27);
            this.serverTlsCheck.TabIndex = 9;
            this.serverTlsCheck.Text = "Exporter les images (png,jpeg,ect... )";
            this.serverTlsCheck.UseVisualStyleBackColor = true;
            // 
            // serverSslCheck
            // 
            this.serverSslCheck.AutoSize = true;
            this.serverSslCheck.Location = new System.Drawing.Point(13, 88);
            this.serverSslCheck.Name = "checkBox_replacePJ";
            this.serverSslCheck.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.serverSslCheck.Size = new System.Drawing.Size(339, 27);
            this.serverSslCheck.TabIndex = 8;
            this.serverSslCheck.Text = "Ajouter un numero de séquence si la pièce jointe est déjà présente";
            this.serverSslCheck.UseVisualStyleBackColor = true;
            // 
            // advancedLabel
            // 
            this.advancedLabel.AutoSize = true;
            this.logLayout9.SetColumnSpan(this.advancedLabel, 2);
            this.advancedLabel.Location = new System.Drawing.Point(13, 43);
            this.advancedLabel.Name = "label29";
            this.advancedLabel.Size = new System.Drawing.Size(201, 13);
            this.advancedLabel.TabIndex = 4;
            this.advancedLabel.Text = "Dossier d\'exportation des pièces jointes  :";
            // 
            // advancedTextBox
            // 
            this.advancedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedTextBox.Location = new System.Drawing.Point(13, 59);
            this.advancedTextBox.Name = "textBoxExportPath_PJ";
            this.advancedTextBox.Size = new System.Drawing.Size(547, 20);
            this.advancedTextBox.TabIndex = 5;
            // 
            // advancedCheck
            // 
            this.advancedCheck.AutoSize = true;
            this.advancedCheck.Location = new System.Drawing.Point(13, 13);
            this.advancedCheck.Name = "checkBoxAutoExport_PJ";
            this.advancedCheck.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.advancedCheck.Size = new System.Drawing.Size(299, 27);
            this.advancedCheck.TabIndex = 7;
            this.advancedCheck.Text = "Exporter automatiquement les pièces jointes à la réception";
            this.advancedCheck.UseVisualStyleBackColor = true;
            // 
            // serverButton
            // 
            this.serverButton.Location = new System.Drawing.Point(566, 59);
            this.serverButton.Name = "button_selectExportPjFolder";
            this.serverButton.Size = new System.Drawing.Size(75, 23);
            this.serverButton.TabIndex = 10;
            this.serverButton.Text = "Choisir...";
            this.serverButton.UseVisualStyleBackColor = true;
            this.serverButton.Click += new System.EventHandler(this.BrowseExportPath);
            // 
            // archivePanel
            // 
            this.archivePanel.Controls.Add(this.advancedLayout8);
            this.archivePanel.Controls.Add(this.archiveLabel);
            this.archivePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.archivePanel.Location = new System.Drawing.Point(0, 0);
            this.archivePanel.Name = "panelMultipleAccount";
            this.archivePanel.Size = new System.Drawing.Size(668, 316);
            this.archivePanel.TabIndex = 28;
            // 
            // advancedLayout8
            // 
            this.advancedLayout8.ColumnCount = 1;
            this.advancedLayout8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout8.Controls.Add(this.advancedLabel9, 0, 0);
            this.advancedLayout8.Controls.Add(this.rowPanel9, 0, 1);
            this.advancedLayout8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout8.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout8.Name = "tableLayoutPanel10";
            this.advancedLayout8.RowCount = 2;
            this.advancedLayout8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout8.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout8.TabIndex = 10;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel9.AutoSize = true;
            this.advancedLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel9.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel9.Name = "label47";
            this.advancedLabel9.Size = new System.Drawing.Size(187, 20);
            this.advancedLabel9.TabIndex = 8;
            this.advancedLabel9.Text = "Général - Liste des comptes";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedLabel9.Click += new System.EventHandler(this.OnSpareHandlerR);
            // 
            // rowPanel9
            // 
            this.rowPanel9.Controls.Add(this.advancedLayout10);
            this.rowPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel9.Location = new System.Drawing.Point(3, 23);
            this.rowPanel9.Name = "panel10";
            this.rowPanel9.Size = new System.Drawing.Size(662, 290);
            this.rowPanel9.TabIndex = 9;
            // 
            // advancedLayout10
            // 
            this.advancedLayout10.ColumnCount = 2;
            this.advancedLayout10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.advancedLayout10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.advancedLayout10.Controls.Add(this.archiveBrowseButton, 0, 1);
            this.advancedLayout10.Controls.Add(this.archiveButton, 0, 1);
            this.advancedLayout10.Controls.Add(this.accountGrid, 0, 0);
            this.advancedLayout10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout10.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout10.Name = "tableLayoutPanel12";
            this.advancedLayout10.RowCount = 2;
            this.advancedLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.advancedLayout10.Size = new System.Drawing.Size(662, 290);
            this.advancedLayout10.TabIndex = 4;
            // 
            // archiveBrowseButton
            // 
            this.archiveBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.archiveBrowseButton.Location = new System.Drawing.Point(99, 263);
            this.archiveBrowseButton.Name = "buttonAddAccount";
            this.archiveBrowseButton.Size = new System.Drawing.Size(133, 23);
            this.archiveBrowseButton.TabIndex = 2;
            this.archiveBrowseButton.Text = "Ajouter un compte";
            this.archiveBrowseButton.UseVisualStyleBackColor = true;
            this.archiveBrowseButton.Click += new System.EventHandler(this.OnAddAccountClicked);
            // 
            // archiveButton
            // 
            this.archiveButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.archiveButton.Location = new System.Drawing.Point(399, 263);
            this.archiveButton.Name = "buttonRemoveSelectedAccount";
            this.archiveButton.Size = new System.Drawing.Size(195, 23);
            this.archiveButton.TabIndex = 3;
            this.archiveButton.Text = "Supprimer le compte selectionné";
            this.archiveButton.UseVisualStyleBackColor = true;
            this.archiveButton.Click += new System.EventHandler(this.OnDeleteAccountClicked);
            // 
            // accountGrid
            // 
            this.accountGrid.AllowUserToAddRows = false;
            this.accountGrid.AllowUserToDeleteRows = false;
            this.accountGrid.AllowUserToOrderColumns = true;
            this.accountGrid.AllowUserToResizeRows = false;
            this.accountGrid.CausesValidation = false;
            this.accountGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.accountGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.accountGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.accountNameColumn,
            this.accountFolderColumn});
            this.advancedLayout10.SetColumnSpan(this.accountGrid, 2);
            this.accountGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.accountGrid.EnableHeadersVisualStyles = false;
            this.accountGrid.Location = new System.Drawing.Point(3, 3);
            this.accountGrid.MultiSelect = false;
            this.accountGrid.Name = "dataGridViewShowAccountList";
            this.accountGrid.ReadOnly = true;
            this.accountGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.accountGrid.RowHeadersVisible = false;
            this.accountGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.accountGrid.ShowCellErrors = false;
            this.accountGrid.ShowCellToolTips = false;
            this.accountGrid.ShowEditingIcon = false;
            this.accountGrid.ShowRowErrors = false;
            this.accountGrid.Size = new System.Drawing.Size(656, 254);
            this.accountGrid.TabIndex = 1;
            this.accountGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnAccountCellClicked);
            // 
            // accountNameColumn
            // 
            this.accountNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.accountNameColumn.HeaderText = "Nom du compte";
            this.accountNameColumn.Name = "name";
            this.accountNameColumn.ReadOnly = true;
            this.accountNameColumn.Width = 98;
            // 
            // accountFolderColumn
            // 
            this.accountFolderColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.accountFolderColumn.HeaderText = "Chemin des données";
            this.accountFolderColumn.Name = "dataPath";
            this.accountFolderColumn.ReadOnly = true;
            // 
            // archiveLabel
            // 
            this.archiveLabel.AutoSize = true;
            this.archiveLabel.Location = new System.Drawing.Point(22, 20);
            this.archiveLabel.Name = "label30";
            this.archiveLabel.Size = new System.Drawing.Size(92, 13);
            this.archiveLabel.TabIndex = 0;
            this.archiveLabel.Text = "Liste des comptes";
            this.archiveLabel.Click += new System.EventHandler(this.OnSpareHandlerG);
            // 
            // folderPanel
            // 
            this.folderPanel.Controls.Add(this.advancedLayout6);
            this.folderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderPanel.Location = new System.Drawing.Point(0, 0);
            this.folderPanel.Name = "panelApicryptAvance";
            this.folderPanel.Size = new System.Drawing.Size(668, 316);
            this.folderPanel.TabIndex = 7;
            this.folderPanel.Visible = false;
            // 
            // advancedLayout6
            // 
            this.advancedLayout6.ColumnCount = 1;
            this.advancedLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout6.Controls.Add(this.advancedLabel7, 0, 0);
            this.advancedLayout6.Controls.Add(this.rowPanel7, 0, 1);
            this.advancedLayout6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout6.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout6.Name = "tableLayoutPanel8";
            this.advancedLayout6.RowCount = 2;
            this.advancedLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout6.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout6.TabIndex = 10;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel7.AutoSize = true;
            this.advancedLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel7.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel7.Name = "label45";
            this.advancedLabel7.Size = new System.Drawing.Size(158, 20);
            this.advancedLabel7.TabIndex = 8;
            this.advancedLabel7.Text = "APICRYPT (v1) - Avancé";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel7
            // 
            this.rowPanel7.Controls.Add(this.logLayout4);
            this.rowPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel7.Location = new System.Drawing.Point(3, 23);
            this.rowPanel7.Name = "panel8";
            this.rowPanel7.Size = new System.Drawing.Size(662, 290);
            this.rowPanel7.TabIndex = 9;
            // 
            // logLayout4
            // 
            this.logLayout4.ColumnCount = 2;
            this.logLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout4.Controls.Add(this.certificateCheck, 0, 3);
            this.logLayout4.Controls.Add(this.notifyCheck, 0, 4);
            this.logLayout4.Controls.Add(this.folderTextBox, 0, 1);
            this.logLayout4.Controls.Add(this.folderLabel, 0, 0);
            this.logLayout4.Controls.Add(this.folderBrowseButton, 1, 1);
            this.logLayout4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout4.Location = new System.Drawing.Point(0, 0);
            this.logLayout4.Name = "tableLayoutPanel17";
            this.logLayout4.Padding = new System.Windows.Forms.Padding(10);
            this.logLayout4.RowCount = 4;
            this.logLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout4.Size = new System.Drawing.Size(662, 290);
            this.logLayout4.TabIndex = 6;
            // 
            // certificateCheck
            // 
            this.certificateCheck.AutoSize = true;
            this.logLayout4.SetColumnSpan(this.certificateCheck, 2);
            this.certificateCheck.Location = new System.Drawing.Point(13, 55);
            this.certificateCheck.Name = "checkBoxSignApiDefault";
            this.certificateCheck.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.certificateCheck.Size = new System.Drawing.Size(217, 27);
            this.certificateCheck.TabIndex = 3;
            this.certificateCheck.Text = "Par défaut proposer la signature Apicrypt";
            this.certificateCheck.UseVisualStyleBackColor = true;
            // 
            // notifyCheck
            // 
            this.notifyCheck.AutoSize = true;
            this.logLayout4.SetColumnSpan(this.notifyCheck, 2);
            this.notifyCheck.Location = new System.Drawing.Point(13, 88);
            this.notifyCheck.Name = "checkBoxProxyMode";
            this.notifyCheck.Size = new System.Drawing.Size(230, 17);
            this.notifyCheck.TabIndex = 4;
            this.notifyCheck.Text = "Mode Proxy ( pour les centres hospitaliers ) ";
            this.notifyCheck.UseVisualStyleBackColor = true;
            this.notifyCheck.CheckedChanged += new System.EventHandler(this.OnProxyModeChanged);
            // 
            // folderTextBox
            // 
            this.folderTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTextBox.Location = new System.Drawing.Point(13, 26);
            this.folderTextBox.Name = "textBoxKeyPath";
            this.folderTextBox.Size = new System.Drawing.Size(555, 20);
            this.folderTextBox.TabIndex = 1;
            this.folderTextBox.Text = "c:\\apicrypt\\";
            // 
            // folderLabel
            // 
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new System.Drawing.Point(13, 10);
            this.folderLabel.Name = "label8";
            this.folderLabel.Size = new System.Drawing.Size(164, 13);
            this.folderLabel.TabIndex = 0;
            this.folderLabel.Text = "Chemin des clefs APICRYPT v1 :";
            // 
            // folderBrowseButton
            // 
            this.folderBrowseButton.Location = new System.Drawing.Point(574, 26);
            this.folderBrowseButton.Name = "buttonSelectKeyPath";
            this.folderBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.folderBrowseButton.TabIndex = 2;
            this.folderBrowseButton.Text = "Choisir";
            this.folderBrowseButton.UseVisualStyleBackColor = true;
            this.folderBrowseButton.Click += new System.EventHandler(this.OnBrowseV1KeyPath);
            // 
            // accountPanel
            // 
            this.accountPanel.Controls.Add(this.advancedLayout7);
            this.accountPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountPanel.Location = new System.Drawing.Point(0, 0);
            this.accountPanel.Name = "panelDivers";
            this.accountPanel.Size = new System.Drawing.Size(668, 316);
            this.accountPanel.TabIndex = 8;
            this.accountPanel.Visible = false;
            // 
            // advancedLayout7
            // 
            this.advancedLayout7.ColumnCount = 1;
            this.advancedLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout7.Controls.Add(this.advancedLabel8, 0, 0);
            this.advancedLayout7.Controls.Add(this.rowPanel8, 0, 1);
            this.advancedLayout7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout7.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout7.Name = "tableLayoutPanel9";
            this.advancedLayout7.RowCount = 2;
            this.advancedLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout7.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout7.TabIndex = 28;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel8.AutoSize = true;
            this.advancedLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel8.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel8.Name = "label46";
            this.advancedLabel8.Size = new System.Drawing.Size(111, 20);
            this.advancedLabel8.TabIndex = 8;
            this.advancedLabel8.Text = "Général - Divers";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedLabel8.Click += new System.EventHandler(this.OnSpareHandlerL);
            // 
            // rowPanel8
            // 
            this.rowPanel8.Controls.Add(this.advancedLayout9);
            this.rowPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel8.Location = new System.Drawing.Point(3, 23);
            this.rowPanel8.Name = "panel9";
            this.rowPanel8.Size = new System.Drawing.Size(662, 290);
            this.rowPanel8.TabIndex = 9;
            // 
            // advancedLayout9
            // 
            this.advancedLayout9.ColumnCount = 1;
            this.advancedLayout9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout9.Controls.Add(this.receiptGroup, 0, 0);
            this.advancedLayout9.Controls.Add(this.advancedPanel, 0, 1);
            this.advancedLayout9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout9.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout9.Name = "tableLayoutPanel11";
            this.advancedLayout9.RowCount = 2;
            this.advancedLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.advancedLayout9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout9.Size = new System.Drawing.Size(662, 290);
            this.advancedLayout9.TabIndex = 28;
            // 
            // receiptGroup
            // 
            this.receiptGroup.Controls.Add(this.receiptNoneRadio);
            this.receiptGroup.Controls.Add(this.receiptSimpleRadio);
            this.receiptGroup.Controls.Add(this.receiptFullRadio);
            this.receiptGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.receiptGroup.Location = new System.Drawing.Point(10, 10);
            this.receiptGroup.Margin = new System.Windows.Forms.Padding(10);
            this.receiptGroup.Name = "groupBox2";
            this.receiptGroup.Size = new System.Drawing.Size(642, 50);
            this.receiptGroup.TabIndex = 21;
            this.receiptGroup.TabStop = false;
            this.receiptGroup.Text = "En cas de nouveaux messages";
            // 
            // receiptNoneRadio
            // 
            this.receiptNoneRadio.AutoSize = true;
            this.receiptNoneRadio.Location = new System.Drawing.Point(360, 27);
            this.receiptNoneRadio.Name = "radioButtonNewMailNoAlerte";
            this.receiptNoneRadio.Size = new System.Drawing.Size(117, 17);
            this.receiptNoneRadio.TabIndex = 2;
            this.receiptNoneRadio.TabStop = true;
            this.receiptNoneRadio.Text = "Ne pas me prévenir";
            this.receiptNoneRadio.UseVisualStyleBackColor = true;
            // 
            // receiptSimpleRadio
            // 
            this.receiptSimpleRadio.AutoSize = true;
            this.receiptSimpleRadio.Location = new System.Drawing.Point(134, 28);
            this.receiptSimpleRadio.Name = "radioButtonNewMailShowNotification";
            this.receiptSimpleRadio.Size = new System.Drawing.Size(228, 17);
            this.receiptSimpleRadio.TabIndex = 1;
            this.receiptSimpleRadio.TabStop = true;
            this.receiptSimpleRadio.Text = "Afficher une notification (Barre des taches )";
            this.receiptSimpleRadio.UseVisualStyleBackColor = true;
            // 
            // receiptFullRadio
            // 
            this.receiptFullRadio.AutoSize = true;
            this.receiptFullRadio.Location = new System.Drawing.Point(13, 28);
            this.receiptFullRadio.Name = "radioButtonNewMailShowAlert";
            this.receiptFullRadio.Size = new System.Drawing.Size(115, 17);
            this.receiptFullRadio.TabIndex = 0;
            this.receiptFullRadio.TabStop = true;
            this.receiptFullRadio.Text = "Afficher une popup";
            this.receiptFullRadio.UseVisualStyleBackColor = true;
            // 
            // advancedPanel
            // 
            this.advancedPanel.Controls.Add(this.serverModeComboBox);
            this.advancedPanel.Controls.Add(this.serverModeLabel);
            this.advancedPanel.Controls.Add(this.readReceiptCheck);
            this.advancedPanel.Controls.Add(this.deliveryEnabledCheck);
            this.advancedPanel.Controls.Add(this.priorityCheck);
            this.advancedPanel.Controls.Add(this.proxyEnabledCheck);
            this.advancedPanel.Controls.Add(this.deliveryReceiptCheck);
            this.advancedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPanel.Location = new System.Drawing.Point(3, 73);
            this.advancedPanel.Name = "panel11";
            this.advancedPanel.Size = new System.Drawing.Size(656, 214);
            this.advancedPanel.TabIndex = 22;
            // 
            // serverModeComboBox
            // 
            this.serverModeComboBox.FormattingEnabled = true;
            this.serverModeComboBox.Items.AddRange(new object[] {
            "5",
            "10",
            "20",
            "40",
            "60",
            "120"});
            this.serverModeComboBox.Location = new System.Drawing.Point(322, 113);
            this.serverModeComboBox.Name = "comboBox_mailInitDelay";
            this.serverModeComboBox.Size = new System.Drawing.Size(135, 21);
            this.serverModeComboBox.TabIndex = 29;
            this.serverModeComboBox.Tag = "t";
            // 
            // serverModeLabel
            // 
            this.serverModeLabel.AutoSize = true;
            this.serverModeLabel.Location = new System.Drawing.Point(16, 116);
            this.serverModeLabel.Name = "label17";
            this.serverModeLabel.Size = new System.Drawing.Size(300, 13);
            this.serverModeLabel.TabIndex = 28;
            this.serverModeLabel.Text = "Temps maximum en seconde pour l\'initalisation d\'un message :";
            this.serverModeLabel.Click += new System.EventHandler(this.OnUnusedEvent);
            // 
            // readReceiptCheck
            // 
            this.readReceiptCheck.AutoSize = true;
            this.readReceiptCheck.Location = new System.Drawing.Point(20, 92);
            this.readReceiptCheck.Name = "checkBoxRecordDebugPopDL";
            this.readReceiptCheck.Size = new System.Drawing.Size(199, 17);
            this.readReceiptCheck.TabIndex = 26;
            this.readReceiptCheck.Text = "Enregistrer les informations de debug\r\n";
            this.readReceiptCheck.UseVisualStyleBackColor = true;
            this.readReceiptCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerM);
            // 
            // deliveryEnabledCheck
            // 
            this.deliveryEnabledCheck.AutoSize = true;
            this.deliveryEnabledCheck.Location = new System.Drawing.Point(20, 35);
            this.deliveryEnabledCheck.Name = "checkBoxSplitHPRIM";
            this.deliveryEnabledCheck.Size = new System.Drawing.Size(232, 17);
            this.deliveryEnabledCheck.TabIndex = 24;
            this.deliveryEnabledCheck.Text = "Découpage des mails HPRIM multi-résultats";
            this.deliveryEnabledCheck.UseVisualStyleBackColor = true;
            this.deliveryEnabledCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerP);
            // 
            // priorityCheck
            // 
            this.priorityCheck.AutoSize = true;
            this.priorityCheck.Location = new System.Drawing.Point(20, 53);
            this.priorityCheck.Name = "checkBoxShowInTaskBarWhenReduce";
            this.priorityCheck.Size = new System.Drawing.Size(296, 17);
            this.priorityCheck.TabIndex = 25;
            this.priorityCheck.Text = "Afficher dans la barre des taches quand Apimail est réduit";
            this.priorityCheck.UseVisualStyleBackColor = true;
            this.priorityCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerO2);
            // 
            // proxyEnabledCheck
            // 
            this.proxyEnabledCheck.AutoSize = true;
            this.proxyEnabledCheck.Location = new System.Drawing.Point(20, 16);
            this.proxyEnabledCheck.Name = "checkBoxOpenPJAfterSave";
            this.proxyEnabledCheck.Size = new System.Drawing.Size(318, 17);
            this.proxyEnabledCheck.TabIndex = 1;
            this.proxyEnabledCheck.Text = "Ouvrir automatiquement les fichiers joints après enregistrement";
            this.proxyEnabledCheck.UseVisualStyleBackColor = true;
            this.proxyEnabledCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerQ);
            // 
            // deliveryReceiptCheck
            // 
            this.deliveryReceiptCheck.AutoSize = true;
            this.deliveryReceiptCheck.Location = new System.Drawing.Point(20, 72);
            this.deliveryReceiptCheck.Name = "checkBox_askHPRIMHeader";
            this.deliveryReceiptCheck.Size = new System.Drawing.Size(192, 17);
            this.deliveryReceiptCheck.TabIndex = 27;
            this.deliveryReceiptCheck.Text = "Toujours demander l\'entête HPRIM";
            this.deliveryReceiptCheck.UseVisualStyleBackColor = true;
            this.deliveryReceiptCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerN);
            // 
            // trackingCheck
            // 
            this.trackingCheck.AccessibleDescription = "";
            this.trackingCheck.AutoSize = true;
            this.trackingCheck.Checked = true;
            this.trackingCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.trackingCheck.Location = new System.Drawing.Point(61, 26);
            this.trackingCheck.Name = "checkBoxSendSuivi";
            this.trackingCheck.Size = new System.Drawing.Size(140, 17);
            this.trackingCheck.TabIndex = 22;
            this.trackingCheck.Text = "Autoriser le courrier suivi";
            this.trackingCheck.UseVisualStyleBackColor = true;
            // 
            // signatureCheck
            // 
            this.signatureCheck.AutoSize = true;
            this.signatureCheck.Location = new System.Drawing.Point(61, 47);
            this.signatureCheck.Name = "checkBoxDisableCPS";
            this.signatureCheck.Size = new System.Drawing.Size(188, 17);
            this.signatureCheck.TabIndex = 20;
            this.signatureCheck.Text = "Désactiver la prise en charge CPS";
            this.signatureCheck.UseVisualStyleBackColor = true;
            this.signatureCheck.CheckedChanged += new System.EventHandler(this.OnNoCpsFlagChanged);
            // 
            // signatureButton
            // 
            this.signatureButton.Location = new System.Drawing.Point(61, 85);
            this.signatureButton.Name = "buttonForgetX509";
            this.signatureButton.Size = new System.Drawing.Size(146, 34);
            this.signatureButton.TabIndex = 2;
            this.signatureButton.Text = "Changement de carte CPS ( oubli du certificat X509 ) ";
            this.signatureButton.UseVisualStyleBackColor = true;
            this.signatureButton.Click += new System.EventHandler(this.OnForgetX509Certificate);
            // 
            // serverCheck
            // 
            this.serverCheck.AutoSize = true;
            this.serverCheck.Enabled = false;
            this.serverCheck.Location = new System.Drawing.Point(157, 201);
            this.serverCheck.Name = "checkBoxCryptMailgest";
            this.serverCheck.Size = new System.Drawing.Size(173, 17);
            this.serverCheck.TabIndex = 0;
            this.serverCheck.Text = "Crypter les fichiers de stockage";
            this.serverCheck.UseVisualStyleBackColor = true;
            this.serverCheck.Visible = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // securityPanel
            // 
            this.securityPanel.Controls.Add(this.advancedLayout3);
            this.securityPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityPanel.Location = new System.Drawing.Point(0, 0);
            this.securityPanel.Name = "panelImportationAnnuaire";
            this.securityPanel.Size = new System.Drawing.Size(668, 316);
            this.securityPanel.TabIndex = 9;
            this.securityPanel.Visible = false;
            // 
            // advancedLayout3
            // 
            this.advancedLayout3.ColumnCount = 1;
            this.advancedLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout3.Controls.Add(this.advancedLabel4, 0, 0);
            this.advancedLayout3.Controls.Add(this.rowPanel4, 0, 1);
            this.advancedLayout3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout3.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout3.Name = "tableLayoutPanel4";
            this.advancedLayout3.RowCount = 2;
            this.advancedLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout3.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout3.TabIndex = 22;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel4.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel4.Name = "label41";
            this.advancedLabel4.Size = new System.Drawing.Size(128, 20);
            this.advancedLabel4.TabIndex = 8;
            this.advancedLabel4.Text = "Général - Annuaire";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel4
            // 
            this.rowPanel4.Controls.Add(this.logLayout10);
            this.rowPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel4.Location = new System.Drawing.Point(3, 23);
            this.rowPanel4.Name = "panel5";
            this.rowPanel4.Size = new System.Drawing.Size(662, 290);
            this.rowPanel4.TabIndex = 9;
            // 
            // logLayout10
            // 
            this.logLayout10.ColumnCount = 1;
            this.logLayout10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout10.Controls.Add(this.deliveryCheck, 0, 0);
            this.logLayout10.Controls.Add(this.sslCheck, 0, 2);
            this.logLayout10.Controls.Add(this.tlsCheck, 0, 2);
            this.logLayout10.Controls.Add(this.deliveryGroup, 0, 1);
            this.logLayout10.Controls.Add(this.logFormatLabel, 0, 3);
            this.logLayout10.Controls.Add(this.logOptionsGroup, 0, 4);
            this.logLayout10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout10.Location = new System.Drawing.Point(0, 0);
            this.logLayout10.Name = "tableLayoutPanel23";
            this.logLayout10.Padding = new System.Windows.Forms.Padding(5);
            this.logLayout10.RowCount = 5;
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout10.Size = new System.Drawing.Size(662, 290);
            this.logLayout10.TabIndex = 22;
            // 
            // deliveryCheck
            // 
            this.deliveryCheck.AutoSize = true;
            this.deliveryCheck.Checked = true;
            this.deliveryCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.deliveryCheck.Location = new System.Drawing.Point(8, 8);
            this.deliveryCheck.Name = "checkBoxUseLdapApicrypt";
            this.deliveryCheck.Size = new System.Drawing.Size(238, 17);
            this.deliveryCheck.TabIndex = 20;
            this.deliveryCheck.Text = "Utiliser l\'annuaire APICRYPT en ligne (LDAP)";
            this.deliveryCheck.UseVisualStyleBackColor = true;
            this.deliveryCheck.CheckedChanged += new System.EventHandler(this.OnLdapOptionsChanged);
            // 
            // sslCheck
            // 
            this.sslCheck.AutoSize = true;
            this.sslCheck.Location = new System.Drawing.Point(8, 176);
            this.sslCheck.Name = "checkBoxImportAnnu";
            this.sslCheck.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.sslCheck.Size = new System.Drawing.Size(225, 22);
            this.sslCheck.TabIndex = 0;
            this.sslCheck.Text = "Synchronisation automatique de l\'annuaire";
            this.sslCheck.UseVisualStyleBackColor = true;
            this.sslCheck.CheckedChanged += new System.EventHandler(this.OnLdapAnnuToggled);
            // 
            // tlsCheck
            // 
            this.tlsCheck.AutoSize = true;
            this.tlsCheck.Location = new System.Drawing.Point(8, 148);
            this.tlsCheck.Name = "checkBoxUseMSSAnnu";
            this.tlsCheck.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.tlsCheck.Size = new System.Drawing.Size(169, 22);
            this.tlsCheck.TabIndex = 0;
            this.tlsCheck.Text = "Utiliser l\'annuaire interopérable";
            this.tlsCheck.UseVisualStyleBackColor = true;
            this.tlsCheck.CheckedChanged += new System.EventHandler(this.OnSpareHandlerI);
            // 
            // deliveryGroup
            // 
            this.deliveryGroup.AutoSize = true;
            this.deliveryGroup.Controls.Add(this.logLayout11);
            this.deliveryGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deliveryGroup.Location = new System.Drawing.Point(8, 31);
            this.deliveryGroup.Name = "groupBoxParamLdap";
            this.deliveryGroup.Size = new System.Drawing.Size(646, 111);
            this.deliveryGroup.TabIndex = 21;
            this.deliveryGroup.TabStop = false;
            this.deliveryGroup.Text = "Paramètres LDAP";
            // 
            // logLayout11
            // 
            this.logLayout11.AutoSize = true;
            this.logLayout11.ColumnCount = 2;
            this.logLayout11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logLayout11.Controls.Add(this.logLevelTextBox, 0, 5);
            this.logLayout11.Controls.Add(this.logLevelLabel, 0, 4);
            this.logLayout11.Controls.Add(this.deliveryLabel, 0, 0);
            this.logLayout11.Controls.Add(this.deliveryTextBox, 1, 0);
            this.logLayout11.Controls.Add(this.deliveryPortLabel, 0, 3);
            this.logLayout11.Controls.Add(this.deliveryPortTextBox, 0, 3);
            this.logLayout11.Controls.Add(this.deliveryHostLabel, 0, 3);
            this.logLayout11.Controls.Add(this.deliveryHostTextBox, 1, 3);
            this.logLayout11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout11.Location = new System.Drawing.Point(3, 16);
            this.logLayout11.Name = "tableLayoutPanel24";
            this.logLayout11.RowCount = 6;
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout11.Size = new System.Drawing.Size(640, 92);
            this.logLayout11.TabIndex = 6;
            // 
            // logLevelTextBox
            // 
            this.logLevelTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.logLevelTextBox.Location = new System.Drawing.Point(149, 75);
            this.logLevelTextBox.Name = "textBoxBaseDNInterrop";
            this.logLevelTextBox.Size = new System.Drawing.Size(488, 20);
            this.logLevelTextBox.TabIndex = 7;
            this.logLevelTextBox.Text = "dc=apicrypt,dc=fr";
            // 
            // logLevelLabel
            // 
            this.logLevelLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logLevelLabel.AutoSize = true;
            this.logLevelLabel.Location = new System.Drawing.Point(3, 75);
            this.logLevelLabel.Name = "label40";
            this.logLevelLabel.Size = new System.Drawing.Size(130, 13);
            this.logLevelLabel.TabIndex = 6;
            this.logLevelLabel.Text = "Branche annuaire Interrop";
            // 
            // deliveryLabel
            // 
            this.deliveryLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.deliveryLabel.AutoSize = true;
            this.deliveryLabel.Location = new System.Drawing.Point(3, 6);
            this.deliveryLabel.Name = "label24";
            this.deliveryLabel.Size = new System.Drawing.Size(75, 13);
            this.deliveryLabel.TabIndex = 0;
            this.deliveryLabel.Text = "Serveur LDAP";
            this.deliveryLabel.Click += new System.EventHandler(this.OnSpareHandlerS);
            // 
            // deliveryTextBox
            // 
            this.deliveryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deliveryTextBox.Location = new System.Drawing.Point(149, 3);
            this.deliveryTextBox.Name = "textBoxLdapSrv";
            this.deliveryTextBox.Size = new System.Drawing.Size(488, 20);
            this.deliveryTextBox.TabIndex = 1;
            this.deliveryTextBox.Text = "ldap://ldap.directory.example";
            // 
            // deliveryPortLabel
            // 
            this.deliveryPortLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.deliveryPortLabel.AutoSize = true;
            this.deliveryPortLabel.Location = new System.Drawing.Point(3, 32);
            this.deliveryPortLabel.Name = "label25";
            this.deliveryPortLabel.Size = new System.Drawing.Size(140, 13);
            this.deliveryPortLabel.TabIndex = 2;
            this.deliveryPortLabel.Text = "Branche annuaire Utilisateur";
            // 
            // deliveryPortTextBox
            // 
            this.deliveryPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deliveryPortTextBox.Location = new System.Drawing.Point(149, 29);
            this.deliveryPortTextBox.Name = "textBoxBaseDNNoProxy";
            this.deliveryPortTextBox.Size = new System.Drawing.Size(488, 20);
            this.deliveryPortTextBox.TabIndex = 4;
            this.deliveryPortTextBox.Text = "dc=apicrypt,dc=org";
            // 
            // deliveryHostLabel
            // 
            this.deliveryHostLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.deliveryHostLabel.AutoSize = true;
            this.deliveryHostLabel.Location = new System.Drawing.Point(3, 55);
            this.deliveryHostLabel.Name = "label26";
            this.deliveryHostLabel.Size = new System.Drawing.Size(120, 13);
            this.deliveryHostLabel.TabIndex = 3;
            this.deliveryHostLabel.Text = "Branche annuaire Proxy";
            // 
            // deliveryHostTextBox
            // 
            this.deliveryHostTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deliveryHostTextBox.Location = new System.Drawing.Point(149, 55);
            this.deliveryHostTextBox.Name = "textBoxBaseDNProxy";
            this.deliveryHostTextBox.Size = new System.Drawing.Size(488, 20);
            this.deliveryHostTextBox.TabIndex = 5;
            this.deliveryHostTextBox.Text = "dc=apicrypt,dc=fr";
            // 
            // logFormatLabel
            // 
            this.logFormatLabel.AutoSize = true;
            this.logFormatLabel.Location = new System.Drawing.Point(8, 201);
            this.logFormatLabel.Name = "label16";
            this.logFormatLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.logFormatLabel.Size = new System.Drawing.Size(386, 18);
            this.logFormatLabel.TabIndex = 22;
            this.logFormatLabel.Text = "La synchronisation importe l\'annuaire en ligne automatiquement tous les 15 jours" +
    ".";
            // 
            // logOptionsGroup
            // 
            this.logOptionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logOptionsGroup.AutoSize = true;
            this.logOptionsGroup.Controls.Add(this.logOptionsLayout1);
            this.logOptionsGroup.Location = new System.Drawing.Point(8, 222);
            this.logOptionsGroup.Name = "groupBox4";
            this.logOptionsGroup.Size = new System.Drawing.Size(646, 52);
            this.logOptionsGroup.TabIndex = 23;
            this.logOptionsGroup.TabStop = false;
            this.logOptionsGroup.Text = "Paramètres de synchronisation";
            // 
            // logOptionsLayout1
            // 
            this.logOptionsLayout1.AutoSize = true;
            this.logOptionsLayout1.ColumnCount = 2;
            this.logOptionsLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.logOptionsLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.logOptionsLayout1.Controls.Add(this.logOptionsLayout2, 0, 0);
            this.logOptionsLayout1.Controls.Add(this.logOptionsLayout3, 1, 0);
            this.logOptionsLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout1.Location = new System.Drawing.Point(3, 16);
            this.logOptionsLayout1.Name = "tableLayoutPanel25";
            this.logOptionsLayout1.RowCount = 1;
            this.logOptionsLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout1.Size = new System.Drawing.Size(640, 33);
            this.logOptionsLayout1.TabIndex = 0;
            // 
            // logOptionsLayout2
            // 
            this.logOptionsLayout2.AutoSize = true;
            this.logOptionsLayout2.ColumnCount = 2;
            this.logOptionsLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logOptionsLayout2.Controls.Add(this.timeoutLabel, 0, 0);
            this.logOptionsLayout2.Controls.Add(this.retryComboBox, 1, 0);
            this.logOptionsLayout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout2.Location = new System.Drawing.Point(3, 3);
            this.logOptionsLayout2.Name = "tableLayoutPanel26";
            this.logOptionsLayout2.RowCount = 1;
            this.logOptionsLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout2.Size = new System.Drawing.Size(314, 27);
            this.logOptionsLayout2.TabIndex = 0;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timeoutLabel.AutoSize = true;
            this.timeoutLabel.Location = new System.Drawing.Point(3, 7);
            this.timeoutLabel.Name = "label15";
            this.timeoutLabel.Size = new System.Drawing.Size(68, 13);
            this.timeoutLabel.TabIndex = 12;
            this.timeoutLabel.Text = "Département";
            // 
            // retryComboBox
            // 
            this.retryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.retryComboBox.Enabled = false;
            this.retryComboBox.FormattingEnabled = true;
            this.retryComboBox.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63",
            "64",
            "65",
            "66",
            "67",
            "68",
            "69",
            "70",
            "71",
            "72",
            "73",
            "74",
            "75",
            "76",
            "77",
            "78",
            "79",
            "80",
            "81",
            "82",
            "83",
            "84",
            "85",
            "86",
            "87",
            "88",
            "89",
            "90",
            "91",
            "92",
            "93",
            "94",
            "95",
            "96",
            "971",
            "972",
            "973",
            "974",
            "975",
            "98"});
            this.retryComboBox.Location = new System.Drawing.Point(77, 3);
            this.retryComboBox.Name = "comboBoxDepartement";
            this.retryComboBox.Size = new System.Drawing.Size(234, 21);
            this.retryComboBox.TabIndex = 19;
            // 
            // logOptionsLayout3
            // 
            this.logOptionsLayout3.AutoSize = true;
            this.logOptionsLayout3.ColumnCount = 2;
            this.logOptionsLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logOptionsLayout3.Controls.Add(this.retryLabel, 0, 0);
            this.logOptionsLayout3.Controls.Add(this.timeoutComboBox, 1, 0);
            this.logOptionsLayout3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout3.Location = new System.Drawing.Point(323, 3);
            this.logOptionsLayout3.Name = "tableLayoutPanel27";
            this.logOptionsLayout3.RowCount = 1;
            this.logOptionsLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout3.Size = new System.Drawing.Size(314, 27);
            this.logOptionsLayout3.TabIndex = 1;
            // 
            // retryLabel
            // 
            this.retryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.retryLabel.AutoSize = true;
            this.retryLabel.Location = new System.Drawing.Point(3, 7);
            this.retryLabel.Name = "label18";
            this.retryLabel.Size = new System.Drawing.Size(53, 13);
            this.retryLabel.TabIndex = 15;
            this.retryLabel.Text = "Spécialité";
            // 
            // timeoutComboBox
            // 
            this.timeoutComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timeoutComboBox.Enabled = false;
            this.timeoutComboBox.FormattingEnabled = true;
            this.timeoutComboBox.Items.AddRange(new object[] {
            "DIVERS",
            "ALGOLOGIE-SOINS PALLIATIFS",
            "ALLERGOLOGIE",
            "AMBULANCIER",
            "ANATOMO-PATHOLOGIE",
            "ANESTHESIE",
            "ANGIOLOGIE",
            "ASSOCIATION",
            "BIOLOGIE",
            "CANCEROLOGIE",
            "CARDIOLOGIE",
            "CHIRURGIE",
            "DENTISTE",
            "DERMATO-ALLERGOLOGIE ",
            "DERMATO-VENEROLOGIE",
            "DEVELOPPEMENT",
            "DIETETICIEN",
            "ECHOGRAPHIE",
            "ENDOCRINOLOGIE ET NUTRITION",
            "ETABLISSEMENT DE SOINS",
            "GASTRO-ENTEROLOGIE",
            "GERIATRIE",
            "GYNECOLOGIE",
            "HEMATOLOGIE",
            "HYGIENE-SANTE PUBLIQUE",
            "INFIRMIER(E)",
            "INFECTIOLOGIE",
            "INSTITUTIONNELS",
            "KINE",
            "MEDECINE GENERALE",
            "MEDECINE INTERNE",
            "NEPHROLOGIE",
            "NEUROLOGIE",
            "O.R.L.",
            "OBSTETRIQUE",
            "OPHTALMOLOGIE",
            "ORTHOPEDIE",
            "ORTHOPHONIE",
            "ORTHOPTIE",
            "PEDIATRIE",
            "PEDICURE-PODOLOGUE",
            "PHARMACIEN",
            "PNEUMO-ALLERGOLOGIE",
            "PNEUMOLOGIE",
            "PSYCHIATRIE",
            "PSYCHOLOGIE",
            "RADIOLOGIE",
            "RADIOTHERAPIE",
            "REANIMATION",
            "REEDUCATION-READAPTATION",
            "RHUMATOLOGIE",
            "SAGE FEMME",
            "SECRETARIAT",
            "SPORT",
            "STOMATOLOGIE",
            "TOXICOMANIE-ALCOOLOGIE",
            "TRAVAIL",
            "UROLOGIE"});
            this.timeoutComboBox.Location = new System.Drawing.Point(62, 3);
            this.timeoutComboBox.Name = "comboBoxSpe";
            this.timeoutComboBox.Size = new System.Drawing.Size(249, 21);
            this.timeoutComboBox.TabIndex = 18;
            // 
            // proxyPanel
            // 
            this.proxyPanel.Controls.Add(this.logOptionsLayout4);
            this.proxyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proxyPanel.Location = new System.Drawing.Point(0, 0);
            this.proxyPanel.Name = "panelSMIME";
            this.proxyPanel.Size = new System.Drawing.Size(668, 316);
            this.proxyPanel.TabIndex = 20;
            this.proxyPanel.Visible = false;
            // 
            // logOptionsLayout4
            // 
            this.logOptionsLayout4.ColumnCount = 1;
            this.logOptionsLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logOptionsLayout4.Controls.Add(this.logOptionsLabel, 0, 0);
            this.logOptionsLayout4.Controls.Add(this.logOptionsPanel, 0, 1);
            this.logOptionsLayout4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout4.Location = new System.Drawing.Point(0, 0);
            this.logOptionsLayout4.Name = "tableLayoutPanel28";
            this.logOptionsLayout4.RowCount = 2;
            this.logOptionsLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logOptionsLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logOptionsLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logOptionsLayout4.Size = new System.Drawing.Size(668, 316);
            this.logOptionsLayout4.TabIndex = 23;
            // 
            // logOptionsLabel
            // 
            this.logOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.logOptionsLabel.AutoSize = true;
            this.logOptionsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logOptionsLabel.Location = new System.Drawing.Point(3, 0);
            this.logOptionsLabel.Name = "label31";
            this.logOptionsLabel.Size = new System.Drawing.Size(122, 20);
            this.logOptionsLabel.TabIndex = 8;
            this.logOptionsLabel.Text = "Général - S-MIME";
            this.logOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logOptionsPanel
            // 
            this.logOptionsPanel.Controls.Add(this.proxyPortLabel);
            this.logOptionsPanel.Controls.Add(this.proxyHostLabel);
            this.logOptionsPanel.Controls.Add(this.proxyHostTextBox);
            this.logOptionsPanel.Controls.Add(this.proxyButton);
            this.logOptionsPanel.Controls.Add(this.certificateButton);
            this.logOptionsPanel.Controls.Add(this.certificateLabel);
            this.logOptionsPanel.Controls.Add(this.certificateTextBox);
            this.logOptionsPanel.Controls.Add(this.notifyLabel);
            this.logOptionsPanel.Controls.Add(this.signatureTextBox);
            this.logOptionsPanel.Controls.Add(this.signatureLabel);
            this.logOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsPanel.Location = new System.Drawing.Point(3, 23);
            this.logOptionsPanel.Name = "panel2";
            this.logOptionsPanel.Size = new System.Drawing.Size(662, 290);
            this.logOptionsPanel.TabIndex = 9;
            // 
            // proxyPortLabel
            // 
            this.proxyPortLabel.AutoSize = true;
            this.proxyPortLabel.Location = new System.Drawing.Point(19, 131);
            this.proxyPortLabel.Name = "label19";
            this.proxyPortLabel.Size = new System.Drawing.Size(126, 13);
            this.proxyPortLabel.TabIndex = 0;
            this.proxyPortLabel.Text = "Chemin de la clef privée :";
            this.proxyPortLabel.Click += new System.EventHandler(this.OnSpareHandlerJ);
            // 
            // proxyHostLabel
            // 
            this.proxyHostLabel.AutoSize = true;
            this.proxyHostLabel.Location = new System.Drawing.Point(19, 57);
            this.proxyHostLabel.Name = "label20";
            this.proxyHostLabel.Size = new System.Drawing.Size(360, 26);
            this.proxyHostLabel.TabIndex = 1;
            this.proxyHostLabel.Text = "Afin de pouvoir déchiffrer les messages S/Mime il est nécessaire d\'importer \r\nvotre" +
    " clef privée et votre clef publique";
            // 
            // proxyHostTextBox
            // 
            this.proxyHostTextBox.Location = new System.Drawing.Point(166, 127);
            this.proxyHostTextBox.Name = "textBoxSMIMEPrivateKeyPath";
            this.proxyHostTextBox.Size = new System.Drawing.Size(248, 20);
            this.proxyHostTextBox.TabIndex = 2;
            this.proxyHostTextBox.TextChanged += new System.EventHandler(this.OnSettingEdited);
            // 
            // proxyButton
            // 
            this.proxyButton.Location = new System.Drawing.Point(423, 127);
            this.proxyButton.Name = "buttonSelectPrivateKeyPath";
            this.proxyButton.Size = new System.Drawing.Size(75, 23);
            this.proxyButton.TabIndex = 3;
            this.proxyButton.Text = "Choisir...";
            this.proxyButton.UseVisualStyleBackColor = true;
            this.proxyButton.Click += new System.EventHandler(this.OnBrowseSmimeKeyFile);
            // 
            // certificateButton
            // 
            this.certificateButton.Location = new System.Drawing.Point(308, 100);
            this.certificateButton.Name = "buttonRecupPublicKey";
            this.certificateButton.Size = new System.Drawing.Size(190, 21);
            this.certificateButton.TabIndex = 6;
            this.certificateButton.Text = "Récupérer ma clef publique";
            this.certificateButton.UseVisualStyleBackColor = true;
            this.certificateButton.Click += new System.EventHandler(this.OnFetchPublicKey);
            // 
            // certificateLabel
            // 
            this.certificateLabel.AutoSize = true;
            this.certificateLabel.Location = new System.Drawing.Point(80, 109);
            this.certificateLabel.Name = "label21";
            this.certificateLabel.Size = new System.Drawing.Size(77, 13);
            this.certificateLabel.TabIndex = 7;
            this.certificateLabel.Text = "Clef publique : ";
            // 
            // certificateTextBox
            // 
            this.certificateTextBox.Enabled = false;
            this.certificateTextBox.Location = new System.Drawing.Point(166, 102);
            this.certificateTextBox.Name = "textBoxPublicKey";
            this.certificateTextBox.Size = new System.Drawing.Size(133, 20);
            this.certificateTextBox.TabIndex = 8;
            // 
            // notifyLabel
            // 
            this.notifyLabel.AutoSize = true;
            this.notifyLabel.Location = new System.Drawing.Point(4, 158);
            this.notifyLabel.Name = "label22";
            this.notifyLabel.Size = new System.Drawing.Size(155, 13);
            this.notifyLabel.TabIndex = 9;
            this.notifyLabel.Text = "Mot de passe de la clef privée :";
            // 
            // signatureTextBox
            // 
            this.signatureTextBox.Location = new System.Drawing.Point(167, 155);
            this.signatureTextBox.Name = "textBoxPasswdPrivateKey";
            this.signatureTextBox.PasswordChar = '*';
            this.signatureTextBox.Size = new System.Drawing.Size(132, 20);
            this.signatureTextBox.TabIndex = 10;
            this.signatureTextBox.TextChanged += new System.EventHandler(this.OnSpareHandlerT);
            this.signatureTextBox.Leave += new System.EventHandler(this.OnSmimeRestartNotice);
            // 
            // signatureLabel
            // 
            this.signatureLabel.AutoSize = true;
            this.signatureLabel.Location = new System.Drawing.Point(306, 158);
            this.signatureLabel.Name = "label23";
            this.signatureLabel.Size = new System.Drawing.Size(119, 13);
            this.signatureLabel.TabIndex = 11;
            this.signatureLabel.Text = "( si aucun laissez vide ) ";
            // 
            // iconList
            // 
            this.iconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.iconList.ImageSize = new System.Drawing.Size(16, 16);
            this.iconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = resources.GetString("toolTipInfoSuivi.ToolTipTitle");
            // 
            // deliveryPanel
            // 
            this.deliveryPanel.Controls.Add(this.advancedLayout4);
            this.deliveryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deliveryPanel.Location = new System.Drawing.Point(0, 0);
            this.deliveryPanel.Name = "panelSecurite";
            this.deliveryPanel.Size = new System.Drawing.Size(668, 316);
            this.deliveryPanel.TabIndex = 8;
            // 
            // advancedLayout4
            // 
            this.advancedLayout4.ColumnCount = 1;
            this.advancedLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout4.Controls.Add(this.advancedLabel5, 0, 0);
            this.advancedLayout4.Controls.Add(this.rowPanel5, 0, 1);
            this.advancedLayout4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout4.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout4.Name = "tableLayoutPanel6";
            this.advancedLayout4.RowCount = 2;
            this.advancedLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout4.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout4.TabIndex = 24;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel5.AutoSize = true;
            this.advancedLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel5.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel5.Name = "label43";
            this.advancedLabel5.Size = new System.Drawing.Size(124, 20);
            this.advancedLabel5.TabIndex = 8;
            this.advancedLabel5.Text = "Général - Sécurité";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel5
            // 
            this.rowPanel5.Controls.Add(this.signatureButton);
            this.rowPanel5.Controls.Add(this.signatureCheck);
            this.rowPanel5.Controls.Add(this.trackingCheck);
            this.rowPanel5.Controls.Add(this.deliveryButton);
            this.rowPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel5.Location = new System.Drawing.Point(3, 23);
            this.rowPanel5.Name = "panel6";
            this.rowPanel5.Size = new System.Drawing.Size(662, 290);
            this.rowPanel5.TabIndex = 9;
            // 
            // deliveryButton
            // 
            this.deliveryButton.Location = new System.Drawing.Point(448, 85);
            this.deliveryButton.Name = "buttonChangeSecurityParam";
            this.deliveryButton.Size = new System.Drawing.Size(146, 34);
            this.deliveryButton.TabIndex = 23;
            this.deliveryButton.Text = "Modifier les paramètres de sécurité";
            this.deliveryButton.UseVisualStyleBackColor = true;
            this.deliveryButton.Visible = false;
            this.deliveryButton.Click += new System.EventHandler(this.OnChangePasswordClicked);
            // 
            // sendPanel
            // 
            this.sendPanel.Controls.Add(this.advancedLayout1);
            this.sendPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sendPanel.Location = new System.Drawing.Point(0, 0);
            this.sendPanel.Name = "panelDebug";
            this.sendPanel.Size = new System.Drawing.Size(668, 316);
            this.sendPanel.TabIndex = 25;
            this.sendPanel.Visible = false;
            // 
            // advancedLayout1
            // 
            this.advancedLayout1.ColumnCount = 1;
            this.advancedLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout1.Controls.Add(this.advancedLabel2, 0, 0);
            this.advancedLayout1.Controls.Add(this.rowPanel1, 0, 1);
            this.advancedLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout1.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout1.Name = "tableLayoutPanel5";
            this.advancedLayout1.RowCount = 2;
            this.advancedLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout1.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout1.TabIndex = 28;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel2.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel2.Name = "label42";
            this.advancedLabel2.Size = new System.Drawing.Size(113, 20);
            this.advancedLabel2.TabIndex = 8;
            this.advancedLabel2.Text = "Général - Debug";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel1
            // 
            this.rowPanel1.Controls.Add(this.sendModeLabel);
            this.rowPanel1.Controls.Add(this.sendComboBox);
            this.rowPanel1.Controls.Add(this.sendCheck);
            this.rowPanel1.Controls.Add(this.sendLabel);
            this.rowPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel1.Location = new System.Drawing.Point(3, 23);
            this.rowPanel1.Name = "panel1";
            this.rowPanel1.Size = new System.Drawing.Size(662, 290);
            this.rowPanel1.TabIndex = 9;
            // 
            // sendModeLabel
            // 
            this.sendModeLabel.AutoSize = true;
            this.sendModeLabel.Location = new System.Drawing.Point(19, 51);
            this.sendModeLabel.Name = "label14bis";
            this.sendModeLabel.Size = new System.Drawing.Size(118, 13);
            this.sendModeLabel.TabIndex = 25;
            this.sendModeLabel.Text = "Niveau de \"verbosité\" :";
            // 
            // sendComboBox
            // 
            this.sendComboBox.FormattingEnabled = true;
            this.sendComboBox.Items.AddRange(new object[] {
            "faible",
            "moyen",
            "complet"});
            this.sendComboBox.Location = new System.Drawing.Point(147, 48);
            this.sendComboBox.Name = "comboBoxVerboseLevel";
            this.sendComboBox.Size = new System.Drawing.Size(121, 21);
            this.sendComboBox.TabIndex = 26;
            // 
            // sendCheck
            // 
            this.sendCheck.AutoSize = true;
            this.sendCheck.Location = new System.Drawing.Point(24, 108);
            this.sendCheck.Name = "checkBoxRecordMailInit";
            this.sendCheck.Size = new System.Drawing.Size(212, 17);
            this.sendCheck.TabIndex = 27;
            this.sendCheck.Text = "Enregistrer les information de debugage";
            this.sendCheck.UseVisualStyleBackColor = true;
            // 
            // sendLabel
            // 
            this.sendLabel.AutoSize = true;
            this.sendLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sendLabel.ForeColor = System.Drawing.Color.Red;
            this.sendLabel.Location = new System.Drawing.Point(0, 0);
            this.sendLabel.Name = "label13";
            this.sendLabel.Size = new System.Drawing.Size(404, 20);
            this.sendLabel.TabIndex = 24;
            this.sendLabel.Text = "A ne modifier qu\'en présence du support Apicrypt";
            this.sendLabel.Click += new System.EventHandler(this.OnSpareHandlerA);
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 2;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.Controls.Add(this.bottomPanel, 1, 0);
            this.mainLayout.Controls.Add(this.buttonLayout, 1, 1);
            this.mainLayout.Controls.Add(this.optionsTree, 0, 0);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "tableLayoutMain";
            this.mainLayout.RowCount = 2;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainLayout.Size = new System.Drawing.Size(824, 362);
            this.mainLayout.TabIndex = 29;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.accountPanel);
            this.bottomPanel.Controls.Add(this.serverPanel);
            this.bottomPanel.Controls.Add(this.tabPanel);
            this.bottomPanel.Controls.Add(this.logPanel);
            this.bottomPanel.Controls.Add(this.contentPanel);
            this.bottomPanel.Controls.Add(this.proxyPanel);
            this.bottomPanel.Controls.Add(this.folderPanel);
            this.bottomPanel.Controls.Add(this.deliveryPanel);
            this.bottomPanel.Controls.Add(this.securityPanel);
            this.bottomPanel.Controls.Add(this.archivePanel);
            this.bottomPanel.Controls.Add(this.sendPanel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(153, 3);
            this.bottomPanel.Name = "mainPanel";
            this.bottomPanel.Size = new System.Drawing.Size(668, 316);
            this.bottomPanel.TabIndex = 9;
            // 
            // tabPanel
            // 
            this.tabPanel.AllowDrop = true;
            this.tabPanel.Controls.Add(this.advancedLayout2);
            this.tabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanel.Location = new System.Drawing.Point(0, 0);
            this.tabPanel.Name = "panelApicrypt2Params";
            this.tabPanel.Size = new System.Drawing.Size(668, 316);
            this.tabPanel.TabIndex = 29;
            // 
            // advancedLayout2
            // 
            this.advancedLayout2.ColumnCount = 1;
            this.advancedLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout2.Controls.Add(this.advancedLabel3, 0, 0);
            this.advancedLayout2.Controls.Add(this.rowPanel3, 0, 1);
            this.advancedLayout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedLayout2.Location = new System.Drawing.Point(0, 0);
            this.advancedLayout2.Name = "tableLayoutPanel3";
            this.advancedLayout2.RowCount = 2;
            this.advancedLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedLayout2.Size = new System.Drawing.Size(668, 316);
            this.advancedLayout2.TabIndex = 22;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel3.Location = new System.Drawing.Point(3, 0);
            this.advancedLabel3.Name = "label27";
            this.advancedLabel3.Size = new System.Drawing.Size(187, 20);
            this.advancedLabel3.TabIndex = 8;
            this.advancedLabel3.Text = "APICRYPT (v2) - Paramètres";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rowPanel3
            // 
            this.rowPanel3.Controls.Add(this.logOptionsLayout5);
            this.rowPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel3.Location = new System.Drawing.Point(3, 23);
            this.rowPanel3.Name = "panel4";
            this.rowPanel3.Size = new System.Drawing.Size(662, 290);
            this.rowPanel3.TabIndex = 9;
            this.rowPanel3.VisibleChanged += new System.EventHandler(this.OnVisibleCheck);
            this.rowPanel3.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
            // 
            // logOptionsLayout5
            // 
            this.logOptionsLayout5.ColumnCount = 3;
            this.logOptionsLayout5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.logOptionsLayout5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logOptionsLayout5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.logOptionsLayout5.Controls.Add(this.generalCheck, 0, 1);
            this.logOptionsLayout5.Controls.Add(this.logOptionsLayout6, 0, 6);
            this.logOptionsLayout5.Controls.Add(this.logOptionsLayout7, 0, 5);
            this.logOptionsLayout5.Controls.Add(this.serverGroup, 0, 3);
            this.logOptionsLayout5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout5.Location = new System.Drawing.Point(0, 0);
            this.logOptionsLayout5.Name = "tableLayoutPanel29";
            this.logOptionsLayout5.RowCount = 8;
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logOptionsLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logOptionsLayout5.Size = new System.Drawing.Size(662, 290);
            this.logOptionsLayout5.TabIndex = 23;
            // 
            // generalCheck
            // 
            this.generalCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.generalCheck.AutoSize = true;
            this.logOptionsLayout5.SetColumnSpan(this.generalCheck, 3);
            this.generalCheck.Location = new System.Drawing.Point(3, 3);
            this.generalCheck.Name = "checkBox_APICRYPT2";
            this.generalCheck.Size = new System.Drawing.Size(656, 17);
            this.generalCheck.TabIndex = 20;
            this.generalCheck.Text = "Utiliser APICRYPT 2";
            this.generalCheck.UseVisualStyleBackColor = true;
            this.generalCheck.CheckedChanged += new System.EventHandler(this.OnApicryptEnabledChanged);
            // 
            // logOptionsLayout6
            // 
            this.logOptionsLayout6.ColumnCount = 3;
            this.logOptionsLayout5.SetColumnSpan(this.logOptionsLayout6, 3);
            this.logOptionsLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout6.Controls.Add(this.logVerboseLabel, 2, 0);
            this.logOptionsLayout6.Controls.Add(this.logVerboseComboBox, 1, 0);
            this.logOptionsLayout6.Controls.Add(this.logVerboseCheck, 0, 0);
            this.logOptionsLayout6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout6.Location = new System.Drawing.Point(3, 162);
            this.logOptionsLayout6.Name = "tableLayoutPanel30";
            this.logOptionsLayout6.RowCount = 1;
            this.logOptionsLayout6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout6.Size = new System.Drawing.Size(656, 24);
            this.logOptionsLayout6.TabIndex = 16;
            // 
            // logVerboseLabel
            // 
            this.logVerboseLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logVerboseLabel.AutoSize = true;
            this.logVerboseLabel.Location = new System.Drawing.Point(304, 7);
            this.logVerboseLabel.Name = "label32";
            this.logVerboseLabel.Size = new System.Drawing.Size(43, 13);
            this.logVerboseLabel.TabIndex = 16;
            this.logVerboseLabel.Text = "minutes";
            this.logVerboseLabel.Click += new System.EventHandler(this.OnSpareHandlerV);
            // 
            // logVerboseComboBox
            // 
            this.logVerboseComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.logVerboseComboBox.FormattingEnabled = true;
            this.logVerboseComboBox.Items.AddRange(new object[] {
            "0",
            "15",
            "30",
            "60",
            "240"});
            this.logVerboseComboBox.Location = new System.Drawing.Point(256, 3);
            this.logVerboseComboBox.Name = "comboBox_delayAutoCheckApicrypt2";
            this.logVerboseComboBox.Size = new System.Drawing.Size(42, 21);
            this.logVerboseComboBox.TabIndex = 15;
            // 
            // logVerboseCheck
            // 
            this.logVerboseCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.logVerboseCheck.AutoSize = true;
            this.logVerboseCheck.Location = new System.Drawing.Point(3, 5);
            this.logVerboseCheck.Name = "checkBox_delayAutoCheckApicrypt2";
            this.logVerboseCheck.Size = new System.Drawing.Size(247, 17);
            this.logVerboseCheck.TabIndex = 17;
            this.logVerboseCheck.Text = "Relever automatiquement le courrier toutes les ";
            this.logVerboseCheck.UseVisualStyleBackColor = true;
            this.logVerboseCheck.CheckedChanged += new System.EventHandler(this.OnAutoCheckChanged);
            // 
            // logOptionsLayout7
            // 
            this.logOptionsLayout7.ColumnCount = 3;
            this.logOptionsLayout5.SetColumnSpan(this.logOptionsLayout7, 3);
            this.logOptionsLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logOptionsLayout7.Controls.Add(this.logTraceCheck, 0, 0);
            this.logOptionsLayout7.Controls.Add(this.logTraceComboBox, 1, 0);
            this.logOptionsLayout7.Controls.Add(this.logTraceLabel, 2, 0);
            this.logOptionsLayout7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOptionsLayout7.Location = new System.Drawing.Point(3, 132);
            this.logOptionsLayout7.Name = "tableLayoutPanel31";
            this.logOptionsLayout7.RowCount = 1;
            this.logOptionsLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logOptionsLayout7.Size = new System.Drawing.Size(656, 24);
            this.logOptionsLayout7.TabIndex = 12;
            // 
            // logTraceCheck
            // 
            this.logTraceCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.logTraceCheck.AutoSize = true;
            this.logTraceCheck.Location = new System.Drawing.Point(3, 5);
            this.logTraceCheck.Name = "checkBox_delayDeleteOnServerApicrypt2";
            this.logTraceCheck.Size = new System.Drawing.Size(248, 17);
            this.logTraceCheck.TabIndex = 10;
            this.logTraceCheck.Text = "Conserver les messages sur le serveur pendant";
            this.logTraceCheck.UseVisualStyleBackColor = true;
            this.logTraceCheck.CheckedChanged += new System.EventHandler(this.OnDelayDeleteChanged);
            // 
            // logTraceComboBox
            // 
            this.logTraceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.logTraceComboBox.FormattingEnabled = true;
            this.logTraceComboBox.Items.AddRange(new object[] {
            "1 ",
            "2 ",
            "3 ",
            "7 ",
            "15 "});
            this.logTraceComboBox.Location = new System.Drawing.Point(257, 3);
            this.logTraceComboBox.Name = "comboBox_delayDeleteOnServerApicrypt2";
            this.logTraceComboBox.Size = new System.Drawing.Size(42, 21);
            this.logTraceComboBox.TabIndex = 11;
            // 
            // logTraceLabel
            // 
            this.logTraceLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logTraceLabel.AutoSize = true;
            this.logTraceLabel.Location = new System.Drawing.Point(305, 7);
            this.logTraceLabel.Name = "label34";
            this.logTraceLabel.Size = new System.Drawing.Size(29, 13);
            this.logTraceLabel.TabIndex = 13;
            this.logTraceLabel.Text = "jours";
            // 
            // serverGroup
            // 
            this.logOptionsLayout5.SetColumnSpan(this.serverGroup, 3);
            this.serverGroup.Controls.Add(this.serverLayout);
            this.serverGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverGroup.Location = new System.Drawing.Point(3, 26);
            this.serverGroup.Name = "groupBox5";
            this.serverGroup.Size = new System.Drawing.Size(656, 100);
            this.serverGroup.TabIndex = 23;
            this.serverGroup.TabStop = false;
            this.serverGroup.Text = "Paramètres Compte";
            // 
            // serverLayout
            // 
            this.serverLayout.ColumnCount = 3;
            this.serverLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.serverLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.serverLayout.Controls.Add(this.serverEnabledCheck, 2, 1);
            this.serverLayout.Controls.Add(this.passwordBox, 1, 1);
            this.serverLayout.Controls.Add(this.serverNameLabel, 0, 0);
            this.serverLayout.Controls.Add(this.serverPortLabel, 0, 1);
            this.serverLayout.Controls.Add(this.serverPortComboBox, 1, 0);
            this.serverLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverLayout.Location = new System.Drawing.Point(3, 16);
            this.serverLayout.Name = "tableLayoutPanel32";
            this.serverLayout.RowCount = 2;
            this.serverLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.serverLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.serverLayout.Size = new System.Drawing.Size(650, 81);
            this.serverLayout.TabIndex = 0;
            // 
            // serverEnabledCheck
            // 
            this.serverEnabledCheck.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.serverEnabledCheck.AutoSize = true;
            this.serverEnabledCheck.Location = new System.Drawing.Point(553, 52);
            this.serverEnabledCheck.Name = "checkBox_showPasswordApicrypt2";
            this.serverEnabledCheck.Size = new System.Drawing.Size(44, 17);
            this.serverEnabledCheck.TabIndex = 20;
            this.serverEnabledCheck.Text = "Voir";
            this.serverEnabledCheck.UseVisualStyleBackColor = true;
            this.serverEnabledCheck.CheckedChanged += new System.EventHandler(this.TogglePasswordVisibility);
            // 
            // passwordBox
            // 
            this.passwordBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordBox.Location = new System.Drawing.Point(153, 50);
            this.passwordBox.Name = "textBox_passwordApicrypt2";
            this.passwordBox.PasswordChar = '*';
            this.passwordBox.Size = new System.Drawing.Size(394, 20);
            this.passwordBox.TabIndex = 8;
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverNameLabel.Location = new System.Drawing.Point(3, 0);
            this.serverNameLabel.Name = "label39";
            this.serverNameLabel.Size = new System.Drawing.Size(144, 40);
            this.serverNameLabel.TabIndex = 2;
            this.serverNameLabel.Text = "Clef APICRYPT 2";
            this.serverNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serverPortLabel
            // 
            this.serverPortLabel.AutoSize = true;
            this.serverPortLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverPortLabel.Location = new System.Drawing.Point(3, 40);
            this.serverPortLabel.Name = "label49";
            this.serverPortLabel.Size = new System.Drawing.Size(144, 41);
            this.serverPortLabel.TabIndex = 3;
            this.serverPortLabel.Text = "Mot de passe APICRYPT 2";
            this.serverPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serverPortComboBox
            // 
            this.serverPortComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.serverPortComboBox.FormattingEnabled = true;
            this.serverPortComboBox.Location = new System.Drawing.Point(153, 9);
            this.serverPortComboBox.Name = "comboBox_listeClefApicrypt2";
            this.serverPortComboBox.Size = new System.Drawing.Size(394, 21);
            this.serverPortComboBox.TabIndex = 21;
            this.serverPortComboBox.DataSourceChanged += new System.EventHandler(this.SelectCurrentUser);
            // 
            // logPanel
            // 
            this.logPanel.Controls.Add(this.logLayout5);
            this.logPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logPanel.Location = new System.Drawing.Point(0, 0);
            this.logPanel.Name = "panelApicrypt2Avance";
            this.logPanel.Size = new System.Drawing.Size(668, 316);
            this.logPanel.TabIndex = 30;
            this.logPanel.Visible = false;
            // 
            // logLayout5
            // 
            this.logLayout5.ColumnCount = 1;
            this.logLayout5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout5.Controls.Add(this.logLabel, 0, 0);
            this.logLayout5.Controls.Add(this.logDetailPanel, 0, 1);
            this.logLayout5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLayout5.Location = new System.Drawing.Point(0, 0);
            this.logLayout5.Name = "tableLayoutPanel2";
            this.logLayout5.RowCount = 2;
            this.logLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logLayout5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logLayout5.Size = new System.Drawing.Size(668, 316);
            this.logLayout5.TabIndex = 10;
            // 
            // logLabel
            // 
            this.logLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.logLabel.AutoSize = true;
            this.logLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logLabel.Location = new System.Drawing.Point(3, 0);
            this.logLabel.Name = "label9";
            this.logLabel.Size = new System.Drawing.Size(158, 20);
            this.logLabel.TabIndex = 8;
            this.logLabel.Text = "APICRYPT (v2) - Avancé";
            this.logLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logDetailPanel
            // 
            this.logDetailPanel.Controls.Add(this.logDetailLayout);
            this.logDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logDetailPanel.Location = new System.Drawing.Point(3, 23);
            this.logDetailPanel.Name = "panel12";
            this.logDetailPanel.Size = new System.Drawing.Size(662, 290);
            this.logDetailPanel.TabIndex = 9;
            // 
            // logDetailLayout
            // 
            this.logDetailLayout.ColumnCount = 2;
            this.logDetailLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.logDetailLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.logDetailLayout.Controls.Add(this.keyPathBox, 0, 1);
            this.logDetailLayout.Controls.Add(this.logPathLabel, 0, 0);
            this.logDetailLayout.Controls.Add(this.logBrowseButton, 1, 1);
            this.logDetailLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logDetailLayout.Location = new System.Drawing.Point(0, 0);
            this.logDetailLayout.Name = "tableLayoutPanel18";
            this.logDetailLayout.Padding = new System.Windows.Forms.Padding(10);
            this.logDetailLayout.RowCount = 4;
            this.logDetailLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logDetailLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logDetailLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logDetailLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.logDetailLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.logDetailLayout.Size = new System.Drawing.Size(662, 290);
            this.logDetailLayout.TabIndex = 6;
            // 
            // keyPathBox
            // 
            this.keyPathBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keyPathBox.Location = new System.Drawing.Point(13, 26);
            this.keyPathBox.Name = "textBox_keyPathApicrypt2";
            this.keyPathBox.Size = new System.Drawing.Size(555, 20);
            this.keyPathBox.TabIndex = 1;
            // 
            // logPathLabel
            // 
            this.logPathLabel.AutoSize = true;
            this.logPathLabel.Location = new System.Drawing.Point(13, 10);
            this.logPathLabel.Name = "label28";
            this.logPathLabel.Size = new System.Drawing.Size(164, 13);
            this.logPathLabel.TabIndex = 0;
            this.logPathLabel.Text = "Chemin des clefs APICRYPT v2 :";
            // 
            // logBrowseButton
            // 
            this.logBrowseButton.Location = new System.Drawing.Point(574, 26);
            this.logBrowseButton.Name = "button_selectKeyPathApicrypt2";
            this.logBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.logBrowseButton.TabIndex = 2;
            this.logBrowseButton.Text = "Choisir";
            this.logBrowseButton.UseVisualStyleBackColor = true;
            this.logBrowseButton.Click += new System.EventHandler(this.BrowseKeyPath);
            // 
            // buttonLayout
            // 
            this.buttonLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLayout.ColumnCount = 2;
            this.buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonLayout.Controls.Add(this.cancelButton, 0, 0);
            this.buttonLayout.Controls.Add(this.closeButton, 1, 0);
            this.buttonLayout.Location = new System.Drawing.Point(621, 325);
            this.buttonLayout.Name = "tableLayoutButton";
            this.buttonLayout.RowCount = 1;
            this.buttonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.buttonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.buttonLayout.Size = new System.Drawing.Size(200, 34);
            this.buttonLayout.TabIndex = 5;
            // 
            // closeButton
            // 
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.Location = new System.Drawing.Point(103, 3);
            this.closeButton.Name = "buttonValider";
            this.closeButton.Size = new System.Drawing.Size(94, 28);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Valider";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.OnValidateAndSave);
            // 
            // OptionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 362);
            this.Controls.Add(this.mainLayout);
            this.Controls.Add(this.serverCheck);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OptionWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OnLoadSettings);
            this.contentPanel.ResumeLayout(false);
            this.advancedLayout5.ResumeLayout(false);
            this.advancedLayout5.PerformLayout();
            this.rowPanel6.ResumeLayout(false);
            this.advancedLayout11.ResumeLayout(false);
            this.advancedLayout11.PerformLayout();
            this.logLayout3.ResumeLayout(false);
            this.logLayout3.PerformLayout();
            this.logLayout2.ResumeLayout(false);
            this.logLayout2.PerformLayout();
            this.logGroup.ResumeLayout(false);
            this.logLayout1.ResumeLayout(false);
            this.logLayout1.PerformLayout();
            this.serverPanel.ResumeLayout(false);
            this.tabLayout.ResumeLayout(false);
            this.tabLayout.PerformLayout();
            this.rowPanel2.ResumeLayout(false);
            this.optionTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            this.logLayout6.ResumeLayout(false);
            this.logLayout6.PerformLayout();
            this.modeGroup.ResumeLayout(false);
            this.logLayout8.ResumeLayout(false);
            this.logLayout8.PerformLayout();
            this.logLayout7.ResumeLayout(false);
            this.logLayout7.PerformLayout();
            this.advancedTab.ResumeLayout(false);
            this.logLayout9.ResumeLayout(false);
            this.logLayout9.PerformLayout();
            this.archivePanel.ResumeLayout(false);
            this.archivePanel.PerformLayout();
            this.advancedLayout8.ResumeLayout(false);
            this.advancedLayout8.PerformLayout();
            this.rowPanel9.ResumeLayout(false);
            this.advancedLayout10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accountGrid)).EndInit();
            this.folderPanel.ResumeLayout(false);
            this.advancedLayout6.ResumeLayout(false);
            this.advancedLayout6.PerformLayout();
            this.rowPanel7.ResumeLayout(false);
            this.logLayout4.ResumeLayout(false);
            this.logLayout4.PerformLayout();
            this.accountPanel.ResumeLayout(false);
            this.advancedLayout7.ResumeLayout(false);
            this.advancedLayout7.PerformLayout();
            this.rowPanel8.ResumeLayout(false);
            this.advancedLayout9.ResumeLayout(false);
            this.receiptGroup.ResumeLayout(false);
            this.receiptGroup.PerformLayout();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.securityPanel.ResumeLayout(false);
            this.advancedLayout3.ResumeLayout(false);
            this.advancedLayout3.PerformLayout();
            this.rowPanel4.ResumeLayout(false);
            this.logLayout10.ResumeLayout(false);
            this.logLayout10.PerformLayout();
            this.deliveryGroup.ResumeLayout(false);
            this.deliveryGroup.PerformLayout();
            this.logLayout11.ResumeLayout(false);
            this.logLayout11.PerformLayout();
            this.logOptionsGroup.ResumeLayout(false);
            this.logOptionsGroup.PerformLayout();
            this.logOptionsLayout1.ResumeLayout(false);
            this.logOptionsLayout1.PerformLayout();
            this.logOptionsLayout2.ResumeLayout(false);
            this.logOptionsLayout2.PerformLayout();
            this.logOptionsLayout3.ResumeLayout(false);
            this.logOptionsLayout3.PerformLayout();
            this.proxyPanel.ResumeLayout(false);
            this.logOptionsLayout4.ResumeLayout(false);
            this.logOptionsLayout4.PerformLayout();
            this.logOptionsPanel.ResumeLayout(false);
            this.logOptionsPanel.PerformLayout();
            this.deliveryPanel.ResumeLayout(false);
            this.advancedLayout4.ResumeLayout(false);
            this.advancedLayout4.PerformLayout();
            this.rowPanel5.ResumeLayout(false);
            this.rowPanel5.PerformLayout();
            this.sendPanel.ResumeLayout(false);
            this.advancedLayout1.ResumeLayout(false);
            this.advancedLayout1.PerformLayout();
            this.rowPanel1.ResumeLayout(false);
            this.rowPanel1.PerformLayout();
            this.mainLayout.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.tabPanel.ResumeLayout(false);
            this.advancedLayout2.ResumeLayout(false);
            this.advancedLayout2.PerformLayout();
            this.rowPanel3.ResumeLayout(false);
            this.logOptionsLayout5.ResumeLayout(false);
            this.logOptionsLayout5.PerformLayout();
            this.logOptionsLayout6.ResumeLayout(false);
            this.logOptionsLayout6.PerformLayout();
            this.logOptionsLayout7.ResumeLayout(false);
            this.logOptionsLayout7.PerformLayout();
            this.serverGroup.ResumeLayout(false);
            this.serverLayout.ResumeLayout(false);
            this.serverLayout.PerformLayout();
            this.logPanel.ResumeLayout(false);
            this.logLayout5.ResumeLayout(false);
            this.logLayout5.PerformLayout();
            this.logDetailPanel.ResumeLayout(false);
            this.logDetailLayout.ResumeLayout(false);
            this.logDetailLayout.PerformLayout();
            this.buttonLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
