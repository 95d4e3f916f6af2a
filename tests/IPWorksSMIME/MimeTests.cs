using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using nsoftware.core;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace Security.Tests.IPWorksSMIME
{
    // Mime: the engine behind the licence check encodes and decodes; python3's email package reads and writes the other side.
    public class MimeTests
    {
        const string Text = "Bonjour,\r\nvoici les résultats = 42.\r\n";
        static readonly byte[] Binary = Enumerable.Range(0, 700).Select(i => (byte)(i * 7)).ToArray();

        static byte[] Python(string script, byte[] input)
        {
            var p = Process.Start(new ProcessStartInfo("python3", "-c \"" + script.Replace("\"", "\\\"") + "\"")
            { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
            p.StandardInput.BaseStream.Write(input, 0, input.Length);
            p.StandardInput.Close();
            var output = new MemoryStream();
            p.StandardOutput.BaseStream.CopyTo(output);
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output.ToArray();
        }

        static ipm80ef Part(string type, int encoding, string name, string filename)
        {
            var part = new ipm80ef();
            part.l(type);
            part.a(encoding);
            part.i(name);
            part.b(filename);
            return part;
        }

        // Encodes a text part, a file part and a base64 part with headers into one message (headers included).
        internal static byte[] Encode()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Binary);
            var mime = new Mime().obj;
            mime.ar("IncludeHeaders=true");
            mime.e("From: Médecin <doc@example.org>\r\nSubject: Résultats d'analyse");
            var text = Part("text/plain", 1, "", "");
            text.e("charset=\"utf-8\"");
            text.a(Encoding.UTF8.GetBytes(Text));
            var attached = Part("application/octet-stream", 2, "", "scan.bin");
            attached.k(file);
            var data = Part("application/pdf", 2, "report.pdf", "");
            data.a(Encoding.ASCII.GetBytes("%PDF-1.4 report"));
            mime.j().Add(text);
            mime.j().Add(attached);
            mime.j().Add(data);
            mime.u();
            File.Delete(file);
            return mime.k();
        }

        static ipm80dg Decode(byte[] message)
        {
            var mime = new Mime().obj;
            mime.a(message);
            mime.n();
            return mime;
        }

        [Fact]
        public void EncodesAndDecodesTextFileAndBase64Parts()
        {
            var mime = Decode(Encode());
            Assert.Equal("multipart/mixed", mime.m());
            Assert.Equal("Résultats d'analyse", mime.r().Cast<ipm80dz>().Single(h => h.b("Subject")).a());
            Assert.Equal(3, mime.t());
            Assert.Equal(new[] { "text/plain", "application/octet-stream", "application/pdf" }, Enumerable.Range(0, 3).Select(i => mime.b(i).g()));
            Assert.Equal(Text, Encoding.UTF8.GetString(mime.h(0)));
            Assert.Equal("scan.bin", mime.b(1).v());
            Assert.Equal(Binary, mime.h(1));
            Assert.Equal("report.pdf", mime.b(2).l());
            Assert.Equal(2, mime.b(2).t());
            Assert.Equal("%PDF-1.4 report", Encoding.ASCII.GetString(mime.h(2)));
            string decoded = mime.b(1).p();
            Assert.Equal(Binary, File.ReadAllBytes(decoded));
            File.Delete(decoded);
        }

        [Fact]
        public void PythonReadsWhatItEncodes()
        {
            string output = Encoding.UTF8.GetString(Python(
                "import sys, email, hashlib\n" +
                "m = email.message_from_binary_file(sys.stdin.buffer)\n" +
                "print(str(email.header.make_header(email.header.decode_header(m['Subject']))))\n" +
                "for p in m.walk():\n" +
                "  if not p.is_multipart(): print(p.get_content_type(), p.get_filename() or p.get_param('name'), hashlib.md5(p.get_payload(decode=True)).hexdigest())\n",
                Encode()));
            var md5 = System.Security.Cryptography.MD5.Create();
            Func<byte[], string> hex = b => BitConverter.ToString(md5.ComputeHash(b)).Replace("-", "").ToLowerInvariant();
            Assert.Equal(new[] {
                "Résultats d'analyse",
                "text/plain None " + hex(Encoding.UTF8.GetBytes(Text.Replace("\r\n", "\n"))),
                "application/octet-stream scan.bin " + hex(Binary),
                "application/pdf report.pdf " + hex(Encoding.ASCII.GetBytes("%PDF-1.4 report")) },
                output.Replace("\r", "").TrimEnd('\n').Split('\n'));
        }

        [Fact]
        public void DecodesWhatPythonEncodes()
        {
            byte[] message = Python(
                "import sys, email.message, email.policy\n" +
                "m = email.message.EmailMessage()\n" +
                "m['Subject'] = 'Compte rendu été'\n" +
                "m.set_content('Ligne un\\nLigne deux été\\n')\n" +
                "m.add_attachment(bytes(range(256)), maintype='image', subtype='png', filename='scan.png')\n" +
                "sys.stdout.buffer.write(m.as_bytes(policy=email.policy.SMTP))\n", new byte[0]);
            var mime = Decode(message);
            Assert.Equal("Compte rendu été", mime.r().Cast<ipm80dz>().Single(h => h.b("Subject")).a());
            Assert.Equal(2, mime.t());
            Assert.Equal("text/plain", mime.b(0).g());
            Assert.Equal("Ligne un\r\nLigne deux été\r\n", Encoding.UTF8.GetString(mime.h(0)));
            Assert.Equal("image/png", mime.b(1).g());
            Assert.Equal("scan.png", mime.b(1).v());
            Assert.Equal(Enumerable.Range(0, 256).Select(i => (byte)i).ToArray(), mime.h(1));
        }

        [Fact]
        public void DecodesAFileNameInThreeEncodedParts()
        {
            const string name = "Compte rendu échographique abdominal et pelvien du patient Jean-Édouard Dupont, février, résultats détaillés.pdf";
            byte[] message = Python(
                "import sys, email.message, email.policy\n" +
                "m = email.message.EmailMessage()\n" +
                "m.set_content('x')\n" +
                "m.add_attachment(b'%PDF', maintype='application', subtype='pdf', filename='" + name + "')\n" +
                "sys.stdout.buffer.write(m.as_bytes(policy=email.policy.SMTP))\n", new byte[0]);
            Assert.Contains("filename*2*=", Encoding.ASCII.GetString(message));
            Assert.Equal(name, Decode(message).b(1).v());
        }

        [Fact]
        public void PublicMethodsNeedALicence()
        {
            var mime = new Mime();
            Assert.Throws<LicenseException>(() => mime.EncodeToString());
            Assert.Throws<LicenseException>(() => new Mime("not-a-key"));
        }
    }
}
