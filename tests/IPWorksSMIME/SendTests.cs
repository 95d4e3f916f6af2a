using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using nsoftware.core;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // The sending components behind the licence check, through their engines, on the local SMTP server (tests/servers.sh):
    // Ssmtp (ipm80ii) plain, signed, encrypted; Shtmlmailer (ipm80gs) HTML with an inline image; Sfilemailer (ipm80c5) attachments.
    public class SendTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "send" + Guid.NewGuid().ToString("N"));
        static readonly string Maildir = Path.Combine(Environment.GetEnvironmentVariable("SERVERS_STATE") ?? "/var/tmp/security-servers", "mail", "test");
        readonly string subject = "envoi " + Guid.NewGuid().ToString("N");

        class Events : ipm80fp, ipm80ip, ipm80dc
        {
            public string Trail = "";
            public void a(string connectionEvent, int statusCode, string description) { }
            public void b(int direction) { }
            void ipm80dr.b(int errorCode, string description) { }
            public void a(string address) { }
            public void a(int direction, string message) { Trail += message + "\n"; }
            public void a(int direction) { }
            public void a(int direction, long bytesTransferred, int percentDone) { }
            public void b(int direction, string message) { Trail += message + "\n"; }
        }

        public SendTests()
        {
            Directory.CreateDirectory(dir);
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=Docteur");
            OpenSsl("pkcs12 -export -in cert.pem -inkey key.pem -out id.pfx -passout pass:pw -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
        }

        public void Dispose() { Directory.Delete(dir, true); }

        string F(string name) => Path.Combine(dir, name);

        string OpenSsl(string args)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd(), error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, error);
            return output;
        }

        // Server, sender, recipient and subject, as every component's caller sets them.
        T Mail<T>(T m, int port = 0) where T : ipm80hi
        {
            m.q("127.0.0.1");
            m.n(port > 0 ? port : Servers.Port("SMTP_PORT", 2525));
            m.s("Docteur <docteur@example.org>");
            m.t("test@localhost");
            m.ah(subject);
            return m;
        }

        // The mails received with this test's subject (in new/, or in cur/ once a POP3 or IMAP session has seen them).
        string[] Mails()
        {
            for (int tries = 0; ; tries++)
                try { return new[] { "new", "cur" }.SelectMany(d => Directory.GetFiles(Path.Combine(Maildir, d))).Select(File.ReadAllText).Where(m => m.Contains(subject)).ToArray(); }
                catch (FileNotFoundException) when (tries < 5) { }
        }

        // The mail received with this test's subject, saved to the given file.
        string Received(string name)
        {
            string mail = Mails().Single();
            File.WriteAllText(F(name), mail);
            return mail;
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        [InlineData(2)]
        public void SsmtpSendsPlainSignedAndEncryptedMail(int protection)
        {
            var smtp = Mail(new ipm80ii(new Events(), null));
            smtp.d("Compte rendu\r\n.ligne");
            if (protection == 3) { smtp.a(new ipm80d2(2, F("id.pfx"), "pw", "*")); smtp.b(); }
            if (protection == 2) { smtp.a(File.ReadAllBytes(F("cert.pem"))); smtp.f(); }
            smtp.cd();
            string mail = Received("mail.eml");
            if (protection == 0) Assert.EndsWith("\n\nCompte rendu\n.ligne\n", mail);
            if (protection == 3) Assert.EndsWith("\n\nCompte rendu\n.ligne", OpenSsl("cms -verify -noverify -in mail.eml").Replace("\r\n", "\n"));
            if (protection == 2) Assert.EndsWith("\n\nCompte rendu\n.ligne", OpenSsl("smime -decrypt -in mail.eml -inkey key.pem").Replace("\r\n", "\n"));
            Assert.Contains("Subject: " + subject, mail);
        }

        [Fact]
        public void SsmtpSendsNoOldTextAfterReset()
        {
            var smtp = Mail(new ipm80ii(new Events(), null));
            smtp.d("Compte rendu");
            smtp.cd();
            smtp.cf();
            Mail(smtp).cd();
            Assert.Single(Mails(), m => !m.Contains("Compte rendu"));
        }

        [Fact]
        public void ShtmlmailerSendsHtmlWithInlineImageOverStartTls()
        {
            byte[] image = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(F("logo.v2.gif"), image);
            var events = new Events();
            var html = Mail(new ipm80gs(events, null), Servers.Port("SMTP_TLS_PORT", 2587));
            html.b(true); // ParseHTML, as Shtmlmailer sets it
            html.ar("SSLStartMode=2");
            html.ar("SSLAcceptServerCert=*");
            html.e(dir);
            html.g("<html><body><p>Bonjour&nbsp;docteur &amp; <b>merci</b></p><img src=\"logo.v2.gif\"></body></html>");
            html.cd();
            Assert.Contains("STARTTLS", events.Trail);
            string mail = Received("html.eml");
            Assert.Contains("Content-Type: multipart/related", mail);
            string id = Regex.Match(mail, @"Content-ID: <([^>]+)>").Groups[1].Value;
            Assert.Contains("<IMG src=\"cid:" + id + "\">", mail.Replace("=\n", "").Replace("=3D", "="));
            Assert.Contains("Bonjour docteur & merci", mail);
            Assert.Contains("Bonjour&nbsp;docteur", mail);
            Assert.Contains("Content-Type: image/gif", mail);
            string part = mail.Substring(mail.IndexOf("Content-ID: <" + id));
            part = part.Substring(part.IndexOf("\n\n") + 2);
            Assert.Equal(image, Convert.FromBase64String(part.Substring(0, part.IndexOf("--")).Trim()));
        }

        [Fact]
        public void SfilemailerSendsTwoAttachments()
        {
            File.WriteAllText(F("cr.txt"), "Compte rendu");
            File.WriteAllBytes(F("scan.pdf"), new byte[] { 0, 1, 2, 255, 13, 10 });
            var files = Mail(new ipm80c5(new Events(), null));
            files.d("Voir les pieces jointes");
            files.c(F("cr.txt"));
            files.c(F("scan.pdf"));
            files.cd();
            string mail = Received("files.eml");
            Assert.Contains("Content-Type: multipart/mixed", mail);
            foreach (string name in new[] { "cr.txt", "scan.pdf" })
            {
                string part = mail.Substring(mail.IndexOf("filename=\"" + name + "\""));
                part = part.Substring(part.IndexOf("\n\n") + 2);
                Assert.Equal(File.ReadAllBytes(F(name)), Convert.FromBase64String(part.Substring(0, part.IndexOf("--")).Trim()));
            }
            Assert.Contains("Voir les pieces jointes", mail);
        }

        [Fact]
        public void RefusedRecipientAndUnreachableServerGiveErrorsAndTheComponentSendsAgain()
        {
            var html = Mail(new ipm80gs(new Events(), null));
            html.g("<p>Bonjour</p>");
            html.t("user@");
            ipm80o refused = Assert.Throws<ipm80o>(() => html.cd());
            Assert.Equal(161, refused.a());
            Assert.Contains("553", refused.Message);
            html.t("test@localhost");
            html.cd();
            Assert.Single(Mails());
            var files = Mail(new ipm80c5(new Events(), null), 1);
            files.c(F("id.pfx"));
            ipm80o unreachable = Assert.Throws<ipm80o>(() => files.cd());
            Assert.Equal(10061, unreachable.a());
            files.n(Servers.Port("SMTP_PORT", 2525));
            files.cd();
            Assert.Equal(2, Mails().Length);
        }

        [Fact]
        public void PublicComponentsNeedALicence()
        {
            Assert.Throws<LicenseException>(() => new Ssmtp().Send());
            Assert.Throws<LicenseException>(() => new Shtmlmailer().Send());
            Assert.Throws<LicenseException>(() => new Sfilemailer().Send());
        }
    }
}
