using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using MailStore;
using Options;

namespace ApimailCore
{
	internal partial class MailReceiver
	{
		// Relève APICRYPT 2 : messages de la clef choisie servis par le compagnon (tube "ApiPipe"), rangés dans la boîte
		public MailReceiver(GestionOption options, MailGestWrapper mailbox)
		{
			this.options = options;
			this.globalOptions = options.GlobalOptions;
			this.mailGest = mailbox;
			this.exportOptions = options.getExportOptions("biologie");
			this.secondaryExportOptions = options.getExportOptions("pj");
			// Main connection for the key, count and deletion orders; FetchMessage opens its own
			// per message.
			this.pipeCommunicator = new BRILALIN.APICRYPT2.Communicator.ServicePipeCommunicator("ApiPipe", new BRILALIN.APICRYPT2.Communicator.Translator.XMLOrderTranslator());
			this.orderBuilder = new BRILALIN.APICRYPT2.Communicator.OrderBuilder();
			this.orderBuilder.ApplicationId = (string)new ResourceManager("ApimailV3.ResourceApimailV3", Assembly.GetExecutingAssembly()).GetObject("APPID");
			this.uidRegistry = new UidRegistry();
			this.initThreads = new ArrayList();
			this.currentKey = options.OptionAPICRYPT2.Username;
		}

		// boucle de réception
		private void ReceiveLoop()
		{
			this.receivedCount = 0;
			stopRequested = false;
			try
			{
				this.raise_onChangeStatusText("Connexion au service APICRYPT2");
				if (this.connect() != 0 || !this.pipeCommunicator.IsConnected)
				{
					this.raise_onRetrieveError("Impossible de se connecter au service APICRYPT2");
					return;
				}
				this.uidRegistry = new UidRegistry();
				this.LoadUidList(this.currentKey);
				// Messages are numbered 1 to count on the service.
				BRILALIN.APICRYPT2.Communicator.OrderResponse countResponse = this.pipeCommunicator.SendOrderTimeOut(this.orderBuilder.SetAction("mail_getMessageCount").Build());
				this.LogOrder(countResponse);
				if (!countResponse.IsSuccess())
				{
					this.raise_onRetrieveError(countResponse.ErrorPrettyMessage());
					return;
				}
				int count = (int)countResponse.Data.Element("count");
				int keepDays = this.options.OptionAPICRYPT2.DelayDeleteOnServer;
				for (int number = 1; number <= count && !stopRequested; number++)
				{
					this.messageIndex = number;
					this.raise_onChangeStatusText(string.Format("Réception du message {0} sur {1}", number, count));
					int started = this.initThreads.Count;
					// The init thread is joined before the next message, so messages are handled
					// one at a time and deletion follows the message's own processing.
					this.FetchMessage(number);
					if (this.initThreads.Count == started)
					{
						continue;
					}
					((Thread)this.initThreads[started]).Join();
					ValueType seen = null;
					int known = this.uidRegistry.LookupUid(this.uidSource, ref seen);
					// keepDays 0 deletes each processed message at once; otherwise only a known
					// message first seen more than keepDays ago. With 7, one seen 8 days ago goes,
					// one seen 3 days ago stays.
					if (keepDays == 0 || (known >= 0 && (DateTime)seen < DateTime.Now.AddDays(-keepDays)))
					{
						this.pipeCommunicator.SendOrderTimeOut(this.orderBuilder.SetAction("mail_deleteMessage").AddOrReplaceParam("numero", number).Build());
					}
				}
				foreach (Thread thread in this.initThreads.ToArray())
				{
					thread.Join();
				}
				this.initThreads.Clear();
				// Reached only if the loop ends without an exception; otherwise UIDs added in this
				// run are not saved.
				this.uidRegistry.SaveUidFile(this.options.GlobalOptions.UIDFilePath);
			}
			catch (Exception ex)
			{
				if (!stopRequested)
				{
					this.raise_onRetrieveError(ex.Message);
				}
			}
			finally
			{
				// Runs on every exit, early returns included, and reports the count received so
				// far.
				this.pipeCommunicator.Disconnect();
				this.raise_onChangeStatusText(string.Format("{0} nouveau(x) message(s)", this.receivedCount));
				this.raise_onRetrieveFinish(this.receivedCount);
			}
		}

		// initialisation d'un message : { numéro, texte } ; un message déjà reçu (même empreinte) est ignoré
		private void InitializeMessage(object state)
		{
			object[] args = (object[])state;
			string message = (string)args[1];
			// Known digests return before taking the semaphore, so duplicates use no slot.
			string uid = this.ComputeMd5Hex(message);
			this.uidSource = uid;
			ValueType seen = null;
			if (this.uidRegistry.LookupUid(uid, ref seen) >= 0)
			{
				return;
			}
			initSemaphore.WaitOne();
			try
			{
				EmailWrapper email = new EmailWrapper(true);
				if (email.initFromEml(message, message.Length) != 0)
				{
					this.raise_onRetrieveError(string.Format("Message {0} illisible", args[0]));
					return;
				}
				int count = 0;
				// Store, save, count and export are serialised per mailbox; the new mail is
				// reported as the range (count - 1, count).
				lock (this.mailGest)
				{
					this.mailGest.putEmail(email);
					this.mailGest.save();
					unsafe { this.mailGest.getNumberOfMail(&count); }
					this.exportEmail(email, this.exportOptions, this.secondaryExportOptions, this.globalOptions);
				}
				// Recorded only after storing; an unreadable message gets no UID, so it is fetched
				// again next run unless keepDays is 0.
				this.uidRegistry.AddUidWithCurrentTime(uid);
				Interlocked.Increment(ref this.receivedCount);
				this.raise_onNewMail(count - 1, count);
			}
			finally
			{
				initSemaphore.Release();
			}
		}

		// arrêt
		private void StopReceiving(object state)
		{
			Thread thread = this.receiveThread;
			// Waits up to 10 s for the loop; if it is still running, disconnects the pipe.
			if (thread != null && !thread.Join(10000))
			{
				this.pipeCommunicator.Disconnect();
			}
		}
	}
}
