/*
 * Builds the main window; InitializeComponent creates and configures its test button and the
 * IPWorks SMTP, S/MIME, MIME and FTP components.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MailStore;
using nsoftware.IPWorksSMIME;
using System.Security.Cryptography.X509Certificates;
using nsoftware.IPWorks;

namespace ApimailV3
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
    }
}
