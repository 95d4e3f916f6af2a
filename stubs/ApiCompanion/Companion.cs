// Stand-in for the Apicrypt 2 companion service: answers the orders of BRILALIN.APICRYPT2.Communicator clients on a named pipe
// from a key folder ({folder}/clefs/{key}.1yy, yy = year of the key, certificates *.pem/*.cer/*.crt) and the mails it holds for each key ({mails}/{key}/*.eml).
// Usage: mono ApiCompanion.exe KEY_FOLDER [MAIL_FOLDER] [PIPE_NAME]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using BRILALIN.APICRYPT2.Communicator;
using BRILALIN.APICRYPT2.Communicator.Translator;

namespace ApiCompanion
{
	public class Companion
	{
		public const string DefaultPipe = "ApiPipe";
		private static readonly string[] CertExtensions = { ".pem", ".cer", ".crt" };
		private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
		private readonly string pipeName, keyFolder, mailFolder;
		private readonly XMLOrderTranslator translator = new XMLOrderTranslator();
		private readonly List<NamedPipeServerStream> open = new List<NamedPipeServerStream>();
		private readonly Dictionary<string, string> ready = new Dictionary<string, string>();
		private string selectedKey;
		private List<string> messages = new List<string>();
		private volatile bool stopping;
		private Thread listener;

		public Companion(string keyFolder, string mailFolder, string pipeName = DefaultPipe)
		{
			this.keyFolder = keyFolder;
			this.mailFolder = mailFolder;
			this.pipeName = pipeName;
		}

		public static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("Usage : ApiCompanion.exe DOSSIER_CLEFS [DOSSIER_MAILS] [NOM_PIPE]");
				return;
			}
			Companion companion = new Companion(args[0], args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : DefaultPipe);
			Console.WriteLine("Compagnon APICRYPT2 sur le pipe {0} : clefs {1}, messages {2}", companion.pipeName, companion.keyFolder, companion.mailFolder);
			companion.Listen();
		}

		public Companion Start()
		{
			listener = new Thread(Listen) { IsBackground = true, Name = "Compagnon APICRYPT2" };
			listener.Start();
			return this;
		}

		public void Stop()
		{
			stopping = true;
			using (NamedPipeClientStream wake = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
			{
				try { wake.Connect(500); } catch (Exception) { }
			}
			lock (open)
			{
				open.ForEach(s => s.Dispose());
			}
			if (listener != null)
			{
				listener.Join(2000);
			}
		}

		// One server instance waits while the connected clients are served each on its own thread
		// (MailReceiver keeps its connection while its fetch threads open their own).
		private void Listen()
		{
			while (!stopping)
			{
				NamedPipeServerStream server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
				lock (open)
				{
					open.Add(server);
				}
				try
				{
					server.WaitForConnection();
				}
				catch (Exception)
				{
					Close(server);
					Thread.Sleep(stopping ? 0 : 200);
					continue;
				}
				if (stopping)
				{
					Close(server);
					break;
				}
				new Thread(() => Serve(server)) { IsBackground = true, Name = "Client APICRYPT2" }.Start();
			}
		}

		private void Serve(NamedPipeServerStream server)
		{
			try
			{
				BinaryReader reader = new BinaryReader(server, Encoding.UTF8);
				BinaryWriter writer = new BinaryWriter(server, Encoding.UTF8);
				while (!stopping)
				{
					writer.Write(Answer(reader.ReadString()));
					writer.Flush();
				}
			}
			catch (Exception)
			{
				// the client has left
			}
			finally
			{
				Close(server);
			}
		}

		private void Close(NamedPipeServerStream server)
		{
			lock (open)
			{
				open.Remove(server);
			}
			server.Dispose();
		}

		public string Answer(string orderText)
		{
			OrderResponse response;
			try
			{
				Order order = translator.ParseOrder(orderText);
				lock (ready)
				{
					response = Execute(order);
				}
			}
			catch (Exception e)
			{
				response = Error(10, "Ordre illisible : {0}", e.Message);
			}
			return translator.Translate(response);
		}

		private OrderResponse Execute(Order order)
		{
			string key = order.Param("keyName") ?? "", folder;
			switch (order.Action)
			{
				case "apicrypt_getKeyList":
					if ((folder = KeyFolder(order.Param("folder"))) == null)
					{
						return Error(2, "Dossier de clefs introuvable : {0}", order.Param("folder"));
					}
					return Success(Keys(folder).Select(name => new XElement("key", name)));
				case "apicrypt_getCertificatList":
					if ((folder = KeyFolder(order.Param("folder"))) == null)
					{
						return Error(2, "Dossier de certificats introuvable : {0}", order.Param("folder"));
					}
					return Success(Directory.GetFiles(folder).Where(f => CertExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
						.OrderBy(f => f, StringComparer.Ordinal).Select(f => new XElement("cert", Path.GetFileNameWithoutExtension(f))));
				case "apicrypt_initApicrypt2":
					string user = order.Param("username") ?? "";
					if ((folder = KeyFolder(order.Param("keyfolder"))) == null)
					{
						return Error(2, "Dossier de clefs introuvable : {0}", order.Param("keyfolder"));
					}
					string[] keys = Keys(folder);
					if (keys.Length == 0)
					{
						return Error(3, "Aucune clef APICRYPT dans le dossier {0}", folder);
					}
					if (!keys.Contains(user))
					{
						return Error(4, "Clef inconnue : {0}", user);
					}
					if (string.IsNullOrEmpty(order.Param("password")))
					{
						return Error(5, "Mot de passe absent pour la clef {0}", user);
					}
					ready[user] = folder;
					return Success();
				case "apicrypt_IsReady":
					return ready.ContainsKey(key) ? Success() : Error(1, "La clef {0} n'est pas initialisée sur le service", key);
				case "apicrypt_selectKey":
					if (!ready.TryGetValue(key, out folder))
					{
						return Error(1, "La clef {0} n'est pas initialisée sur le service", key);
					}
					string file = Path.Combine(folder, "clefs", string.Format("{0}.1{1:yy}", key, DateTime.Now));
					if (!File.Exists(file))
					{
						return Error(9, "Clef {0} périmée : pas de fichier {1}", key, Path.GetFileName(file));
					}
					selectedKey = key;
					messages = Mails(key);
					return Success();
				case "mail_getMessageCount":
					if (selectedKey == null)
					{
						return Error(6, "Aucune clef sélectionnée");
					}
					messages = Mails(selectedKey);
					return Success(new XElement("count", messages.Count));
				case "mail_getMessage":
				case "mail_deleteMessage":
					if (selectedKey == null)
					{
						return Error(6, "Aucune clef sélectionnée");
					}
					int number;
					string mailFile = int.TryParse(order.Param("numero"), out number) && number >= 1 && number <= messages.Count ? messages[number - 1] : null;
					if (mailFile == null || !File.Exists(mailFile))
					{
						return Error(7, "Message {0} introuvable pour la clef {1}", order.Param("numero"), selectedKey);
					}
					if (order.Action == "mail_deleteMessage")
					{
						File.Delete(mailFile);
						messages[number - 1] = null;
						return Success();
					}
					OrderData mail = new OrderData();
					mail.SetAttributeValue("uid", Path.GetFileName(mailFile));
					mail.Value = File.ReadAllText(mailFile, Latin1);
					return new OrderResponse(0, "", mail);
				default:
					return Error(8, "Action inconnue : {0}", order.Action);
			}
		}

		// The folder named in the order (Windows separators accepted), else the service's own key folder.
		private string KeyFolder(string given)
		{
			string folder = (given ?? "").Replace('\\', Path.DirectorySeparatorChar);
			if (folder.Length > 0 && Directory.Exists(folder))
			{
				return folder;
			}
			return !string.IsNullOrEmpty(keyFolder) && Directory.Exists(keyFolder) ? keyFolder : null;
		}

		private static string[] Keys(string folder)
		{
			string clefs = Path.Combine(folder, "clefs");
			return Directory.Exists(clefs) ? Directory.GetFiles(clefs, "*.1??").Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(k => k, StringComparer.Ordinal).ToArray() : new string[0];
		}

		// Numbers stay fixed until the next count or key selection: a deleted message leaves its place empty.
		private List<string> Mails(string key)
		{
			string folder = string.IsNullOrEmpty(mailFolder) ? null : Path.Combine(mailFolder, key);
			return folder != null && Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml").OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();
		}

		private static OrderResponse Success(params object[] content)
		{
			OrderData data = new OrderData();
			data.Add(content);
			return new OrderResponse(0, "", data);
		}

		private static OrderResponse Error(int code, string format, params object[] args)
		{
			return new OrderResponse(code, string.Format(format, args), null);
		}
	}
}
