/*
 * Shows the exchange journal of one Apicrypt key, chosen from the key files found under a key
 * folder, in a WinForms user control. While the control is visible, three things start a load: a
 * key selection, the five-minute timer or the refresh button. A load reads the current year's key
 * file, hashes it, and starts a worker thread. That thread builds a date-salted token, downloads
 * the journal over HTTP and parses its RX and TX sections into the shared lists DataRx and DataC.
 * It then marshals back to the UI thread to update a status label and set the row counts of two
 * virtual-mode grids, which pull each cell from those lists on demand.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace ControlApimailV3
{

    public partial class ApiJournalViewer : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Timer timerRefresh;
        private DataGridViewTextBoxColumn dipositionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn emetteurDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dipositionDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn suiviMsgSendDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Button buttonRefresh;
        /// <summary>
        /// Root folder given to the constructor; key files are looked up in its clefs subfolder.
        /// </summary>
        string apicryptKeyFolder;
        /// <summary>
        /// The latest loader thread; each of the three load triggers aborts it if it is still alive
        /// before replacing it.
        /// </summary>
        Thread tJournalViewer;
        /// <summary>
        /// TX rows, one string[5] per journal line (date, peer from the D element, state, follow-up
        /// date, subject); filled by the worker thread and read by the sent-messages grid.
        /// </summary>
        ArrayList DataC;
        /// <summary>
        /// RX rows in the same string[5] layout, with the peer taken from the E element; read by
        /// the received-messages grid.
        /// </summary>
        ArrayList DataRx;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label2;
        private Label label3;
        private DataGridView dataGridViewMsgSend;
        private DataGridView dataGridViewMsgReceived;
        private Label label1;
        private ComboBox comboBox_apiKeyName;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Fills the key combo box from the key folder and selects the first key; if any step
        /// throws, the finally block disposes the half-built control before the exception
        /// propagates.
        /// </summary>
        public ApiJournalViewer(string param_apicryptKeyFolder)
        {
            ArrayList keyList = null;
            bool constructed = false;
            try
            {
                this.InitializeComponent();
                // Hidden first so that setting SelectedIndex below, which raises
                // SelectedIndexChanged, does not start a load: that handler requires Visible, and
                // DataRx and DataC are not created yet at that point.
                this.Visible = false;
                this.apicryptKeyFolder = param_apicryptKeyFolder;
                keyList = new ArrayList();
                P(ref keyList);
                for (int index = 0; index < keyList.Count; index++)
                {
                    this.comboBox_apiKeyName.Items.Add((string)keyList[index]);
                }
                if (keyList.Count > 0)
                {
                    this.comboBox_apiKeyName.SelectedIndex = 0;
                }
                this.DataRx = new ArrayList();
                this.DataC = new ArrayList();
                this.tJournalViewer = null;
                // 300000 ms, so once started the timer ticks every five minutes.
                timerRefresh.Interval = 300000;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }


        /// <summary>
        /// Noms des clefs Apicrypt : fichiers {dossier}\clefs\{nom}.1yy
        /// </summary>
        private void P(ref ArrayList param_keyList)
        {
            string folder = Path.Combine(this.apicryptKeyFolder, "clefs");
            if (!Directory.Exists(folder))
            {
                // A missing folder leaves the list empty; every load trigger requires Items.Count
                // > 0, so no load starts.
                return;
            }
            // One key has a file per year (.1 plus two year digits), so the same name can appear
            // several times; Contains keeps each name once, then Sort orders them for the combo
            // box.
            foreach (string file in Directory.GetFiles(folder, "*.1??"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (!param_keyList.Contains(name))
                {
                    param_keyList.Add(name);
                }
            }
            param_keyList.Sort();
        }


        /// <summary>
        /// Thread entry point: unpacks the three-element array built by the triggers (key name,
        /// key-file hash, and a third slot the triggers set to null) and runs readJournal on this
        /// worker thread.
        /// </summary>
        private void loadJournal(object param)
        {
            object[] value = (object[])param;
            string text = (string)value[2];
            this.readJournal((string)value[0], (string)value[1], ref text);
        }


        private void comboBox_apiKeyName_SelectedIndexChanged(object sender, EventArgs e)
        {
            string md5sum = null;
            // Acts only while the control is shown, so the SelectedIndex = 0 set during
            // construction starts nothing.
            if (this.comboBox_apiKeyName.Text.Length != 0 && this.comboBox_apiKeyName.Items.Count > 0 && this.Visible == true)
            {
                md5sum = null;
                string unused = null;
                DateTime now = DateTime.Now;
                int year = now.Year;
                // The key file is {folder}\clefs\{name}.1{yy}, yy being the last two digits of the
                // current year; e.g. key K in a year ending in 27 reads clefs\K.127. On failure
                // md5sum stays null and the load still starts.
                this.readApicryptKeyMd5(Path.Combine(this.apicryptKeyFolder, "clefs", string.Format("{0}.1{1}", this.comboBox_apiKeyName.Text, year.ToString().Substring(2, 2))), ref md5sum);
                Thread thread = this.tJournalViewer;
                if (thread != null && thread.IsAlive == true)
                {
                    // Abort raises ThreadAbortException in the old loader, which may be blocked
                    // inside setInfoText or refreshGrids; those catch it only to log.
                    this.tJournalViewer.Abort();
                }
                this.tJournalViewer = new Thread(this.loadJournal);
                object[] param = new object[3];
                param[0] = this.comboBox_apiKeyName.Text;
                param[1] = md5sum;
                param[2] = unused;
                this.tJournalViewer.Start(param);
                this.timerRefresh.Start();
            }
        }


        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            string md5sum = null;
            // Stopped first and restarted at the end, so a manual refresh through
            // buttonRefresh_Click also pushes the next automatic tick a full interval away; a
            // hidden control or empty key text leaves the timer stopped.
            this.timerRefresh.Stop();
            if (this.Visible && this.comboBox_apiKeyName.Text.Length != 0)
            {
                if (this.comboBox_apiKeyName.Items.Count > 0)
                {
                    md5sum = null;
                    string unused = null;
                    DateTime now = DateTime.Now;
                    int year = now.Year;
                    this.readApicryptKeyMd5(Path.Combine(this.apicryptKeyFolder, "clefs", string.Format("{0}.1{1}", this.comboBox_apiKeyName.Text, year.ToString().Substring(2, 2))), ref md5sum);
                    Thread thread = this.tJournalViewer;
                    if (thread != null && thread.IsAlive == true)
                    {
                        this.tJournalViewer.Abort();
                    }
                    this.tJournalViewer = new Thread(this.loadJournal);
                    object[] param = new object[3];
                    param[0] = this.comboBox_apiKeyName.Text;
                    param[1] = md5sum;
                    param[2] = unused;
                    this.tJournalViewer.Start(param);
                }
                // Restarted even when the combo box has no items, as long as the control is
                // visible and a key text is present.
                this.timerRefresh.Start();
            }
        }


        /// <summary>
        /// Performs a GET and decodes the body as UTF-8; any failure (network, HTTP error status,
        /// bad URL) is swallowed and yields an empty string, which readJournalSection then cannot
        /// parse.
        /// </summary>
        private string getHttpString(string param_url)
        {
            string result = "";
            try
            {
                HttpWebRequest httpWebRequest = null;
                httpWebRequest = (WebRequest.Create(param_url) as HttpWebRequest);
                result = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse())
                .GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// Hashes the key file minus its first 224 bytes with MD5 and hands back the digest as 32
        /// uppercase hex digits; returns 0 on success, or shows a message and returns -1 on any
        /// failure, leaving the ref value untouched.
        /// </summary>
        private int readApicryptKeyMd5(string param_apimail, ref string param_apicrypt_md5sum)
        {
            int result;
            try
            {
                byte[] value = new byte[1];
                byte[] value2 = new byte[1];
                byte[] value3 = new byte[224];
                FileStream input = new FileStream(param_apimail, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(input);
                // A file shorter than 224 bytes gives a negative array size, which throws and
                // lands in the catch below.
                value = new byte[(int)input.Length - 224];
                int count = (int)(input.Length - 224L);
                // The first 224 bytes go into value3 only to move past them; the hash covers the
                // bytes from offset 224 to the end.
                reader.Read(value3, 0, 224);
                reader.Read(value, 0, count);
                MD5 mD = MD5.Create();
                mD.ComputeHash(value);
                value2 = mD.Hash;
                string text = BitConverter.ToString(value2);
                param_apicrypt_md5sum = text;
                // BitConverter yields pairs joined by dashes such as "AB-CD-…"; removing the
                // dashes leaves the 32 hex digits.
                param_apicrypt_md5sum = text.Replace("-", "");
            }
            catch (Exception)
            {
                MessageBox.Show("Impossible d'acceder a la clef ");
                result = -1;
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Builds the daily token, downloads the journal and refills both row lists; it returns 0
        /// in every case, with errors reported through a message box.
        /// </summary>
        private int readJournal(string param_apikeyname, string param_apikeyvalue, ref string param_apikey_md5sum)
        {
            try
            {
                MD5 mD = MD5.Create();
                DateTime now = DateTime.Now;
                // The token is MD5 over today's date as yyyy-MM-dd immediately followed by the
                // key-file hash, so it changes each day; a null key hash formats as empty and only
                // the date is hashed.
                string s = string.Format("{0}{1}", now.ToString("yyyy-MM-dd"), param_apikeyvalue);
                mD.ComputeHash(Encoding.UTF8.GetBytes(s));
                string md5sum = BitConverter.ToString(mD.Hash);
                md5sum = md5sum.Replace("-", "");
                // The URL base comes from ApimailV3.ConfigServeurs.Url with the name UrlJournal;
                // the key name and daily token are added as the apimail and md5sum query values.
                string url = string.Format(ApimailV3.ConfigServeurs.Url("UrlJournal", "https://journal.apicrypt.org") + "/journal/affichageechanges.php?typeAuth=md5&apimail={0}" +
                    "&md5sum={1}", param_apikeyname, md5sum);

                setInfoText("Récupération des données");
                string journal = this.getHttpString(url);
                setInfoText("Analyse des données");

                // Both lists are emptied before parsing, so a failure below leaves them empty or
                // partly filled (RX parsed, TX not), and refreshGrids in the finally block shows
                // exactly that.
                DataRx.Clear();
                DataC.Clear();

                // RX rows take the peer from E elements, TX rows from D elements.
                this.readJournalSection(journal, "RX", "E", DataRx);
                this.readJournalSection(journal, "TX", "D", DataC);
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur lors de la récupération des données");
            }
            finally
            {
                // Runs on success and failure alike, clearing the status label and resizing both
                // grids to the current list counts.
                setInfoText("");
                this.refreshGrids();
            }
            return 0;
        }


        /// <summary>
        /// Cuts the &lt;section&gt;…&lt;/section&gt; block out of the raw text, wraps it in a
        /// synthetic &lt;xml&gt; root, and appends one string[5] per L element to param_target, in
        /// document order.
        /// </summary>
        private void readJournalSection(string param_journal, string param_section, string param_peerTag, ArrayList param_target)
        {
            int start = param_journal.IndexOf("<" + param_section + ">");
            int end = param_journal.IndexOf("</" + param_section + ">");
            // end - start + 5 covers the 5-character closing tag of two-letter sections like RX
            // and TX: with start 10 and end 50 the substring spans indices 10 through 54. If
            // either tag is missing, IndexOf gives -1 and Substring throws, which readJournal
            // reports.
            string xml = string.Format("<xml>{0}</xml>", param_journal.Substring(start, end - start + 5));
            XmlReader reader = XmlReader.Create(new StringReader(xml));
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element || string.Compare(reader.Name, "L") != 0)
                {
                    continue;
                }

                // Fields absent from an L element stay empty strings in the stored row.
                string date = "";
                string peer = "";
                string state = "";
                string followUp = "";
                string subject = "";
                bool inLine = true;
                while (inLine)
                {
                    // The first pass sees the L start tag itself, which falls to the inner else
                    // and just advances into the line.
                    XmlNodeType nodeType = reader.NodeType;
                    if (nodeType == XmlNodeType.Element)
                    {
                        if (string.Compare(reader.Name, "T") == 0)
                        {
                            // ReadElementContentAsString consumes the element through its end tag,
                            // so no extra Read is needed after these branches.
                            date = formatJournalDate(reader.ReadElementContentAsString());
                        }
                        else if (string.Compare(reader.Name, param_peerTag) == 0)
                        {
                            peer = reader.ReadElementContentAsString();
                        }
                        else if (string.Compare(reader.Name, "S") == 0)
                        {
                            state = reader.ReadElementContentAsString();
                        }
                        else if (string.Compare(reader.Name, "DS") == 0)
                        {
                            followUp = reader.ReadElementContentAsString();
                            // An empty DS is kept empty rather than formatted, since
                            // formatJournalDate needs at least 11 characters.
                            if (followUp.Length > 0)
                            {
                                followUp = formatJournalDate(followUp);
                            }
                        }
                        else if (string.Compare(reader.Name, "SU") == 0)
                        {
                            subject = decodeSubject(reader.ReadElementContentAsString());
                        }
                        else
                        {
                            // Unknown child elements are stepped over one node at a time.
                            reader.Read();
                        }
                    }
                    else if (nodeType == XmlNodeType.EndElement && string.Compare(reader.Name, "L") == 0)
                    {
                        inLine = false;
                        // The row is stored only at </L>; its field order is what the grids'
                        // CellValueNeeded handlers index.
                        param_target.Add(new string[] { date, peer, state, followUp, subject });
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }
            reader.Close();
        }


        /// <summary>
        /// Reorders a text starting YYYY-MM-DD plus one separator into DD/MM/YYYY followed by
        /// everything from index 11, e.g. "YYYY-MM-DD hh:mm:ss" becomes "DD/MM/YYYY hh:mm:ss".
        /// Input shorter than 11 characters throws, which ends the whole journal parse.
        /// </summary>
        private static string formatJournalDate(string param_date)
        {
            return string.Format("{0}/{1}/{2} {3}",
                param_date.Substring(8, 2),
                param_date.Substring(5, 2),
                param_date.Substring(0, 4),
                param_date.Substring(11, param_date.Length - 11));
        }


        /// <summary>
        /// A leading "~" marks a Base64-encoded UTF-8 subject; other subjects pass through
        /// unchanged.
        /// </summary>
        private static string decodeSubject(string param_subject)
        {
            string subject = param_subject;
            if (subject.StartsWith("~"))
            {
                subject = subject.Substring(1);
                try
                {
                    // If decoding fails, the subject is returned without its "~" but still
                    // encoded.
                    subject = Encoding.UTF8.GetString(Convert.FromBase64String(subject));
                }
                catch (Exception)
                {
                }
            }
            return subject;
        }


        /// <summary>
        /// Sets the status label from any thread; off the UI thread it re-enters itself through
        /// BeginInvoke and blocks until the UI thread has run it.
        /// </summary>
        private void setInfoText(string param_texte)
        {
            bool invokeRequired = this.InvokeRequired;
            if (invokeRequired)
            {
                ApiJournalViewer.SetTextDelegate setTextDelegate = new ApiJournalViewer.SetTextDelegate(this.setInfoText);
                object[] args = new object[]
                {
                    param_texte
                };
                try
                {
                    // Waiting keeps label updates in step with the worker's progress. If the
                    // worker is aborted while waiting, the catch only logs; the runtime rethrows
                    // ThreadAbortException at the end of the catch, so the worker still ends.
                    this.BeginInvoke(setTextDelegate, args).AsyncWaitHandle.WaitOne();
                }
                catch (ThreadAbortException)
                {
                    Console.WriteLine(" abort ");
                }
                catch (ThreadInterruptedException)
                {
                    Console.WriteLine(" ThreadInterruptedException ");
                }
            }
            else
            {
                this.labelInfo.Text = param_texte;
            }
        }


        /// <summary>
        /// Disposes the designer container, which owns timerRefresh.
        /// </summary>
        private void disposeComponents()
        {
            System.ComponentModel.IContainer container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }


        /// <summary>
        /// Designer layout: a 3-column, 5-row table with the title label, key combo box and status
        /// label on top, the refresh button under the status, then the sent and received grids
        /// sharing the remaining height equally. Both grids are in virtual mode and not
        /// user-editable, so cells come from the CellValueNeeded handlers, whose matching relies on
        /// the column Name values set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridViewMsgSend = new System.Windows.Forms.DataGridView();
            this.dipositionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emetteurDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewMsgReceived = new System.Windows.Forms.DataGridView();
            this.dipositionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.suiviMsgSendDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_apiKeyName = new System.Windows.Forms.ComboBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgReceived)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.55894F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.44106F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.dataGridViewMsgSend, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dataGridViewMsgReceived, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox_apiKeyName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelInfo, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonRefresh, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(949, 676);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.VisibleChanged += new System.EventHandler(this.tableLayoutPanel1_VisibleChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Messages emis";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 353);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Messages reçus";
            // 
            // dataGridViewMsgSend
            // 
            this.dataGridViewMsgSend.AllowUserToAddRows = false;
            this.dataGridViewMsgSend.AllowUserToDeleteRows = false;
            this.dataGridViewMsgSend.AllowUserToOrderColumns = true;
            this.dataGridViewMsgSend.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.dataGridViewMsgSend.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewMsgSend.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMsgSend.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewMsgSend.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMsgSend.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dipositionDataGridViewTextBoxColumn,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.emetteurDataGridViewTextBoxColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridViewMsgSend, 3);
            this.dataGridViewMsgSend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMsgSend.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewMsgSend.Location = new System.Drawing.Point(3, 54);
            this.dataGridViewMsgSend.Name = "dataGridViewMsgSend";
            this.dataGridViewMsgSend.RowHeadersVisible = false;
            this.dataGridViewMsgSend.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMsgSend.Size = new System.Drawing.Size(943, 296);
            this.dataGridViewMsgSend.TabIndex = 3;
            this.dataGridViewMsgSend.VirtualMode = true;
            this.dataGridViewMsgSend.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMsgSend_CellValueNeeded);
            // 
            // dipositionDataGridViewTextBoxColumn
            // 
            this.dipositionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dipositionDataGridViewTextBoxColumn.FillWeight = 25F;
            this.dipositionDataGridViewTextBoxColumn.HeaderText = "Date";
            this.dipositionDataGridViewTextBoxColumn.Name = "dateMsgSend";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.FillWeight = 25F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Destinataire";
            this.dataGridViewTextBoxColumn3.Name = "destinataireMsgSend";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.FillWeight = 10F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Etat";
            this.dataGridViewTextBoxColumn4.Name = "etatMsgSend";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.FillWeight = 25F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Reçu le";
            this.dataGridViewTextBoxColumn5.Name = "suiviMsgSend";
            // 
            // emetteurDataGridViewTextBoxColumn
            // 
            this.emetteurDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.emetteurDataGridViewTextBoxColumn.HeaderText = "Sujet";
            this.emetteurDataGridViewTextBoxColumn.Name = "sujetMsgSend";
            // 
            // dataGridViewMsgReceived
            // 
            this.dataGridViewMsgReceived.AllowUserToAddRows = false;
            this.dataGridViewMsgReceived.AllowUserToDeleteRows = false;
            this.dataGridViewMsgReceived.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.AliceBlue;
            this.dataGridViewMsgReceived.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewMsgReceived.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMsgReceived.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewMsgReceived.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMsgReceived.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dipositionDataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9,
            this.suiviMsgSendDataGridViewTextBoxColumn,
            this.dataGridViewTextBoxColumn1});
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridViewMsgReceived, 3);
            this.dataGridViewMsgReceived.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMsgReceived.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewMsgReceived.Location = new System.Drawing.Point(3, 376);
            this.dataGridViewMsgReceived.Name = "dataGridViewMsgReceived";
            this.dataGridViewMsgReceived.RowHeadersVisible = false;
            this.dataGridViewMsgReceived.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMsgReceived.Size = new System.Drawing.Size(943, 297);
            this.dataGridViewMsgReceived.TabIndex = 4;
            this.dataGridViewMsgReceived.VirtualMode = true;
            this.dataGridViewMsgReceived.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMsgReceived_CellValueNeeded);
            // 
            // dipositionDataGridViewTextBoxColumn1
            // 
            this.dipositionDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dipositionDataGridViewTextBoxColumn1.FillWeight = 25F;
            this.dipositionDataGridViewTextBoxColumn1.HeaderText = "Date";
            this.dipositionDataGridViewTextBoxColumn1.Name = "dateMsgReceive";
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn8.FillWeight = 25F;
            this.dataGridViewTextBoxColumn8.HeaderText = "Emetteur";
            this.dataGridViewTextBoxColumn8.Name = "emetteurMsgReceive";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn9.FillWeight = 10F;
            this.dataGridViewTextBoxColumn9.HeaderText = "Etat";
            this.dataGridViewTextBoxColumn9.Name = "etatMsgReceive";
            // 
            // suiviMsgSendDataGridViewTextBoxColumn
            // 
            this.suiviMsgSendDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.suiviMsgSendDataGridViewTextBoxColumn.FillWeight = 25F;
            this.suiviMsgSendDataGridViewTextBoxColumn.HeaderText = "Reçu le";
            this.suiviMsgSendDataGridViewTextBoxColumn.Name = "suiviMsgReceive";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Sujet";
            this.dataGridViewTextBoxColumn1.Name = "sujetMsgReceive";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Journal des échanges pour la clef : ";
            // 
            // comboBox_apiKeyName
            // 
            this.comboBox_apiKeyName.FormattingEnabled = true;
            this.comboBox_apiKeyName.Location = new System.Drawing.Point(184, 3);
            this.comboBox_apiKeyName.Name = "comboBoxKeyList";
            this.comboBox_apiKeyName.Size = new System.Drawing.Size(196, 21);
            this.comboBox_apiKeyName.TabIndex = 6;
            this.comboBox_apiKeyName.SelectedIndexChanged += new System.EventHandler(this.comboBox_apiKeyName_SelectedIndexChanged);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.Location = new System.Drawing.Point(633, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(313, 20);
            this.labelInfo.TabIndex = 7;
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Location = new System.Drawing.Point(871, 23);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 25);
            this.buttonRefresh.TabIndex = 8;
            this.buttonRefresh.Text = "Actualiser";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // ApiJournalViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ApiJournalViewer";
            this.Size = new System.Drawing.Size(949, 676);
            this.Load += new System.EventHandler(this.ApiJournalViewer_Load);
            this.VisibleChanged += new System.EventHandler(this.ApiJournalViewer_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgReceived)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// With disposing true, the container is disposed and base.Dispose still runs through
        /// finally despite the return; with false, only base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.disposeComponents();
                    return;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Lets setInfoText re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetTextDelegate(string param_textToDisplay);

        /// <summary>
        /// Lets refreshGrids re-invoke itself on the UI thread.
        /// </summary>
        private delegate void RefreshDelegate();


        /// <summary>
        /// Manual refresh reuses the tick logic, including its visibility and key checks.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.timerRefresh_Tick(null, null);
        }

        private void ApiJournalViewer_Load(object sender, EventArgs e)
        {
        }

        private void tableLayoutPanel1_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marshals to the UI thread like setInfoText. Setting RowCount in virtual mode makes each
        /// grid ask for its visible cells again through CellValueNeeded; an empty list leaves the
        /// grid with no rows.
        /// </summary>
        private void refreshGrids()
        {
            if (this.InvokeRequired)
            {
                ApiJournalViewer.RefreshDelegate refreshDelegate = new ApiJournalViewer.RefreshDelegate(this.refreshGrids);
                object[] args = new object[0];
                try
                {
                    this.BeginInvoke(refreshDelegate, args).AsyncWaitHandle.WaitOne();
                }
                catch (ThreadAbortException)
                {
                    Console.WriteLine(" abort ");
                }
                catch (ThreadInterruptedException)
                {
                    Console.WriteLine(" ThreadInterruptedException ");
                }
            }
            else
            {
                dataGridViewMsgReceived.RowCount = DataRx.Count;
                dataGridViewMsgReceived.Refresh();
                dataGridViewMsgSend.RowCount = DataC.Count;
                dataGridViewMsgSend.Refresh();
            }
        }


        /// <summary>
        /// Showing the control with a key present loads its journal at once and arms the timer;
        /// hiding it, or showing it with no key text, stops the timer without aborting a running
        /// loader.
        /// </summary>
        private void ApiJournalViewer_VisibleChanged(object sender, EventArgs e)
        {
            string md5sum = null;
            if (this.Visible == true && this.comboBox_apiKeyName.Text.Length > 0)
            {
                ComboBox.ObjectCollection items = this.comboBox_apiKeyName.Items;
                int count = (int)items.Count;
                if (count > 0)
                {
                    md5sum = null;
                    string unused = null;
                    DateTime now = DateTime.Now;
                    int year = now.Year;
                    this.readApicryptKeyMd5(Path.Combine(this.apicryptKeyFolder, "clefs", string.Format("{0}.1{1}", this.comboBox_apiKeyName.Text, year.ToString().Substring(2, 2))), ref md5sum);
                    Thread thread = this.tJournalViewer;
                    if (thread != null && thread.IsAlive == true)
                    {
                        this.tJournalViewer.Abort();
                    }
                    this.tJournalViewer = new Thread(this.loadJournal);
                    object[] param = new object[3];
                    param[0] = this.comboBox_apiKeyName.Text;
                    param[1] = md5sum;
                    param[2] = unused;
                    this.tJournalViewer.Start(param);
                    this.timerRefresh.Start();
                }
            }
            else
            {
                this.timerRefresh.Stop();
            }
        }

        /// <summary>
        /// Supplies the sent grid's cells from DataC rows, whose fields run date, peer, state,
        /// follow-up date, subject. Any exception raised here is swallowed and leaves the cell
        /// blank.
        /// </summary>
        private void dataGridViewMsgSend_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                if (this.DataC == null)
                {
                    this.dataGridViewMsgReceived.RowCount = 0;
                    this.dataGridViewMsgReceived.Refresh();
                    return;
                }

                if (e.RowIndex > this.DataC.Count)
                {
                    return;
                }

                DataGridViewColumn dataGridViewColumn = this.dataGridViewMsgReceived.Columns[e.ColumnIndex];
                string[] row = (string[])this.DataC[e.RowIndex];
                if (dataGridViewColumn.Name == "dateMsgReceive")
                {
                    e.Value = row[0];
                }
                else if (dataGridViewColumn.Name == "emetteurMsgReceive")
                {
                    e.Value = row[1];
                }
                else if (dataGridViewColumn.Name == "etatMsgReceive")
                {
                    e.Value = row[2];
                }
                else if (dataGridViewColumn.Name == "suiviMsgReceive")
                {
                    e.Value = row[3];
                }
                else if (dataGridViewColumn.Name == "sujetMsgReceive")
                {
                    e.Value = row[4];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Supplies the received grid's cells from DataRx by matching the column's Name to one of
        /// the five row fields; any exception is swallowed and leaves the cell blank.
        /// </summary>
        private void dataGridViewMsgReceived_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // A null list empties the grid instead of being indexed.
                if (this.DataRx == null)
                {
                    this.dataGridViewMsgReceived.RowCount = 0;
                    this.dataGridViewMsgReceived.Refresh();
                    return;
                }

                if (e.RowIndex > this.DataRx.Count)
                {
                    return;
                }

                DataGridViewColumn dataGridViewColumn = this.dataGridViewMsgReceived.Columns[e.ColumnIndex];
                string[] row = (string[])this.DataRx[e.RowIndex];
                if (dataGridViewColumn.Name == "dateMsgReceive")
                {
                    e.Value = row[0];
                }
                else if (dataGridViewColumn.Name == "emetteurMsgReceive")
                {
                    e.Value = row[1];
                }
                else if (dataGridViewColumn.Name == "etatMsgReceive")
                {
                    e.Value = row[2];
                }
                else if (dataGridViewColumn.Name == "suiviMsgReceive")
                {
                    e.Value = row[3];
                }
                else if (dataGridViewColumn.Name == "sujetMsgReceive")
                {
                    e.Value = row[4];
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
