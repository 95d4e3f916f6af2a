// Own helper of the Pops and Smtps stand-ins (no maker's counterpart): a dialogue of CRLF lines over TcpClient; every network failure comes out as IOException.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace nsoftware.IPWorksSSL
{
	internal class LineClient
	{
		internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

		private static readonly Encoding Utf8 = new UTF8Encoding(false, true);

		private readonly TcpClient tcp = new TcpClient();

		private Stream net, reader;

		internal Encoding WriteEncoding = Latin1;

		internal LineClient(string host, int port, int timeout)
		{
			try
			{
				if (!tcp.ConnectAsync(host, port).Wait(timeout > 0 ? timeout * 1000 : -1))
					throw new TimeoutException("délai de connexion dépassé");
				tcp.ReceiveTimeout = tcp.SendTimeout = timeout * 1000;
				net = tcp.GetStream();
				reader = new BufferedStream(net);
			}
			catch (Exception e) when (!(e is IOException))
			{
				Close();
				throw new IOException(host + ":" + port + " : " + e.GetBaseException().Message, e);
			}
		}

		internal string ReadLine()
		{
			MemoryStream line = new MemoryStream();
			try
			{
				int c;
				while ((c = reader.ReadByte()) != '\n')
				{
					if (c < 0) throw new IOException("connexion fermée par le serveur");
					line.WriteByte((byte)c);
				}
			}
			catch (Exception e) when (e is ObjectDisposedException || e is SocketException || e is NullReferenceException)
			{
				throw new IOException(e.Message, e);
			}
			byte[] data = line.ToArray();
			int length = data.Length > 0 && data[data.Length - 1] == '\r' ? data.Length - 1 : data.Length;
			// a line that is valid UTF-8 is read as UTF-8 (8bit text in UTF-8), any other as ISO-8859-1
			try { return Utf8.GetString(data, 0, length); }
			catch (DecoderFallbackException) { return Latin1.GetString(data, 0, length); }
		}

		internal void WriteLine(string text)
		{
			byte[] data = WriteEncoding.GetBytes(text + "\r\n");
			try { net.Write(data, 0, data.Length); }
			catch (Exception e) when (e is ObjectDisposedException || e is SocketException || e is NullReferenceException)
			{
				throw new IOException(e.Message, e);
			}
		}

		internal void Close()
		{
			tcp.Close();
		}
	}
}
