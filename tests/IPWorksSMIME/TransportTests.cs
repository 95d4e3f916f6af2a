using System;
using System.IO;
using System.Linq;
using nsoftware.core;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // The transport ipm80fk under the SMTP engine ipm80hi and the POP engine ipm80du, on the local servers (tests/servers.sh).
    public class TransportTests
    {
        internal static int Port(string name, int port) { return int.Parse(Environment.GetEnvironmentVariable(name) ?? port.ToString()); }
        static readonly string State = Environment.GetEnvironmentVariable("SERVERS_STATE") ?? "/var/tmp/security-servers";

        class Events : ipm80dr
        {
            public string Trail = "";
            public void a(string connectionEvent, int statusCode, string description) { Trail += "* " + connectionEvent + " " + statusCode + "\n"; }
            public void b(int direction) { }
            public void b(int errorCode, string description) { }
            public void a(string address) { }
            public void a(int direction, string message) { Trail += direction + " " + message + "\n"; }
            public void a(int direction) { }
            public void a(int direction, long bytesTransferred, int percentDone) { }
        }

        static ipm80hi Smtp(Events events, int port, string to, string subject)
        {
            var smtp = new ipm80hi(events, null);
            smtp.q("127.0.0.1");
            smtp.n(port);
            smtp.s("Docteur <docteur@example.org>");
            smtp.t(to);
            smtp.ah(subject);
            smtp.d("Compte rendu\r\n.ligne avec un point\r\nfin");
            return smtp;
        }

        [Fact]
        public void PlainMailIsSentAndReadBackOverPop()
        {
            string subject = "plain " + Guid.NewGuid().ToString("N");
            Smtp(new Events(), Port("SMTP_PORT", 2525), "test@localhost", subject).cd();
            var pop = new ipm80du(null, null);
            pop.e("127.0.0.1");
            pop.d(Port("POP3_PORT", 2110));
            pop.b("test");
            pop.g("test");
            pop.ak();
            try
            {
                int number = pop.l();
                for (; number > 0; number--)
                {
                    pop.c(number);
                    pop.am();
                    if (pop.an() == subject) break;
                }
                Assert.True(number > 0);
                pop.y();
                Assert.Equal("Compte rendu\r\n.ligne avec un point\r\nfin\r\n", pop.j());
                pop.ar();
            }
            finally { pop.p(); }
        }

        [Fact]
        public void StartTlsAcceptsTheServerCertificateGivenInSettings()
        {
            string subject = "tls " + Guid.NewGuid().ToString("N");
            var events = new Events();
            ipm80hi smtp = Smtp(events, Port("SMTP_TLS_PORT", 2587), "test@localhost", subject);
            smtp.ar("SSLStartMode=2");
            ipm80o refused = Assert.Throws<ipm80o>(() => smtp.cd());
            Assert.Equal(270, refused.a());
            smtp.ar("SSLAcceptServerCert=" + Path.Combine(State, "tls", "cert.pem"));
            smtp.cd();
            Assert.Contains("* SSL handshake 0", events.Trail);
            Assert.Contains(Directory.GetFiles(Path.Combine(State, "mail", "test", "new")), f => File.ReadAllText(f).Contains(subject));
        }

        [Fact]
        public void RefusalsAndUnreachableServerGiveErrors()
        {
            ipm80o refused = Assert.Throws<ipm80o>(() => Smtp(new Events(), Port("SMTP_PORT", 2525), "user@", "x").cd());
            Assert.Equal(161, refused.a());
            Assert.Contains("553", refused.Message);
            ipm80o unreachable = Assert.Throws<ipm80o>(() => Smtp(new Events(), 1, "test@localhost", "x").cd());
            Assert.Equal(10061, unreachable.a());
            var pop = new ipm80du(null, null);
            pop.e("127.0.0.1");
            pop.d(Port("POP3_PORT", 2110));
            pop.b("test");
            pop.g("wrong");
            ipm80o denied = Assert.Throws<ipm80o>(() => pop.ak());
            Assert.Equal(171, denied.a());
            pop.p();
        }
    }
}
