using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using nsoftware.core;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // Snntp on the local inn2 (tests/servers.sh): its NNTP engine ipm80el (groups, post, read back), S/MIME through SnntpCore, the licence check.
    public class SnntpTests
    {
        /// <summary>
        /// Each call opens a separate client against the local inn2 from tests/servers.sh, so the
        /// reader below shares no state with the poster.
        /// </summary>
        static ipm80el News()
        {
            var news = new ipm80el(null, null);
            news.v("127.0.0.1");
            news.d(Servers.Port("NNTP_PORT", 1119));
            news.w("MODE READER");
            return news;
        }

        [Fact]
        public void ListsGroupsPostsAndReadsBack()
        {
            ipm80el news = News();
            try
            {
                news.n();
                var groups = Enumerable.Range(0, news.an().a()).Select(i => (ipm80iv)news.an().b(i)).ToList();
                Assert.Contains(groups, g => g.b() == "local.general" && g.d());
                Assert.Contains(groups, g => g.b() == "local.test" && g.d());
                // The GUID makes the subject unique, so the read-back matches this run's article
                // even when local.test already holds posts from earlier runs.
                string subject = "Compte rendu " + Guid.NewGuid().ToString("N");
                news.i("Docteur <docteur@example.org>");
                news.e(subject);
                news.o("local.test");
                // The second body line starts with a dot, which NNTP escapes on the wire; the
                // read-back below checks that it arrives unchanged.
                news.n("Bonjour\r\n.point en tete\r\nfin");
                news.ap();
                news.f("local.test");
                news.k("" + news.y());
                news.av();
                Assert.Equal(subject, news.r());
                Assert.Equal("Docteur <docteur@example.org>", news.ab());
                Assert.Contains("Newsgroups: local.test\r\n", news.t());
                // The body comes back with a CRLF added after the last line.
                Assert.Equal("Bonjour\r\n.point en tete\r\nfin\r\n", news.ak());
                news.e(subject + " corps");
                // This time the body itself starts with a dot.
                news.n(".point en tete\r\nfin");
                news.ap();
                // A fresh connection reads the article back, so the check does not depend on
                // anything the posting client kept.
                ipm80el reader = News();
                try
                {
                    reader.f("local.test");
                    reader.k("" + reader.y());
                    reader.au();
                    Assert.Equal(".point en tete\r\nfin\r\n", reader.ak());
                }
                finally { reader.p(); }
                // A group that does not exist is refused with an exception. 411 is NNTP's reply
                // for no such newsgroup.
                ipm80o missing = Assert.Throws<ipm80o>(() => news.f("local.absent"));
                Assert.Equal(181, missing.a());
                Assert.Contains("411", missing.Message);
            }
            finally { news.p(); }
        }

        [Fact]
        public void SignedArticleIsPostedAndVerified()
        {
            string dir = Path.Combine(Path.GetTempPath(), "snntp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The certificate is self-signed, valid for two days, with CN=Docteur. The PKCS#12
            // file uses the older SHA-1/3DES scheme instead of the OpenSSL 3 default.
            var openssl = Process.Start(new ProcessStartInfo("sh", "-c \"openssl req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 2 -subj /CN=Docteur"
                + " && openssl pkcs12 -export -in c.pem -inkey k.pem -out c.pfx -passout pass:pw -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1\"") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            // Standard error is drained before waiting so a full pipe cannot block openssl. The
            // exit code is not checked; a failed run shows up when c.pfx is loaded.
            openssl.StandardError.ReadToEnd();
            openssl.WaitForExit();
            var news = new SnntpCore(null, null);
            news.setNewsServer("127.0.0.1");
            news.setNewsPort(Servers.Port("NNTP_PORT", 1119));
            try
            {
                news.setCommand("MODE READER");
                // "pw" must match -passout above.
                news.setCertificate(new ipm80d2(2, Path.Combine(dir, "c.pfx"), "pw", "*"));
                string subject = "Signe " + Guid.NewGuid().ToString("N");
                news.setArticleFrom("docteur@example.org");
                news.setArticleSubject(subject);
                news.setNewsgroups("local.test");
                news.setArticleText("Compte rendu signe\r\n");
                news.Sign();
                // After Sign, the signature is already in the headers, before anything is posted.
                Assert.Contains("multipart/signed", news.getOtherHeaders());
                news.PostArticle();
                news.setCurrentGroup("local.test");
                news.setCurrentArticle("" + news.getLastArticle());
                news.FetchArticle();
                Assert.Equal(subject, news.getArticleSubject());
                news.VerifySignature();
                // The subject comes from -subj in the openssl command.
                Assert.Contains("CN=Docteur", new Certificate(news.getSignerCert()).Subject);
                Assert.Equal("Compte rendu signe\r\n", news.getArticleText());
            }
            finally
            {
                // Disconnect runs before the temporary folder with the key is deleted.
                news.Disconnect();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PublicComponentNeedsALicence()
        {
            var snntp = new Snntp();
            // Without a licence, the failure surfaces on first use rather than at construction.
            Assert.Throws<LicenseException>(() => snntp.ListGroups());
            // With an invalid key, construction itself throws.
            Assert.Throws<LicenseException>(() => new Snntp("not-a-key"));
        }
    }
}
