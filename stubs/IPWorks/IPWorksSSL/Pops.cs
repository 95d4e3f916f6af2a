// Stand-in for nsoftware.IPWorksSSL.Pops (POP3 client component of IP*Works! SSL), own code written from PopRetriever.Connection.cs and test.cs: plain POP3 over TcpClient
// (USER/PASS, STAT, LIST, UIDL, RETR, TOP, DELE, QUIT). Retrieve fires StartTransfer, one Transfer per body line, EndTransfer; PITrail: 0 sent, 1 received.
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace nsoftware.IPWorksSSL
{
	public class Pops : Component
	{
		public delegate void OnConnectionStatusHandler(object sender, PopsConnectionStatusEventArgs e);

		public delegate void OnStartTransferHandler(object sender, PopsStartTransferEventArgs e);

		public delegate void OnTransferHandler(object sender, PopsTransferEventArgs e);

		public delegate void OnEndTransferHandler(object sender, PopsEndTransferEventArgs e);

		public delegate void OnPITrailHandler(object sender, PopsPITrailEventArgs e);

		public event OnConnectionStatusHandler OnConnectionStatus;

		public event OnStartTransferHandler OnStartTransfer;

		public event OnTransferHandler OnTransfer;

		public event OnEndTransferHandler OnEndTransfer;

		public event OnPITrailHandler OnPITrail;

		private LineClient conn;

		private bool inTransfer;

		public Pops() { }

		public Pops(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Pops (stand-in)";

		public string MailServer { get; set; } = "";

		public int MailPort { get; set; } = 110;

		public string User { get; set; } = "";

		public string Password { get; set; } = "";

		public int Timeout { get; set; } = 60;

		public PopsSSLStartModes SSLStartMode { get; set; } = PopsSSLStartModes.sslNone;

		public bool Connected => conn != null;

		public int MessageCount { get; private set; }

		public int MessageNumber { get; set; } = 1;

		public string MessageUID => Cmd("UIDL " + MessageNumber).Split(' ')[2];

		public string MessageHeadersString { get; private set; } = "";

		public string MessageText { get; private set; } = "";

		public void Connect()
		{
			if (conn != null) Disconnect();
			try { conn = new LineClient(MailServer, MailPort, Timeout); }
			catch (IOException e) { throw new IPWorksSSLPopsException(102, e.Message); }
			try
			{
				Reply();
				Cmd("USER " + User);
				Cmd("PASS " + Password);
				MessageCount = int.Parse(Cmd("STAT").Split(' ')[1]);
			}
			catch
			{
				Drop();
				throw;
			}
			OnConnectionStatus?.Invoke(this, new PopsConnectionStatusEventArgs("Connected", MailServer + ":" + MailPort));
		}

		public void Disconnect()
		{
			if (conn == null) return;
			try { if (!inTransfer) Cmd("QUIT"); }
			catch (IPWorksSSLPopsException) { }
			Drop();
			OnConnectionStatus?.Invoke(this, new PopsConnectionStatusEventArgs("Disconnected", MailServer + ":" + MailPort));
		}

		public void Delete()
		{
			Cmd("DELE " + MessageNumber);
		}

		public void Retrieve()
		{
			long size = long.Parse(Cmd("LIST " + MessageNumber).Split(' ')[2]);
			Fetch("RETR " + MessageNumber, size);
		}

		public void RetrieveHeaders()
		{
			Fetch("TOP " + MessageNumber + " 0", -1);
		}

		private void Fetch(string command, long size)
		{
			Cmd(command);
			inTransfer = true;
			try
			{
				StringBuilder text = new StringBuilder();
				string line;
				while ((line = Data()) != null && line.Length > 0) text.Append(line).Append("\r\n");
				MessageHeadersString = text.ToString();
				long bytes = text.Length + 2;
				text.Clear();
				if (size < 0)
				{
					while (line != null) line = Data();
					return;
				}
				OnStartTransfer?.Invoke(this, new PopsStartTransferEventArgs());
				while (line != null && (line = Data()) != null)
				{
					text.Append(line).Append("\r\n");
					bytes += line.Length + 2;
					OnTransfer?.Invoke(this, new PopsTransferEventArgs(bytes, size > 0 ? (int)Math.Min(100, bytes * 100 / size) : 100, line));
				}
				MessageText = text.ToString();
				OnEndTransfer?.Invoke(this, new PopsEndTransferEventArgs());
			}
			finally
			{
				inTransfer = false;
			}
		}

		private string Data()
		{
			string line = Read();
			if (line == ".") return null;
			return line.StartsWith(".") ? line.Substring(1) : line;
		}

		private string Cmd(string command)
		{
			LineClient c = conn ?? throw new IPWorksSSLPopsException(101, "Non connecté au serveur POP3");
			OnPITrail?.Invoke(this, new PopsPITrailEventArgs(0, command));
			try { c.WriteLine(command); }
			catch (IOException e) { Drop(); throw new IPWorksSSLPopsException(102, e.Message); }
			return Reply();
		}

		private string Reply()
		{
			string line = Read();
			OnPITrail?.Invoke(this, new PopsPITrailEventArgs(1, line));
			if (!line.StartsWith("+OK")) throw new IPWorksSSLPopsException(118, line);
			return line;
		}

		private string Read()
		{
			LineClient c = conn ?? throw new IPWorksSSLPopsException(101, "Non connecté au serveur POP3");
			try { return c.ReadLine(); }
			catch (IOException e) { Drop(); throw new IPWorksSSLPopsException(102, e.Message); }
		}

		private void Drop()
		{
			conn?.Close();
			conn = null;
			MessageCount = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Drop();
			base.Dispose(disposing);
		}
	}
}
