using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using nsoftware.core;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // Spop (engine ipm80aw on ipm80du) and Simap (ipm80fv on ipm80eo) on the local dovecot (tests/servers.sh), mail sent over SMTP (ipm80hi)
    // to the account other (other tests read test's Maildir).
    public class ReceiveTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "receive" + Guid.NewGuid().ToString("N"));
        readonly string subject = "Recu " + Guid.NewGuid().ToString("N");

        public ReceiveTests()
        {
            Directory.CreateDirectory(dir);
            Sh("openssl req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 2 -subj /CN=Docteur"
                + " && openssl pkcs12 -export -in c.pem -inkey k.pem -out c.pfx -passout pass:pw -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1"
                + " && printf 'Content-Type: text/plain\\r\\n\\r\\nCompte rendu\\r\\n' > m.txt && openssl smime -sign -md sha1 -signer c.pem -inkey k.pem -in m.txt -out s.eml");
        }

        public void Dispose() { Directory.Delete(dir, true); }

        void Sh(string command)
        {
            var p = Process.Start(new ProcessStartInfo("sh", "-c \"" + command.Replace("\"", "\\\"") + "\"") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            string error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, error);
        }

        // Sends the file made by openssl (headers and body) over SMTP to other's mailbox.
        void Send(string file)
        {
            string mail = File.ReadAllText(Path.Combine(dir, file)).Replace("\r\n", "\n").Replace("\n", "\r\n");
            int end = mail.IndexOf("\r\n\r\n");
            var smtp = new ipm80hi(null, null);
            smtp.q("127.0.0.1");
            smtp.n(Servers.Port("SMTP_PORT", 2525));
            smtp.s("docteur@example.org");
            smtp.t("other@localhost");
            smtp.ac("\r\nFrom: docteur@example.org\r\nTo: other@localhost\r\nSubject: " + subject + "\r\n" + mail.Substring(0, end + 2));
            smtp.d(mail.Substring(end + 4));
            smtp.cd();
        }

        // Properties and events of the public components run without a licence; their methods are reached through the engine obj.
        [Fact]
        public void SpopListsRetrievesDecryptsVerifiesAndDeletes()
        {
            Sh("openssl smime -encrypt -des3 -in s.eml -out e.eml c.pem");
            Send("e.eml");
            var spop = new Spop { MailServer = "127.0.0.1", MailPort = Servers.Port("POP3_PORT", 2110), User = "other", Password = "other" };
            var listed = new List<SpopMessageListEventArgs>();
            spop.OnMessageList += (sender, e) => listed.Add(e);
            ipm80aw pop = spop.obj;
            pop.ak();
            try
            {
                int count = spop.MessageCount;
                pop.s();
                pop.ae();
                Assert.Equal(count, listed.Count(e => e.MessageSize > 0));
                Assert.Equal(count, listed.Count(e => e.MessageUID.Length > 0));
                int number = count;
                for (; number > 0; number--)
                {
                    spop.MessageNumber = number;
                    pop.am();
                    if (spop.MessageSubject == subject) break;
                }
                Assert.True(number > 0);
                Assert.Contains(listed, e => e.MessageNumber == number && e.MessageUID == spop.MessageUID);
                pop.y();
                Assert.True(spop.MessageEncrypted);
                Assert.False(spop.MessageSigned);
                spop.Certificate = new Certificate(CertStoreTypes.cstPFXFile, Path.Combine(dir, "c.pfx"), "pw", "*");
                pop.h();
                Assert.Contains("CN=Docteur", spop.SignerCert.Subject);
                Assert.Equal("Compte rendu\r\n", spop.MessageText);
                Assert.Contains("text/plain", spop.MessageHeadersString);
                pop.ar();
                Assert.Equal(count - 1, spop.MessageCount);
            }
            finally { pop.p(); }
        }

        [Fact]
        public void SimapListsSelectsFetchesSearchesCopiesAndDeletes()
        {
            Send("s.eml");
            var simap = new Simap { MailServer = "127.0.0.1", MailPort = Servers.Port("IMAP_PORT", 2143), User = "other", Password = "other" };
            ipm80fv imap = simap.obj;
            imap.b3();
            try
            {
                simap.Mailbox = "*";
                imap.l();
                Assert.Subset(new HashSet<string>(simap.MailboxList.Select(m => m.Name)), new HashSet<string> { "INBOX", "Drafts", "Sent", "Trash" });
                simap.Mailbox = "INBOX";
                imap.bq();
                Assert.True(simap.MessageCount > 0);
                imap.m("SUBJECT \"" + subject + "\"");
                Assert.Equal(subject, simap.MessageInfo.Single().Subject);
                simap.MessageSet = simap.MessageInfo[0].MessageId;
                imap.an();
                Assert.Equal("multipart/signed", simap.MessageContentType);
                Assert.Equal(new[] { "1 text/plain", "2 application/x-pkcs7-signature" }, simap.MessageParts.Select(p => p.Id + " " + p.ContentType).ToArray());
                imap.o("1");
                Assert.Equal("Compte rendu", simap.MessageText.TrimEnd());
                imap.m();
                Assert.Contains("multipart/signed", simap.MessageHeadersString);
                imap.bb();
                imap.e();
                Assert.Contains("CN=Docteur", simap.SignerCert.Subject);
                simap.Mailbox = "Trash";
                imap.a0();
                imap.at();
                imap.ao();
                simap.Mailbox = "INBOX";
                imap.m("SUBJECT \"" + subject + "\"");
                Assert.Empty(simap.MessageInfo);
                simap.Mailbox = "Trash";
                imap.bq();
                imap.m("SUBJECT \"" + subject + "\"");
                simap.MessageSet = simap.MessageInfo.Single().MessageId;
                imap.at();
                imap.ao();
            }
            finally { imap.p(); }
            imap.ar("SSLStartMode=2");
            imap.ar("SSLAcceptServerCert=*");
            imap.b3();
            imap.p();
            simap.Password = "wrong";
            ipm80o denied = Assert.Throws<ipm80o>(() => imap.b3());
            Assert.Equal(311, denied.a());
            Assert.Contains("AUTHENTICATIONFAILED", denied.Message);
        }

        [Fact]
        public void PublicComponentsNeedALicence()
        {
            Assert.Throws<LicenseException>(() => new Spop().Connect());
            Assert.Throws<LicenseException>(() => new Simap().Connect());
            Assert.Throws<LicenseException>(() => new Simap("not-a-key"));
        }
    }
}
