// Stand-in for nsoftware.IPWorksSSL.Smtps (SMTP client component of IP*Works! SSL), own code written from SmtpSender.Settings.cs and test.cs: plain SMTP over TcpClient.
// Send(): EHLO, AUTH PLAIN when User is set, MAIL FROM, RCPT TO for every address of SendTo, Cc and BCc, DATA, QUIT. The data sent is
// MessageHeadersString, a blank line and MessageText; with no MessageHeadersString, MessageText is sent as the whole raw message (headers included).
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace nsoftware.IPWorksSSL
{
	public class Smtps : Component
	{
		private LineClient conn;

		public Smtps() { }

		public Smtps(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Smtps (stand-in)";

		public string MailServer { get; set; } = "";

		public int MailPort { get; set; } = 25;

		public string User { get; set; } = "";

		public string Password { get; set; } = "";

		public int Timeout { get; set; } = 60;

		public string From { get; set; } = "";

		public string SendTo { get; set; } = "";

		public string Cc { get; set; } = "";

		public string BCc { get; set; } = "";

		public string MessageHeadersString { get; set; } = "";

		public string MessageText { get; set; } = "";

		public void Send()
		{
			List<string> recipients = Addresses(SendTo).Concat(Addresses(Cc)).Concat(Addresses(BCc)).ToList();
			if (recipients.Count == 0) throw new IPWorksSSLSmtpsException(101, "Aucun destinataire");
			string message = string.IsNullOrEmpty(MessageHeadersString) ? MessageText : MessageHeadersString.TrimEnd('\r', '\n') + "\r\n\r\n" + MessageText;
			try
			{
				conn = new LineClient(MailServer, MailPort, Timeout);
				Reply(220);
				Cmd("EHLO " + Environment.MachineName, 250);
				if (!string.IsNullOrEmpty(User))
					Cmd("AUTH PLAIN " + Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + User + "\0" + Password)), 235);
				Cmd("MAIL FROM:<" + Addresses(From).FirstOrDefault() + ">", 250);
				foreach (string to in recipients) Cmd("RCPT TO:<" + to + ">", 250, 251);
				Cmd("DATA", 354);
				conn.WriteEncoding = message.Any(c => c > 255) ? Encoding.UTF8 : LineClient.Latin1;
				foreach (string line in message.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
					conn.WriteLine(line.StartsWith(".") ? "." + line : line);
				Cmd(".", 250);
				Cmd("QUIT", 221);
			}
			catch (IOException e)
			{
				throw new IPWorksSSLSmtpsException(102, e.Message);
			}
			finally
			{
				conn?.Close();
				conn = null;
			}
		}

		private static IEnumerable<string> Addresses(string list)
		{
			foreach (string item in (list ?? "").Split(',', ';'))
			{
				int open = item.IndexOf('<'), close = item.IndexOf('>', open + 1);
				string address = open >= 0 && close > open ? item.Substring(open + 1, close - open - 1) : item;
				if (address.Trim().Length > 0) yield return address.Trim();
			}
		}

		private void Cmd(string command, params int[] codes)
		{
			conn.WriteLine(command);
			Reply(codes);
		}

		private void Reply(params int[] codes)
		{
			string line;
			do line = conn.ReadLine(); while (line.Length > 3 && line[3] == '-');
			int.TryParse(line.Length >= 3 ? line.Substring(0, 3) : "", out int code);
			if (Array.IndexOf(codes, code) < 0) throw new IPWorksSSLSmtpsException(code, line);
		}
	}
}
