using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using HttpDownloaderLib;
using MailStore;
using Options;

namespace ApimailV3
{
    public partial class FrmImportAnnuaireOnline : Form
    {
        public string ResponseData;
        private FrmWait FrmWaitImport;
        private AddressBookWrapper GestLocalAnnu;
        private GestionOption GestOptions;
        private string Strdep;
        private string Strnom;
        private string Strspe;
        private string Strville;
        private unsafe ApimailCore.NativeBuffer* ValiStruct;
        private TableLayoutPanel tableLayoutPanel;
        private Label label1;
        private Button buttonImporter;
        private Button buttonClose;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox textBoxNom;
        private TextBox textBoxVille;
        private ComboBox comboBoxSpe;
        private ComboBox comboBoxDepartement;
        private IContainer components;

        // Methods
        public unsafe FrmImportAnnuaireOnline(AddressBookWrapper objAddAddressWrapper, GestionOption AnOptions, string WorkFolder)
        {
            this.InitializeComponent();
            if (objAddAddressWrapper == null)
            {
                AddressBookWrapper wrapper = new AddressBookWrapper();
                this.GestLocalAnnu = wrapper;
                wrapper.setWorkFolder(WorkFolder);
            }
            else
            {
                this.GestLocalAnnu = objAddAddressWrapper;
            }
            this.GestOptions = AnOptions;
            this.FrmWaitImport = new FrmWait();
            this.Strdep = "";
            this.Strnom = "";
            this.Strville = "";
            this.Strspe = "";
            this.ValiStruct = null;
        }

        /// <summary>
        /// Stores the pointer only. This form does not free it.
        /// </summary>
        public unsafe void SetNativeHandle(ApimailCore.NativeBuffer* objAddValidationStruct)
        {
            this.ValiStruct = objAddValidationStruct;
        }

        /// <summary>
        /// DisposeMyObjects runs inside try, so base.Dispose always runs even if disposing the
        /// components throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeMyObjects();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void DisposeMyObjects()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// Six fixed 30-pixel rows fill the 180-pixel client height exactly. The first column is
        /// 100 pixels and the second takes the rest of the 362-pixel (0x16a) width.
        /// </summary>
        private void InitializeComponent()
        {
            object[] itemArray;
            Size size;
            SizeF ef;
            Size size2;
            Point point;
            Size size3;
            Point point2;
            Size size4;
            Point point3;
            Size size5;
            Point point4;
            Size size6;
            Point point5;
            Size size7;
            Point point6;
            Size size8;
            Point point7;
            Size size9;
            Point point8;
            Size size10;
            Point point9;
            Size size11;
            Point point10;
            Size size12;
            Point point11;
            Size size13;
            Point point12;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmImportAnnuaireOnline));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.label1 = new Label();
            this.buttonImporter = new Button();
            this.buttonClose = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBoxNom = new TextBox();
            this.textBoxVille = new TextBox();
            this.comboBoxSpe = new ComboBox();
            this.comboBoxDepartement = new ComboBox();
            this.tableLayoutPanel.SuspendLayout();
            base.SuspendLayout();
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonImporter, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonClose, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxNom, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxVille, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSpe, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.comboBoxDepartement, 1, 1);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            point = new Point(0, 0);
            this.tableLayoutPanel.Location = point;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            size = new Size(0x16a, 180);
            this.tableLayoutPanel.Size = size;
            this.tableLayoutPanel.TabIndex = 0;
            this.tableLayoutPanel.Paint += new PaintEventHandler(this.tableLayoutPanel_Paint);
            this.label1.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            point2 = new Point(3, 0);
            this.label1.Location = point2;
            this.label1.Name = "label1";
            size2 = new Size(0x164, 30);
            this.label1.Size = size2;
            this.label1.TabIndex = 0;
            this.label1.Text = "Importation de l'annuaire";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonImporter.Anchor = AnchorStyles.Right;
            point3 = new Point(0x11c, 0x99);
            this.buttonImporter.Location = point3;
            this.buttonImporter.Name = "buttonImporter";
            size3 = new Size(0x4b, 0x17);
            this.buttonImporter.Size = size3;
            this.buttonImporter.TabIndex = 1;
            this.buttonImporter.Text = "Importer";
            this.buttonImporter.UseVisualStyleBackColor = true;
            this.buttonImporter.Click += new EventHandler(this.buttonImporter_Click);
            this.buttonClose.Anchor = AnchorStyles.None;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            point4 = new Point(13, 0x99);
            this.buttonClose.Location = point4;
            this.buttonClose.Name = "buttonClose";
            size4 = new Size(0x49, 0x17);
            this.buttonClose.Size = size4;
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Fermer";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonFermer_Click);
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            point5 = new Point(3, 30);
            this.label2.Location = point5;
            this.label2.Name = "label2";
            size5 = new Size(0x5e, 30);
            this.label2.Size = size5;
            this.label2.TabIndex = 3;
            this.label2.Text = "Département";
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Fill;
            point6 = new Point(3, 60);
            this.label3.Location = point6;
            this.label3.Name = "label3";
            size6 = new Size(0x5e, 30);
            this.label3.Size = size6;
            this.label3.TabIndex = 4;
            this.label3.Text = "Nom";
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            point7 = new Point(3, 90);
            this.label4.Location = point7;
            this.label4.Name = "label4";
            size7 = new Size(0x5e, 30);
            this.label4.Size = size7;
            this.label4.TabIndex = 5;
            this.label4.Text = "Ville";
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            point8 = new Point(3, 120);
            this.label5.Location = point8;
            this.label5.Name = "label5";
            size8 = new Size(0x5e, 30);
            this.label5.Size = size8;
            this.label5.TabIndex = 6;
            this.label5.Text = "Spécialité";
            this.textBoxNom.Dock = DockStyle.Fill;
            point9 = new Point(0x67, 0x3f);
            this.textBoxNom.Location = point9;
            this.textBoxNom.Name = "textBoxNom";
            size9 = new Size(0x100, 20);
            this.textBoxNom.Size = size9;
            this.textBoxNom.TabIndex = 8;
            this.textBoxNom.TextChanged += new EventHandler(this.textBoxNom_TextChanged);
            this.textBoxVille.Dock = DockStyle.Fill;
            point10 = new Point(0x67, 0x5d);
            this.textBoxVille.Location = point10;
            this.textBoxVille.Name = "textBoxVille";
            size10 = new Size(0x100, 20);
            this.textBoxVille.Size = size10;
            this.textBoxVille.TabIndex = 9;
            this.comboBoxSpe.Dock = DockStyle.Fill;
            this.comboBoxSpe.FormattingEnabled = true;
            point11 = new Point(0x67, 0x7b);
            this.comboBoxSpe.Location = point11;
            this.comboBoxSpe.Name = "comboBoxSpe";
            size11 = new Size(0x100, 0x15);
            this.comboBoxSpe.Size = size11;
            this.comboBoxSpe.TabIndex = 10;
            this.comboBoxDepartement.Dock = DockStyle.Fill;
            this.comboBoxDepartement.FormattingEnabled = true;
            itemArray = new object[] {
            "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23", "24", "25", "26", "27", "28", "29", 
            "30", "31", "32", "33", "34", "35", "36", "37", "38", "39", "40", "41", "42", "43", "44", "45", "46", "47", "48", "49", "50", "51", "52", "53", "54", "55", 
            "56", "57", "58", "59", "60", "61", "62", "63", "64", "65", "66", "67", "68", "69", "70", "71", "72", "73", "74", "75", "76", "77", "78", "79", "80", "81", 
            "82", "83", "84", "85", "86", "87", "88", "89", "90", "91", "92", "93", "94", "95", "96", "97 ( contient 971,972,973,974,975)", 
            "98"
              };
            this.comboBoxDepartement.Items.AddRange(itemArray);
            point12 = new Point(0x67, 0x21);
            this.comboBoxDepartement.Location = point12;
            this.comboBoxDepartement.Name = "comboBoxDepartement";
            size12 = new Size(0x100, 0x15);
            this.comboBoxDepartement.Size = size12;
            this.comboBoxDepartement.TabIndex = 11;
            this.AcceptButton = this.buttonImporter;
            ef = new SizeF(6f, 13f);
            this.AutoScaleDimensions = ef;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            size13 = new Size(0x16a, 180);
            this.ClientSize = size13;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmImportAnnuaireOnline";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Importation de l'annuaire Draravo";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmImportAnnuaireOnline_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private void textBoxNom_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides rather than closes, so the same form instance can be shown again.
        /// </summary>
        private void buttonFermer_Click(object sender, EventArgs e)
        {
            base.Hide();
        }

        /// <summary>
        /// The four criteria are copied into fields before the thread starts, so later edits to the
        /// controls do not change a running import.
        /// </summary>
        private void buttonImporter_Click(object sender, EventArgs e)
        {
            this.Strdep = this.comboBoxDepartement.Text;
            this.Strnom = this.textBoxNom.Text;
            this.Strville = this.textBoxVille.Text;
            this.Strspe = this.comboBoxSpe.Text;
            this.FrmWaitImport.Show();
            this.FrmWaitImport.SetNewText("Connexion au serveur");
            // A new thread is created with default settings, which makes it a foreground thread;
            // the process stays alive until the import finishes.
            Thread thread = new Thread(new ThreadStart(this.ImportAnnuaireLDAP));
            thread.Priority = ThreadPriority.AboveNormal;
            thread.Name = "Importation annuaire";
            base.Hide();
            thread.Start();
        }

        private void tableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Fetches matching contacts over HTTP and adds new ones to the address book. Both pointers
        /// must be valid for the whole call, and the counters are only incremented, so the caller
        /// sets their starting values.
        /// </summary>
        public unsafe void ImportFromWeb(string dep, string nom, string ville, string spe, int* nbUsersSelected, int* nbUsersImported)
        {
            XmlReader reader = null;
            ContactWrapper wrapper;
            string strNom;
            string strEtablissement;
            string strPrenom;
            string strCp;
            string strVille;
            string strEmail;
            string strSpe;
            bool flag;
            int index = 0;
            int userCount = 0;
            StringBuilder builder = new StringBuilder();
            // Every parameter is appended with a leading "&", so the query string starts with
            // "?&".
            builder.Append(ConfigServeurs.Url("UrlAnnuaire", "http://annuaire.example") + "/AnnuaireApimailV3/query.php?");
            if (dep.Length > 0)
            {
                builder.AppendFormat("&dep={0}", dep);
            }
            if (nom.Length > 0)
            {
                builder.AppendFormat("&nom={0}", nom);
            }
            if (ville.Length > 0)
            {
                builder.AppendFormat("&ville={0}", ville);
            }
            if (spe.Length > 0)
            {
                builder.AppendFormat("&spe={0}", spe);
            }
            if (this.GestOptions.ParamDraravo.ProxyMode == true)
            {
                builder.Append("&proxy=true");
            }
            builder.Append("&encode=base64");
            string userQuery = builder.ToString();
            // Only spaces are percent-encoded. Every other character of the criteria goes into the
            // URL as typed.
            userQuery = userQuery.Replace(" ", "%20");
            try
            {
                HttpDownloader obj2 = new HttpDownloader(userQuery);
                obj2.startDownload();
                obj2.getData(ref this.ResponseData);
            }
            catch (Exception)
            {
                // On a download failure the sentinel is stored and the method returns without
                // parsing, saving or touching the address book.
                this.ResponseData = "<EMPTY>";
                return;
            }
            this.FrmWaitImport.SetNewText("Importation des données");
            // The sentinel comparison ignores case. An empty response is treated the same as no
            // result.
            if ((string.Compare(this.ResponseData, "<EMPTY>", true) != 0) && (this.ResponseData.Length > 0))
            {
                // Counts the "/utilisateur" closing-tag text in the raw response before parsing,
                // so the progress total is known up front. Each search resumes just after the
                // previous match.
                index = this.ResponseData.IndexOf("/utilisateur", index);
                if (index != -1)
                {
                    do
                    {
                        userCount++;
                        index += 11;
                        if (index > this.ResponseData.Length)
                        {
                            break;
                        }
                        index = this.ResponseData.IndexOf("/utilisateur", index);
                    }
                    while (index != -1);
                }
                try
                {
                    StringReader input = new StringReader(this.ResponseData);
                    reader = null;
                    reader = XmlReader.Create(input);
                    while (reader.Read())
                    {
                        // The outer loop finds each "utilisateur" start element, and the inner
                        // loop below reads that record through to its end.
                        if ((reader.NodeType == XmlNodeType.Element) && (string.Compare(reader.Name, "utilisateur") == 0))
                        {
                            flag = true;
                            strNom = "";
                            strEtablissement = "";
                            strPrenom = "";
                            strVille = "";
                            strCp = "";
                            strSpe = "";
                            strEmail = "";
                            // Code page 28591 is ISO-8859-1. Every field arrives base64-encoded,
                            // and its decoded bytes are read as Latin-1 text.
                            Encoding encoding = Encoding.GetEncoding(28591);
                            // The inner loop consumes one record, from its "utilisateur" start tag
                            // to the matching end tag. On its first pass the reader still sits on
                            // that start tag, which falls to the unknown-element branch and is
                            // stepped over with Read.
                            while (flag)
                            {
                                switch (reader.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        {
                                            // ReadElementContentAsString already moves the reader
                                            // past the element it reads, so only unrecognised
                                            // elements need an explicit Read. Without that Read
                                            // the loop would not advance on them.
                                            if (string.Compare(reader.Name, "nom") != 0)
                                            {
                                                if (string.Compare(reader.Name, "etablissement") != 0)
                                                {
                                                    if (string.Compare(reader.Name, "prenom") != 0)
                                                    {
                                                        if (string.Compare(reader.Name, "cp") != 0)
                                                        {
                                                            if (string.Compare(reader.Name, "ville") != 0)
                                                            {
                                                                if (string.Compare(reader.Name, "email") != 0)
                                                                {
                                                                    if (string.Compare(reader.Name, "specialite") != 0)
                                                                    {
                                                                        reader.Read();
                                                                    }
                                                                    else
                                                                    {
                                                                        byte[] bufferSpe = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                                        strSpe = encoding.GetString(bufferSpe);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    byte[] buffer5 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                                    strEmail = encoding.GetString(buffer5);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                byte[] buffer6 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                                strVille = encoding.GetString(buffer6);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            byte[] buffer7 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                            strCp = encoding.GetString(buffer7);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        byte[] buffer8 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                        strPrenom = encoding.GetString(buffer8);
                                                    }
                                                }
                                                else
                                                {
                                                    byte[] buffer9 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                    strEtablissement = encoding.GetString(buffer9);
                                                }
                                            }
                                            else
                                            {
                                                byte[] buffer10 = Convert.FromBase64String(reader.ReadElementContentAsString());
                                                strNom = encoding.GetString(buffer10);
                                            }
                                            break;
                                        }
                                    case XmlNodeType.EndElement:
                                        {
                                            // A contact is built only when the record's closing
                                            // tag is reached. If the reader runs out first, the
                                            // partly read record is dropped.
                                            if (string.Compare(reader.Name, "utilisateur") == 0)
                                            {
                                                wrapper = new ContactWrapper();
                                                // Records with no surname but an establishment name
                                                // are stored under the establishment as their name.
                                                if ((strNom.Length == 0) && (strEtablissement.Length != 0))
                                                {
                                                    wrapper.setNom(strEtablissement);
                                                }
                                                else
                                                {
                                                    wrapper.setNom(strNom);
                                                }
                                                wrapper.setPrenom(strPrenom);
                                                wrapper.setCp(strCp);
                                                wrapper.setVille(strVille);
                                                wrapper.setSpe(strSpe);
                                                wrapper.setEmail(strEmail);
                                                // Only contacts not already in the address book are
                                                // added. nbUsersSelected counts every record, and
                                                // nbUsersImported counts only the new ones.
                                                if (this.GestLocalAnnu.isInAdressBook(wrapper) != true)
                                                {
                                                    this.GestLocalAnnu.putContact(wrapper);
                                                    *nbUsersImported = *nbUsersImported + 1;
                                                }
                                                *nbUsersSelected = *nbUsersSelected + 1;
                                                this.FrmWaitImport.SetNewText("Importation utilisateur " + *nbUsersSelected + " sur " + userCount);
                                                // Integer percentage of records processed, for
                                                // example 3 of 12 gives 25.
                                                this.FrmWaitImport.SetNewProgress(*nbUsersSelected * 100 / userCount);
                                                flag = false;
                                            }
                                            else
                                            {
                                                // End tags of the child fields are skipped. Only the
                                                // record's own closing tag ends it.
                                                reader.Read();
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // Other node kinds are stepped over. When the stream
                                            // ends, the inner loop stops so the outer Read can end
                                            // too.
                                            if (!reader.Read())
                                            {
                                                flag = false;
                                            }
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    reader.Close();
                }
                catch (Exception exception)
                {
                    this.Visible = false;
                    MessageBox.Show(exception.ToString());
                    MessageBox.Show("Erreur lors de l'importation de l'annuaire");
                    this.Visible = true;
                }
                // The address book is saved and then disposed after every import, including one
                // that stopped on an exception. This also disposes a wrapper the caller passed in,
                // so neither this form nor the caller may use it afterwards.
                this.GestLocalAnnu.save();
                if (this.GestLocalAnnu != null)
                {
                    ((IDisposable)this.GestLocalAnnu).Dispose();
                }
            }
            else
            {
                this.FrmWaitImport.HideWait();
                MessageBox.Show("Aucun résultat ne correspond à votre demande");
            }
        }

        /// <summary>
        /// Any failure while downloading the list is swallowed. In that case no department is
        /// preselected.
        /// </summary>
        private void FrmImportAnnuaireOnline_Load(object sender, EventArgs e)
        {
            try
            {
                HttpDownloader downloader = new HttpDownloader(ConfigServeurs.Url("UrlSpecialites", "http://specialites.example") + "/recupSpe.php");
                downloader.startDownloadWithText("Récupération de la liste des spécialités");
                string xmlFile = "";
                downloader.getData(ref xmlFile);
                this.ImportAnnuaireSpecialite(xmlFile);
                // Index 0 is department "01".
                this.comboBoxDepartement.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the speciality list from a base64, Latin-1 XML list of "spe" elements. Any failure
        /// clears whatever was already added and loads the built-in list instead, so the combo
        /// never holds a partial server list.
        /// </summary>
        private void ImportAnnuaireSpecialite(string Annuaire)
        {
            object[] itemArray;
            try
            {
                StringReader input = new StringReader(Annuaire);
                XmlReader reader = null;
                reader = XmlReader.Create(input);
                string str = "";
                Encoding encoding = Encoding.GetEncoding(28591);
                // Read is called only when the current node is not a "spe" element.
                // ReadElementContentAsString already advances, and a second Read would skip the
                // next sibling.
                while (!reader.EOF)
                {
                    if ((reader.NodeType == XmlNodeType.Element) && (string.Compare(reader.Name, "spe") == 0))
                    {
                        byte[] bytes = Convert.FromBase64String(reader.ReadElementContentAsString());
                        str = encoding.GetString(bytes);
                        this.comboBoxSpe.Items.Add(str);
                    }
                    else reader.Read();
                }
                reader.Close();
            }
            catch (Exception)
            {
                this.Visible = false;
                this.comboBoxSpe.Items.Clear();
                itemArray = new object[] { 
                    "ADDICTOLOGIE CLINIQUE", "AIDE MEDICALE URGENTE OU MEDECINE D URGENCE", "ALLERGOLOGIE", "ANATOMIE ET CYTOLOGIE PATHOLOGIQUES", "ANDROLOGIE", 
                    "ANESTHESIE-REANIMATION", "ANGEIOLOGIE/ MEDECINE VASCULAIRE", "BIOLOGIE DES AGENTS INFECTIEUX", "BIOLOGIE MEDICALE", "BIOLOGIE MOLECULAIRE", "CANCEROLOGIE", "CARDIOLOGIE / PATHOLOGIE CARDIO-VASCULAIRE", "CHIRURGIE DE LA FACE ET DU COU", "CHIRURGIE DENTAIRE", "CHIRURGIE GENERALE", 
                    "CHIRURGIE INFANTILE", "CHIRURGIE MAXILLO-FACIALE", "CHIRURGIE MAXILLO-FACIALE ET STOMATOLOGIE", "CHIRURGIE ORTHOPEDIQUE ET TRAUMATOLOGIE", "CHIRURGIE PLASTIQUE, RECONSTRUCTRICE ET ESTHETIQUE", "CHIRURGIE THORACIQUE ET CARDIO-VASCULAIRE", "CHIRURGIE UROLOGIQUE", "CHIRURGIE VASCULAIRE", "CHIRURGIE VISCERALE", "DERMATO-ALLERGOLOGIE", 
                    "DERMATOLOGIE ET VENEREOLOGIE", "DEVELOPPEMENT", "ECHOGRAPHIE", "ENDOCRINOLOGIE ET METABOLISMES", "ETABLISSEMENT D HEBERGEMENT DE PERSONNES AGEES", "ETABLISSEMENT D HEBERGEMENT DE PERSONNES HANDICAPEE", "ETABLISSEMENT D HOSPITALISATION A DOMICILE", "ETABLISSEMENT DE SOINS", "EVALUATION ET TRAITEMENT DE LA DOULEUR", "FOETOPATHOLOGIE", 
                    "FOURNISSEUR DE MATERIEL DE SOINS", "GASTRO-ENTEROLOGIE ET HEPATOLOGIE", "GENETIQUE MEDICALE", "GERIATRIE / GERONTOLOGIE", "GYNECOLOGIE MEDICALE", "GYNECOLOGIE-OBSTETRIQUE", "HEMATOLOGIE", "HEMOBIOLOGIE-TRANSFUSION / TECHNOLOGIE TRANSFUSION", "HYDROLOGIE ET CLIMATOLOGIE MEDICALE", "IMMUNOLOGIE ET IMMUNOPATHOLOGIE", 
                    "INFIRMIER", "INSTITUTIONNELS", "MEDECINE AEROSPATIALE", "MEDECINE DE CATASTROPHE", "MEDECINE DE LA REPRODUCTION & GYNECOLOGIE MEDICALE", "MEDECINE DU TRAVAIL", "MEDECINE ET BIOLOGIE DU SPORT", "MEDECINE GENERALE", "MEDECINE INTERNE", "MEDECINE LEGALE ET EXPERTISES MEDICALES", 
                    "MEDECINE NUCLEAIRE", "MEDECINE PENITENTIAIRE", "MEDECINE PHYSIQUE ET DE READAPTATION", "MEDECINE SCOLAIRE", "NEONATOLOGIE", "NEPHROLOGIE", "NEUROCHIRURGIE", "NEUROLOGIE", "NEUROPATHOLOGIE", "NEUROPSYCHIATRIE", 
                    "NUTRITION", "ONCOLOGIE MEDICALE", "ONCOLOGIE OPTION ONCO-HEMATOLOGIE", "ONCOLOGIE OPTION RADIOTHERAPIE", "OPHTALMOLOGIE", "ORTHOPEDIE DENTO-MAXILLO-FACIALE", "ORTHOPHONISTE", "OTO-RHINO-LARYNGOLOGIE - CHIRURGIE CERVICO-FACIALE", "PATHOLOGIE INFECTIEUSE ET TROPICALE", "PEDIATRIE", 
                    "PHARMACIEN", "PHONIATRIE", "PNEUMO-ALLERGOLOGIE", "PNEUMOLOGIE", "PROFESSIONS JURIDIQUES", "PSYCHIATRIE", "PSYCHIATRIE DE L ENFANT ET DE L ADOLESCENT", "PSYCHOMOTRICIEN", "RADIO-DIAGNOSTIC ET IMAGERIE MEDICALE", "RADIOTHERAPIE", 
                    "REANIMATION CHIRURGICALE", "REANIMATION MEDICALE", "RECHERCHE MEDICALE", "RESEAU DE SOINS", "RHUMATOLOGIE", "SAGE FEMME / MAIEUTICIEN", "SANTE PUBLIQUE ET MEDECINE SOCIALE", "SECRETARIAT A DISTANCE", "SEXOLOGUE", "SOCIETE DE FOURNITURE", 
                    "SOCIETE DE SERVICES EN SANTE", "STOMATOLOGIE", "TOXICOMANIES ET ALCOOLOGIE", "UROLOGIE / CHIRURGIE UROLOGIQUE", "VETERINAIRE"
                 };
                this.comboBoxSpe.Items.AddRange(itemArray);
                this.Visible = true;
            }
        }

        /// <summary>
        /// Escapes the four characters that LDAP filter syntax reserves in values (backslash,
        /// parentheses, NUL) as a backslash and two hex digits. All other characters pass through
        /// unchanged, so a '*' typed by the user stays a wildcard.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append(@"\5c");
                        break;
                    case '(':
                        escaped.Append(@"\28");
                        break;
                    case ')':
                        escaped.Append(@"\29");
                        break;
                    case '\0':
                        escaped.Append(@"\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Queries the configured LDAP directory anonymously and adds new contacts to the address
        /// book. The pointer rules match those of ImportFromWeb.
        /// </summary>
        private unsafe int StartLdapQuery(string Dep, string nom, string ville, string spe, int* nbUsersSelected, int* nbUsersImported)
        {
            string value;
            string baseDn;
            DirectoryEntry entry;
            string path;
            string password;
            StringBuilder builder;
            short criteriaCount;
            DirectorySearcher searcher = null;
            int position;
            string lastName;
            string organisation;
            string andPrefix;
            int resultCount;
            SearchResultCollection resultats;
            try
            {
                // The base DN depends on whether proxy mode is on.
                if (this.GestOptions.ParamDraravo.ProxyMode == true)
                {
                    baseDn = string.Format("{0}", this.GestOptions.ImportAnnuOptions.BaseDNProxy);
                }
                else
                {
                    baseDn = string.Format("{0}", this.GestOptions.ImportAnnuOptions.BaseDNNoProxy);
                }
                if (Dep.Length > 0)
                {
                    // The overseas entry "97 ( contient ...)" carries a parenthesised note, so
                    // only its first two characters, "97", are kept.
                    if (Dep.Contains("(") == true)
                    {
                        Dep = Dep.Substring(0, 2);
                    }
                    // Selecting a department prepends its own component, for example "75" gives
                    // "dc=medical75," followed by the configured base DN.
                    baseDn = string.Format("dc=medical{0},{1}", Dep, baseDn);
                }
                // The path is the upper-cased server setting, a "/", and the base DN.
                path = string.Format("{0}/{1}", this.GestOptions.ImportAnnuOptions.LdapAnnu.ToUpperInvariant(), baseDn);
                password = "";
                // Empty user name and password, combined with Anonymous authentication, make this
                // an unauthenticated bind.
                entry = new DirectoryEntry(path, password, password);
                entry.AuthenticationType = AuthenticationTypes.Anonymous;
                searcher = new DirectorySearcher(entry);
                searcher.SearchScope = SearchScope.Subtree;
                // With a page size of 50, FindAll retrieves results in pages of 50 and still
                // returns all of them.
                searcher.PageSize = 50;
                // searcher.Asynchronous = true; : absent du System.DirectoryServices de Mono (MissingMethodException)
            }
            catch (Exception exception0)
            {
                MessageBox.Show("Connexion au serveur LDAP impossible ");
                MessageBox.Show(exception0.ToString());
                return 0;
            }
            // Each criterion is a prefix match and ends with "(...) ". The spaces between criteria
            // are removed and the last one trimmed below.
            builder = new StringBuilder("");
            criteriaCount = 0;
            andPrefix = "";
            if (nom.Length > 0)
            {
                builder.AppendFormat("(cn={0}*) ", EscapeLdapFilterValue(nom));
                criteriaCount = 1;
            }
            if (ville.Length > 0)
            {
                builder.AppendFormat("(l={0}*) ", EscapeLdapFilterValue(ville));
                criteriaCount += 1;
            }
            if (spe.Length > 0)
            {
                builder.AppendFormat("(title={0}*) ", EscapeLdapFilterValue(spe));
                criteriaCount += 1;
            }
            if (criteriaCount > 1)
            {
                andPrefix = "& ";
            }
            if (criteriaCount == 0)
            {
                // With no criteria, every person entry under the base DN is returned.
                searcher.Filter = "(objectClass=person)";
            }
            else
            {
                // For example, nom "Dup" and ville "Lyon" give
                // "(&(objectClass=person)(cn=Dup*)(l=Lyon*))".
                searcher.Filter = string.Format("(&(objectClass=person){0})", builder.ToString().Replace(") (", ")(").TrimEnd());
            }
            try
            {
                resultats = searcher.FindAll();
                resultCount = resultats.Count;
                position = 0;
                while (position < resultCount)
                {
                    value = "";
                    ContactWrapper wrapper = new ContactWrapper();
                    ResultPropertyCollection properties = resultats[position].Properties;
                    // Entries with no surname but an organisation are named after the
                    // organisation.
                    if ((properties["sn"].Count == 0) && (properties["o"].Count != 0))
                    {
                        organisation = (string)properties["o"][0];
                        // Names are cut to 63 characters (0x3f); a 70-character organisation keeps
                        // its first 63.
                        if (organisation.Length > 0x3f)
                        {
                            wrapper.setNom(organisation.Substring(0, 0x3f));
                        }
                        else
                        {
                            wrapper.setNom(organisation);
                        }
                    }
                    else
                    {
                        lastName = (string)properties["sn"][0];
                        if (lastName.Length > 0x3f)
                        {
                            wrapper.setNom(lastName.Substring(0, 0x3f));
                        }
                        else
                        {
                            wrapper.setNom(lastName);
                        }
                        if (properties["givenName"].Count > 0)
                        {
                            wrapper.setPrenom((string)properties["givenName"][0]);
                        }
                    }
                    // Indexing [0] on an absent attribute throws. The catch turns a missing
                    // attribute into an empty string.
                    try
                    {
                        value = (string)properties["title"][0];
                    }
                    catch (Exception)
                    {
                        value = "";
                    }
                    // Specialities are cut to 32 characters (0x20).
                    if (value.Length > 0x20)
                    {
                        wrapper.setSpe(value.Substring(0, 0x20));
                    }
                    else
                    {
                        wrapper.setSpe(value);
                    }
                    try
                    {
                        value = (string)properties["l"][0];
                    }
                    catch (Exception)
                    {
                        value = "";
                    }
                    wrapper.setVille(value);
                    try
                    {
                        value = (string)properties["mail"][0];
                    }
                    catch (Exception)
                    {
                        value = "";
                    }
                    wrapper.setEmail(value);
                    try
                    {
                        value = (string)properties["postalCode"][0];
                    }
                    catch (Exception)
                    {
                        value = "";
                    }
                    wrapper.setCp(value);
                    if (this.GestLocalAnnu.isInAdressBook(wrapper) != true)
                    {
                        this.GestLocalAnnu.putContact(wrapper);
                        *nbUsersImported = *nbUsersImported + 1;
                    }
                    *nbUsersSelected = *nbUsersSelected + 1;
                    this.FrmWaitImport.SetNewText("Importation utilisateur " + *nbUsersSelected + " sur " + resultCount);
                    // Same integer percentage as the HTTP import, against the number of LDAP
                    // results.
                    this.FrmWaitImport.SetNewProgress(*nbUsersSelected * 100 / resultCount);
                    position++;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exception1)
            {
                MessageBox.Show("Connexion au serveur LDAP impossible ");
                MessageBox.Show(exception1.ToString());
            }
            // Always returns 0. The counts are reported only through the two pointers.
            return 0;
        }
    }
}
