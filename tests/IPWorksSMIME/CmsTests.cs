using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using nsoftware.core;
using nsoftware.core.j2cs;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // The CMS layer under Smime (issue [lib-smime], first part): BER reading and writing of the signed and enveloped structures against openssl.
    public class CmsTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "cms" + Guid.NewGuid().ToString("N"));
        const string Message = "Content-Type: text/plain\r\n\r\nCompte rendu\r\n";

        public CmsTests()
        {
            Directory.CreateDirectory(dir);
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=Docteur/O=Apimail");
            File.WriteAllText(Path.Combine(dir, "msg.txt"), Message);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string OpenSsl(string args)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output;
        }

        ipm80ge Certificate()
        {
            var cert = new ipm80ge();
            cert.a(Convert.FromBase64String(string.Concat(File.ReadAllLines(Path.Combine(dir, "cert.pem")).Where(l => !l.StartsWith("-----")))));
            return cert;
        }

        [Fact]
        public void ReadsASignatureMadeByOpenssl()
        {
            OpenSsl("cms -sign -in msg.txt -signer cert.pem -inkey key.pem -binary -nodetach -md sha1 -outform DER -out signed.der");
            var content = new ipm80b();
            var info = new ipm80cc();
            info.eq(new ipm80cd(new ipm80l(File.ReadAllBytes(Path.Combine(dir, "signed.der"))), content));
            var signed = (ipm80bl)info.b.aez;
            var text = (ipm80ft)signed.c.b.aez;
            Assert.Equal("Content-Type: text/plain", text.alp);
            Assert.Equal("Compte rendu\r\n", Encoding.ASCII.GetString(content.b()));
            Assert.Equal(ipm80ce.a(Encoding.ASCII.GetBytes(Message)), text.alo);
            var signer = signed.f.a(0);
            var cert = ((ipm80ds)signed.d.afa.d(0)).a;
            Assert.Equal(cert.a.b.a, signer.b.b.a);
            var key = (ipm80fe)cert.a.g.c;
            var digest = new ipm80hc();
            digest.a(RsaPkcs1.Decrypt(signer.f.a, key.a.a, key.b.a));
            byte[] attributes = signer.d.d();
            attributes[0] = 0x31;
            Assert.Equal(ipm80ce.a(attributes), digest.b.a);
        }

        [Fact]
        public void WritesAnEnvelopeOpensslOpens()
        {
            var cert = Certificate();
            var key = (ipm80fe)cert.a.g.c;
            byte[] secret = new byte[24], iv = new byte[8];
            new nsoftware.core.ipm80e().a(secret);
            new nsoftware.core.ipm80e().a(iv);
            var info = new ipm80i5();
            info.a.a = ipm80ff.h;
            var envelope = new ipm80hb();
            var recipient = new ipm80ib();
            recipient.b.a = cert.a.d;
            recipient.b.b = cert.a.b;
            recipient.c.a.a = ipm80ff.c;
            recipient.d.a = RsaPkcs1.Encrypt(secret, key.a.a, key.b.a, false);
            envelope.b.a(recipient);
            envelope.c.a.a = ipm80ff.g;
            envelope.c.b.a.a = ipm80ff.ag;
            envelope.c.b.b = new ipm80gq(iv);
            info.b.aez = envelope;
            var output = new ipm80d(Path.Combine(dir, "env.der"));
            output.dy(info.d());
            var writer = new TripleDesEncryptingWriter(new ipm80iy(0xa0, output, info.jf, true), secret, iv, new byte[0]);
            writer.dy(Encoding.ASCII.GetBytes(Message));
            writer.d0();
            Assert.Equal(Message, OpenSsl("cms -decrypt -in env.der -inform DER -recip cert.pem -inkey key.pem"));
        }
    }
}
