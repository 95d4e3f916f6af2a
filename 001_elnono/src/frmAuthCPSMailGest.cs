/*
 * Shows a modal login dialog that asks for a CPS card holder code and a password, then loads the
 * program options encrypted with that password and, when a card is present, authenticates the
 * card. The constructor decides whether the dialog is needed: if the options file is not encrypted
 * and there is no signature wrapper or no card, it loads the options directly and never shows the
 * form. Otherwise the OK button checks both fields and loads the options with the password. It
 * then either ends the dialog or runs CPS authentication on a worker thread, which reports back to
 * the UI thread through DoneCPSAuth. Callers read the outcome after the constructor returns,
 * through isCancel, getCode, getPassword, getRKey, getGestion and getCrypto.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using ApiSignaturePC;

using Options;
/// <summary>
/// Gère l'authentification utilisateur par CPS ou mot de passe
/// </summary>
namespace ApimailV3
{
    public class frmAuthCPSMailGest : Form
    {
     
        /// <summary>
        /// Signature wrapper; null means CPS authentication is unavailable, which disables the code
        /// field and skips the CPS step.
        /// </summary>
        ApiSignaturePCWrapper apisig;
        /// <summary>
        /// Set to null when options load unencrypted, rebuilt with the password on each OK attempt;
        /// handed out by getCrypto.
        /// </summary>
        ApicCryptUtils.MyCryptManaged cry;
        /// <summary>
        /// Options holder, loaded either without crypto or with cry; handed out by getGestion.
        /// </summary>
        GestionOption obj;
       

        /// <summary>
        /// Created on the UI thread before the worker starts, updated from authCPS, closed in
        /// DoneCPSAuth.
        /// </summary>
        FrmWait frmw;
        bool cancel;
        /// <summary>
        /// Becomes true only after a correct password with no CPS step, or after CPS authentication
        /// returns 0.
        /// </summary>
        bool auth;
        string p;
        /// <summary>
        /// Key handle obtained after a successful CPS authentication; stays null otherwise.
        /// </summary>
        unsafe ApimailCore.CryptHandle* v;
        string nomClassePS;
        string PorteurCode;

        private ErrorProvider errorProvider1;
        private CheckBox checkBoxShowCP;
        private CheckBox checkBoxMDP;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button buttonCancel;
        private Button buttonAuth;
        private TextBox textBoxCodePorteurCPS;
        private TextBox textBoxMdpMailgest;
        private IContainer components;

        public unsafe frmAuthCPSMailGest(ApiSignaturePCWrapper apisig,string nomClassePS)
        {

            InitializeComponent();
            this.apisig = apisig;
            this.nomClassePS = nomClassePS;
            obj = null;
            p = "";
            cancel = false;
            auth = false;
            PorteurCode = "";
            v = null;
            cry = new ApicCryptUtils.MyCryptManaged();

            //cryptage non actif 
            if (!GestionOption.isCryptedFile(this.nomClassePS) && this.apisig == null)
            {
                cry = null;
                if (obj != null)
                    (obj as IDisposable).Dispose();
                obj = new GestionOption(null, this.nomClassePS);
                int result = obj.load();
            }
            //carte CPS absente
            else if (!GestionOption.isCryptedFile(this.nomClassePS) && apisig.checkIfCPS() != 0)
            {

                cry = null;
                if (obj != null)
                    (obj as IDisposable).Dispose();
                obj = new GestionOption(null, this.nomClassePS);
                int result = obj.load();

            }
            else
            {
                // Blocks until the form is hidden or closed, so the getters reflect the user's
                // input once the constructor returns.
                this.ShowDialog();
            }


        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAuthCPSMailGest));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.buttonCancel = new Button();
            this.textBoxCodePorteurCPS = new TextBox();
            this.textBoxMdpMailgest = new TextBox();
            this.buttonAuth = new Button();
            this.checkBoxShowCP = new CheckBox();
            this.checkBoxMDP = new CheckBox();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 81F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 56F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxCodePorteurCPS, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxMdpMailgest, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonAuth, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowCP, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxMDP, 3, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(353, 118);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 4);
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(347, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Authentification";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 26);
            this.label2.TabIndex = 1;
            this.label2.Text = "Code porteur CPS";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 56);
            this.label3.Name = "label3";
            this.label3.Size = new Size(74, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Mot de passe ";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(3, 85);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Annuler";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // textBoxCodePorteurCPS
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxCodePorteurCPS, 2);
            this.textBoxCodePorteurCPS.Dock = DockStyle.Fill;
            this.textBoxCodePorteurCPS.Location = new Point(84, 33);
            this.textBoxCodePorteurCPS.Name = "textBoxCodePorteurCPS";
            this.textBoxCodePorteurCPS.PasswordChar = '*';
            this.textBoxCodePorteurCPS.Size = new Size(210, 20);
            this.textBoxCodePorteurCPS.TabIndex = 0;
            this.textBoxCodePorteurCPS.KeyDown += new KeyEventHandler(this.textBoxCodePorteurCPS_KeyDown);
            // 
            // textBoxMdpMailgest
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxMdpMailgest, 2);
            this.textBoxMdpMailgest.Dock = DockStyle.Fill;
            this.textBoxMdpMailgest.Location = new Point(84, 59);
            this.textBoxMdpMailgest.Name = "textBoxMdpMailgest";
            this.textBoxMdpMailgest.PasswordChar = '*';
            this.textBoxMdpMailgest.Size = new Size(210, 20);
            this.textBoxMdpMailgest.TabIndex = 1;
            this.textBoxMdpMailgest.KeyDown += new KeyEventHandler(this.textBoxMdpMailgest_KeyDown);
            // 
            // buttonAuth
            // 
            this.buttonAuth.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.buttonAuth, 2);
            this.buttonAuth.Location = new Point(276, 85);
            this.buttonAuth.Name = "buttonAuth";
            this.buttonAuth.Size = new Size(74, 23);
            this.buttonAuth.TabIndex = 4;
            this.buttonAuth.Text = "Ok";
            this.buttonAuth.UseVisualStyleBackColor = true;
            this.buttonAuth.Click += new EventHandler(this.buttonAuth_Click);
            // 
            // checkBoxShowCP
            // 
            this.checkBoxShowCP.AutoSize = true;
            this.checkBoxShowCP.Location = new Point(300, 33);
            this.checkBoxShowCP.Name = "checkBoxShowCP";
            this.checkBoxShowCP.Size = new Size(44, 17);
            this.checkBoxShowCP.TabIndex = 5;
            this.checkBoxShowCP.Text = "Voir";
            this.checkBoxShowCP.UseVisualStyleBackColor = true;
            this.checkBoxShowCP.CheckedChanged += new EventHandler(this.checkBoxShowCP__CheckedChanged);
            // 
            // checkBoxMDP
            // 
            this.checkBoxMDP.AutoSize = true;
            this.checkBoxMDP.Location = new Point(300, 59);
            this.checkBoxMDP.Name = "checkBoxMDP";
            this.checkBoxMDP.Size = new Size(44, 17);
            this.checkBoxMDP.TabIndex = 6;
            this.checkBoxMDP.Text = "Voir";
            this.checkBoxMDP.UseVisualStyleBackColor = true;
            this.checkBoxMDP.CheckedChanged += new EventHandler(this.checkBoxMDP__CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmAuthCPSMailGest
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(353, 118);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAuthCPSMailGest";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Authentification";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.frmAuthCPSMailGest_FormClosing);
            this.Load += new EventHandler(this.frmAuthCPSMailGest_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.errorProvider1).EndInit();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            cancel = true;
            this.Hide();
        }

        /// <summary>
        /// The close is not cancelled, so the form still closes after being hidden.
        /// </summary>
        private void frmAuthCPSMailGest_FormClosing(object sender, FormClosingEventArgs e)
        {
            cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Etat de l'authentification
        /// </summary>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public unsafe int isCancel(bool* cancel)
        {
            *cancel = !auth;
            // The pointer receives the negation of auth, so closing or cancelling without success
            // reports cancelled; the return value is always 0.
            return 0;
        }
        /// <summary>
        /// getCode()
        /// </summary>
        /// <param name="p">Retourne le code</param>
        public void getCode(ref string p)
        {
            p = PorteurCode;
        }

        #region cps specific
        private unsafe void authCPS()
        {
            frmw.Status("Initialisation CPS");
            frmw.Progress(5);
            int errcrypt = 0;
            
                // Unmanaged ANSI copies of the certificate text and code, needed because the
                // native calls take sbyte pointers.
                sbyte* X509 =  (sbyte*)Marshal.StringToHGlobalAnsi(obj.GlobalOptions.X509).ToPointer();
            sbyte* codep= (sbyte*)Marshal.StringToHGlobalAnsi(PorteurCode).ToPointer();

            // The CPS step runs only with a non-null certificate option, a wrapper and a card
            // reported present (checkIfCPS returns 0).
            if (obj.GlobalOptions.X509 != null && apisig != null && apisig.checkIfCPS() == 0)
            {  
                // An empty certificate is read from the card once, saved into the options, and the
                // unmanaged copy is rebuilt from it.
                if (obj.GlobalOptions.X509.Length == 0)
                {
                    frmw.Status("Récupération du certificat X509");
                    frmw.Progress(25);
                    sbyte* cert = (sbyte*)Marshal.AllocHGlobal(50096).ToPointer();
                    apisig.getX509Auth(cert);
                    // The string ends at the first zero byte of the buffer.
                    obj.GlobalOptions.X509 = new string(cert);
                    obj.save();
                    Marshal.FreeHGlobal((IntPtr)cert);
                    X509 = (sbyte*)Marshal.StringToHGlobalAnsi(obj.GlobalOptions.X509).ToPointer();
                }
                
                frmw.Status("Authentification CPS");
                frmw.Progress(50);
                try
                {
                    // 0 means success; any other return is kept as the error, and an exception
                    // becomes -2.
                    errcrypt = apisig.auth(X509, codep);
                    if (errcrypt == 0) {
                        frmw.Status("Initialisation du chiffrage CPS");
                        frmw.Progress(75);
                        // init crypto CPS
                        Module1.setCpsPassword(default(ApimailCore.CryptKeyHandle), codep);
                        v = Module1.getRKey();
                        frmw.Progress(100);
                    }
                }
                catch(Exception)
                {
                    errcrypt = -2;
                }
 
            }
            // If the card check above failed, errcrypt is still 0 here, so DoneCPSAuth treats it
            // as success.
            DoneCPSAuth(errcrypt);
        }

        private void DoneCPSAuth(int errcrypt)
        {
            // Called from the worker thread, so it re-enters itself on the UI thread through
            // Invoke before touching any control.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new AuthCompletedHandler(DoneCPSAuth), new object[] { errcrypt });
                }
                catch (ThreadAbortException)
                {
                }
                catch (ThreadInterruptedException)
                {
                }
                return;
            }
            // The wait window is closed before either outcome is shown.
            frmw.Done();

            // Success ends the dialog; failure leaves it open so the user can try again.
            if (errcrypt == 0)
            {
                auth = true;
                this.Hide();
            }
            else
            {
                MessageBox.Show("Erreurs lors de l'authentification CPS ");
            }
        }
        
        private delegate void AuthCompletedHandler(int field);
        #endregion cps specific
        private void buttonAuth_Click(object sender, EventArgs e)
        {
            bool debug = true;
            p = textBoxMdpMailgest.Text;
            PorteurCode = textBoxCodePorteurCPS.Text;

            // debug is true, so the code is required only while its field is enabled; it is
            // disabled when there is no wrapper or no card.
            if (PorteurCode.Length == 0 && textBoxCodePorteurCPS.Enabled == debug)
            {
                errorProvider1.SetError(textBoxCodePorteurCPS, "Code porteur obligatoire");
                errorProvider1.SetIconAlignment(textBoxCodePorteurCPS, ErrorIconAlignment.MiddleLeft);
                return;
            }
            else
            {
                errorProvider1.SetError(textBoxCodePorteurCPS, "");
            }

            // With encryption off the field holds the placeholder text from the Load handler, so
            // this check passes.
            if (p.Length == 0)
            {
                errorProvider1.SetError(textBoxMdpMailgest, "Mot de passe obligatoire");
                errorProvider1.SetIconAlignment(textBoxMdpMailgest, ErrorIconAlignment.MiddleLeft);
                return;
            }
            else
            {
                errorProvider1.SetError(textBoxMdpMailgest, "");
            }


            //init ps
            cry = new ApicCryptUtils.MyCryptManaged();
            // Each attempt builds a fresh crypto object and disposes the previous options holder
            // before replacing it.
            cry.setPassword(p);
            if (obj != null)
                (obj as IDisposable).Dispose();
            obj = new GestionOption(cry, this.nomClassePS);
            obj.setCryptKey(p);
            // A non-zero load result is taken as a wrong password.
            int result = obj.load();

            if (result != 0)
            {
                //message
                this.TopMost = false;
                // TopMost is dropped so the message box can appear above the dialog, then
                // restored.
                MessageBox.Show(this, "Mot de passe incorrect");
                this.TopMost = true;
                textBoxMdpMailgest.Text = "";
            }
            else
            {
                //authentifiction CPS
                if (obj.GlobalOptions.X509 != null && apisig != null)
                {

                    // The CPS calls run on a separate thread so the wait window keeps updating.
                    frmw = new FrmWait();
                    frmw.Show();
                    Thread th = new Thread(authCPS);
                    th.Name = "thread auth cps";
                    th.Priority = ThreadPriority.Normal;
                    th.Start();
                }
                else
                {
                    // No CPS step applies, so the password alone completes authentication.
                    auth = true;
                    this.Hide();
                }
            }
        }

        private void frmAuthCPSMailGest_Load(object sender, EventArgs e)
        {
            //chiffrement non activé
            if (!GestionOption.isCryptedFile(this.nomClassePS))
            {
                // The disabled field shows its placeholder in clear text instead of asterisks.
                textBoxMdpMailgest.PasswordChar = '\0';
                textBoxMdpMailgest.Enabled = false;
                textBoxMdpMailgest.Text = "Chiffrement désactivé";
                textBoxMdpMailgest.Enabled = false;
            }
            if (apisig == null)
            {
                textBoxCodePorteurCPS.PasswordChar = '\0';
                checkBoxShowCP.Enabled = false;
                textBoxCodePorteurCPS.Text = "Authentification cps non disponible";
                textBoxCodePorteurCPS.Enabled = false;
                // With no CPS field in use, the tab order starts on the password field.
                textBoxMdpMailgest.TabIndex = 0;
                textBoxCodePorteurCPS.TabIndex = 10;
            }
            else
            {
                if (apisig.checkIfCPS() != 0)
                {

                    textBoxCodePorteurCPS.PasswordChar = '\0';
                    checkBoxShowCP.Enabled = false;
                    textBoxCodePorteurCPS.Text = "Carte CPS non présente";
                    textBoxCodePorteurCPS.Enabled = false;
                }
            }
        }

        public void getPassword(ref string p)
        {
            p = this.p;
        }

        private void textBoxCodePorteurCPS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves from the code field to the password field.
                textBoxMdpMailgest.Focus();
            }
        }

        private void textBoxMdpMailgest_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the password field submits, as if OK were clicked.
                this.buttonAuth_Click(null, null);
            }
        }


        public unsafe ApimailCore.CryptHandle* getRKey()
        {
            return v;
        }

        public GestionOption getGestion()
        {
            return obj;
        }

        public ApicCryptUtils.MyCryptManaged getCrypto()
        {
            return cry;
        }

        private void checkBoxShowCP__CheckedChanged(object sender, EventArgs e)
        {
            bool debug = true;
            // Checked shows the code in clear; unchecked masks it again with asterisks.
            if (checkBoxShowCP.Checked == debug)
            {
                textBoxCodePorteurCPS.PasswordChar = '\0';
            }
            else
            {
                textBoxCodePorteurCPS.PasswordChar = '*';
            }
        }

        private void checkBoxMDP__CheckedChanged(object sender, EventArgs e)
        {
            bool debug = true;
            if (checkBoxMDP.Checked == debug)
            {
                textBoxMdpMailgest.PasswordChar = '\0';
            }
            else
            {
                textBoxMdpMailgest.PasswordChar = '*';
            }

        }


    
    }
}
