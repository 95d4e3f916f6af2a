using System;
using System.Linq;
using nsoftware.core;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // The NNTP engine ipm80el of Snntp on the local inn2 (tests/servers.sh): groups, post, read back.
    public class SnntpTests
    {
        static ipm80el News()
        {
            var news = new ipm80el(null, null);
            news.v("127.0.0.1");
            news.d(TransportTests.Port("NNTP_PORT", 1119));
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
                string subject = "Compte rendu " + Guid.NewGuid().ToString("N");
                news.i("Docteur <docteur@example.org>");
                news.e(subject);
                news.o("local.test");
                news.n("Bonjour\r\n.point en tete\r\nfin");
                news.ap();
                news.f("local.test");
                news.k("" + news.y());
                news.av();
                Assert.Equal(subject, news.r());
                Assert.Equal("Docteur <docteur@example.org>", news.ab());
                Assert.Contains("Newsgroups: local.test\r\n", news.t());
                Assert.Equal("Bonjour\r\n.point en tete\r\nfin\r\n", news.ak());
                ipm80o missing = Assert.Throws<ipm80o>(() => news.f("local.absent"));
                Assert.Equal(181, missing.a());
                Assert.Contains("411", missing.Message);
            }
            finally { news.p(); }
        }
    }
}
