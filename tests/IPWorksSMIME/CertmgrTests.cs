using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // Certmgr through its public calls, on PFX and PEM stores made by openssl for the test.
    public class CertmgrTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "certmgr" + Guid.NewGuid().ToString("N"));
        readonly Certmgr cm = new Certmgr();
        readonly List<string> listed = new List<string>();

        public CertmgrTests()
        {
            Directory.CreateDirectory(dir);
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=Docteur/O=Apimail");
            OpenSsl("pkcs12 -export -in cert.pem -inkey key.pem -out id.pfx -passout pass:secret -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            cm.OnCertList += (s, e) => listed.Add(e.CertSubject + (e.HasPrivateKey ? " +key" : ""));
        }

        public void Dispose()
        {
            cm.Dispose();
            Directory.Delete(dir, true);
        }

        string F(string name) => Path.Combine(dir, name);

        string OpenSsl(string args, string program = "openssl")
        {
            var p = Process.Start(new ProcessStartInfo(program, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd();
            string error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, error);
            return output;
        }

        void Store(CertStoreTypes type, string name, string password)
        {
            cm.CertStoreType = type;
            cm.CertStore = F(name);
            cm.CertStorePassword = password;
        }

        [Fact]
        public void ListsAPfxStoreAndRefusesAWrongPassword()
        {
            Store(CertStoreTypes.cstPFXFile, "id.pfx", "secret");
            Assert.Contains("CN=Docteur", cm.ListStoreCertificates());
            Assert.Equal(new[] { "O=Apimail, CN=Docteur +key" }, listed);
            cm.CertStorePassword = "wrong";
            Assert.Equal(271, Assert.Throws<IPWorksSMIMECertmgrException>(() => cm.ListStoreCertificates()).Code);
        }

        [Fact]
        public void CreatesACertificateInAPfxStore()
        {
            Store(CertStoreTypes.cstPFXFile, "new.pfx", "pw");
            cm.CreateCertificate("CN=Cabinet, O=Apimail", 42);
            Assert.True(cm.Cert.PrivateKeyAvailable);
            Assert.Equal("2A", cm.Cert.SerialNumber);
            Assert.Contains("CN = Cabinet", OpenSsl("pkcs12 -in new.pfx -passin pass:pw -nodes"));
            Assert.Contains("PRIVATE KEY", OpenSsl("pkcs12 -in new.pfx -passin pass:pw -nodes"));
        }

        [Fact]
        public void ImportsCreatesIssuesExportsAndDeletesInAPemStore()
        {
            Store(CertStoreTypes.cstPEMKeyFile, "store.pem", "");
            cm.ImportCertificate(F("id.pfx"), "secret", "*");
            cm.CreateCertificate("CN=Secretariat, O=Apimail", 7);
            cm.Cert = new Certificate(CertStoreTypes.cstPEMKeyFile, F("store.pem"), "", "Docteur");
            cm.IssueCertificate("CN=Remplacant, O=Apimail", 9);
            Assert.Equal(2, cm.ShowCertificateChain().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
            cm.ListStoreCertificates();
            Assert.Equal(new[] { "O=Apimail, CN=Docteur +key", "CN=Secretariat, O=Apimail +key", "CN=Remplacant, O=Apimail +key" }, listed);

            cm.Cert = new Certificate(CertStoreTypes.cstPEMKeyFile, F("store.pem"), "", "Remplacant");
            cm.ExportCertificate(F("out.pfx"), "x");
            Assert.Contains("CN = Remplacant", OpenSsl("pkcs12 -in out.pfx -passin pass:x -nodes"));
            cm.SaveCertificate(F("out.pem"));
            Assert.Contains("out.pem: OK", OpenSsl("verify -CAfile cert.pem out.pem"));
            cm.ReadCertificate(F("out.pem"));
            Assert.Contains("CN=Remplacant", cm.Cert.Subject);

            cm.Cert = new Certificate(CertStoreTypes.cstPEMKeyFile, F("store.pem"), "", "Secretariat");
            cm.DeleteCertificate();
            listed.Clear();
            cm.ListStoreCertificates();
            Assert.Equal(2, listed.Count);
            Assert.DoesNotContain("Secretariat", File.ReadAllText(F("store.pem")));
        }

        [Fact]
        public void SignsARequestAndImportsTheSignedCertificate()
        {
            string keys = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
            int before = Directory.Exists(keys) ? Directory.GetFiles(keys).Length : 0;
            string name = "apimail" + Guid.NewGuid().ToString("N");
            cm.Config("CertKeyLength=2048");
            cm.CreateKey(name);
            Assert.Equal(221, Assert.Throws<IPWorksSMIMECertmgrException>(() => cm.CreateKey(name)).Code);
            string csr = cm.GenerateCSR("CN=Demande, O=Apimail", name);
            File.WriteAllText(F("req.csr"), csr);
            Assert.Contains("(2048 bit)", OpenSsl("req -in req.csr -verify -noout -text"));
            Store(CertStoreTypes.cstPEMKeyFile, "ca.pem", "");
            File.WriteAllText(F("ca.pem"), File.ReadAllText(F("cert.pem")) + File.ReadAllText(F("key.pem")));
            cm.Cert = new Certificate(CertStoreTypes.cstPEMKeyFile, F("ca.pem"), "", "*");
            string signed = cm.SignCSR(Encoding.ASCII.GetBytes(csr), 77);
            cm.ImportSignedCSR(Encoding.ASCII.GetBytes(signed), name);
            cm.DeleteKey(name);
            cm.ListStoreCertificates();
            Assert.Contains("CN=Demande, O=Apimail +key", listed);
            Assert.Equal(before, Directory.Exists(keys) ? Directory.GetFiles(keys).Length : 0);
        }

        [Fact]
        public void ListsAndExportsForSshTheDsaKeyOfAPemStore()
        {
            OpenSsl("dsaparam -out dsa.param 1024");
            OpenSsl("req -x509 -newkey dsa:dsa.param -nodes -keyout pkcs8.pem -out dsa.crt -days 2 -subj /CN=Dsa");
            OpenSsl("pkey -in pkcs8.pem -traditional -out dsakey.pem");
            OpenSsl("x509 -in dsa.crt -pubkey -noout -out dsapub.pem");
            File.WriteAllText(F("dsa.pem"), File.ReadAllText(F("dsa.crt")) + File.ReadAllText(F("dsakey.pem")));
            Store(CertStoreTypes.cstPEMKeyFile, "dsa.pem", "");
            cm.CreateCertificate("CN=Cabinet", 5);
            Assert.Contains("DSA PRIVATE KEY", File.ReadAllText(F("dsa.pem")));
            cm.ListStoreCertificates();
            Assert.Equal(new[] { "CN=Dsa +key", "CN=Cabinet +key" }, listed);

            cm.Cert = new Certificate(CertStoreTypes.cstPEMKeyFile, F("dsa.pem"), "", "Dsa");
            string expected = OpenSsl("-i -m PKCS8 -f dsapub.pem", "ssh-keygen").Trim();
            cm.Config("CertificateOutputFormat=OpenSSHPublicKey");
            cm.SaveCertificate(F("dsa.pub"));
            Assert.Equal(expected, File.ReadAllText(F("dsa.pub")).Trim());
            cm.Config("CertificateOutputFormat=SSH2PublicKey");
            cm.SaveCertificate(F("dsa.ssh2"));
            Assert.Equal(expected, OpenSsl("-i -f dsa.ssh2", "ssh-keygen").Trim());
        }
    }
}
