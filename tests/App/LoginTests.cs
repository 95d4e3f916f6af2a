using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApimailV3;
using Options;
using Xunit;

namespace Security.Tests.App
{
    // Log-in and options of Apimail; the forms run under xvfb-run.
    [Collection("Formulaires")]
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// Each test has its own folder, so an options file saved by one test is never loaded by
        /// another.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "apimail" + Guid.NewGuid().ToString("N"));
        readonly string file;

        public LoginTests()
        {
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "options.xml");
        }

        public void Dispose()
        {
            // APIMAIL_CPS is process-wide; clearing it keeps the card test's file path out of the
            // other tests.
            Environment.SetEnvironmentVariable("APIMAIL_CPS", null);
            Directory.Delete(folder, true);
        }

        static ApicCryptUtils.MyCryptManaged Crypto(string password)
        {
            var crypto = new ApicCryptUtils.MyCryptManaged();
            crypto.setPassword(password);
            return crypto;
        }

        // Runs the steps one after the other on a timer of the UI thread (inside the modal dialogs), each until it returns true.
        static Timer Steps(params Func<bool>[] steps)
        {
            int i = 0;
            var timer = new Timer { Interval = 150 };
            // A step that returns false, for instance because its form is not open yet, is retried
            // 150 ms later. The timer only stops after the last step; until then it ticks until
            // disposed.
            timer.Tick += (s, e) => { if (i < steps.Length && steps[i]()) i++; if (i == steps.Length) timer.Stop(); };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Only visible forms count, so a hidden instance of the same type is skipped.
        /// </summary>
        static Form Open(string typeName) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == typeName);

        /// <summary>
        /// Find searches child controls too. Indexing [0] throws if no control has that name.
        /// </summary>
        static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static bool Type(string field, string text)
        {
            Form auth = Open("frmAuthCPSMailGest");
            if (auth == null) return false;
            Get<TextBox>(auth, field).Text = text;
            return true;
        }

        static bool Click(string form, string button)
        {
            Form f = Open(form);
            if (f == null) return false;
            Button b = Get<Button>(f, button);
            f.BeginInvoke(new MethodInvoker(b.PerformClick)); // the tick ends first: a timer does not tick inside its own handler
            return true;
        }

        static bool CloseMessageBox()
        {
            Form box = Open("MessageBoxForm");
            if (box == null) return false;
            box.Close();
            return true;
        }

        [Fact]
        public void OptionsAreSavedEncryptedAndAWrongPasswordIsRefused()
        {
            // With no options file yet, load gives 0 and save writes plain text. Only after
            // setNewCryptKey is the saved file encrypted.
            var options = new GestionOption(Crypto("secret"), file);
            Assert.Equal(0, options.load());
            Assert.False(GestionOption.isCryptedFile(file));
            options.addEmailAccount(new ApiV3EmailParam { MailFrom = "dr.martin@example.org", SmtpPort = 587 });
            options.getExportOptions("pj").ExportPath = "/tmp/pj";
            options.setNewCryptKey("secret");
            Assert.Equal(0, options.save());
            Assert.True(GestionOption.isCryptedFile(file));
            Assert.DoesNotContain("dr.martin", File.ReadAllText(file));

            // The encrypted file must refuse both no crypto object and a wrong password.
            Assert.NotEqual(0, new GestionOption(null, file).load());
            Assert.NotEqual(0, new GestionOption(Crypto("mauvais"), file).load());
            var back = new GestionOption(Crypto("secret"), file);
            Assert.Equal(0, back.load());
            Assert.Equal("dr.martin@example.org", back.getEmailAccount(0).MailFrom);
            Assert.Equal(587, back.getEmailAccount(0).SmtpPort);
            Assert.Equal("/tmp/pj", back.getExportOptions("pj").ExportPath);

            // An empty key turns encryption off: the next save is plain and loads without crypto.
            back.setNewCryptKey("");
            back.save();
            Assert.False(GestionOption.isCryptedFile(file));
            Assert.Equal(0, new GestionOption(null, file).load());
        }

        [Fact]
        public unsafe void LogInRefusesAWrongPasswordThenAcceptsTheRightOne()
        {
            var options = new GestionOption(null, file);
            options.load();
            // The value 15 is saved encrypted and read back through the form, proving the form
            // decrypted the file with the typed password.
            options.GlobalOptions.AutoCheckDelay = 15;
            options.setNewCryptKey("secret");
            options.save();
            string left = null;
            // Order: wrong password, click, close the refusal box, record the field (expected
            // emptied), right password, click.
            var timer = Steps(() => Type("textBoxMdpMailgest", "mauvais"), () => Click("frmAuthCPSMailGest", "buttonAuth"), CloseMessageBox,
                () => { left = Get<TextBox>(Open("frmAuthCPSMailGest"), "textBoxMdpMailgest").Text; return true; },
                () => Type("textBoxMdpMailgest", "secret"), () => Click("frmAuthCPSMailGest", "buttonAuth"));
            // The steps run inside this constructor's modal dialog. It returns once the right
            // password is accepted.
            var auth = new frmAuthCPSMailGest(null, file);
            timer.Dispose();
            Assert.Equal("", left);
            bool cancel;
            auth.isCancel(&cancel);
            Assert.False(cancel);
            Assert.Equal(15, auth.getGestion().GlobalOptions.AutoCheckDelay);
            string password = null;
            auth.getPassword(ref password);
            Assert.Equal("secret", password);
        }

        [Fact]
        public unsafe void CardPathRefusesAWrongPinThenStoresTheCertificate()
        {
            string card = Path.Combine(folder, "carte.txt");
            // PIN 1234 is accepted and 0000 refused. The base64 body between the markers is what
            // X509 must hold afterwards.
            File.WriteAllText(card, "PIN=1234\n-----BEGIN CERTIFICATE-----\nTUlJQ2VydGlmaWNhdENQUw==\n-----END CERTIFICATE-----\n");
            Environment.SetEnvironmentVariable("APIMAIL_CPS", card);
            var apisig = new ApiSignaturePC.ApiSignaturePCWrapper();
            var timer = Steps(() => Type("textBoxCodePorteurCPS", "0000"), () => Click("frmAuthCPSMailGest", "buttonAuth"), CloseMessageBox,
                () => Type("textBoxCodePorteurCPS", "1234"), () => Click("frmAuthCPSMailGest", "buttonAuth"));
            var auth = new frmAuthCPSMailGest(apisig, file);
            timer.Dispose();
            bool cancel;
            auth.isCancel(&cancel);
            Assert.False(cancel);
            Assert.True(auth.getRKey() != null);
            Assert.Equal("TUlJQ2VydGlmaWNhdENQUw==", auth.getGestion().GlobalOptions.X509);
            // The certificate must also reach the options file, readable without crypto.
            var saved = new GestionOption(null, file);
            Assert.Equal(0, saved.load());
            Assert.Equal("TUlJQ2VydGlmaWNhdENQUw==", saved.GlobalOptions.X509);

            File.Delete(card);
            // No steps run here, so the constructor must return without input once the card file
            // is gone.
            auth = new frmAuthCPSMailGest(apisig, file);
            Assert.NotNull(auth.getGestion());
        }
    }
}
