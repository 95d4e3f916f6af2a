using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApimailV3;
using MailStore;
using Options;
using Xunit;

namespace Security.Tests.App
{
    // Options: OptionWindow as the main window opens it, with the companion stand-in on "ApiPipe"
    // and the web stand-in answering the autoconfiguration.
    [Collection("Formulaires")]
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temp folder, so parallel or leftover runs never share
        /// key, autoconfig or option files; Dispose deletes it recursively.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "options" + Guid.NewGuid().ToString("N"));

        public OptionsTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "clefs"));
            Directory.CreateDirectory(Path.Combine(folder, "autoconfig"));
        }

        public void Dispose()
        {
            // The environment variable and the static ConfigServeurs.Valeurs entry are
            // process-wide, so they are reset here or they would leak into the other tests of the
            // collection.
            Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", null);
            ConfigServeurs.Valeurs.Remove("UrlAutoconfig");
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Find searches nested containers too; a control renamed in the form makes the [0] throw
        /// here rather than fail later.
        /// </summary>
        static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>
        /// The same password builds the writer and the reader, so the encrypted options file
        /// written by the window can be loaded back at the end.
        /// </summary>
        static GestionOption Options(string file)
        {
            var crypto = new ApicCryptUtils.MyCryptManaged();
            crypto.setPassword("secret");
            return new GestionOption(crypto, file);
        }

        [Fact]
        public void OptionWindowListsTheCompanionKeysAutoconfiguresTheAccountAndSavesEncrypted()
        {
            // Key files are named user + ".1" + the two-digit current year, e.g. a yy of 31 gives
            // dr.martin.131.
            foreach (string key in new[] { "dr.martin", "dr.durand" })
                File.WriteAllText(Path.Combine(folder, "clefs", key + ".1" + DateTime.Now.ToString("yy")), new string('k', 300));
            string file = Path.Combine(folder, "options.xml");
            GestionOption options = Options(file);
            options.load();
            options.OptionAPICRYPT2.UseApicrypt2 = true;
            options.OptionAPICRYPT2.KeyPath = folder;
            options.OptionAPICRYPT2.Username = "dr.martin";
            options.OptionAPICRYPT2.Password = "secret";
            // Without a crypt key the save would be plain and the isCryptedFile check at the end
            // would fail.
            options.setNewCryptKey("secret");
            options.save();
            Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", folder);
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var web = WebStandIn.Start(port, folder, folder);
            ConfigServeurs.Valeurs["UrlAutoconfig"] = "http://127.0.0.1:" + port;
            var companion = new ApiCompanion.Companion(folder, null).Start();
            var book = new AddressBookWrapper();
            book.setWorkFolder(folder);
            var window = new OptionWindow(book, options, null);
            int messages = 0;
            var closer = new Timer { Interval = 100 }; // the "auto configuration impossible" message is modal
            // The timer fires on the UI thread even inside the modal loop, closes every message
            // box and counts them, so the test can require exactly one.
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => { messages++; f.Close(); });
            try
            {
                window.Show();
                ComboBox keys = Get<ComboBox>(window, "comboBox_listeClefApicrypt2");
                // The companion fills the key list asynchronously; messages are pumped for at most
                // 20 s, and an empty list then fails the next assertion.
                for (DateTime end = DateTime.Now.AddSeconds(20); keys.Items.Count == 0 && DateTime.Now < end; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
                // Expected sorted by name, not in the order the key files were written.
                Assert.Equal(new[] { "dr.durand", "dr.martin" }, keys.Items.Cast<string>());

                TreeView tree = Get<TreeView>(window, "treeViewOption"); // the user opens the APICRYPT (v1) panel of the account
                // OnNodeMouseClick is protected, so it is invoked by reflection; selecting the
                // node alone would not raise NodeMouseClick.
                typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.Nodes.Find("apicrypt1", true)[0], MouseButtons.Left, 1, 0, 0) });
                Button preconfig = Get<Button>(window, "buttonPreconfig");
                // The closer runs only around the failing click; the second click must show no
                // message box, or the test would block on it.
                closer.Start();
                preconfig.PerformClick(); // dr.durand, the default key, unknown to the stand-in: ERR
                closer.Stop();
                // One error message, and the account fields stay empty after a failed
                // autoconfiguration.
                Assert.Equal(1, messages);
                Assert.Equal("", Get<TextBox>(window, "textBoxComptePop").Text);
                File.WriteAllText(Path.Combine(folder, "autoconfig", "dr.durand.xml"), "<root><popaccount>durand</popaccount><smtp>127.0.0.1</smtp><pop3>127.0.0.1:2110</pop3><auth>ON</auth><crypt>OFF</crypt><email>dr.durand@example.org,autre@example.org</email></root>");
                preconfig.PerformClick();
                Assert.Equal(new[] { "dr.durand@example.org", "durand", "127.0.0.1:2110", "127.0.0.1" },
                    new[] { "textBoxAdrEmail", "textBoxComptePop", "textBoxServerPop", "textBoxServerSmtp" }.Select(n => Get<TextBox>(window, n).Text));
                Get<CheckBox>(window, "checkBoxSendSuivi").Checked = true;
                Get<Button>(window, "buttonValider").PerformClick();
                Assert.False(window.Visible);
            }
            finally
            {
                closer.Dispose();
                window.Dispose();
                ((IDisposable)book).Dispose();
                companion.Stop();
                web.Stop();
            }
            // Checked after the window is gone, since the file is written when Valider is clicked.
            Assert.True(GestionOption.isCryptedFile(file));
            GestionOption back = Options(file);
            // load returns 0 when the encrypted file reads back with the same password.
            Assert.Equal(0, back.load());
            Assert.True(back.GlobalOptions.SendEmailSuivi);
            Assert.Equal("dr.durand@example.org", back.getEmailAccount(0).MailFrom);
            // The XML gives no SMTP port, yet the saved account must carry 587.
            Assert.Equal(587, back.getEmailAccount(0).SmtpPort);
            // Configuring the v1 account must leave the APICRYPT 2 user unchanged.
            Assert.Equal("dr.martin", back.OptionAPICRYPT2.Username);
        }

        [Fact]
        public unsafe void MainWindowListsTheMailboxOfTheWorkingFolderOpenedWithThePassword()
        {
            // No crypto here, so the options file is stored in clear.
            var options = new GestionOption(null, Path.Combine(folder, "options.xml"));
            options.load();
            options.GlobalOptions.CryptMBox = true;
            using (var box = new MailGestWrapper())
            {
                box.setWorkFolder(folder);
                box.setNomBal("Reception");
                // This password must equal the one given to FrmApimailV3 below, or the encrypted
                // mailbox would not open and the list would stay empty.
                box.setCryptKey("secret");
                box.loadTocFile();
                var mail = new EmailWrapper(true);
                string eml = "From: labo@medical69.example\r\nSubject: Bilan sanguin\r\nDate: Tue, 10 Dec 2024 10:00:00 +0100\r\n\r\nGlycémie normale\r\n";
                mail.initFromEml(eml, eml.Length);
                mail.setIDUnique("1");
                box.putEmail(mail);
                Assert.Equal(0, box.save());
            }
            var window = new FrmApimailV3(options, null, null, "secret", null, folder, folder);
            window.Show();
            ListView list = (ListView)window.Controls.Find("listViewMails", true)[0];
            Assert.Single(list.Items);
            // Column 0 shows the sender, column 1 the subject.
            Assert.Equal(new[] { "labo@medical69.example", "Bilan sanguin" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text });
            window.Close();
        }
    }
}
