using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ApimailCore;
using MailStore;
using Xunit;

namespace Security.Tests.App
{
    // Send (issue [send]): SmtpSender builds the mail and sends it to the local SMTP server of tests/servers.sh.
    public class SendTests
    {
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
            string maildir = Path.Combine(Environment.GetEnvironmentVariable("SERVERS_STATE") ?? "/var/tmp/security-servers", "mail", "test", "new");
            string delivered = null;
            for (int i = 0; i < 50 && delivered == null; i++, Thread.Sleep(100))
                delivered = Directory.GetFiles(maildir).Select(File.ReadAllText).FirstOrDefault(t => t.Contains(subject));
            Assert.NotNull(delivered);
            Assert.Contains("Cc: other@localhost", delivered);
            Assert.Contains("cr.pdf", delivered);
            Assert.Contains("notes.txt", delivered);

            var empty = new EmailWrapper(true);
            empty.setEmailFrom("dr.martin@example.org");
            empty.setSubject("sans destinataire");
            SmtpSender refused = Sender(empty);
            Assert.NotEqual(0, refused.send());
            Assert.NotEqual("", refused.getErrorString());
        }
    }
}
