using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using MailStore;
using Xunit;

namespace Security.Tests.MailStore
{
    // The mailbox store: mails, mailbox files, password, address book, Apicrypt v1 stand-in.
    public unsafe class MailStoreTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "mailstore" + Guid.NewGuid().ToString("N"));

        public MailStoreTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// initFromEml returns 0 on success. The unique ID is what duplicate checks, removeEmail
        /// and getMailFromUniqueID go by.
        /// </summary>
        static EmailWrapper Mail(string uid, string from, string subject, string date, string body)
        {
            EmailWrapper mail = new EmailWrapper(true);
            string eml = "From: " + from + "\r\nTo: dr.martin@example.fr\r\nSubject: " + subject + "\r\nDate: " + date + "\r\n\r\n" + body + "\r\n";
            Assert.Equal(0, mail.initFromEml(eml, eml.Length));
            mail.setIDUnique(uid);
            return mail;
        }

        /// <summary>
        /// Every box uses the same name and file, so each using block reopens what the previous one
        /// saved. A null key leaves the box unencrypted.
        /// </summary>
        MailGestWrapper Box(string key)
        {
            MailGestWrapper box = new MailGestWrapper();
            box.setWorkFolder(folder);
            box.setNomBal("Reception");
            box.setNomFichier("reception");
            if (key != null) box.setCryptKey(key);
            return box;
        }

        static string Get(EmailWrapper mail, string what)
        {
            string value = null;
            if (what == "subject") mail.getSubject(ref value); else mail.getEmailFrom(ref value);
            return value;
        }

        [Fact]
        public void MailsAreStoredReloadedSortedFoundRemovedAndCompacted()
        {
            using (MailGestWrapper box = Box(null))
            {
                Assert.Equal(0, box.loadTocFile());
                box.putEmail(Mail("1", "bio@labo.fr", "Bilan", "Tue, 10 Dec 2024 10:00:00 +0100", "Glycémie normale"));
                box.putEmail(Mail("2", "alice@cab.fr", "Courrier", "Mon, 09 Dec 2024 08:00:00 +0100", "Lettre de sortie"));
                int pos;
                // Positions count from zero, so the third mail is at 2.
                Assert.Equal(0, box.putEmail(Mail("3", "zoe@cab.fr", "Avis", "Wed, 11 Dec 2024 09:00:00 +0100", "Demande d'avis"), &pos));
                Assert.Equal(2, pos);
                // A second mail with unique ID "3" is refused; the count after reload stays 3.
                Assert.NotEqual(0, box.putEmail(Mail("3", "x@y.fr", "Double", "", "x")));
                // The backup is the mailbox file name plus ".bak", placed in the copie folder.
                box.activeBackupFile(Path.Combine(folder, "copie"), ".bak");
                Assert.Equal(0, box.save());
                Assert.True(File.Exists(Path.Combine(folder, "copie", "reception.mbx.bak")));
            }
            using (MailGestWrapper box = Box(null))
            {
                int count;
                Assert.Equal(0, box.loadTocFile());
                box.getNumberOfMail(&count);
                Assert.Equal(3, count);
                // alice's mail is both the earliest (9 December) and the first sender
                // alphabetically. zoe's is both the latest and the last sender, so these checks
                // hold whether the key is date or sender.
                box.sortBy(1);
                Assert.Equal("Courrier", Get(box.getMailAt(0, 0), "subject"));
                box.sortBy(-2);
                Assert.Equal("zoe@cab.fr", Get(box.getFirstEmail(), "from"));
                Assert.Equal("alice@cab.fr", Get(box.getLastEmail(), "from"));
                // Search ignores case; "COURRIER" finds "Courrier".
                Assert.Equal(0, box.findInToc("COURRIER", &count));
                Assert.Equal(1, count);
                // Body search ignores case for accented text too.
                Assert.Equal(0, box.findInMail("glycémie", &count));
                Assert.Equal(1, count);
                // The found context holds only the last search's hits, so index 0 is the body
                // match, not the subject match.
                box.useFoundEmailContext();
                Assert.Equal("Bilan", Get(box.getMailAt(0), "subject"));
                box.useAllEmailContext();
                Assert.Equal(0, box.removeEmail("2"));
                Assert.Null(box.getMailFromUniqueID("2"));
                // After removal, the .mbx still holds the removed mail's bytes; only compact
                // shrinks the file.
                long before = new FileInfo(Path.Combine(folder, "reception.mbx")).Length;
                Assert.Equal(0, box.compact());
                Assert.True(new FileInfo(Path.Combine(folder, "reception.mbx")).Length < before);
            }
            using (MailGestWrapper box = Box(null))
            {
                int count, parts;
                box.loadTocFile();
                box.getNumberOfMail(&count);
                Assert.Equal(2, count);
                EmailWrapper mail = box.getMailFromUniqueID("3");
                MailPartWrapper part = null;
                string text = null;
                mail.getNumberOfPart(&parts);
                Assert.Equal(0, mail.getMailPart(0, ref part));
                part.getText(ref text);
                // The body gains a trailing CRLF from the eml built in Mail.
                Assert.Equal("Demande d'avis\r\n", text);
            }
        }

        [Fact]
        public void MailboxIsEncryptedWithThePasswordAndAWrongOneIsRefused()
        {
            using (MailGestWrapper box = Box("s3cret"))
            {
                box.loadTocFile();
                box.putEmail(Mail("1", "bio@labo.fr", "Confidentiel", "", "Hémoglobine basse"));
                Assert.Equal(0, box.saveAll());
            }
            // The accented part of the word is left out, so the check does not depend on how the
            // file's bytes decode.
            Assert.DoesNotContain("Confidentiel", File.ReadAllText(Path.Combine(folder, "reception.toc"), Encoding.UTF8));
            Assert.DoesNotContain("moglobine", File.ReadAllText(Path.Combine(folder, "reception.mbx"), Encoding.UTF8));
            using (MailGestWrapper box = Box("wrong"))
            {
                int errno;
                Assert.NotEqual(0, box.loadTocFile());
                box.getLastErrno(&errno);
                // 13 is the C runtime's EACCES.
                Assert.Equal(13, errno);
            }
            using (MailGestWrapper box = Box("s3cret"))
            {
                Assert.Equal(0, box.loadTocFile());
                // After the key change, the old key no longer opens the box and the new one does.
                Assert.Equal(0, box.setNewCryptKey("n0uveau"));
            }
            using (MailGestWrapper box = Box("s3cret"))
                Assert.NotEqual(0, box.loadTocFile());
            using (MailGestWrapper box = Box("n0uveau"))
            {
                Assert.Equal(0, box.loadTocFile());
                MailPartWrapper part = null;
                string text = null;
                box.getMailAt(0).getMailPart(0, ref part);
                part.getText(ref text);
                Assert.StartsWith("Hémoglobine basse", text);
            }
        }

        [Fact]
        public void EmlIsParsedAndGeneratedWithItsParts()
        {
            // The preamble is not a part. The attachment counts both as a part and as a PJ.
            string eml = "From: =?iso-8859-1?Q?Andr=E9?= <a@b.fr>\r\nTo: c@d.fr\r\nSubject: =?utf-8?B?UsOpc3VsdGF0cw==?=\r\nX-Hprim: 1\r\nX-Ref: =?utf-8?B?UsOpc3V?=\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\npreamble\r\n--b1\r\nContent-Type: text/plain; charset=iso-8859-1\r\n"
                + "Content-Transfer-Encoding: quoted-printable\r\n\r\nR=E9sultat ****LAB****\r\n--b1\r\nContent-Type: application/pdf; name=\"r.pdf\"\r\n"
                + "Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"r.pdf\"\r\n\r\nAQIDBA==\r\n--b1--\r\n";
            EmailWrapper mail = new EmailWrapper(true);
            Assert.Equal(0, mail.initFromEml(eml, eml.Length));
            int parts, pj;
            short hprim;
            string from = null, text = null, name = null;
            byte[] content = null;
            MailPartWrapper part = null;
            mail.getEmailFrom(ref from);
            mail.getNumberOfPart(&parts);
            mail.getNumberOfPj(&pj);
            mail.getEnteteHprim(&hprim);
            Assert.Equal("André <a@b.fr>", from);
            // 2 parts, 1 attachment, and the X-Hprim header flag set.
            Assert.Equal(new[] { 2, 1, 1 }, new[] { parts, pj, (int)hprim });
            mail.getMailPart(1, ref part);
            part.getDecodedContent(ref content);
            part.getFileName(ref name);
            // AQIDBA== is the Base64 body of the attachment.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, content);
            Assert.Equal("r.pdf", name);
            Assert.Equal(0, mail.removeMailPart(1));
            Assert.Equal(0, mail.generateEml());
            mail.getEml(ref eml);
            EmailWrapper copy = new EmailWrapper(true);
            copy.initFromEml(eml, eml.Length);
            copy.getNumberOfPart(&parts);
            copy.getMailPart(0, ref part);
            part.getText(ref text);
            Assert.Equal(1, parts);
            // After regeneration, the encoded subject and the quoted-printable text survive a
            // parse round trip.
            Assert.Equal("Résultats", Get(copy, "subject"));
            Assert.StartsWith("Résultat ****LAB****", text);
        }

        [Fact]
        public void ContactsAreStoredAndFoundAgain()
        {
            using (AddressBookWrapper book = new AddressBookWrapper())
            {
                Assert.Equal(0, book.setWorkFolder(folder));
                foreach (string[] c in new[] { new[] { "Dupré", "Anne", "Lyon" }, new[] { "Martin", "Paul", "Brest" } })
                {
                    ContactWrapper contact = new ContactWrapper();
                    contact.setNom(c[0]); contact.setPrenom(c[1]); contact.setVille(c[2]); contact.setEmail(c[1] + "@example.fr");
                    Assert.False(book.isInAdressBook(contact));
                    Assert.Equal(0, book.putContact(contact));
                    Assert.True(book.isInAdressBook(contact));
                }
                Assert.Equal(0, book.save());
            }
            using (AddressBookWrapper book = new AddressBookWrapper())
            {
                int count;
                string nom = null, ville = null;
                book.setWorkFolder(folder);
                book.useAllContactContext();
                book.getNumberOfContact(&count);
                Assert.Equal(2, count);
                book.getFirstContact().getNom(ref nom);
                // Contacts come back in insertion order, and getNextContact returns null after the
                // last one.
                book.getNextContact().getVille(ref ville);
                Assert.Equal(new[] { "Dupré", "Brest" }, new[] { nom, ville });
                Assert.Null(book.getNextContact());
                // Search matches part of a field and ignores case; "LYO" finds Lyon.
                Assert.Equal(0, book.findContact("LYO", &count));
                Assert.Equal(1, count);
                // After a search, getFirstContact walks the hits.
                ContactWrapper found = book.getFirstContact();
                book.removeContact(found);
                book.useAllContactContext();
                book.getNumberOfContact(&count);
                Assert.Equal(1, count);
            }
        }

        [Fact]
        public void ApicryptV1RoundTripThroughTheDllapiStandIn()
        {
            Directory.CreateDirectory(Path.Combine(folder, "clefs"));
            byte[] key = new byte[480];
            new Random(7).NextBytes(key);
            // The key is picked by user name; dr.martin.125 follows the name.1yy pattern.
            File.WriteAllBytes(Path.Combine(folder, "clefs", "dr.martin.125"), key);
            CryptoSupport.CryptUtils* utils = CryptoSupport.CryptUtils.create(folder, "dr.martin");
            EmailWrapper mail = Mail("1", "bio@labo.fr", "Résultats", "", "Hémoglobine 14 g/dl");
            MailPartWrapper pdf = new MailPartWrapper();
            pdf.init();
            pdf.setContentType("application/pdf");
            pdf.setDecodedContent(new byte[] { 37, 80, 68, 70 }, 4);
            pdf.setFileName("r.pdf");
            mail.addMailPart(pdf);
            mail.setEmailCryptUtils(utils);
            Assert.Equal(0, mail.crypt(1));
            string eml = null, text = null;
            byte[] content = null;
            mail.getEml(ref eml);
            Assert.DoesNotContain("moglobine", eml);
            IntPtr data = Marshal.StringToHGlobalAnsi(eml);
            EmailWrapper plain = new EmailWrapper(true);
            plain.setEmailCryptUtils(utils);
            // The given length is the UTF-8 byte count of the text.
            Assert.Equal(0, plain.initFromCryptEml((byte*)data, Encoding.UTF8.GetByteCount(eml)));
            Marshal.FreeHGlobal(data);
            MailPartWrapper part = null;
            plain.getMailPart(0, ref part);
            part.getText(ref text);
            plain.getMailPart(1, ref part);
            part.getDecodedContent(ref content);
            Assert.StartsWith("Hémoglobine 14 g/dl", text);
            Assert.Equal(new byte[] { 37, 80, 68, 70 }, content);
            Marshal.FreeHGlobal((IntPtr)utils);
            // No key file exists for this user, so encryption fails.
            utils = CryptoSupport.CryptUtils.create(folder, "inconnu");
            mail.setEmailCryptUtils(utils);
            Assert.NotEqual(0, mail.crypt(1));
            Marshal.FreeHGlobal((IntPtr)utils);
        }

        [Fact]
        public void KeyListComesFromTheKeyFolderAndPasswordCryptRefusesAWrongOne()
        {
            Directory.CreateDirectory(Path.Combine(folder, "clefs"));
            // notes.txt does not follow the name pattern and is left out. Names lose their numeric
            // suffix and come back sorted.
            foreach (string file in new[] { "b.dupont.124", "a.martin.125", "notes.txt" })
                File.WriteAllBytes(Path.Combine(folder, "clefs", file), new byte[300]);
            ArrayList keys = null;
            using (EmailCryptUtilsWindowsWrapper utils = new EmailCryptUtilsWindowsWrapper())
            {
                utils.setApicryptFolder(folder);
                Assert.Equal(0, utils.getApicryptKeyList(ref keys));
            }
            Assert.Equal(new object[] { "a.martin", "b.dupont" }, keys.ToArray());
            ApicCryptUtils.MyCryptManaged crypto = new ApicCryptUtils.MyCryptManaged(), wrong = new ApicCryptUtils.MyCryptManaged();
            crypto.setPassword("s3cret");
            wrong.setPassword("autre");
            byte[] sealedData = crypto.cryptBytes(Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><options/>"));
            Assert.Equal("<?xml version=\"1.0\"?><options/>", Encoding.UTF8.GetString(crypto.decryptBytes(sealedData)));
            byte[] bad = wrong.decryptBytes(sealedData);
            // A wrong password either yields null or bytes that do not decode to the original XML.
            Assert.True(bad == null || !Encoding.UTF8.GetString(bad).StartsWith("<?xml"));
        }
    }
}
