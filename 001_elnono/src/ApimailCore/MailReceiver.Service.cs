/*
 * Drives mail retrieval through a local service reached over a named pipe. connect must succeed
 * first: it makes sure the configured key is active on the service, activating it with the stored
 * credentials if needed, and then selects it. retrieveMail starts ReceiveLoop on its own thread.
 * FetchMessage pulls one message over a fresh pipe connection and hands its text to
 * StartMessageInit, which runs InitializeMessage on a new thread. Stop sets the static
 * stopRequested flag, which connect, retrieveMail, FetchMessage and StartMessageInit check to skip
 * work or error dialogs.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ApimailCore;

namespace ApimailCore
{
	internal partial class MailReceiver : MailRetrieverBase
	{
		private bool deleteOldEnabled = false;
		private bool pendingFlag = false;
		private bool completedFlag = false;
		/// <summary>
		/// Returns 0 once the key named by the configured username is active and selected, or -1
		/// after any failure other than a thread abort, which is logged and rethrown. Steps run in
		/// this order: IsReady; then, only if IsReady fails, activation with username, password and
		/// key folder and a second IsReady; then selectKey. A nonzero ErrorCode from the second
		/// IsReady or from selectKey becomes an exception and ends in -1.
		/// </summary>
		public override int connect()
		{
			string text = null;
			try
			{
				this.pipeCommunicator.Connect();
				if (this.pipeCommunicator.IsConnected)
				{
					this.LogDebug("Connexion établie");
					text = this.options.OptionAPICRYPT2.Username;
					string text2 = this.options.OptionAPICRYPT2.Password;
					string text3 = this.options.OptionAPICRYPT2.KeyPath;
					this.LogDebug(string.Format("On vérifie si la clef ({0}) est active sur le service.", text));
					BRILALIN.APICRYPT2.Communicator.Order order = this.orderBuilder.SetAction("apicrypt_IsReady").AddOrReplaceParam("keyName", text).Build();
					BRILALIN.APICRYPT2.Communicator.OrderResponse orderResponse = this.pipeCommunicator.SendOrderTimeOut(order);
					this.LogOrder(orderResponse);
					// Any nonzero ErrorCode counts as not active. The activation reply itself is
					// not checked, only the IsReady that follows it.
					if (orderResponse.ErrorCode != 0)
					{
						this.LogDebug(string.Format("La clef ({0}) n'est pas activé sur le service. On l'active.", text));
						BRILALIN.APICRYPT2.Communicator.Order order2 = this.orderBuilder.SetAction("apicrypt_initApicrypt2").AddOrReplaceParam("username", text).AddOrReplaceParam("password", text2).AddOrReplaceParam("keyfolder", text3).Build();
						BRILALIN.APICRYPT2.Communicator.OrderResponse orderResponse2 = this.pipeCommunicator.SendOrderTimeOut(order2);
						// Passing the password as the secret masks it in the logged request.
						this.LogOrder(orderResponse2, text2);
						this.LogDebug(string.Format("On vérifie si la clef ({0}) est active sur le service.", text));
						BRILALIN.APICRYPT2.Communicator.Order order3 = this.orderBuilder.SetAction("apicrypt_IsReady").AddOrReplaceParam("keyName", text).Build();
						BRILALIN.APICRYPT2.Communicator.OrderResponse orderResponse3 = this.pipeCommunicator.SendOrderTimeOut(order3);
						this.LogOrder(orderResponse3);
						if (orderResponse3.ErrorCode != 0)
						{
							this.LogDebug(string.Format("Erreur durant l'activation de la clef : {0}", orderResponse3.ErrorPrettyMessage()));
							throw new Exception(orderResponse3.ErrorPrettyMessage());
						}
					}
					this.LogDebug(string.Format("La clef ({0}) est bien active sur le service.", text));
					this.LogDebug(string.Format("On sélectionne la clef ({0}) sur le service..", text));
					BRILALIN.APICRYPT2.Communicator.Order order4 = this.orderBuilder.SetAction("apicrypt_selectKey").AddOrReplaceParam("keyName", text).Build();
					BRILALIN.APICRYPT2.Communicator.OrderResponse orderResponse4 = this.pipeCommunicator.SendOrderTimeOut(order4);
					this.LogOrder(orderResponse4);
					if (orderResponse4.ErrorCode != 0)
					{
						this.LogDebug(string.Format("Erreur durant la selection de la clef : {0}", orderResponse4.ErrorPrettyMessage()));
						throw new Exception(orderResponse4.ErrorPrettyMessage());
					}
				}
				else
				{
					// A pipe that still reports not connected after Connect takes the same path as
					// any other failure and ends in -1.
					throw new Exception("La connexion au service n'a pas pu être établie.");
				}
			}
			catch (ThreadAbortException e)
			{
				this.LogDebug("on rentre ici");
				this.LogDebug(e.ToString());
				throw e;
			}
			catch (Exception ex2)
			{
				string text4 = string.Format("Impossible de se connecter au service APICRYPT2 - {0}", ex2.ToString());
				if (this.debugEnabled)
				{
					this.debugWindow.Log(text4);
				}
				// While stopping, the failure is only logged, so shutdown shows no dialog.
				// Otherwise the user sees it with code -201.
				if (!stopRequested)
				{
					string text2 = string.Format("Impossible de se connecter au service APICRYPT2 \r\n Erreur :\r\n{0}", ex2.ToString());
					MessageBox.Show(string.Format("Erreur [{0}] - {1}.", -201, text2));
				}
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Returns as soon as the receive thread has started, and the state argument is not read.
		/// If starting fails, the pipe is disconnected and, unless stopping, onRetrieveError is
		/// raised instead of throwing.
		/// </summary>
		public override void retrieveMail(object state)
		{
			try
			{
				this.LogDebug("Récupération des messages APICRYPT 2 début");
				this.LogDebug(string.Format("APImail : {0} ", Assembly.GetExecutingAssembly().GetName().Version.ToString()));
				// The thread is kept in receiveThread because Stop checks whether it is still
				// alive when the pipe is not connected.
				Thread thread = new Thread(new ThreadStart(this.ReceiveLoop));
				this.receiveThread = thread;
				thread.Name = "Thread de reception ";
				this.receiveThread.Priority = ThreadPriority.BelowNormal;
				this.LogDebug("Lancement du thread de récéption ");
				this.receiveThread.Start();
				this.LogDebug("Lancement du thread de récéption OK");
			}
			catch (ThreadAbortException e)
			{
				this.LogDebug("Lancement du thread de récéption ERR thread Abort");
				this.pipeCommunicator.Disconnect();
				throw e;
			}
			catch (Exception e2)
			{
				string str = "Lancement du thread de récéption ERR global";
				if (this.debugEnabled)
				{
					this.debugWindow.Log(str);
				}
				string text = e2.ToString();
				if (this.debugEnabled)
				{
					this.debugWindow.Log(text);
				}
				this.pipeCommunicator.Disconnect();
				if (!stopRequested)
				{
					this.raise_onRetrieveError(e2.ToString());
				}
			}
		}

		public override void deleteOldMail()
		{
		}

		public override unsafe void setOuptupObj(OutputTarget* target)
		{
			this.output = target;
		}

		/// <summary>
		/// Does not wait for shutdown. StopReceiving is queued on the thread pool when the pipe is
		/// connected or the receive thread is still alive; if neither holds, only the flag is set.
		/// </summary>
		public override void Stop()
		{
			string text;
			string text2;
			string str;
			str = "Arrêt demandé. Lancement du thread d'arrêt";
			if (this.debugEnabled)
			{
				this.debugWindow.Log(str);
			}
			// The flag is set before queuing, so any fetch that gets past its semaphore afterwards
			// skips its work. It is static, so it covers every MailReceiver in the process.
			stopRequested = true;
			if (this.pipeCommunicator.IsConnected)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.StopReceiving));
				text2 = "Lancement du thread d'arrêt OK";
				if (this.debugEnabled)
				{
					this.debugWindow.Log(text2);
				}
			}
			else
			{
				Thread thread = this.receiveThread;
				if (thread != null && thread.IsAlive)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.StopReceiving));
					text = "Lancement du thread d'arret OK";
					if (this.debugEnabled)
					{
						this.debugWindow.Log(text);
					}
				}
			}
		}

		/// <summary>
		/// Only records the setting for later use; nothing is deleted here and 0 is always
		/// returned.
		/// </summary>
		public override int deleteOlderThan(ValueType age)
		{
			this.deleteOldEnabled = true;
			this.deleteAge = age;
			return 0;
		}

		/// <summary>
		/// Each true assignment opens a new DebugWindow on a fixed log file, and false drops it.
		/// LogDebug and LogOrder check debugEnabled before touching the window.
		/// </summary>
		public override bool Debug
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.debugEnabled = value;
				if (value)
				{
					this.debugWindow = new ApimailV3.DebugWindow("c:\\apicrypt\\logReception.txt");
					return;
				}
				this.debugWindow = null;
			}
		}

		/// <summary>
		/// state must be a boxed int message number, or the cast throws. fetchSemaphore starts with
		/// 25 free slots, so a 26th caller blocks until a running call releases its slot in the
		/// finally. Each call asks the service for message num with mail_getMessage, then either
		/// shows the error or passes the response data to StartMessageInit.
		/// </summary>
		private void FetchMessage(object state)
		{
			try
			{
				activeWorkers++;
				int num = (int)state;
				fetchSemaphore.WaitOne();
				// The flag is checked after the wait, so fetches queued behind the semaphore do
				// nothing once Stop has been called.
				if (!stopRequested)
				{
					string text2 = "ApiPipe";
					BRILALIN.APICRYPT2.Communicator.Translator.XMLOrderTranslator translator = new BRILALIN.APICRYPT2.Communicator.Translator.XMLOrderTranslator();
					// Each call opens its own connection and never uses the pipeCommunicator that
					// connect set up.
					BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator servicePipeCommunicator = new BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator(text2, translator);
					servicePipeCommunicator.Connect();
					BRILALIN.APICRYPT2.Communicator.OrderBuilder orderBuilder = new BRILALIN.APICRYPT2.Communicator.OrderBuilder();
					orderBuilder.ApplicationId = (string)new ResourceManager("ApimailV3.ResourceApimailV3", Assembly.GetExecutingAssembly()).GetObject("APPID");
					BRILALIN.APICRYPT2.Communicator.Order order = orderBuilder.SetAction("mail_getMessage").AddOrReplaceParam("numero", num).Build();
					this.LogDebug(string.Format("ID :{1} - Récupération du message {0}", this.messageIndex, num));
					BRILALIN.APICRYPT2.Communicator.OrderResponse orderResponse = servicePipeCommunicator.SendOrderTimeOut(order);
					// The connection is closed before the response is looked at; only the returned
					// OrderResponse is used afterwards.
					servicePipeCommunicator.Disconnect();
					servicePipeCommunicator = null;
					// On failure the message is not passed on. The modal dialog holds this worker,
					// and its semaphore slot, until it is dismissed.
					if (!orderResponse.IsSuccess())
					{
						this.LogDebug(string.Format("ID :{1} Erreur lors de la récupération du message {0}", this.messageIndex, num));
						this.LogDebug(orderResponse.ErrorPrettyMessage());
						MessageBox.Show(string.Format("Erreur lors de la récupération du message {0}, le message ne sera pas supprimé : \r\n{1}", this.messageIndex, orderResponse.ErrorPrettyMessage()));
					}
					else
					{
						this.LogDebug(string.Format("ID :{1} - Récupération du message {0} OK", this.messageIndex, num));
						this.LogDebug(string.Format("ID :{1} - On lance l'initialisation du message {0}", this.messageIndex, num));
						string text3 = orderResponse.Data.ToString();
						this.StartMessageInit(num, text3);
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				fetchSemaphore.Release();
				activeWorkers--;
			}
		}

		/// <summary>
		/// Hashes the text's bytes in the system default code page and writes each of the 16 digest
		/// bytes as two lowercase hex digits, so a byte of 10 becomes "0a" and the result has 32
		/// characters. StartMessageInit logs it to identify a message's text.
		/// </summary>
		private string ComputeMd5Hex(string text)
		{
			MD5 md = MD5.Create();
			byte[] array = md.ComputeHash(Encoding.Default.GetBytes(text));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				stringBuilder.Append(b.ToString("x2"));
			}
			return stringBuilder.ToString();
		}

		private void LogDebug(string message)
		{
			if (this.debugEnabled)
			{
				this.debugWindow.Log(message);
			}
		}

		private void ShowError(int code, string err)
		{
			MessageBox.Show(string.Format("Erreur [{0}] - {1}.", code, err));
		}

		/// <summary>
		/// Writes the request and response text of an order to the debug log. If secret is given,
		/// each occurrence of it in the request text is replaced with asterisks before logging; the
		/// response is logged unchanged.
		/// </summary>
		private void LogOrder(BRILALIN.APICRYPT2.Communicator.OrderResponse resp, string secret = null)
		{
			if (this.debugEnabled)
			{
				this.debugWindow.Log("Ordre envoyé au service :");
			}
			string sentOrder = resp.OrderSendedString;
			if (!string.IsNullOrEmpty(secret) && !string.IsNullOrEmpty(sentOrder))
			{
				sentOrder = sentOrder.Replace(secret, "********");
			}
			string text = string.Format("Requête : {0}", sentOrder);
			if (this.debugEnabled)
			{
				this.debugWindow.Log(text);
			}
			text = string.Format("Réponse : {0}", resp.ResponseString);
			if (this.debugEnabled)
			{
				this.debugWindow.Log(text);
			}
		}

		/// <summary>
		/// Loads the UID file named in the global options. If loading throws, the registry's
		/// current contents are written to that path instead. Either way, uidSource is then set to
		/// source.
		/// </summary>
		private void LoadUidList(string source)
		{
			this.raise_onChangeStatusText("Chargement de la liste des UID");
			try
			{
				this.uidRegistry.LoadUidFile(this.options.GlobalOptions.UIDFilePath);
			}
			catch (Exception)
			{
				this.uidRegistry.SaveUidFile(this.options.GlobalOptions.UIDFilePath);
			}
			this.uidSource = source.ToString();
		}

		/// <summary>
		/// Unlike LoadUidList, this always overwrites the UID file with the registry's current
		/// contents.
		/// </summary>
		private void ResetUidList(string source)
		{
			this.uidRegistry.SaveUidFile(this.options.GlobalOptions.UIDFilePath);
			this.uidSource = source.ToString();
		}

		/// <summary>
		/// Starts one new thread per message, running InitializeMessage with the object array
		/// {messageNumber, messageString}. The thread is added to initThreads before Start, so it
		/// stays listed even if starting fails, which is only logged.
		/// </summary>
		private void StartMessageInit(int messageNumber, string messageString)
		{
			object[] array = null;
			try
			{
				this.LogDebug(string.Format("ID: {0} Attente qu'un thread d'initialisation soit disponible.", messageNumber));
				this.LogDebug(string.Format("ID: {0} Thread d'initialisation disponible. Début du traitement.", messageNumber));

				Thread thread = new Thread(new ParameterizedThreadStart(this.InitializeMessage));
				thread.Name = string.Format("Thread initialisation message {0}", messageNumber);

				this.initThreads.Add(thread);

				array = new object[]
				{
					messageNumber,
					messageString
				};
				try
				{
					this.LogDebug(string.Format("ID: {0} Lancement du thread d'initialisation du message ( md5 *{1}* )", messageNumber, this.ComputeMd5Hex(messageString)));
					thread.Start(array);
					this.LogDebug(string.Format("ID: {0} Lancement du Thread d'initialisation du message OK", messageNumber));
				}
				catch (Exception e)
				{
					this.LogDebug(string.Format("ID: {0} Erreur lors du lancement du thread d'initialisation. [{1}]", messageNumber, e.ToString()));
				}
			}
			catch (ThreadAbortException e2)
			{
				throw e2;
			}
			catch (Exception e3)
			{
				// Failures outside the thread start raise onRetrieveError unless a stop is in
				// progress.
				if (!stopRequested)
				{
					this.raise_onRetrieveError(e3.ToString());
				}
			}
		}

		/// <summary>
		/// Replaces each of the characters * &lt; &gt; : / \ | ? with an underscore, so "a:b?.txt"
		/// becomes "a_b_.txt".
		/// </summary>
		protected override string SanitizeFileName(string fileName)
		{
			string text = fileName.Replace("*", "_");
			text = text.Replace("<", "_");
			text = text.Replace(">", "_");
			text = text.Replace(":", "_");
			text = text.Replace("/", "_");
			text = text.Replace("\\", "_");
			text = text.Replace("|", "_");
			return text.Replace("?", "_");
		}

		/// <summary>
		/// Main pipe connection, set up by connect and checked by Stop.
		/// </summary>
		private BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator pipeCommunicator;

		private BRILALIN.APICRYPT2.Communicator.OrderBuilder orderBuilder;

		private int receivedCount;

		private int processedCount;

		private Options.ApiV3ExportOptions exportOptions;

		private Options.ApiV3ExportOptions secondaryExportOptions;

		private ApimailV3.DebugWindow debugWindow;

		private unsafe OutputTarget* pendingOutput;

		private string currentKey;

		/// <summary>
		/// The semaphores are static, so their counts are shared by every instance in the process.
		/// This one starts empty, with room for 500.
		/// </summary>
		private static Semaphore queueSemaphore = new Semaphore(0, 500);

		/// <summary>
		/// FetchMessage waits on this before its work and releases it in its finally; 25 slots are
		/// free at start.
		/// </summary>
		private static Semaphore fetchSemaphore = new Semaphore(25, 500);

		/// <summary>
		/// Because it is named, any process that opens the same name shares it. It has a single
		/// slot.
		/// </summary>
		private static Semaphore runningSemaphore = new Semaphore(1, 1, "dcmRunning");

		private static Semaphore initSemaphore = new Semaphore(6, 6);

		private Options.GestionOption options;

		private Options.ApiV3GlobalOptions globalOptions;

		private MailStore.MailGestWrapper mailGest;

		private unsafe OutputTarget* output;

		private StringBuilder firstBuilder;

		private StringBuilder secondBuilder;

		private string uidSource;

		private int messageIndex;

		private int errorCount;

		private uint totalSize;

		private ArrayList firstList;

		private ArrayList secondList;

		private ArrayList thirdList;

		private ArrayList fourthList;

		private UidRegistry uidRegistry;

		/// <summary>
		/// Age passed to deleteOlderThan, kept as a boxed ValueType.
		/// </summary>
		private ValueType deleteAge;

		private bool processingFlag;

		private ArrayList initThreads;

		private Thread receiveThread;

		private int threadCounter = 0;

		/// <summary>
		/// Set by Stop and read before fetch work and before error dialogs.
		/// </summary>
		private static bool stopRequested = false;

		/// <summary>
		/// Counts FetchMessage calls currently inside their try block.
		/// </summary>
		private static int activeWorkers = 0;
	}
}
