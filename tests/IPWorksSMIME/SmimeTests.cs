using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using nsoftware.core;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // Smime behind the licence check, through its engine: what it signs and encrypts openssl accepts, and back.
    public class SmimeTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "smime" + Guid.NewGuid().ToString("N"));
        static readonly byte[] Body = Encoding.ASCII.GetBytes("Compte rendu de consultation\r\n");

        public SmimeTests()
        {
            Directory.CreateDirectory(dir);
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=Docteur/O=Apimail");
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key2.pem -out cert2.pem -days 2 -subj /CN=Autre/O=Apimail");
            OpenSsl("pkcs12 -export -in cert.pem -inkey key.pem -out id.pfx -passout pass:secret -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            File.WriteAllText(F("other.pem"), File.ReadAllText(F("cert2.pem")) + File.ReadAllText(F("key2.pem")));
            File.WriteAllText(F("id.pem"), File.ReadAllText(F("cert.pem")) + File.ReadAllText(F("key.pem")));
            File.WriteAllBytes(F("msg.txt"), Encoding.ASCII.GetBytes("Content-Type: text/plain\r\n\r\n").Concat(Body).ToArray());
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string F(string name) => Path.Combine(dir, name);

        string OpenSsl(string args)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd();
            string error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, error);
            return output;
        }

        // The engine with the defaults the Smime component sets.
        static ipm80is Engine()
        {
            var s = new ipm80is(null, null);
            s.c(true); s.g("3DES"); s.d(true); s.e(false); s.h(new byte[0]); s.d(""); s.h("SHA1");
            return s;
        }

        ipm80d2 Id() => new ipm80d2(2, F("id.pfx"), "secret", "*");

        void Save(ipm80is s, string name) => File.WriteAllText(F(name), s.q() + "\r\n" + Encoding.ASCII.GetString(s.ah()));

        static ipm80is Reader(ipm80is written)
        {
            var r = Engine();
            r.d(written.q());
            r.h(written.ah());
            return r;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SignsWhatOpensslVerifiesAndVerifiesIt(bool detached)
        {
            var s = Engine();
            s.c(detached);
            s.b(Id());
            s.h(Body);
            s.n();
            Save(s, "signed.eml");
            Assert.EndsWith("Compte rendu de consultation\r\n", OpenSsl("smime -verify -noverify -in signed.eml"));
            var v = Reader(s);
            v.d();
            Assert.Equal(Body, v.ah());
            Assert.Contains("CN=Docteur", v.x().u());
        }

        [Theory]
        [InlineData("3DES")]
        [InlineData("AESCBC128")]
        [InlineData("AESCBC256")]
        public void EncryptsWhatOpensslDecryptsAndDecryptsIt(string algorithm)
        {
            var s = Engine();
            s.g(algorithm);
            s.a(File.ReadAllBytes(F("cert.pem")));
            s.h(Body);
            s.h();
            Save(s, "enc.eml");
            Assert.EndsWith("Compte rendu de consultation\r\n", OpenSsl("smime -decrypt -in enc.eml -recip cert.pem -inkey key.pem"));
            var d = Reader(s);
            d.b(new ipm80d2(6, F("id.pem"), "", "*"));
            d.f();
            Assert.Equal(Body, d.ah());
        }

        [Theory]
        [InlineData("smime -sign -md sha1 -signer cert.pem -inkey key.pem", false)]
        [InlineData("smime -sign -md sha1 -nodetach -signer cert.pem -inkey key.pem", false)]
        [InlineData("smime -encrypt -des3", true)]
        [InlineData("smime -encrypt -aes256", true)]
        public void ReadsWhatOpensslMakes(string command, bool encrypted)
        {
            OpenSsl(command + " -crlfeol -in msg.txt -out made.eml" + (encrypted ? " cert.pem" : ""));
            var s = Engine();
            s.ar("IncludeHeaders=true");
            s.h(File.ReadAllBytes(F("made.eml")));
            if (encrypted)
            {
                s.b(Id());
                s.f();
            }
            else
            {
                s.d();
                Assert.Contains("CN=Docteur", s.x().u());
            }
            Assert.Equal(Body, s.ah());
        }

        [Fact]
        public void SignsAndEncrypts()
        {
            var s = Engine();
            s.b(Id());
            s.a(File.ReadAllBytes(F("cert.pem")));
            s.h(Body);
            s.g();
            Save(s, "both.eml");
            OpenSsl("smime -decrypt -in both.eml -recip cert.pem -inkey key.pem -out signed.eml");
            Assert.EndsWith("Compte rendu de consultation\r\n", OpenSsl("smime -verify -noverify -in signed.eml"));
            var d = Reader(s);
            d.b(Id());
            d.l();
            Assert.Equal(Body, d.ah());
            Assert.Contains("CN=Docteur", d.x().u());
        }

        [Fact]
        public void RefusesATamperedMessageAndAWrongKey()
        {
            var s = Engine();
            s.b(Id());
            s.h(Body);
            s.n();
            var v = Engine();
            v.d(s.q());
            v.h(Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(s.ah()).Replace("consultation", "Consultation")));
            Assert.Equal(196, Assert.ThrowsAny<ipm80o>(() => v.d()).a());

            var e = Engine();
            e.a(File.ReadAllBytes(F("cert.pem")));
            e.h(Body);
            e.h();
            var d = Reader(e);
            d.b(new ipm80d2(6, F("other.pem"), "", "*"));
            var error = Assert.ThrowsAny<ipm80o>(() => d.f());
            Assert.Equal(192, error.a());
            Assert.Contains("cannot be used to decrypt", error.Message);
        }
    }
}
