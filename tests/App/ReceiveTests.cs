using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using ApimailCore;
using MailStore;
using Options;
using Xunit;

namespace Security.Tests.App
{
    // Receive: PopRetriever against the local POP3 server of tests/servers.sh, MailReceiver through
    // the companion stand-in, and the rules of the UID registry.
    public class ReceiveTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance keeps mailboxes and UID files apart between tests.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "reception" + Guid.NewGuid().ToString("N"));

        public ReceiveTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        GestionOption Options()
        {
            var options = new GestionOption(null, Path.Combine(folder, "options.xml"));
            options.load();
            // The UID registry lives in the test folder; a second retrieval relies on it to skip
            // mail already taken from the server.
            options.GlobalOptions.UIDFilePath = Path.Combine(folder, "uid.xml");
            return options;
        }

        MailGestWrapper Mailbox()
        {
            var mailbox = new MailGestWrapper();
            mailbox.setWorkFolder(folder);
            mailbox.setNomBal("Reception");
            mailbox.loadTocFile();
            return mailbox;
        }

        static unsafe int Count(MailGestWrapper mailbox)
        {
            int count = 0;
            mailbox.getNumberOfMail(&count);
            return count;
        }

        // Runs one retrieval; returns the number received and the errors raised.
        static int Run(MailRetrieverBase retriever, out string error)
        {
            int received = -1;
            string failed = null;
            var done = new ManualResetEvent(false);
            retriever.RetrieveError += message => failed = message;
            retriever.RetrieveFinish += count => { received = count; done.Set(); };
            retriever.retrieveMail(null);
            // Fails the test if RetrieveFinish is not raised within 60 s; received would otherwise
            // stay -1.
            Assert.True(done.WaitOne(60000));
            error = failed;
            return received;
        }

        static string Subject(MailGestWrapper mailbox, int index)
        {
            string subject = "";
            mailbox.getMailAt(index).getSubject(ref subject);
            return subject;
        }

        [Fact]
        public void PopRetrieverReceivesNewMailOnceAndReportsAWrongPassword()
        {
            // Ports come from the environment, defaulting to 2110 and 2525.
            int pop = int.Parse(Environment.GetEnvironmentVariable("POP3_PORT") ?? "2110");
            int smtp = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
            // A unique id tells this run's mail apart from other mail on the shared server.
            string id = Guid.NewGuid().ToString("N"), subject = "Résultats " + id;
            using (var client = new SmtpClient("127.0.0.1", smtp))
                client.Send(new MailMessage("labo@example.org", "test@localhost", subject, "Bonjour " + id));
            // a text sent 8bit is stored as the text its bytes mean in its charset, UTF-8 or ISO-8859-1
            foreach (string charset in new[] { "utf-8", "iso-8859-1" })
                new nsoftware.IPWorksSSL.Smtps { MailServer = "127.0.0.1", MailPort = smtp, From = "labo@example.org", SendTo = "test@localhost",
                    MessageHeadersString = "From: labo@example.org\r\nSubject: 8bit " + charset + " " + id + "\r\nContent-Type: text/plain; charset=" + charset + "\r\nContent-Transfer-Encoding: 8bit\r\n",
                    MessageText = System.Text.Encoding.GetEncoding(28591).GetString(System.Text.Encoding.GetEncoding(charset).GetBytes("Hémoglobine élevée, à revoir.\r\n")) }.Send();
            var account = new ApiV3EmailParam { UserPOP = "test", PasswordPOP = "test", ServeurPop = "127.0.0.1:" + pop };
            GestionOption options = Options();
            MailGestWrapper mailbox = Mailbox();
            string error;
            // At least one, since the shared mailbox may already hold other messages.
            Assert.True(Run(new PopRetriever(options, account, mailbox), out error) >= 1);
            Assert.Null(error);
            int count = Count(mailbox);
            Assert.Contains(subject, Enumerable.Range(0, count).Select(i => Subject(mailbox, i)));
            short state;
            // The text went out as its charset's bytes, so é was C3 A9 in UTF-8 and E9 in
            // ISO-8859-1; both must read back as é.
            Assert.StartsWith("Hémoglobine élevée, à revoir.", Text(mailbox, "8bit utf-8 " + id, out state));
            Assert.StartsWith("Hémoglobine élevée, à revoir.", Text(mailbox, "8bit iso-8859-1 " + id, out state));
            Run(new PopRetriever(options, account, mailbox), out error);
            // The second retrieval must not add the same message again.
            Assert.Single(Enumerable.Range(0, Count(mailbox)).Where(i => Subject(mailbox, i) == subject));

            // mail already received and kept longer than LeaveOnServerFor days is deleted on the server
            string maildir = Path.Combine(Environment.GetEnvironmentVariable("SERVERS_STATE") ?? "/var/tmp/security-servers", "mail", "test");
            Func<bool> onServer = () => Directory.GetFiles(maildir, "*", SearchOption.AllDirectories).Any(f => File.ReadAllText(f).Contains(id));
            Assert.True(onServer());
            account.DelayDeleteFromServer = true;
            account.LeaveOnServerFor = 0;
            Run(new PopRetriever(options, account, mailbox), out error);
            Assert.Null(error);
            Assert.False(onServer());
            account.DelayDeleteFromServer = false;

            account.PasswordPOP = "mauvais";
            // A wrong password yields 0 received and an error message.
            Assert.Equal(0, Run(new PopRetriever(options, account, mailbox), out error));
            Assert.NotNull(error);
        }

        // Export on receipt: the HPRIM text split into one file a result named Resutextxxx_<prenom>_<nom> after the exports
        // already there; the attachment under its name with a sequence number, the image left out.
        [Fact]
        public void PopRetrieverExportsTheTextAndTheAttachmentsOfANewMail()
        {
            var account = new ApiV3EmailParam { UserPOP = "test", PasswordPOP = "test", ServeurPop = "127.0.0.1:" + (Environment.GetEnvironmentVariable("POP3_PORT") ?? "2110") };
            GestionOption options = Options();
            MailGestWrapper mailbox = Mailbox();
            string error;
            // This run drains mail already waiting, so the retrieval below counts only the HPRIM
            // mail.
            Run(new PopRetriever(options, account, mailbox), out error);
            string texts = Path.Combine(folder, "biologie"), files = Path.Combine(folder, "pj");
            Directory.CreateDirectory(texts);
            Directory.CreateDirectory(files);
            // An existing Resutext001 makes numbering continue at 002.
            File.WriteAllText(Path.Combine(texts, "Resutext001.hpr"), "");
            // An existing cr.pdf forces the incoming attachment to be renamed, as RenamePJIfExist
            // is set.
            File.WriteAllText(Path.Combine(files, "cr.pdf"), "");
            // Two results, each a P line, last name, first name and a LAB to FIN block; splitting
            // makes one file per result.
            var message = new MailMessage("labo@example.org", "test@localhost", "HPRIM", "P1\r\nDUPONT\r\nJean\r\n****LAB****\r\n****FIN****\r\nP2\r\nMARTIN\r\nPaul\r\n****LAB****\r\n****FIN****\r\n");
            message.Attachments.Add(new Attachment(new MemoryStream(new byte[] { 37, 80, 68, 70 }), "cr.pdf", "application/pdf"));
            message.Attachments.Add(new Attachment(new MemoryStream(new byte[] { 137, 80, 78, 71 }), "photo.png", "image/png"));
            using (var client = new SmtpClient("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525")))
                client.Send(message);
            ApiV3ExportOptions text = options.getExportOptions("biologie"), pj = options.getExportOptions("pj");
            // The chained assignment sets all five flags to true.
            text.AutoExport = pj.AutoExport = options.GlobalOptions.SplitEmailMultiHPRIM = options.GlobalOptions.RenamePJIfExist = text.ExportLastNameFirstName = true;
            text.ExportPath = texts;
            text.ExportExt = "hpr";
            pj.ExportPath = files;
            Assert.Equal(1, Run(new PopRetriever(options, account, mailbox), out error));
            Assert.Null(error);
            Assert.Equal(new[] { "Resutext001.hpr", "Resutext002_Jean_DUPONT.hpr", "Resutext003_Paul_MARTIN.hpr" }, Directory.GetFiles(texts).Select(Path.GetFileName).OrderBy(f => f));
            // \r?\n accepts either line ending in the exported file.
            Assert.Matches("^P2\r?\nMARTIN\r?\nPaul\r?\n\\*{4}LAB", File.ReadAllText(Path.Combine(texts, "Resutext003_Paul_MARTIN.hpr")));
            Assert.Equal(new[] { "cr.pdf", "cr_1.pdf" }, Directory.GetFiles(files).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("%PDF", File.ReadAllText(Path.Combine(files, "cr_1.pdf")));
        }

        /// <summary>
        /// Text of the first part and the signature state of the first mail with this subject; null
        /// and -1 when none matches.
        /// </summary>
        static string Text(MailGestWrapper mailbox, string subject, out short state)
        {
            for (int i = 0; i < Count(mailbox); i++)
                if (Subject(mailbox, i) == subject)
                {
                    EmailWrapper email = mailbox.getMailAt(i);
                    MailPartWrapper part = null;
                    string text = null;
                    email.getMailPart(0, ref part);
                    part.getText(ref text);
                    short etat = 0;
                    unsafe { email.getEtatSignatureDraravo(&etat); }
                    state = etat;
                    return text;
                }
            state = -1;
            return null;
        }

        // An Apicrypt v1 mail sent through SmtpSender, a signed and encrypted and a clear-signed S/MIME mail made by openssl
        // come into the mailbox decrypted, the signature checked.
        [Fact]
        public void PopRetrieverReceivesApicryptV1AndSmimeMailDecrypted()
        {
            string keys = Path.Combine(folder, "clefs1"), id = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(keys, "clefs"));
            // A 500-byte key of i*7 truncated to a byte, e.g. i = 37 gives 259, stored as 3.
            File.WriteAllBytes(Path.Combine(keys, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")), Enumerable.Range(0, 500).Select(i => (byte)(i * 7)).ToArray());
            var utils = new EmailCryptUtilsWindowsWrapper();
            utils.setApicryptFolder(keys);
            utils.setApicryptUserKey("dr.martin");
            var email = new EmailWrapper(true);
            email.setEmailFrom("dr.martin@example.org");
            email.setEmailTo("test@localhost");
            email.setSubject("APICRYPT " + id);
            var body = new MailPartWrapper();
            body.init();
            byte[] text = System.Text.Encoding.UTF8.GetBytes("Hémoglobine 14 g/dl");
            body.setDecodedContent(text, text.Length);
            email.addMailPart(body);
            utils.setEmail(email);
            var sender = new SmtpSender { CryptVersion = 1 };
            sender.setSmtpSrv("127.0.0.1");
            sender.setSmtpPort(int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"));
            sender.setEmail(email);
            Assert.Equal(0, sender.send());
            // "moglobine" leaves out the é, whose encoding could vary; the plain text must not
            // appear in the delivered mail.
            Assert.DoesNotContain("moglobine", SendTests.Delivered("APICRYPT " + id));

            // The signer key is left unencrypted; the recipient key is protected by "secret",
            // which PasswdPrivateKey supplies below.
            SendTests.Certificate(folder, "martin", "dr.martin@example.org", null);
            SendTests.Certificate(folder, "test", "test@localhost", "secret");
            File.WriteAllText(Path.Combine(folder, "clair.txt"), "Content-Type: text/plain; charset=utf-8\r\n\r\nOrdonnance du jour\r\n");
            SendTests.Openssl(folder, "smime -sign -nodetach -in clair.txt -signer martin.pem -inkey martin.key -out signe.eml");
            string smime = SendTests.Openssl(folder, "smime -encrypt -aes256 -in signe.eml -from dr.martin@example.org -to test@localhost -subject S/MIME-" + id + " test.pem");
            // openssl writes \n line ends; headers keep their last \n and the body starts after
            // the blank line, e.g. "A: b\n\nbody" splits at 4 into "A: b\n" and "body".
            int split = smime.IndexOf("\n\n");
            new nsoftware.IPWorksSSL.Smtps { MailServer = "127.0.0.1", MailPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"), From = "dr.martin@example.org", SendTo = "test@localhost", MessageHeadersString = smime.Substring(0, split + 1), MessageText = smime.Substring(split + 2) }.Send();
            // Waits for delivery so the retrieval below finds the mail.
            SendTests.Delivered("S/MIME-" + id);
            string clear = SendTests.Openssl(folder, "smime -sign -in clair.txt -signer martin.pem -inkey martin.key -from dr.martin@example.org -to test@localhost -subject Signe-" + id);
            split = clear.IndexOf("\n\n");
            new nsoftware.IPWorksSSL.Smtps { MailServer = "127.0.0.1", MailPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"), From = "dr.martin@example.org", SendTo = "test@localhost", MessageHeadersString = clear.Substring(0, split + 1), MessageText = clear.Substring(split + 2) }.Send();
            SendTests.Delivered("Signe-" + id);

            GestionOption options = Options();
            options.ParamApicrypt.KeyPath = keys;
            options.GlobalOptions.PublicKey = File.ReadAllText(Path.Combine(folder, "test.pem"));
            options.GlobalOptions.PrivateKey = File.ReadAllText(Path.Combine(folder, "test.key"));
            options.GlobalOptions.PasswdPrivateKey = "secret";
            var account = new ApiV3EmailParam { UserPOP = "test", PasswordPOP = "test", ServeurPop = "127.0.0.1:" + (Environment.GetEnvironmentVariable("POP3_PORT") ?? "2110") };
            MailGestWrapper mailbox = Mailbox();
            string error;
            Assert.True(Run(new PopRetriever(options, account, mailbox), out error) >= 2);
            Assert.Null(error);
            short state;
            Assert.StartsWith("Hémoglobine 14 g/dl", Text(mailbox, "APICRYPT " + id, out state));
            Assert.StartsWith("Ordonnance du jour", Text(mailbox, "S/MIME-" + id, out state));
            // In these tests 2 is the state of a valid signature whose self-signed signer is not
            // in the root store.
            Assert.Equal(2, state);
            Assert.StartsWith("Ordonnance du jour", Text(mailbox, "Signe-" + id, out state));
            Assert.Equal(2, state);
        }

        [Fact]
        public void MailReceiverReceivesTheMessagesOfTheCompanion()
        {
            string keys = Path.Combine(folder, "clefs2");
            Directory.CreateDirectory(Path.Combine(keys, "clefs"));
            File.WriteAllText(Path.Combine(keys, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")), new string('k', 300));
            string mails = Path.Combine(folder, "mails");
            Directory.CreateDirectory(Path.Combine(mails, "dr.martin"));
            File.WriteAllText(Path.Combine(mails, "dr.martin", "1.eml"), "From: labo@medical69.example\r\nSubject: Courrier APICRYPT 2\r\n\r\nBonjour\r\n");
            var companion = new ApiCompanion.Companion(keys, mails).Start();
            try
            {
                GestionOption options = Options();
                options.OptionAPICRYPT2.Username = "dr.martin";
                options.OptionAPICRYPT2.Password = "secret";
                options.OptionAPICRYPT2.KeyPath = keys;
                MailGestWrapper mailbox = Mailbox();
                string error;
                Assert.Equal(1, Run(new MailReceiver(options, mailbox), out error));
                Assert.Null(error);
                Assert.Equal("Courrier APICRYPT 2", Subject(mailbox, 0));
                // Once received, the message file is removed from the companion's folder.
                Assert.Empty(Directory.GetFiles(Path.Combine(mails, "dr.martin")));
            }
            finally
            {
                companion.Stop();
            }
        }

        [Fact]
        public void UidRegistryFindsSavedUidsWithTheirDate()
        {
            string file = Path.Combine(folder, "uid.xml");
            var registry = new UidRegistry();
            // A fixed time with seconds, so the round trip must keep the full value.
            DateTime old = new DateTime(2026, 1, 2, 3, 4, 5);
            registry.AddUid("a1", old);
            registry.AddUidWithCurrentTime("b2");
            Assert.Equal(0, registry.SaveUidFile(file));
            var back = new UidRegistry();
            back.LoadUidFile(file);
            ValueType date = null;
            // The result depends on the stored time as well as on presence: 0 for the fixed time,
            // 1 for a uid stamped now, -1 when unknown.
            Assert.Equal(0, back.LookupUid("a1", ref date));
            Assert.Equal(old, (DateTime)date);
            Assert.Equal(1, back.LookupUid("b2", ref date));
            Assert.Equal(-1, back.LookupUid("c3", ref date));
            // Loading a missing file creates it.
            new UidRegistry().LoadUidFile(Path.Combine(folder, "absent.xml"));
            Assert.True(File.Exists(Path.Combine(folder, "absent.xml")));
        }
    }
}
