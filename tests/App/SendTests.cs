using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using ApimailCore;
using MailStore;
using Xunit;

namespace Security.Tests.App
{
    // Send: SmtpSender builds the mail and sends it to the local SMTP server of tests/servers.sh.
    public class SendTests
    {
        /// <summary>
        /// A base64 part; with a name it becomes an attachment, without one a body part.
        /// </summary>
        static MailPartWrapper Part(string type, string name, string text)
        {
            var part = new MailPartWrapper();
            part.init();
            part.setContentType(type);
            part.setContentEncoding("base64");
            byte[] content = Encoding.UTF8.GetBytes(text);
            part.setDecodedContent(content, content.Length);
            if (name != null)
            {
                part.setFileName(name);
                part.setContentDisposition("attachment");
            }
            return part;
        }

        static SmtpSender Sender(EmailWrapper email)
        {
            var sender = new SmtpSender();
            sender.setSmtpSrv("127.0.0.1");
            sender.setSmtpPort(int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"));
            sender.setEmail(email);
            return sender;
        }

        // openssl in a folder; its standard output.
        internal static string Openssl(string folder, string args)
        {
            // Both streams are redirected so a failure reports openssl's error text with the
            // arguments.
            var info = new ProcessStartInfo("openssl", args) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd(), error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit code fails the calling test.
                Assert.True(process.ExitCode == 0, args + "\n" + error);
                return output;
            }
        }

        // A self-signed certificate of an address and its private key (encrypted when a password is given), made by openssl.
        internal static void Certificate(string folder, string name, string address, string password)
        {
            // Writes <name>.key and <name>.pem, e.g. "test" gives test.key and test.pem; -nodes
            // leaves the key unencrypted.
            Openssl(folder, string.Format("req -x509 -newkey rsa:2048 -days 2 -subj /CN={0}/emailAddress={1} -keyout {0}.key -out {0}.pem {2}", name, address, password == null ? "-nodes" : "-passout pass:" + password));
        }

        // The text of the mail delivered to test@ with this subject (read in new/ or cur/, where POP sessions move it).
        internal static string Delivered(string subject)
        {
            string maildir = Path.Combine(Environment.GetEnvironmentVariable("SERVERS_STATE") ?? "/var/tmp/security-servers", "mail", "test");
            string delivered = null;
            // Polls up to 50 times 100 ms, 5 s in all; IOException is ignored because a POP
            // session may move the file from new to cur meanwhile.
            for (int i = 0; i < 50 && delivered == null; i++, Thread.Sleep(100))
                foreach (string file in Directory.GetFiles(Path.Combine(maildir, "new")).Concat(Directory.GetFiles(Path.Combine(maildir, "cur"))))
                    try { delivered = delivered ?? (File.ReadAllText(file).Contains(subject) ? File.ReadAllText(file) : null); } catch (IOException) { }
            Assert.NotNull(delivered);
            return delivered;
        }

        [Fact]
        public void SmtpSenderSendsASignedAndEncryptedMailThatOpensWithOpensslAndTheRecipientsKey()
        {
            string folder = Path.Combine(Path.GetTempPath(), "smime" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Certificate(folder, "martin", "dr.martin@example.org", "secret");
                Certificate(folder, "test", "test@localhost", null);
                Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", folder);
                var utils = new EmailCryptUtilsWindowsWrapper();
                utils.setApicryptFolder("");
                // The password is set before setPkcs11, since martin.key is encrypted with it.
                utils.setPrivateKeyPasswd("secret");
                Assert.Equal(0, utils.setPkcs11(File.ReadAllText(Path.Combine(folder, "martin.pem")), File.ReadAllText(Path.Combine(folder, "martin.key"))));
                bool valid = false;
                utils.isCertificatValid(ref valid);
                Assert.True(valid);
                string subject = "Compte rendu S/MIME " + Guid.NewGuid().ToString("N");
                var email = new EmailWrapper(true);
                email.setEmailFrom("dr.martin@example.org");
                email.setEmailTo("Test <test@localhost>");
                email.setSubject(subject);
                email.addMailPart(Part("text/plain", null, "Résultats confidentiels"));
                // "PDF-1" plus 70000 ASCII characters makes 70005 bytes, the length checked after
                // decryption.
                email.addMailPart(Part("application/pdf", "cr.pdf", "PDF-1" + new string('x', 70000)));
                utils.setEmail(email);
                SmtpSender sender = Sender(email);
                sender.SmimeSign = sender.SmimeCrypt = true;
                Assert.Equal(0, sender.send());
                string eml = Delivered(subject);
                // The body text must not be readable in the delivered mail.
                Assert.DoesNotContain("confidentiels", eml);
                File.WriteAllText(Path.Combine(folder, "recu.eml"), eml);
                // The recipient's key decrypts; the self-signed signer serves as its own CA for
                // the verification.
                Openssl(folder, "smime -decrypt -in recu.eml -recip test.pem -inkey test.key -out signed.eml");
                string plain = Openssl(folder, "smime -verify -in signed.eml -CAfile martin.pem");
                Assert.Contains("cr.pdf", plain);
                // The text part is base64 inside the signed content, so its encoded form is
                // searched.
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Résultats confidentiels")), plain);

                var reader = new EmailCryptUtilsWindowsWrapper();
                reader.setPkcs11(File.ReadAllText(Path.Combine(folder, "test.pem")), File.ReadAllText(Path.Combine(folder, "test.key")));
                var received = new EmailWrapper(true);
                reader.setEmail(received);
                Assert.Equal(0, received.initFromEml(eml, eml.Length));
                MailPartWrapper part = null;
                string text = null;
                short state = 0;
                received.getMailPart(0, ref part);
                part.getText(ref text);
                unsafe { received.getEtatSignatureDraravo(&state); }
                Assert.Equal("Résultats confidentiels", text);
                byte[] pdf = null;
                received.getMailPart(1, ref part);
                part.getDecodedContent(ref pdf);
                Assert.Equal(70005, pdf.Length);
                // 2 while the self-signed signer is not trusted.
                Assert.Equal(2, state);
                var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                var signer = new X509Certificate2(Path.Combine(folder, "martin.pem"));
                root.Open(OpenFlags.ReadWrite);
                root.Add(signer);
                // Adds the signer to the current user's root store; the finally removes it again
                // so the store is left as it was.
                try
                {
                    // A fresh EmailWrapper, so the signature state is computed again with the
                    // signer now trusted.
                    received = new EmailWrapper(true);
                    reader.setEmail(received);
                    Assert.Equal(0, received.initFromEml(eml, eml.Length));
                    unsafe { received.getEtatSignatureDraravo(&state); }
                    Assert.Equal(1, state);
                }
                finally
                {
                    root.Remove(signer);
                    root.Close();
                }

                var unknown = new EmailWrapper(true);
                unknown.setEmailFrom("dr.martin@example.org");
                unknown.setEmailTo("inconnu@example.org");
                unknown.addMailPart(Part("text/plain", null, "x"));
                utils.setEmail(unknown);
                sender = Sender(unknown);
                sender.SmimeCrypt = true;
                Assert.Equal(-5, sender.send());
            }
            finally
            {
                Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SmtpSenderSendsTheMailWithItsAttachmentsAndRefusesNoRecipient()
        {
            string subject = "Compte rendu " + Guid.NewGuid().ToString("N");
            var email = new EmailWrapper(true);
            email.setEmailFrom("dr.martin@example.org");
            email.setEmailTo("test@localhost");
            email.setEmailCC("other@localhost");
            email.setSubject(subject);
            email.addMailPart(Part("text/plain", null, "Bonjour confrère"));
            email.addMailPart(Part("application/pdf", "cr.pdf", "PDF-1"));
            email.addMailPart(Part("text/plain", "notes.txt", "notes"));
            SmtpSender sender = Sender(email);
            Assert.Equal(0, sender.send());
            string delivered = Delivered(subject);
            Assert.Contains("Cc: other@localhost", delivered);
            Assert.Contains("cr.pdf", delivered);
            Assert.Contains("notes.txt", delivered);

            var empty = new EmailWrapper(true);
            empty.setEmailFrom("dr.martin@example.org");
            empty.setSubject("sans destinataire");
            SmtpSender refused = Sender(empty);
            // A mail without recipients is refused with a non-zero result and a non-empty error
            // text.
            Assert.NotEqual(0, refused.send());
            Assert.NotEqual("", refused.getErrorString());
        }
    }
}
