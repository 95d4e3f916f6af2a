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
    // Directory import through FrmImportAnnuaireOnline: LDAP against the slapd of tests/servers.sh,
    // web against the web stand-in.
    [Collection("Formulaires")]
    public class DirectoryTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder, and
        /// Dispose deletes it with everything the forms wrote there.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "annuaire" + Guid.NewGuid().ToString("N"));

        public DirectoryTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // Fills the form, clicks Importer and closes the message of the import thread; returns that message.
        static string Import(GestionOption options, string folder, string dep, string spe)
        {
            string message = null;
            var form = new FrmImportAnnuaireOnline(null, options, folder);
            form.Show();
            form.Controls.Find("comboBoxDepartement", true)[0].Text = dep;
            form.Controls.Find("comboBoxSpe", true)[0].Text = spe;
            ((Button)form.Controls.Find("buttonImporter", true)[0]).PerformClick();
            // Polling stops when the import has closed the form or after 30 seconds. The assertion
            // then fails with the text of every message box seen so far.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!form.IsDisposed && DateTime.Now < end)
            {
                Application.DoEvents();
                // Message boxes are found by type name among Application.OpenForms. Tests in the
                // "Formulaires" collection do not run in parallel, so any box found belongs to
                // this import.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                // Tag marks a box already read. Its close is only queued, so it can still be open
                // on the next pass and must not be counted twice.
                if (box != null && !box.Disposing && box.Tag == null)
                {
                    box.Tag = box;
                    // The text is read from a private field by reflection. If that field is
                    // absent, GetField gives null and this line throws.
                    message += box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + "\n";
                    // BeginInvoke runs Close on the thread that owns the box, which may be the
                    // import thread rather than this one.
                    box.BeginInvoke(new MethodInvoker(box.Close));
                }
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(form.IsDisposed, message);
            return message;
        }

        /// <summary>
        /// getNumberOfContact writes through an int pointer, hence unsafe. The book is disposed
        /// before returning so the next import can open the same folder.
        /// </summary>
        static unsafe int Contacts(string folder)
        {
            var book = new AddressBookWrapper();
            book.setWorkFolder(folder);
            int count = 0;
            book.getNumberOfContact(&count);
            ((IDisposable)book).Dispose();
            return count;
        }

        [Fact]
        public void WebImportAddsTheMatchingDoctorsOnce()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllText(Path.Combine(folder, "specialites.txt"), "CARDIOLOGIE\nRADIOLOGIE\n");
            // Four entries: 75 MARTIN cardiology, 69 BERNARD and 69 PETIT cardiology, 69 MOREAU
            // radiology. Department 69 with CARDIOLOGIE matches exactly two, and 75 with
            // RADIOLOGIE matches none.
            File.WriteAllText(Path.Combine(folder, "annuaire.xml"), "<annuaire>" + string.Concat(new[] { "75;MARTIN;CARDIOLOGIE", "69;BERNARD;CARDIOLOGIE", "69;PETIT;CARDIOLOGIE", "69;MOREAU;RADIOLOGIE" }.Select(e => e.Split(';')).Select(e =>
                "<utilisateur><dep>" + e[0] + "</dep><nom>" + e[1] + "</nom><prenom>Luc</prenom><etablissement>Cabinet</etablissement><cp>" + e[0] + "001</cp><ville>Ville</ville><email>" + e[1] + "@medical" + e[0] + ".example</email><specialite>" + e[2] + "</specialite><telephone>0102030405</telephone></utilisateur>")) + "</annuaire>");
            var web = WebStandIn.Start(port, folder, folder);
            // Both URLs are removed in finally, so later tests do not call the stopped listener.
            ConfigServeurs.Valeurs["UrlAnnuaire"] = ConfigServeurs.Valeurs["UrlSpecialites"] = "http://127.0.0.1:" + port;
            try
            {
                var options = new GestionOption(null, Path.Combine(folder, "options.xml"));
                options.load();
                options.ImportAnnuOptions.UseLdap = false;
                var form = new FrmImportAnnuaireOnline(null, options, folder);
                form.Show();
                // The speciality list is loaded when the form is shown, in the order of
                // specialites.txt.
                Assert.Equal(new[] { "CARDIOLOGIE", "RADIOLOGIE" }, ((ComboBox)form.Controls.Find("comboBoxSpe", true)[0]).Items.Cast<string>());
                form.Close();
                string message = Import(options, folder, "69", "CARDIOLOGIE");
                Assert.True(Contacts(folder) == 2, message);
                // A second identical import finds the same two doctors but adds neither, so the
                // count stays 2.
                Assert.Contains("0 contact(s) importé(s) sur 2", Import(options, folder, "69", "CARDIOLOGIE"));
                Assert.Equal(2, Contacts(folder));
                Assert.Contains("Aucun résultat", Import(options, folder, "75", "RADIOLOGIE"));
                Assert.Equal(2, Contacts(folder));
            }
            finally
            {
                ConfigServeurs.Valeurs.Remove("UrlAnnuaire");
                ConfigServeurs.Valeurs.Remove("UrlSpecialites");
                web.Stop();
            }
        }

        [Fact]
        public void LdapImportAddsTheMatchingDoctorsOnce()
        {
            var options = new GestionOption(null, Path.Combine(folder, "options.xml"));
            options.load();
            options.ImportAnnuOptions.UseLdap = true;
            // LDAP_PORT overrides the default 3389 of the test server.
            options.ImportAnnuOptions.LdapAnnu = "LDAP://127.0.0.1:" + (Environment.GetEnvironmentVariable("LDAP_PORT") ?? "3389");
            options.ImportAnnuOptions.BaseDNNoProxy = "dc=apicrypt,dc=org";
            // The LDAP data must hold exactly two entries for 75 and Cardiologie, and none for 69
            // and Pediatrie.
            string message = Import(options, folder, "75", "Cardiologie");
            Assert.True(Contacts(folder) == 2, message);
            Import(options, folder, "75", "Cardiologie");
            Assert.Equal(2, Contacts(folder));
            Assert.Contains("Aucun résultat", Import(options, folder, "69", "Pediatrie"));
            Assert.Equal(2, Contacts(folder));
        }
    }
}
