using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using BRILALIN.APICRYPT2.Communicator;
using BRILALIN.APICRYPT2.Communicator.Translator;
using ApimailCore;
using MailStore;
using Options;

namespace ApimailV3
{
	public partial class OptionWindow : Form
	{
		private string optionsPath;
		private ApiV3Configuration apiConfig;
		private ApiV3EmailParam emailParam;
		private ApiV3ParamApicrypt apicryptParam;
		private ApiV3AnnuOptions annuaireOptions;
		private ApiV3GlobalOptions globalOptions;
		private APImailOptionAPICRYPT2 apicrypt2Options;
		private GestionOption optionManager;
		private AddressBookWrapper addressBook;
		private string selectedAccountName;
		private string selectedFolder;
		private bool isModified;
		private AV3AccountList accountList;
		private TreeView optionsTree;
		private Button cancelButton;
		private Panel contentPanel;
		private IContainer components;
		private TextBox serverTextBox;
		private TextBox portTextBox;
		private TextBox loginTextBox;
		private TextBox passwordTextBox;
		private TextBox addressTextBox;
		private Label serverLabel;
		private Label portLabel;
		private Label loginLabel;
		private Label passwordLabel;
		private Label addressLabel;
		private Panel serverPanel;
		private FolderBrowserDialog folderDialog;
		private Panel folderPanel;
		private Button folderBrowseButton;
		private TextBox folderTextBox;
		private Label folderLabel;
		private Panel accountPanel;
		private ErrorProvider errorProvider;
		private ComboBox accountComboBox;
		private CheckBox enableAccountCheck;
		private Label accountLabel;
		private Label protocolLabel;
		private ComboBox protocolComboBox;
		private Label securityLabel;
		private Panel securityPanel;
		private CheckBox sslCheck;
		private CheckBox tlsCheck;
		private Label timeoutLabel;
		private Label retryLabel;
		private ComboBox timeoutComboBox;
		private ComboBox retryComboBox;
		private Panel proxyPanel;
		private Label proxyHostLabel;
		private Label proxyPortLabel;
		private TextBox proxyHostTextBox;
		private Button proxyButton;
		private OpenFileDialog openFileDialog;
		private CheckBox proxyEnabledCheck;
		private Button certificateButton;
		private Label certificateLabel;
		private TextBox certificateTextBox;
		private Button certificateBrowseButton;
		private CheckBox certificateCheck;
		private Button applyButton;
		private Button helpButton;
		private ImageList iconList;
		private CheckBox notifyCheck;
		private Label notifyLabel;
		private Label signatureLabel;
		private TextBox signatureTextBox;
		private Button signatureButton;
		private CheckBox signatureCheck;
		private GroupBox receiptGroup;
		private RadioButton receiptNoneRadio;
		private RadioButton receiptSimpleRadio;
		private RadioButton receiptFullRadio;
		private CheckBox receiptCheck;
		private CheckBox trackingCheck;
		private ToolTip toolTip;
		private GroupBox deliveryGroup;
		private TextBox deliveryTextBox;
		private Label deliveryLabel;
		private CheckBox deliveryCheck;
		private TextBox deliveryHostTextBox;
		private TextBox deliveryPortTextBox;
		private Label deliveryHostLabel;
		private Label deliveryPortLabel;
		private CheckBox deliveryEnabledCheck;
		private Panel deliveryPanel;
		private Button deliveryButton;
		private Panel sendPanel;
		private Label sendLabel;
		private ComboBox sendComboBox;
		private Label sendModeLabel;
		private CheckBox sendCheck;
		private ComboBox sendModeComboBox;
		private Label priorityLabel;
		private CheckBox priorityCheck;
		private CheckBox readReceiptCheck;
		private CheckBox deliveryReceiptCheck;
		private CheckBox archiveCheck;
		private Panel archivePanel;
		private Label archiveLabel;
		private Button archiveButton;
		private Button archiveBrowseButton;
		private DataGridViewTextBoxColumn accountNameColumn;
		private DataGridViewTextBoxColumn accountFolderColumn;
		private DataGridView accountGrid;
		private TableLayoutPanel mainLayout;
		private TableLayoutPanel buttonLayout;
		private Button closeButton;
		private Panel bottomPanel;
		private ServicePipeCommunicator pipeCommunicator;
		private XMLOrderTranslator orderTranslator;
		private Panel tabPanel;
		private CheckBox generalCheck;
		private TableLayoutPanel tabLayout;
		private TabControl optionTabs;
		private TabPage generalTab;
		private Label generalLabel;
		private CheckBox generalOptionCheck;
		private CheckBox autoStartCheck;
		private TextBox generalTextBox;
		private GroupBox modeGroup;
		private RadioButton modeNoneRadio;
		private RadioButton modeSimpleRadio;
		private RadioButton modeFullRadio;
		private ComboBox modeComboBox;
		private Label modeLabel;
		private Button modeButton;
		private TabPage advancedTab;
		private CheckBox advancedCheck;
		private TextBox advancedTextBox;
		private Label advancedLabel;
		private Label advancedDescLabel;
		private TableLayoutPanel advancedLayout1;
		private Label advancedLabel2;
		private TableLayoutPanel advancedLayout2;
		private Label advancedLabel3;
		private TableLayoutPanel advancedLayout3;
		private Label advancedLabel4;
		private TableLayoutPanel advancedLayout4;
		private Label advancedLabel5;
		private TableLayoutPanel advancedLayout5;
		private Label advancedLabel6;
		private TableLayoutPanel advancedLayout6;
		private Label advancedLabel7;
		private TableLayoutPanel advancedLayout7;
		private Label advancedLabel8;
		private TableLayoutPanel advancedLayout8;
		private Label advancedLabel9;
		private Panel rowPanel1;
		private Panel rowPanel2;
		private Panel rowPanel3;
		private Panel rowPanel4;
		private Panel rowPanel5;
		private Panel rowPanel6;
		private Panel rowPanel7;
		private Panel rowPanel8;
		private Panel rowPanel9;
		private TableLayoutPanel advancedLayout9;
		private Panel advancedPanel;
		private TableLayoutPanel advancedLayout10;
		private TableLayoutPanel advancedLayout11;
		private Label advancedLabel10;
		private GroupBox logGroup;
		private TableLayoutPanel logLayout1;
		private TableLayoutPanel logLayout2;
		private TableLayoutPanel logLayout3;
		private TableLayoutPanel logLayout4;
		private Panel logPanel;
		private TableLayoutPanel logLayout5;
		private Label logLabel;
		private Panel logDetailPanel;
		private TableLayoutPanel logDetailLayout;
		private TextBox keyPathBox;
		private Label logPathLabel;
		private Button logBrowseButton;
		private TableLayoutPanel logLayout6;
		private TableLayoutPanel logLayout7;
		private TableLayoutPanel logLayout8;
		private TableLayoutPanel logLayout9;
		private TableLayoutPanel logLayout10;
		private TableLayoutPanel logLayout11;
		private TextBox logLevelTextBox;
		private Label logLevelLabel;
		private Label logFormatLabel;
		private GroupBox logOptionsGroup;
		private TableLayoutPanel logOptionsLayout1;
		private TableLayoutPanel logOptionsLayout2;
		private TableLayoutPanel logOptionsLayout3;
		private TableLayoutPanel logOptionsLayout4;
		private Label logOptionsLabel;
		private Panel logOptionsPanel;
		private TableLayoutPanel logOptionsLayout5;
		private TableLayoutPanel logOptionsLayout6;
		private CheckBox logVerboseCheck;
		private Label logVerboseLabel;
		private ComboBox logVerboseComboBox;
		private TableLayoutPanel logOptionsLayout7;
		private CheckBox logTraceCheck;
		private ComboBox logTraceComboBox;
		private Label logTraceLabel;
		private GroupBox serverGroup;
		private TableLayoutPanel serverLayout;
		private CheckBox serverEnabledCheck;
		private TextBox passwordBox;
		private Label serverNameLabel;
		private Label serverPortLabel;
		private ComboBox serverPortComboBox;
		private CheckBox serverSslCheck;
		private CheckBox serverTlsCheck;
		private Button serverButton;
		private ComboBox serverModeComboBox;
		private Label serverModeLabel;
		private CheckBox serverCheck;

		public OptionWindow(AddressBookWrapper contactManager, GestionOption gestionOption, string codeProprietaire)
		{
			BuildOptionControls();
			this.optionsPath = codeProprietaire;
			this.addressBook = contactManager;
			optionsTree.ExpandAll();
			isModified = false;
			selectedAccountName = "";
			selectedFolder = "";
			this.optionManager = gestionOption;
			toolTip.SetToolTip(trackingCheck, "Lorsqu'Apimail reçoit un courrier suivi, il confirme la bonne réception" + Environment.NewLine + "aux serveurs tiers de confiance Apicrypt qui consignent l'information dans le journal des échanges ce qui permet à votre correspondant d'être rassuré quant à l'arrivée de son message." + Environment.NewLine + " L'accusé suivi n'a pas d'aspect juridique.");
			apiConfig = new ApiV3Configuration();
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(ApiV3Configuration));
				FileStream fileStream = new FileStream("./esoterique.xml", FileMode.Open);
				apiConfig = (xmlSerializer.Deserialize(fileStream) as ApiV3Configuration);
				fileStream.Close();
				optionsTree.Nodes[2].Nodes.RemoveAt(6);
			}
			catch (Exception)
			{
				apiConfig = null;
				optionsTree.Nodes[2].Nodes.RemoveAt(6);
			}
			ApiV3Configuration optionEsoteriques = apiConfig;
			if (optionEsoteriques != null && optionEsoteriques.activerBalf)
			{
				accountList = new AV3AccountList(apiConfig.characterSeparator);
				accountList.loadAccountList();
				accountGrid.Rows.Clear();
				ArrayList listAccount = accountList.ListAccount;
				for (int i = 0; i < listAccount.Count; i++)
				{
					Options.AV3Account aV3Account = (Options.AV3Account)listAccount[i];
					string[] values = new string[2]
					{
						aV3Account.AccountName,
						aV3Account.AccountBaseFolder
					};
					accountGrid.Rows.Add(values);
				}
			}
			else
			{
				optionsTree.Nodes[2].Nodes.RemoveAt(5);
			}
		}

		private void DisposeComponents()
		{
			IContainer container = components;
			if (container != null)
			{
				container.Dispose();
			}
		}

	}
}
